using SELSALIO.Driver.IPlugIn;

namespace SuperSign_WB.Helper.Features
{
    /// <summary>
    /// Reads and sets the backlight level.
    /// </summary>
    public class Backlight : ColorValue
    {
        private const string CODE = "BKL";

        public static void FeatureRequest(ref CommonEventArgs args)
        {
            Request(args, CODE);
        }
    }
}
