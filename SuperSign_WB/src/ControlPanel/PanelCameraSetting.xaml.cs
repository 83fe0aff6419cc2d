using System.Windows;
using SELSALIO.Driver.IPlugIn;
using SuperSign_WB.CommonObject;

namespace SuperSign_WB.ControlPanel
{
    /// <summary>
    /// Sets the camera up in front of the wall.
    /// </summary>
    public partial class PanelCameraSetting : CameraPanel
    {
        public PanelCameraSetting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the camera up; then the displays of the wall are detected.
        /// </summary>
        private async void Btn_CameraSetup_Click(object sender, RoutedEventArgs e)
        {
            int result = await CameraPanels.Run(CameraControlFeatures.WBS_CAMERA_SETUP, CameraPanels.WallInfo(0), Progress_Label);
            if (!Instance.PanelCameraCalibration.CheckAPI(result)) return;
            IsLiveViewShow = false;
            Instance.PanelDetectingDisplay.IsLiveViewShow = true;
            CameraPanels.HandOn(Instance.PanelDetectingDisplay);
        }
    }
}
