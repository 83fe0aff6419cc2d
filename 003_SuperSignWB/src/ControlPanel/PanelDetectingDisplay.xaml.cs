using System.Windows.Controls;

namespace SuperSign_WB.ControlPanel
{
    /// <summary>
    /// Detects the displays of the wall in the camera image.
    /// </summary>
    public partial class PanelDetectingDisplay : UserControl
    {
        /// <summary>
        /// True while this panel shows the camera's live view.
        /// </summary>
        public bool IsLiveViewShow;

        public PanelDetectingDisplay()
        {
            InitializeComponent();
        }

        public void UpdateCameraLiveView()
        {
            CameraLiveView.Show(Image_LiveView);
        }

        public void LiveViewEnable(bool enable)
        {
            IsLiveViewShow = CameraLiveView.Enable(enable);
        }
    }
}
