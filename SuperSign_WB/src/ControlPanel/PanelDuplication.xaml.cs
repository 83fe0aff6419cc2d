using System.Collections.Generic;
using System.Threading;
using System.Windows;
using SELSALIO.Driver.IPlugIn;
using SuperSign_WB.Calibration;

namespace SuperSign_WB.ControlPanel
{
    /// <summary>
    /// Brings the selected displays to the white point of the topmost one ticked, the reference.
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
        /// is given back afterwards. Before each display is measured, the reference first, the
        /// user is asked to place the sensor on it.
        /// </summary>
        private string Duplicate(ISensor sensor, List<DeviceProperty> displays, List<DeviceProperty> selection)
        {
            float x, y;
            string failed = PlaceSensor(displays[0]);
            if (failed != null) return failed;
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
                    failed = PlaceSensor(displays[index]) ?? CalibrationRun.WhiteBalance(sensor, targetIndex, x, y);
                }
            }
            selection.Clear();
            selection.AddRange(displays);
            return failed;
        }

        /// <summary>
        /// Asks, on the UI thread, for the sensor to be placed on the display: null when the user
        /// clicks OK, else where the run stopped.
        /// </summary>
        private string PlaceSensor(DeviceProperty display)
        {
            return Dispatcher.Invoke(() =>
            {
                MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
                PopupUI.DetailPopup popup = new PopupUI.DetailPopup();
                popup.Title.Content = (string)FindResource("PlaceSensor_Title");
                popup.TextBlock.Text = string.Format((string)FindResource("PlaceSensor_Message"), display.DeviceNumber, display.ModelName);
                popup.BtnOK.Content = (string)FindResource("XAML_MSGBOX_OK");
                popup.BtnCancel.Content = (string)FindResource("XAML_MSGBOX_CANCEL");
                popup.Owner = mainWindow;
                mainWindow.BackPanel.Visibility = Visibility.Visible;
                bool? placed = popup.ShowDialog();
                mainWindow.BackPanel.Visibility = Visibility.Hidden;
                return placed == true ? null : string.Format((string)FindResource("SensorNotPlaced_Step"), display.DeviceNumber, display.ModelName);
            });
        }
    }
}
