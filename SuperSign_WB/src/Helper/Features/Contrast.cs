using SELSALIO.Driver.IPlugIn;

namespace SuperSign_WB.Helper.Features
{
    /// <summary>
    /// Reads and sets the contrast.
    /// </summary>
    public class Contrast : ColorValue
    {
        private const string CODE = "CNT";

        public static void FeatureRequest(ref CommonEventArgs args)
        {
            Request(args, CODE);
        }
    }
}
