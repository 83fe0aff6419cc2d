using System.Windows.Controls;

namespace SuperSign_WB.ControlPanel
{
    /// <summary>
    /// Brings the selected displays to the white point of a reference display.
    /// </summary>
    public partial class PanelDuplication : UserControl
    {
        public PanelDuplication()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Advances the progress bar by one step; called by the calibration steps, also from
        /// other threads.
        /// </summary>
        public void UpdateProgress()
        {
            ProgressSteps.Advance(Progress_Calibration);
        }

        /// <summary>
        /// Resets the progress bar to its start.
        /// </summary>
        public void UpdateProgressMin()
        {
            ProgressSteps.Reset(Progress_Calibration);
        }
    }
}
