using System.Windows;
using SELSALIO.Driver.IPlugIn;
using SuperSign_WB.CommonObject;

namespace SuperSign_WB.ControlPanel
{
    /// <summary>
    /// Detects the displays of the wall in the camera image.
    /// </summary>
    public partial class PanelDetectingDisplay : CameraPanel
    {
        /// <summary>
        /// Index of the next image when the wall is detected over several images.
        /// </summary>
        private int _imageIndex;

        public PanelDetectingDisplay()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Detects the displays of the wall in one image, or image by image (each click the next
        /// one) when the wall does not fit one; then the reflected light is detected, after a
        /// single image at once, after several when Btn_DetectDone is clicked.
        /// </summary>
        private async void Btn_Detect_Click(object sender, RoutedEventArgs e)
        {
            bool multi = Chk_MultiImage.IsChecked == true;
            string feature = multi ? CameraControlFeatures.WBS_DETECT_MONITOR_MULTI : CameraControlFeatures.WBS_DETECT_MONITOR;
            int result = await CameraPanels.Run(feature, CameraPanels.WallInfo(multi ? _imageIndex : 0), Progress_Label);
            if (!Instance.PanelCameraCalibration.CheckAPI(result)) return;
            if (multi)
            {
                _imageIndex++;
                Btn_DetectDone.IsEnabled = true;
                return;
            }
            HandOn();
        }

        /// <summary>
        /// Ends a multi-image detection; enabled once at least one image was detected.
        /// </summary>
        private void Btn_DetectDone_Click(object sender, RoutedEventArgs e)
        {
            HandOn();
        }

        private void HandOn()
        {
            _imageIndex = 0;
            Btn_DetectDone.IsEnabled = false;
            IsLiveViewShow = false;
            Instance.PanelDetectingReflectedLight.IsLiveViewShow = true;
            CameraPanels.HandOn(Instance.PanelDetectingReflectedLight);
        }
    }
}
