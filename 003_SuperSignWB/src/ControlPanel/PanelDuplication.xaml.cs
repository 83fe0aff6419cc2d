using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using SELSALIO.Driver.IPlugIn;
using SuperSign_WB.Calibration;

namespace SuperSign_WB.ControlPanel
{
    /// <summary>
    /// Brings the selected displays to the white point of the first one selected, the reference.
    /// </summary>
    public partial class PanelDuplication : UserControl
    {
        public PanelDuplication()
        {
            InitializeComponent();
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
            List<DeviceProperty> selected = Volatile.Read(ref CommonObject.Instance.SelectedDeviceList);
            if (selected.Count < 2)
            {
                Txt_Status.Text = (string)FindResource("NeedTwoDisplays_Message");
                return;
            }
            string sensorType = (string)cbxSensorType.SelectedItem;
            List<DeviceProperty> displays = new List<DeviceProperty>(selected);

            Btn_Start.IsEnabled = false;
            UpdateProgressMin();
            Txt_Status.Text = string.Empty;
            string failed = await Task.Run(() =>
            {
                ISensor sensor = CalibrationRun.StartSensor(sensorType);
                if (sensor == null) return "InitializeSensor";
                string step = Duplicate(sensor, displays, selected);
                sensor.Release();
                return step;
            });
            Txt_Status.Text = failed == null ? (string)FindResource("CalibrationDone_Message")
                : string.Format((string)FindResource("CalibrationFailed_Message"), failed);
            Btn_Start.IsEnabled = true;
        }

        /// <summary>
        /// The steps go to the displays in the selection, so it holds one display at a time and
        /// is given back afterwards.
        /// </summary>
        private static string Duplicate(ISensor sensor, List<DeviceProperty> displays, List<DeviceProperty> selection)
        {
            float x, y;
            string failed = null;
            selection.Clear();
            selection.Add(displays[0]);
            if (!SensorCalibration.EnterMode()) failed = "EnterMode";
            else if (!SensorCalibration.GetCurrentXYCoord(sensor, out x, out y)) failed = "Measure";
            else if (!SensorCalibration.ExitMode()) failed = "ExitMode";
            else
            {
                int targetIndex = CalibrationRun.NearestTarget(x, y);
                for (int index = 1; index < displays.Count && failed == null; index++)
                {
                    selection.Clear();
                    selection.Add(displays[index]);
                    failed = CalibrationRun.WhiteBalance(sensor, targetIndex, x, y);
                }
            }
            selection.Clear();
            selection.AddRange(displays);
            return failed;
        }
    }
}
