using System.Windows;
using SELSALIO.Driver.IPlugIn;
using SuperSign_WB.CommonObject;

namespace SuperSign_WB.ControlPanel
{
    /// <summary>
    /// Detects the light the wall reflects.
    /// </summary>
    public partial class PanelDetectingReflectedLight : CameraPanel
    {
        /// <summary>
        /// True once the reflected light was detected, which finishes the camera setting.
        /// </summary>
        public bool IsCameraSetting;

        public PanelDetectingReflectedLight()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Detects the light the wall reflects, which finishes the camera setting; the setting tab
        /// then starts again from the camera setup.
        /// </summary>
        private async void Btn_Detect_Click(object sender, RoutedEventArgs e)
        {
            string feature = Chk_Adaptive.IsChecked == true ? CameraControlFeatures.WBS_DETECT_REFLECT_ADAPTIVE : CameraControlFeatures.WBS_DETECT_REFLECT;
            int result = await CameraPanels.Run(feature, CameraPanels.WallInfo(0), Progress_Label);
            if (!Instance.PanelCameraCalibration.CheckAPI(result)) return;
            IsCameraSetting = true;
            Instance.TabCameraMenu.SetCurrentCameraSettingPanel(Instance.PanelCameraSetting);
        }
    }
}
