using System.Windows.Controls;

namespace SuperSign_WB.ControlPanel
{
    /// <summary>
    /// Detects the light the wall reflects.
    /// </summary>
    public partial class PanelDetectingReflectedLight : UserControl
    {
        /// <summary>
        /// True while this panel shows the camera's live view.
        /// </summary>
        public bool IsLiveViewShow;

        /// <summary>
        /// True once the reflected light was detected, which finishes the camera setting.
        /// </summary>
        public bool IsCameraSetting;

        public PanelDetectingReflectedLight()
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
