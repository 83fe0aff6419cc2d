using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using SELSALIO.Driver.IPlugIn;

namespace SuperSign_WB.ControlPanel
{
    /// <summary>
    /// Calibrates the selected display with a colour sensor: white balance toward the chosen
    /// colour temperature, then gamma.
    /// </summary>
    public partial class PanelCalibration : UserControl
    {
        public PanelCalibration()
        {
            InitializeComponent();
            for (int temperature = CalibrationRun.MIN_TEMPERATURE; temperature <= CalibrationRun.MAX_TEMPERATURE; temperature += CalibrationRun.TEMPERATURE_STEP)
            {
                cbxColorTemperature.Items.Add(temperature);
            }
            cbxColorTemperature.SelectedItem = 6500;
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

        private async void Btn_Start_Click(object sender, RoutedEventArgs e)
        {
            if (Volatile.Read(ref CommonObject.Instance.SelectedDeviceList).Count != 1)
            {
                Txt_Status.Text = (string)FindResource("ID_NeedOneSet");
                return;
            }
            string sensorType = (string)cbxSensorType.SelectedItem;
            int targetIndex = ((int)cbxColorTemperature.SelectedItem - CalibrationRun.MIN_TEMPERATURE) / CalibrationRun.TEMPERATURE_STEP;

            Btn_Start.IsEnabled = false;
            UpdateProgressMin();
            Txt_Status.Text = string.Empty;
            string failed = await Task.Run(() =>
            {
                ISensor sensor = CalibrationRun.StartSensor(sensorType);
                if (sensor == null) return "InitializeSensor";
                string step = CalibrationRun.WhiteBalance(sensor, targetIndex, null, null) ?? CalibrationRun.Gamma(sensor);
                sensor.Release();
                return step;
            });
            Txt_Status.Text = failed == null ? (string)FindResource("CalibrationDone_Message")
                : string.Format((string)FindResource("CalibrationFailed_Message"), failed);
            Btn_Start.IsEnabled = true;
        }
    }
}
