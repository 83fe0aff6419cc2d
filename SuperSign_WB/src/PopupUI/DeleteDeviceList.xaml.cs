/*
 * Lets the user pick devices to delete and, after a confirmation popup, removes them from the
 * shared lists held by CommonObject.Instance: the delete list, the sensor and camera calibration
 * device lists, SelectedDeviceList and DeviceList. Each DeviceList entry it removes is also sent
 * to the driver interface as a DELETE_DEVICE event. On construction the list view is filled from
 * DeleteDeviceViewList and pre-checked from SelectedDeviceList. The checkbox handlers then keep
 * the private SelectedDevice list, the header checkbox and the Done button in step. After a
 * deletion the remaining entries are renumbered from 1, and closing the window hides the main
 * window's BackPanel.
 */
using SELSALIO.Driver.IPlugIn;
using SuperSign_WB.Resource.Control;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace SuperSign_WB.PopupUI
{
    /// <summary>
    /// DeleteDeviceList.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class DeleteDeviceList : Window
    {
        /// <summary>
        /// The 'as' cast yields null if the application's main window is not a MainWindow; the
        /// value is used as the confirmation popup's owner and in DeleteDevice_Closing.
        /// </summary>
        private MainWindow _mainWindow = System.Windows.Application.Current.MainWindow as MainWindow;
        /// <summary>
        /// Devices marked for deletion; filled by SelectedCheckbox and the checkbox handlers, and
        /// read by BtnDone_Click.
        /// </summary>
        private List<DeviceProperty> SelectedDevice { get; set; }

        public DeleteDeviceList()
        {
            // Created before DeleteDeviceListLoad runs, because that method clears and fills it.
            SelectedDevice = new List<DeviceProperty>();
            // Must come before the load, which uses List_DeleteListView, checkHeader_delete and
            // BtnDone from the markup.
            InitializeComponent();

            DeleteDeviceListLoad();
        }

        #region STEP.1 :: Device Delete Menu

        /// <summary>
        /// TopologyDate, 캘리브레이션, 디바이스 설정 메뉴에 있는 디바이스 목록에서 삭제하고자 하는 디바이스 목록
        /// </summary>
        public void DeleteDeviceListLoad()
        {
            // Starts empty so SelectedCheckbox adds only the devices that match the current
            // SelectedDeviceList.
            SelectedDevice.Clear();

            for (int index = 0; index < CommonObject.Instance.DeleteDeviceViewList.Count; index++)
            {
                List_DeleteListView.Items.Add(CommonObject.Instance.DeleteDeviceViewList[index]);
            }

            SelectedCheckbox();
        }

        /// <summary>
        /// 삭제된 디바이스를 제외한 나머지 디바이스 재정렬
        /// </summary>
        public void RefreshIndex()
        {
            // Each list gets its own counter, because the lists can hold different numbers of
            // entries.
            int number = 0, themeNumber = 0, callibNumber = 0, settingNumber = 0;

            // When every delete-list entry is gone, none of the four lists is renumbered.
            if (CommonObject.Instance.DeleteDeviceViewList.Count > 0)
            {
                // DeleteDeviceList 번호
                foreach (CommonObject.DeleteDeviceListViewData item in CommonObject.Instance.DeleteDeviceViewList)
                {
                    // Gives contiguous numbers; for example, entries numbered 1, 2, 3 with 2
                    // deleted become 1 and 2.
                    item.Number = ++number;
                }

                // TopologyData의 디바이스리스트 번호
                foreach (CommonObject.SensorDeviceListData item in CommonObject.Instance.SensorCalibrationView.List_DeviceListView.Items) //To TopologyData
                {
                    item.Number = ++themeNumber;
                }

                // 캘리브레이션의 디바이스리스트 번호
                foreach (CommonObject.CameraDeviceListData item in CommonObject.Instance.CameraCalibrationView.List_CameraDeviceList.Items) //To 캘리브레이션
                {
                    item.Number = ++callibNumber;
                }

                // 설정의 디바이스 리스트 번호
                foreach (var item in CommonObject.Instance.DeviceList) //To 설정
                {
                    item.DeviceNumber = ++settingNumber;
                }
            }
        }
        #endregion
        #region STEP.2 :: ListView CheckBox

        /// <summary>
        /// 디바이스 삭제메뉴에 리스트뷰 체크박스 선택
        /// </summary>
        public void SelectedCheckbox()
        {
            int Count = 0, i;
            foreach (CommonObject.DeleteDeviceListViewData item in List_DeleteListView.Items)
            {
                // Items are matched to selected devices by number only, comparing DeviceNumber
                // with the list entry's Number.
                for (i = 0; i < CommonObject.Instance.SelectedDeviceList.Count; i++)
                {
                    if (CommonObject.Instance.SelectedDeviceList[i].DeviceNumber == item.Number)
                    {
                        item.isChecked = true;
                        SelectedDevice.Add(CommonObject.Instance.SelectedDeviceList[i]);
                        Count++;
                        // Stops at the first match so the item is not unchecked again by a later
                        // non-matching device and each item is counted once.
                        break;
                    }
                    else
                    {
                        item.isChecked = false;
                    }
                }

                // The inner loop does not run on an empty SelectedDeviceList, so the item is
                // unchecked here instead.
                if (CommonObject.Instance.SelectedDeviceList.Count == 0)
                {
                    item.isChecked = false;
                }

                // Count can equal the item count only after the last item matches, so the header
                // is checked only when every item was pre-selected.
                if (Count == List_DeleteListView.Items.Count)
                    this.checkHeader_delete.IsChecked = true;
                this.List_DeleteListView.Items.Refresh();
            }
            // With nothing pre-selected, Done stays disabled and the header is cleared.
            if (Count > 0)
            {
                this.BtnDone.IsEnabled = true;
            }
            else
            {
                this.BtnDone.IsEnabled = false;
                this.checkHeader_delete.IsChecked = false;
            }
        }
        #endregion

        #region STEP.3 :: Delete Device OK
        private void BtnDone_Click(object sender, RoutedEventArgs e)
        {
            DetailPopup popup = new DetailPopup();
            popup.Title.Visibility = Visibility.Hidden;
            popup.TextBlock.Text = (string)FindResource(TranslationStrings.Device_Delete_Text_Content);
            popup.BtnOK.Content = (string)FindResource(TranslationStrings.OK);
            popup.BtnCancel.Content = (string)FindResource(TranslationStrings.Cancel);
            popup.Owner = _mainWindow;
            // Dims this window while the popup is open; every path below hides it again.
            BackPanel.Visibility = Visibility.Visible;
            bool? result = popup.ShowDialog();
            // ShowDialog returns false or null when the popup is cancelled or closed through its
            // frame, and both leave every list unchanged.
            if (result == true && result != null)
            {
                BackPanel.Visibility = Visibility.Hidden;
                List<CommonObject.SensorDeviceListData> themeData = new List<CommonObject.SensorDeviceListData>();
                List<CommonObject.CameraDeviceListData> camData = new List<CommonObject.CameraDeviceListData>();
                List<DeviceProperty> OldData = new List<DeviceProperty>();

                for (int index = 0; index < SelectedDevice.Count; index++)
                {
                    for (int count = 0; count < CommonObject.Instance.DeleteDeviceViewList.Count; count++)
                    {
                        if (SelectedDevice[index].MacAddress == CommonObject.Instance.DeleteDeviceViewList[count].MacAddress &&
                            SelectedDevice[index].DeviceNumber == CommonObject.Instance.DeleteDeviceViewList[count].Number)
                        {
                            // An entry is removed only when both the MAC address and the number
                            // match the selected device.
                            CommonObject.Instance.DeleteDeviceViewList.RemoveAt(count);
                        }
                    }
                    // Matches are collected in lists and removed after the loops, because removing
                    // from a collection while a foreach walks it throws.
                    foreach (CommonObject.SensorDeviceListData tData in CommonObject.Instance.SensorCalibrationView.List_DeviceListView.Items)
                    {
                        if (tData.ModelName.Equals(SelectedDevice[index].ModelName))
                        {
                            if (tData.Number.Equals(SelectedDevice[index].DeviceNumber))
                            {
                                themeData.Add(tData);
                            }
                        }
                    }

                    foreach (CommonObject.CameraDeviceListData cData in CommonObject.Instance.CameraCalibrationView.List_CameraDeviceList.Items)
                    {
                        if (cData.ModelName.Equals(SelectedDevice[index].ModelName))
                        {
                            if (cData.Number.Equals(SelectedDevice[index].DeviceNumber))
                            {
                                camData.Add(cData);
                            }
                        }
                    }

                    foreach (var sel in CommonObject.Instance.DeviceList)
                    {
                        if (sel.ModelName.Equals(SelectedDevice[index].ModelName))
                        {
                            if (sel.DeviceNumber.Equals(SelectedDevice[index].DeviceNumber))
                            {
                                OldData.Add(sel);
                            }
                        }
                    }

                    // Entries are matched by DeviceNumber alone, so every SelectedDeviceList entry
                    // with that number is a removal target.
                    for (int i = 0; i < CommonObject.Instance.SelectedDeviceList.Count; i++)
                    {
                        if (SelectedDevice[index].DeviceNumber == CommonObject.Instance.SelectedDeviceList[i].DeviceNumber)
                        {
                            CommonObject.Instance.SelectedDeviceList.RemoveAt(i);
                        }
                    }
                }
                foreach (CommonObject.SensorDeviceListData item in themeData)
                {
                    CommonObject.Instance.SensorCalibrationView.List_DeviceListView.Items.Remove(item);
                    CommonObject.Instance.SensorCalibrationView.List_DeviceListView.Items.Refresh();
                }

                foreach (CommonObject.CameraDeviceListData item in camData)
                {
                    CommonObject.Instance.CameraCalibrationView.List_CameraDeviceList.Items.Remove(item);
                    CommonObject.Instance.CameraCalibrationView.List_CameraDeviceList.Items.Refresh();
                }

                foreach (var item in OldData)
                {
                    // The Contains check means a device that appears twice in OldData is removed
                    // and reported to the driver only once.
                    if (CommonObject.Instance.DeviceList.Contains(item))
                    {
                        CommonObject.Instance.DeviceList.Remove(item);
                        CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_DB, EventCommandType.CMD_SetValue, null, DataControlCommand.DELETE_DEVICE, item);
                    }
                }


                /// 화면삭제모드
                if (CommonObject.Instance.CameraCalibrationView.Grid_VideoWall.Children.Count > 0)
                {
                    // One matching cell is enough to reset the whole video wall grid, so the loop
                    // stops there.
                    foreach (DisplayCell cell in CommonObject.Instance.CameraCalibrationView.Grid_VideoWall.Children)
                    {
                        var matchingDevice = SelectedDevice.Find(device => cell.DeviceID == device.DeviceID);
                        if (matchingDevice != null)
                        {
                            CommonObject.Instance.CameraCalibrationView.InitVideoWallGrid();
                            break;
                        }
                    }
                }
                // SelectedDevice is cleared only after the video wall check above, which still
                // reads it.
                SelectedDevice.Clear();
                // Renumbering runs after every removal so that each list counts only the devices
                // that remain.
                RefreshIndex();

                foreach (CommonObject.DeleteDeviceListViewData item in List_DeleteListView.Items)
                {
                    item.isChecked = false;
                }

                // With no sensor devices left, the sensor view's header checkbox is cleared as
                // well.
                if (CommonObject.Instance.SensorCalibrationView.List_DeviceListView.Items.Count == 0)
                {
                    CommonObject.Instance.SensorCalibrationView.checkHeader_sensor.IsChecked = false;
                }
                this.DialogResult = true;
                this.Close();
            }
            else
            {
                BackPanel.Visibility = Visibility.Hidden;
            }
        }
        /// <summary>
        /// Closes without changing any device list.
        /// </summary>
        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true; this.Close();
        }
        #endregion

        #region STEP.4 :: Menubar :: Header... 전체 선택, 해제...
        private void checkHeader_delete_Checked(object sender, RoutedEventArgs e)
        {
            // The selection is rebuilt from scratch so that devices are not added twice.
            SelectedDevice.Clear();
            this.BtnDone.IsEnabled = true;

            foreach (CommonObject.DeleteDeviceListViewData item in List_DeleteListView.Items)
            {
                // Items whose DeviceID is not in DeviceList are still checked but are not added to
                // SelectedDevice.
                var found = CommonObject.Instance.DeviceList.Find(device => device.DeviceID == item.DeviceID);
                if (found != null)
                {
                    SelectedDevice.Add(found);
                }

                item.isChecked = true;// 리스트뷰의 체크박스 전체선택
                this.List_DeleteListView.Items.Refresh();
            }
        }
        private void checkHeader_delete_Unchecked(object sender, RoutedEventArgs e)
        {
            // Clears every check only when all items were selected; if checkBox_delete_Unchecked
            // has already dropped a device before clearing the header, the counts differ and the
            // other checks stay.
            if (List_DeleteListView.Items.Count == SelectedDevice.Count)
            {
                foreach (CommonObject.DeleteDeviceListViewData item in List_DeleteListView.Items)
                {
                    item.isChecked = false;
                    this.List_DeleteListView.SelectedItems.Remove(item);
                    this.List_DeleteListView.Items.Refresh();
                }
                SelectedDevice.Clear();
                this.BtnDone.IsEnabled = false;
            }
        }
        private void checkBox_delete_Checked(object sender, RoutedEventArgs e)
        {
            // The selection is rebuilt from every item's isChecked flag, matched to DeviceList by
            // DeviceID.
            SelectedDevice.Clear();
            foreach (CommonObject.DeleteDeviceListViewData item in List_DeleteListView.Items)
            {
                if (item.isChecked == true)
                {
                    var found = CommonObject.Instance.DeviceList.Find(device => device.DeviceID == item.DeviceID);
                    if (found != null)
                    {
                        SelectedDevice.Add(found);
                    }
                }
            }
            // The header becomes checked once every item resolves to a selected device.
            if (List_DeleteListView.Items.Count == SelectedDevice.Count)
            {
                this.checkHeader_delete.IsChecked = true;
            }
            this.BtnDone.IsEnabled = true;
        }
        private void checkBox_delete_Unchecked(object sender, RoutedEventArgs e)
        {
            foreach (CommonObject.DeleteDeviceListViewData item in List_DeleteListView.Items)
            {
                // Removes the device of every unchecked item; removing a device that is not in
                // SelectedDevice leaves the list unchanged.
                if (item.isChecked == false)
                {
                    this.List_DeleteListView.SelectedItems.Remove(item);
                    this.List_DeleteListView.Items.Refresh();
                    var found = CommonObject.Instance.DeviceList.Find(device => device.DeviceID == item.DeviceID);
                    if (found != null)
                    {
                        SelectedDevice.Remove(found);
                    }
                }
            }
            // Any missing device clears the header; an empty selection also disables Done.
            if (SelectedDevice.Count != List_DeleteListView.Items.Count)
            {
                this.checkHeader_delete.IsChecked = false;
            }
            if (SelectedDevice.Count == 0)
            {
                this.checkHeader_delete.IsChecked = false;
                this.BtnDone.IsEnabled = false;
            }
        }
        #endregion

        private void DeleteDevice_Closing(object sender, CancelEventArgs e)
        {
            // Hides the dimming overlay on the main window, whichever button closed this window.
            _mainWindow.BackPanel.Visibility = Visibility.Hidden;
        }
    }
}
