using SELSALIO.Driver.IPlugIn;

namespace SuperSign_WB.Helper.Features
{
    /// <summary>
    /// Reads and sets the blue gain.
    /// </summary>
    public class BlueGain : ColorValue
    {
        private const string CODE = "BGN";

        public static void FeatureRequest(ref CommonEventArgs args)
        {
            Request(args, CODE);
        }
    }
}
