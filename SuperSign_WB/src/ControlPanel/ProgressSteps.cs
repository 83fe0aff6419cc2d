using System.Windows;
using System.Windows.Controls;

namespace SuperSign_WB.ControlPanel
{
    /// <summary>
    /// Moves a panel's progress bar from any thread: one step a call, wrapping to the start when
    /// full. The bar is looked up on the panel's own thread.
    /// </summary>
    public static class ProgressSteps
    {
        public static void Advance(FrameworkElement panel, string barName)
        {
            panel.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                ProgressBar bar = (ProgressBar)panel.FindName(barName);
                bar.Value = bar.Value >= bar.Maximum ? bar.Minimum : bar.Value + 1;
            }));
        }

        public static void Reset(FrameworkElement panel, string barName)
        {
            panel.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                ProgressBar bar = (ProgressBar)panel.FindName(barName);
                bar.Value = bar.Minimum;
            }));
        }
    }
}
