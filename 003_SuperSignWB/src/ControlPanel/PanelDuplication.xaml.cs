using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using SELSALIO.Driver.IPlugIn;
using SuperSign_WB.Calibration;

namespace SuperSign_WB.ControlPanel
{
    /// <summary>
    /// Brings the selected displays to the white point of the first one selected, the reference.
    /// </summary>
    public partial class PanelDuplication : SensorPanel
    {
        public PanelDuplication()
        {
            InitializeComponent();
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

            await Run(sensorType, sensor => Duplicate(sensor, displays, selected));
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
