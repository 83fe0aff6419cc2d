using SELSALIO.Driver.IPlugIn;
using System.Runtime.CompilerServices;

namespace SuperSign_WB.Helper.Features
{
    /// <summary>
    /// Reads and sets the green gain.
    /// </summary>
    public class GreenGain : ColorValue
    {
        private const string CODE = "GGN";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void FeatureRequest(ref CommonEventArgs args)
        {
            Request(args, CODE);
        }
    }
}
