using SELSALIO.Driver.IPlugIn;
using System.Runtime.CompilerServices;

namespace SuperSign_WB.Helper.Features
{
    /// <summary>
    /// Reads and sets the contrast.
    /// </summary>
    public class Contrast : ColorValue
    {
        private const string CODE = "CNT";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void FeatureRequest(ref CommonEventArgs args)
        {
            Request(args, CODE);
        }
    }
}
