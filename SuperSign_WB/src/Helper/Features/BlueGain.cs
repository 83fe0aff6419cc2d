using SELSALIO.Driver.IPlugIn;
using System.Runtime.CompilerServices;

namespace SuperSign_WB.Helper.Features
{
    /// <summary>
    /// Reads and sets the blue gain.
    /// </summary>
    public class BlueGain : ColorValue
    {
        private const string CODE = "BGN";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void FeatureRequest(ref CommonEventArgs args)
        {
            Request(args, CODE);
        }
    }
}
