using System.Windows;
using SELSALIO.Driver.IPlugIn;
using SuperSign_WB.PopupUI;

namespace SuperSign_WB.ControlPanel
{
    /// <summary>
    /// Calibrates the wall with the camera.
    /// </summary>
    public partial class PanelCameraCalibration : CameraPanel
    {
        public PanelCameraCalibration()
        {
            InitializeComponent();
        }

        /// <summary>
        /// True for WBS_RETURN_OK; any other code is shown in a popup and gives false.
        /// </summary>
        public bool CheckAPI(int result)
        {
            if (result == CameraManagerObject.WBS_RETURN_OK) return true;

            string name = result.ToString();
            foreach (var field in typeof(CameraManagerObject).GetFields())
            {
                if (result.Equals(field.GetValue(null))) name = field.Name;
            }
            MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
            DetailPopup popup = new DetailPopup();
            popup.Title.Content = (string)FindResource("XAML_MSG_NORMAL");
            popup.TextBlock.Text = string.Format((string)FindResource("CameraError_Message"), name);
            popup.BtnOK.Content = (string)FindResource("XAML_MSGBOX_OK");
            popup.BtnCancel.Visibility = Visibility.Hidden;
            popup.Owner = mainWindow;
            mainWindow.BackPanel.Visibility = Visibility.Visible;
            popup.ShowDialog();
            mainWindow.BackPanel.Visibility = Visibility.Hidden;
            return false;
        }

        /// <summary>
        /// Starts a new calibration with the automatic mode chosen.
        /// </summary>
        public void InitSelection()
        {
            Radio_Auto.IsChecked = true;
        }

        public void UpdateProgressMin()
        {
            ProgressSteps.Reset(this, "Progress_Calibration");
        }
    }
}
