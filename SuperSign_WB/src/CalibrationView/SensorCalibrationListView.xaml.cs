/*
 * Shows the sensor devices as rows of a WPF list where each row has a Set ID combo box, a tag text
 * box and a check box, and keeps the shared lists in the static Instance class in step with those
 * rows. The constructor registers the control in Instance and fills the Set ID choices with 1 to
 * MAX_DEVICE_COUNT. A Set ID change is found by row position: row index plus one is matched
 * against each item's number. It is then written into this list, the camera calibration list, the
 * delete list and the device list, and only the device list change is sent to the database. The
 * check box handlers rebuild Instance.SelectedDeviceList by matching DeviceID against
 * Instance.DeviceList and keep the header check box in step with the rows.
 */
using SELSALIO.Driver.IPlugIn;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SuperSign_WB.CommonObject;

namespace SuperSign_WB.CalibrationView
{
    /// <summary>
    /// SensorCalibrationListView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class SensorCalibrationListView : UserControl
    {
        /// <summary>
        /// Filled once in the constructor and shared as ItemsSource by every row's combo box.
        /// </summary>
        List<int> deviceSetIDList = new List<int>(); // ComboBox List
        public SensorCalibrationListView()
        {
            InitializeComponent();
            // Publishes this control through the static Instance so other views can reach it.
            Instance.SensorCalibrationView = this;
            for (int i = 1; i <= Instance.MAX_DEVICE_COUNT; i++)
                deviceSetIDList.Add(i);
        }

        private void comboBox_Loaded(object sender, RoutedEventArgs e)
        {
            var cmb = sender as ComboBox;
            cmb.ItemsSource = deviceSetIDList; // ComboBox ItemsSource
            // Position of this row's data item in the list, or -1 if it is not there. Rows are
            // assumed to be numbered 1, 2, 3 in list order, so the third row (index 2) matches
            // Number 3.
            int index = this.List_DeviceListView.Items.IndexOf(cmb.DataContext);
            GetDeviceSetID(index, sender);
        }

        private void comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var cmb = sender as ComboBox;
            // The selected entry is an int from deviceSetIDList, so the stored Set ID is its text
            // form, for example 7 becomes "7".
            string text = cmb.SelectedItem.ToString();
            int index = this.List_DeviceListView.Items.IndexOf(cmb.DataContext);
            SetDeviceSetID(index, text);
        }

        private void GetDeviceSetID(int index, object sender)
        {
            var cmb = sender as ComboBox;
            foreach (SensorDeviceListData item in List_DeviceListView.Items)
            {
                if (index + 1 == item.Number)
                {
                    // If this text selects an entry, SelectionChanged fires and writes the same
                    // value back. The inequality check in SetDeviceSetID then keeps it from
                    // sending a database update.
                    cmb.Text = item.SetID;
                    break;
                }
            }
        }

        /// <summary>
        /// Each loop stops at its first number match, so duplicate numbers beyond the first are
        /// left unchanged.
        /// </summary>
        private void SetDeviceSetID(int index, string text)
        {
            foreach (SensorDeviceListData devListdata in List_DeviceListView.Items)
            {
                if (index + 1 == devListdata.Number)
                {
                    devListdata.SetID = text;
                    break;
                }
            }
            // The camera view's rows use the same numbering, so a Set ID picked here also shows
            // there.
            foreach (CameraDeviceListData devListdata in Instance.CameraCalibrationView.List_CameraDeviceList.Items)
            {
                if (index + 1 == devListdata.Number)
                {
                    devListdata.SetID = text;
                    break;
                }
            }
            foreach (DeleteDeviceListViewData devListdata in Instance.DeleteDeviceViewList)
            {
                if (index + 1 == devListdata.Number)
                {
                    devListdata.SetID = text;
                    break;
                }
            }
            foreach (DeviceProperty dev in Instance.DeviceList)
            {
                if (index + 1 == dev.DeviceNumber)
                {
                    if (dev.SetID != text)
                    {
                        dev.SetID = text;
                        // Only sent when the value really changed, so reloading a row's combo box
                        // does not cause a write.
                        Instance.DriverInterface.SendEvent(EventTarget.Target_DB, EventCommandType.CMD_SetValue, null, DataControlCommand.UPDATE_DEVICE_INFO, dev);
                    }
                    break;
                }
            }
        }

