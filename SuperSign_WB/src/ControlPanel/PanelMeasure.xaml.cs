/*
 * Measures a display's color with a chosen sensor and shows the result. The constructor clears the
 * read-out boxes only for the first panel built in the process, because the flag guarding that is
 * static. btnRead_Click first checks that exactly one device is selected, then initializes and
 * finds the sensor named in the combo box and optionally enters the inner pattern mode. It then
 * measures XYZ, derives chromaticity, color temperature and luminance, and reads the RGB gains.
 * Results go to the text boxes and to the public static fields, which outlive any one panel
 * instance, and each failure shows a localized popup through ShowMessagePopup and stops the read.
 */
using System.Windows;
using System.Windows.Controls;

using SELSALIO.Driver.IPlugIn;
using SuperSign_WB.PopupUI;
namespace SuperSign_WB.ControlPanel
{
    /// <summary>
    /// PanelMeasure.xaml에 대한 상호 작용 논리
    /// </summary>

    public partial class PanelMeasure : UserControl
    {
        MainWindow mainwindow;
        string strCaptionAlert;
        /// <summary>
        /// Static, so the text reset in the constructor runs once per process rather than once per
        /// panel instance.
        /// </summary>
        static bool bInitTxt = false;

        /// <summary>
        /// Static values other code can read without a panel reference; btnRead_Click writes the
        /// color temperature, luminance and both coordinates after a successful measurement.
        /// </summary>
        static public int numSensorType = 0;
        static public int numRGain = 0;
        static public int numGGain = 0;
        static public int numBGain = 0;
        static public int numColorTemperature = 0;
        static public float numLuminance = 0;
        static public float numCoordiX = 0;
        static public float numCoordiY = 0;

        public PanelMeasure()
        {
            mainwindow = Application.Current.MainWindow as MainWindow;

            strCaptionAlert = "info"; //Alert

            InitializeComponent();

            if (!bInitTxt)
            {
                Cbx_SensorType.SelectedIndex = 3;
                Tbx_RGain.Text = @"";
                Tbx_GGain.Text = @"";
                Tbx_BGain.Text = @"";
                Tbx_Luminance.Text = @"";
                Tbx_ColorTemperature.Text = @"";
                Tbx_ColorCoordinatex.Text = @"";
                Tbx_ColorCoordinatey.Text = @"";
                bInitTxt = true;
            }
        }

