using SELSALIO.Driver.IPlugIn;

namespace SuperSign_WB.Helper.Features
{
    /// <summary>
    /// Reads and sets the green gain.
    /// </summary>
    public class GreenGain : ColorValue
    {
        private const string CODE = "GGN";

        public static void FeatureRequest(ref CommonEventArgs args)
        {
            Request(args, CODE);
        }
    }
}
