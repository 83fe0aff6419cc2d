using System.Windows.Controls;

namespace SuperSign_WB.ControlPanel
{
    /// <summary>
    /// Moves a progress bar from any thread: one step a call, wrapping to the start when full.
    /// </summary>
    public static class ProgressSteps
    {
        public static void Advance(ProgressBar bar)
        {
            bar.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                bar.Value = bar.Value >= bar.Maximum ? bar.Minimum : bar.Value + 1;
            }));
        }

        public static void Reset(ProgressBar bar)
        {
            bar.Dispatcher.BeginInvoke(new System.Action(() => bar.Value = bar.Minimum));
        }
    }
}