        private void btnRead_Click(object sender, RoutedEventArgs e)
        {
            // Measurement needs exactly one target device, so zero or several selected devices
            // stop here; Volatile.Read fetches the shared list reference with acquire semantics.
            if (System.Threading.Volatile.Read(ref CommonObject.Instance.SelectedDeviceList).Count != 1)
            {
                ShowMessagePopup("ID_Read", "ID_NeedOneSet");
                return;
            }

            string strSensorType = (string)Cbx_SensorType.SelectedItem;

            // The sensor is initialized by the name shown in the combo box, and then looked up by
            // that name in the same shared list.
            if (!Calibration.SensorCalibration.InitializeSensor(strSensorType, System.Threading.Volatile.Read(ref CommonObject.Instance.SensorList)))
            {
                ShowMessagePopup("ID_StateError", "ID_CommQError");
                return;
            }

            ISensor sensor = Calibration.SensorCalibration.FindSensor(strSensorType, System.Threading.Volatile.Read(ref CommonObject.Instance.SensorList));

            if (sensor == null)
            {
                ShowMessagePopup("ID_OperationError", "ID_CheckOperation");
                return;
            }

            float fLumX;
            float fLumY;
            float fLumZ, fcoordiX, fcoordiY;
            int irColorTemp;

            string sRGain;
            string sGGain;
            string sBGain;

            // Pattern mode is entered only when the box is checked, and each later exit path
            // checks the same box before calling ExitMode, so entry and exit stay paired.
            if (Chk_InnerPattern.IsChecked == true)
                if (Calibration.SensorCalibration.EnterMode() == false)
                {
                    ShowMessagePopup("ID_ConnectError", "ID_MeasureQError");
                    return;
                }
            // The three-second pause runs on the click handler's thread whether or not pattern
            // mode was entered.
            System.Threading.Thread.Sleep(3000);

            if (sensor.Measure(out fLumX, out fLumY, out fLumZ) == false)
            {
                ShowMessagePopup("ID_OperationError", "ID_MearsureValueError");
                // On a failed measurement the sensor is released and pattern mode left before
                // returning, and no read-out is changed.
                sensor.Release();
                if (Chk_InnerPattern.IsChecked == true)
                    Calibration.SensorCalibration.ExitMode();
                return;
            }

            // Chromaticity is each tristimulus value over their sum: for X=40, Y=50, Z=10 the sum
            // is 100, giving x=0.4 and y=0.5; the luminance shown below is the Y value itself.
            fcoordiX = fLumX / (fLumX + fLumY + fLumZ);
            fcoordiY = fLumY / (fLumX + fLumY + fLumZ);

            irColorTemp = Calibration.XYZtoCCTConvert.XYZtoCorColorTemp(fLumX, fLumY, fLumZ);

            Tbx_ColorTemperature.Text = irColorTemp.ToString();
            numColorTemperature = irColorTemp;
            Tbx_Luminance.Text = fLumY.ToString();
            numLuminance = fLumY;
            Tbx_ColorCoordinatex.Text = fcoordiX.ToString();
            numCoordiX = fcoordiX;
            Tbx_ColorCoordinatey.Text = fcoordiY.ToString();
            numCoordiY = fcoordiY;
            // The measured values are already published at this point, so a gain read failure
            // leaves them in place; the sensor is still released and the pattern mode left.
            if (!Calibration.SensorCalibration.ReadRGBGain(out sRGain, out sGGain, out sBGain) )
            {
                ShowMessagePopup("ID_ReadProb", "ID_CheckLGain");
                sensor.Release();
                if (Chk_InnerPattern.IsChecked == true)
                    Calibration.SensorCalibration.ExitMode();
                return;
            }

            Tbx_RGain.Text = sRGain;
            Tbx_GGain.Text = sGGain;
            Tbx_BGain.Text = sBGain;

            sensor.Release();

            // A failed exit still shows a popup, but the values already read stay on screen.
            if (Chk_InnerPattern.IsChecked == true)
                if (Calibration.SensorCalibration.ExitMode() == false)
                {
                    ShowMessagePopup("ID_ConnectError", "ID_MeasureQError");
                }
        }

        private void ShowMessagePopup(string strParamTitle, string strParamContent)
        {
            // The back panel dims the main window while the popup is open; the popup hides it
            // however it closes.
            mainwindow.BackPanel.Visibility = Visibility.Visible;

            DetailPopup detailPopup = new DetailPopup();
            // All three texts are resource keys looked up with FindResource, which throws if a key
            // is missing.
            detailPopup.Title.Content = (string)this.FindResource(strParamTitle);
            detailPopup.TextBlock.Text = (string)this.FindResource(strParamContent);
            detailPopup.BtnOK.Content = (string)this.FindResource("ID_Ok");
            detailPopup.BtnOK.Margin = new Thickness(138, 106, 0, 0);
            // Only an OK button is shown, and it is placed at a fixed margin because Cancel is
            // hidden.
            detailPopup.BtnCancel.Visibility = Visibility.Hidden;
            // Owner ties the modal dialog to the main window, and ShowDialog blocks until the
            // dialog closes.
            detailPopup.Owner = mainwindow;
            bool? result = detailPopup.ShowDialog();

            if (result == true && result.HasValue && result.Value)
            {
                mainwindow.BackPanel.Visibility = Visibility.Hidden;
            }
        }
    }
}
