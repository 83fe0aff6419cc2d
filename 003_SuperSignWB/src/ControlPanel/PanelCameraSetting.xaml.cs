using System.Windows.Controls;

namespace SuperSign_WB.ControlPanel
{
    /// <summary>
    /// Sets the camera up in front of the wall.
    /// </summary>
    public partial class PanelCameraSetting : UserControl
    {
        /// <summary>
        /// True while this panel shows the camera's live view.
        /// </summary>
        public bool IsLiveViewShow;

        public PanelCameraSetting()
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
