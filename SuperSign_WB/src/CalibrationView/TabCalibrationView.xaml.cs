using System.Windows.Controls;

namespace SuperSign_WB.CalibrationView
{
    /// <summary>
    /// The sensor tab (menu and device list) and the camera tab (menu and wall view).
    /// </summary>
    public partial class TabCalibrationView : UserControl
    {
        public TabCalibrationView()
        {
            InitializeComponent();
            Host_SensorMenu.Content = CommonObject.Instance.TabSensorMenu;
            Host_SensorList.Content = CommonObject.Instance.SensorCalibrationView;
            Host_CameraMenu.Content = CommonObject.Instance.TabCameraMenu;
            Host_CameraView.Content = CommonObject.Instance.CameraCalibrationView;
        }
    }
}
