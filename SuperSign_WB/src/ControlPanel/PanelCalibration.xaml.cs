/*
 * Fills the colour temperature list and, on Start, checks that exactly one display is selected,
 * then runs white balance followed by gamma through SensorPanel.Run.
 */
using System.Threading;
using System.Windows;
using SELSALIO.Driver.IPlugIn;

namespace SuperSign_WB.ControlPanel
{
    /// <summary>
    /// Calibrates the selected display with a colour sensor: white balance toward the chosen
    /// colour temperature, then gamma.
    /// </summary>
    public partial class PanelCalibration : SensorPanel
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

        private async void Btn_Start_Click(object sender, RoutedEventArgs e)
        {
            // With no display or several displays selected, nothing runs and only the message is
            // shown.
            if (Volatile.Read(ref CommonObject.Instance.SelectedDeviceList).Count != 1)
            {
                Txt_Status.Text = (string)FindResource("ID_NeedOneSet");
                return;
            }
            string sensorType = (string)cbxSensorType.SelectedItem;
            // The index counts 100 K steps from 2800 K. For example, 6500 K gives (6500 - 2800) /
            // 100 = 37.
            int targetIndex = ((int)cbxColorTemperature.SelectedItem - CalibrationRun.MIN_TEMPERATURE) / CalibrationRun.TEMPERATURE_STEP;

            // Gamma runs only when WhiteBalance returns null. Otherwise the name of WhiteBalance's
            // failed step becomes the run's result.
            await Run(sensorType, sensor => CalibrationRun.WhiteBalance(sensor, targetIndex, null, null) ?? CalibrationRun.Gamma(sensor));
        }
    }
}
