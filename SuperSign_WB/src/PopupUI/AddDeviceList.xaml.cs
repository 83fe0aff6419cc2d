/*
 * Popup window for adding devices: the caller queues DeviceProperty objects with
 * SetDeviceProperty, and the user toggles between the network and serial views inside the View
 * panel. On confirm, each row of List_AddDevice is paired by index with a queued property and
 * added to the sensor list, the camera list, the delete list and the shared DeviceList, and the
 * property is sent to the DB target. Before each device is added, the count is checked against
 * MAX_DEVICE_COUNT. Closing the window by any path hides the main window's BackPanel.
 */
namespace SuperSign_WB.PopupUI
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Threading;
    using System.Windows;
    using System.Windows.Media;
    using SELSALIO.Driver.IPlugIn;
    using SuperSign_WB.CommonObject;

    /// <summary>
    /// AddDeviceList.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class AddDeviceList : Window
    {
        /// <summary>
        /// The three child views are created once in the constructor, so their state persists while
        /// the user switches between the network and serial tabs.
        /// </summary>
        private NetworkDevice m_NetworkView = null;
        private SerialDevice m_SerialView = null;
        private ScanNetworkDevice m_ScanNetworkDeviceView = null;
        private string m_strTitle = string.Empty;
        private MainWindow m_MainWindow = null;
        /// <summary>
        /// Pending properties, consumed by position in Btn_AddDone_Click, so the Nth call to
        /// SetDeviceProperty must match the Nth row of List_AddDevice; emptied when the add
        /// finishes.
        /// </summary>
        private List<DeviceProperty> m_deviceProperties = null;

        public AddDeviceList()
        {
            this.m_NetworkView = new NetworkDevice();
            this.m_SerialView = new SerialDevice();
            this.m_ScanNetworkDeviceView = new ScanNetworkDevice();
            this.m_strTitle = "SSP List";
            this.m_deviceProperties = new List<DeviceProperty>();
            // Window_Closing uses this reference to hide the main window's dim panel.
            this.m_MainWindow = Application.Current.MainWindow as MainWindow;
            this.InitializeComponent();
            this.InitView();
        }

        /// <summary>
        /// 화면 초기화
        /// </summary>
        private void InitView()
        {
            this.m_NetworkView.InitParentWndHandle(this);
            this.m_SerialView.InitParentWndHandle(this);
            this.m_ScanNetworkDeviceView.InitParentWndHandle(this);
        }

        /// <summary>
        ///  장치 더할 프라퍼티 세팅
        /// </summary>
        /// <param name="device"></param>
        public void SetDeviceProperty(DeviceProperty device)
        {
            this.m_deviceProperties.Add(device);
        }

        private void Button_Click_Network(object sender, RoutedEventArgs e)
        {
            this.BtnNetwork.IsDefault = true;
            this.BtnSerial.IsDefault = false;
            this.BtnNetwork.Background = new SolidColorBrush(Color.FromArgb(255, 250, 250, 251));
            this.BtnSerial.Background = new SolidColorBrush(Color.FromArgb(255, 106, 109, 112));

            // View holds one child at a time; the Contains check skips the clear-and-add when the
            // network view is already shown.
            if(!this.View.Children.Contains(m_NetworkView))
            {
                this.View.Children.Clear();
                this.View.Children.Add(m_NetworkView);
            }
        }

        private void Button_Click_Serial(object sender, RoutedEventArgs e)
        {
            this.BtnNetwork.IsDefault = false;
            this.BtnSerial.IsDefault = true;
            this.BtnNetwork.Background = new SolidColorBrush(Color.FromArgb(255, 106, 109, 112));
            this.BtnSerial.Background = new SolidColorBrush(Color.FromArgb(255, 250, 250, 251));

            // Same single-child swap as the network tab, here for the serial view.
            if(!this.View.Children.Contains(m_SerialView))
            {
                this.View.Children.Clear();
                this.View.Children.Add(m_SerialView);
            }
        }

        /// <summary>
        /// 서치 팝업 레이어 처리
        /// </summary>
        /// <returns></returns>
        private bool CheckAddFeature()
        {
            // Returns true while DeviceList is below MAX_DEVICE_COUNT. At or above it, a modal
            // notice is shown over the dimmed Scan_BackPanel and the result is false.
            bool isAllowed = false;
            if(Volatile.Read(ref CommonObject.Instance.DeviceList).Count >= CommonObject.Instance.MAX_DEVICE_COUNT)
            {
                DetailPopup warningPopup = new DetailPopup();
                warningPopup.Title.Content = (string)this.FindResource(PopupString.MESSAGE_BOX_TITLE_NOTIFY);   //  알림 
                warningPopup.TextBlock.Text = (string)this.FindResource(PopupString.POPUP_ADD_LIMIT_ONETHOUSAND);
                warningPopup.BtnCancel.Visibility = Visibility.Hidden;
                warningPopup.BtnOK.Content = (string)this.FindResource(PopupString.POPUP_OK);
                warningPopup.BtnOK.Margin = new Thickness(138, 106, 0, 0);
                warningPopup.Owner = this;
                this.Scan_BackPanel.Visibility = Visibility.Visible;
                // The popup hides the dim panel however it closes.
                bool? result = warningPopup.ShowDialog();

                // The panel is hidden here only when ShowDialog returns true.
                if((result == true) && (result != null))
                {
                    this.Scan_BackPanel.Visibility = Visibility.Hidden;
                }
            }
            else
            {
                isAllowed = true;
            }
            return isAllowed;
        }

        /// <summary>
        ///  결정 버튼 클릭시 장치 목록 추가
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_AddDone_Click(object sender, RoutedEventArgs e)
        {
            int checkNum = 0;
            try
            {
                // The limit is checked before each item, so a partial add is possible: with a
                // maximum of 1000, a count of 998 and three items, two are added, then the notice
                // appears and the loop stops.
                foreach(AddDeviceListViewData data in List_AddDevice.Items)
                {
                    if(CheckAddFeature() != true)
                    {
                        break;
                    }
                    var sensorData = new SensorDeviceListData();
                    // The number is Count + 1 read before the device is added. It is the same
                    // value for the sensor, camera and delete entries. For example, with 5 devices
                    // each entry gets 6, and the next item gets 7.
                    sensorData.Number = Volatile.Read(ref CommonObject.Instance.DeviceList).Count + 1;
                    sensorData.ModelName = data.ModelName;
                    sensorData.SetID = data.SetID;
                    sensorData.DeviceID = data.DeviceID;
                    sensorData.ConnectionType = data.ConnectionType;
                    sensorData.ConnectionInfo = data.ConnectionInfo;
                    sensorData.Tag = UIDefaultValue.DEFAULT_TAG;
                    sensorData.MacAddress = data.MacAddress;
                    CommonObject.Instance.SensorCalibrationView.List_DeviceListView.Items.Add(sensorData);
                    CommonObject.Instance.SensorCalibrationView.checkHeader_sensor.IsChecked = false;

                    var cameraData = new CameraDeviceListData();
                    cameraData.Number = Volatile.Read(ref CommonObject.Instance.DeviceList).Count + 1;
                    cameraData.ModelName = data.ModelName;
                    cameraData.ConnectionType = data.ConnectionType;
                    cameraData.MacAddress = data.MacAddress;
                    cameraData.ConnectionInfo = data.ConnectionInfo;
                    cameraData.SetID = data.SetID;
                    cameraData.DeviceID = data.DeviceID;
                    CommonObject.Instance.CameraCalibrationView.List_CameraDeviceList.Items.Add(cameraData);

                    var deleteData = new DeleteDeviceListViewData();
                    deleteData.Number = Volatile.Read(ref CommonObject.Instance.DeviceList).Count + 1;
                    deleteData.ModelName = data.ModelName;
                    deleteData.SetID = data.SetID;
                    deleteData.DeviceID = data.DeviceID;
                    deleteData.ConnectionType = data.ConnectionType;
                    deleteData.ConnectionInfo = data.ConnectionInfo;
                    deleteData.MacAddress = data.MacAddress;
                    Volatile.Read(ref CommonObject.Instance.DeleteDeviceViewList).Add(deleteData);

                    // This is set before the Add on the next line, so DeviceNumber equals the list
                    // count right after the add.
                    this.m_deviceProperties[checkNum].DeviceNumber = Volatile.Read(ref CommonObject.Instance.DeviceList).Count + 1;

                    Volatile.Read(ref CommonObject.Instance.DeviceList).Add(this.m_deviceProperties[checkNum]);

                    // The same object stored in DeviceList is sent to the DB target as
                    // ADD_NEW_DEVICE.
                    CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_DB, EventCommandType.CMD_SetValue, null, DataControlCommand.ADD_NEW_DEVICE, this.m_deviceProperties[checkNum]);
                    checkNum++;
                }
            }
            catch(Exception)
            {
            }
            finally
            {
                // This runs whether the loop finishes, stops at the limit or throws. It empties
                // the queue and closes the window with DialogResult true.
                this.m_deviceProperties.Clear();
                DialogResult = true;
                this.Close();
            }
        }

        /// <summary>
        ///  취소 버튼 클릭시 취소
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_AddCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel also reports DialogResult true, like a confirmed add, but adds nothing and
            // leaves m_deviceProperties as queued.
            DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// 창 닫힘 이벤트
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            this.m_MainWindow.BackPanel.Visibility = Visibility.Hidden;
        }

        private class AddDeviceItem
        {
            public int Number { get; set; }
            public string ModelName { get; set; }
            public string ConnectionInfo { get; set; }
            public bool IsChecked { get; set; }
        }
    }
}
