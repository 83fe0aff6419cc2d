using SELSALIO.Driver.IPlugIn;

namespace SuperSign_WB.Helper.Features
{
    /// <summary>
    /// Reads and sets the blue offset.
    /// </summary>
    public class BlueOffset : ColorValue
    {
        private const string CODE = "BOF";

        public static void FeatureRequest(ref CommonEventArgs args)
        {
            Request(args, CODE);
        }
    }
}
