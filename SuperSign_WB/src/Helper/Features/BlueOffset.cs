using SELSALIO.Driver.IPlugIn;
using System.Runtime.CompilerServices;

namespace SuperSign_WB.Helper.Features
{
    /// <summary>
    /// Reads and sets the blue offset.
    /// </summary>
    public class BlueOffset : ColorValue
    {
        private const string CODE = "BOF";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void FeatureRequest(ref CommonEventArgs args)
        {
            Request(args, CODE);
        }
    }
}
