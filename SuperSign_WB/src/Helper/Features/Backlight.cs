using SELSALIO.Driver.IPlugIn;
using System.Runtime.CompilerServices;

namespace SuperSign_WB.Helper.Features
{
    /// <summary>
    /// Reads and sets the backlight level.
    /// </summary>
    public class Backlight : ColorValue
    {
        private const string CODE = "BKL";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void FeatureRequest(ref CommonEventArgs args)
        {
            Request(args, CODE);
        }
    }
}