        private void checkHeader_sensor_Checked(object sender, RoutedEventArgs e)
        {
            // With no rows, the header is put back to unchecked and nothing is selected.
            if (List_DeviceListView.Items.Count == 0)
            {
                checkHeader_sensor.IsChecked = false;
                return;
            }
            // Rows whose DeviceID is not in DeviceList are still marked checked but not added, so
            // the selected count can be lower than the row count.
            Instance.SelectedDeviceList.Clear();
            foreach (SensorDeviceListData item in List_DeviceListView.Items)
            {
                var device_item = Instance.DeviceList.Find(device => device.DeviceID == item.DeviceID);
                if (device_item != null)
                    Instance.SelectedDeviceList.Add(device_item);
                item.isChecked = true;
                // Clears the row highlight. Refresh redraws the rows so the new isChecked values
                // show.
                List_DeviceListView.SelectedItems.Remove(item);
                List_DeviceListView.Items.Refresh();
            }
        }

        private void checkHeader_sensor_Unchecked(object sender, RoutedEventArgs e)
        {
            // Clears everything only when every row is selected. When the header drops because one
            // row was unchecked, the counts differ and the other rows stay checked.
            if (List_DeviceListView.Items.Count == Instance.SelectedDeviceList.Count)
            {
                foreach (SensorDeviceListData item in List_DeviceListView.Items)
                {
                    item.isChecked = false;
                    List_DeviceListView.SelectedItems.Remove(item);
                    List_DeviceListView.Items.Refresh();
                }
                Instance.SelectedDeviceList.Clear();
            }

        }

        private void checkBox_sensor_Checked(object sender, RoutedEventArgs e)
        {
            // Rebuilt from the isChecked flags. For example, with 3 rows, checking the third of
            // them makes the count 3, which equals 3, so the header is checked.
            Instance.SelectedDeviceList.Clear();
            foreach (SensorDeviceListData item in List_DeviceListView.Items)
            {
                if (item.isChecked == true)
                {
                    var device_item = Instance.DeviceList.Find(device => device.DeviceID == item.DeviceID);
                    if (device_item != null)
                        Instance.SelectedDeviceList.Add(device_item);
                }
            }

            if (List_DeviceListView.Items.Count == Instance.SelectedDeviceList.Count)
            {
                // Setting the header raises checkHeader_sensor_Checked, which rebuilds the
                // selection once more with every row.
                checkHeader_sensor.IsChecked = true;
            }
        }

        private void checkBox_sensor_Unchecked(object sender, RoutedEventArgs e)
        {
            int i;
            foreach (SensorDeviceListData item in List_DeviceListView.Items)
            {
                for (i = 0; i < Instance.SelectedDeviceList.Count; i++)
                {
                    // Removes a device only when its row is now unchecked. The counter i only
                    // drives the loop, and the break stops it after changing the list.
                    if (Instance.SelectedDeviceList[i].DeviceNumber == item.Number && item.isChecked == false)
                    {
                        var device_item = Instance.DeviceList.Find(device => device.DeviceID == item.DeviceID);
                        if (device_item != null)
                            Instance.SelectedDeviceList.Remove(device_item);
                        break;
                    }
                }
            }

            if (Instance.SelectedDeviceList.Count != List_DeviceListView.Items.Count)
            {
                checkHeader_sensor.IsChecked = false;
            }
            if (Instance.SelectedDeviceList.Count == 0)
            {
                checkHeader_sensor.IsChecked = false;
            }
        }

        /// <summary>
        /// Runs on every keystroke, so every change to the text is sent to the database.
        /// </summary>
        private void textbox_tag_TextChanged(object sender, TextChangedEventArgs e)
        {
            //sender란에 누가 이벤트를 발생시켰는지 콜백으로 보내준다.
            TextBox textBox = (TextBox)sender;
            // Selecting the text box's own row lets the edited item be read back through
            // SelectedItem.
            this.List_DeviceListView.SelectedItem = textBox.DataContext;
            SensorDeviceListData item = (SensorDeviceListData)this.List_DeviceListView.SelectedItem;
            var device_item = Instance.DeviceList.Find(device => device.DeviceID == item.DeviceID);
            if (device_item != null)
            {
                device_item.Tag = textBox.Text;
                Instance.DriverInterface.SendEvent(EventTarget.Target_DB, EventCommandType.CMD_SetValue, null, DataControlCommand.UPDATE_DEVICE_INFO, device_item);
            }
        }
        private void textbox_tag_KeyDown(object sender, KeyEventArgs e)
        {
            UIElement source = e.OriginalSource as UIElement;
            // Enter is marked handled and moves focus to the next element below instead of
            // reaching the text box.
            if (e.Key == Key.Return)
            {
                e.Handled = true;
                source.MoveFocus(new TraversalRequest(FocusNavigationDirection.Down));
            }
        }
    }
}
