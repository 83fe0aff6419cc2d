/*
 * A user control for registering a device reached over a serial port. On construction it fills the
 * set-ID and COM-port lists and locks the other serial setting lists. When Add is clicked it
 * builds a serial DeviceProperty from the selections and asks the driver for the device's model
 * name and MAC address. If either is missing it shows a warning popup. Otherwise it hands the
 * property to the owning AddDeviceList and appends a matching row to that window's list. The
 * owning window is kept in a static field that the click handler relies on.
 */
namespace SuperSign_WB.PopupUI
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    using SuperSign_WB.CommonObject;
    using SuperSign_WB.Helper;

    /// <summary>
    /// SerialDevice.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class SerialDevice : UserControl
    {
        /// <summary>
        /// Used only as the owner of the warning popup so that it opens modally over the main
        /// window.
        /// </summary>
        private MainWindow mainWindow;

        /// <summary>
        /// Backs the set-ID list and holds 1 through Instance.MAX_DEVICE_COUNT; with a maximum of 4
        /// it would hold 1, 2, 3, 4.
        /// </summary>
        private List<int> List_Set = new List<int>();

        /// <summary>
        /// Static, so it is shared by every SerialDevice instance, and the last handle passed in
        /// wins. It must be set through InitParentWndHandle before Add is clicked, because the
        /// click handler reads its panel and list.
        /// </summary>
        private static AddDeviceList parentWndHandle;

        private string stringMessage = string.Format("");


        public SerialDevice()
        {
            this.mainWindow = Application.Current.MainWindow as MainWindow;

            this.InitializeComponent();

            this.InitSerialComponent();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="handle"></param>
        public void InitParentWndHandle(AddDeviceList handle)
        {
            parentWndHandle = handle;
        }

        /// <summary>
        /// Serial 관련 UI 
        /// </summary>
        private void InitSerialComponent()
        {
            // SetID
            for (int n = 1; n <= Instance.MAX_DEVICE_COUNT; n++)
            {
                // The list starts at 1, so with SelectedIndex 0 the default set ID is 1.
                this.List_Set.Add(n);
            }

            this.Cmb_SetID.ItemsSource = this.List_Set;
            this.Cmb_SetID.SelectedIndex = 0;

            // COM Port
            string[] portNames = System.IO.Ports.SerialPort.GetPortNames();
            // The default string sort compares character by character, so COM1, COM10, COM2 comes
            // out in that order, not numerically.
            Array.Sort(portNames);
            // Every port name is offered in sorted order, the first selected. With no ports the Add
            // button stays disabled, so the click handler can assume a selected port.
            if (portNames.Count() > 0)
            {
                foreach (string portName in portNames)
                    this.Cmb_ComPort.Items.Add(portName);
                this.Cmb_ComPort.SelectedIndex = 0;
                this.Btn_SerialAdd.IsEnabled = true;
            }
            else
            {
                this.Btn_SerialAdd.IsEnabled = false;
            }

            // Each serial setting list gets one item, which is selected and then locked. The click
            // handler still reads SelectedItem from these lists, which is why an item must be
            // selected.
            this.Cmb_BaudRate.Items.Add("");
            this.Cmb_BaudRate.SelectedIndex = 0;
            this.Cmb_BaudRate.IsEnabled = false;

            this.Cmb_DataBit.Items.Add("");
            this.Cmb_DataBit.SelectedIndex = 0;
            this.Cmb_DataBit.IsEnabled = false;

            this.Cmb_Parity.Items.Add("");
            this.Cmb_Parity.SelectedIndex = 0;
            this.Cmb_Parity.IsEnabled = false;

            this.Cmb_StopBits.Items.Add("");
            this.Cmb_StopBits.SelectedIndex = 0;
            this.Cmb_StopBits.IsEnabled = false;
        }

        /// <summary>
        /// INPUT Add 버튼 Click Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_SerialAdd_Click(object sender, RoutedEventArgs e)
        {
            int serialError = 0;
            SELSALIO.Driver.IPlugIn.DeviceProperty property = new SELSALIO.Driver.IPlugIn.DeviceProperty();
            property.ConnectionType = UICommonString.CONNECTION_TYPE_SERIAL;
            property.SerialProperty.PortName = this.Cmb_ComPort.SelectedItem.ToString();
            property.SerialProperty.BaudRate = this.Cmb_BaudRate.SelectedItem.ToString();
            property.SerialProperty.DataBits = this.Cmb_DataBit.SelectedItem.ToString();
            property.SerialProperty.StopBits = this.Cmb_StopBits.SelectedItem.ToString();
            // Unlike the other settings, parity is sent as the selected index turned into text, so
            // index 0 becomes "0".
            property.SerialProperty.Parity = this.Cmb_Parity.SelectedIndex.ToString();
            // If the time-out text is not a whole number, int.Parse throws before any driver query
            // is made.
            property.TimeOut = int.Parse(this.Toolkit_TimeOut.Text);
            property.SetID = this.Cmb_SetID.SelectedItem.ToString();
            property.Tag = UIDefaultValue.DEFAULT_TAG;

            property.MacAddress = string.Empty;

            // Name과 MAC 정보를 읽어오고..
            property.ModelName = (string)Instance.DriverInterface.SendEvent(
                SELSALIO.Driver.IPlugIn.EventTarget.Target_Registration,
                SELSALIO.Driver.IPlugIn.EventCommandType.CMD_GetValue,
                FeatureList.FEATURE_MODEL_NAME,
                null,
                property);

            // A null reply from the driver counts as one error. The MAC query below still runs, so
            // the error count ends at 0, 1 or 2.
            if (property.ModelName == null)
            {
                serialError += 1;
            }

            property.MacAddress = (string)Instance.DriverInterface.SendEvent(
                SELSALIO.Driver.IPlugIn.EventTarget.Target_Registration,
                SELSALIO.Driver.IPlugIn.EventCommandType.CMD_GetValue,
                FeatureList.FEATURE_MAC_ADDRESS,
                null,
                property);

            if (property.MacAddress == null)
            {
                serialError += 1;
            }

            // Any error, whether one value or both are missing, leads to the same warning.
            if (serialError > 0)
            {
                DetailPopup popup = new DetailPopup();
                popup.Title.Content = (string)this.FindResource("");
                popup.TextBlock.Text = (string)this.FindResource("");
                popup.BtnCancel.Visibility = Visibility.Hidden;
                popup.BtnOK.Content = (string)this.FindResource("");
                popup.BtnOK.Margin = new Thickness(138, 106, 0, 0);
                popup.Owner = this.mainWindow;

                // The parent's back panel is shown while the modal popup is open.
                parentWndHandle.Scan_BackPanel.Visibility = Visibility.Visible;
                popup.ShowDialog();

                // However the warning closes, the back panel is hidden and the add abandoned, so
                // a device with missing values is never added.
                parentWndHandle.Scan_BackPanel.Visibility = Visibility.Hidden;
                return;
            }

            // Numbers follow the current row count. With 2 rows already listed, the new device
            // gets 3.
            property.DeviceNumber = parentWndHandle.List_AddDevice.Items.Count + 1;
            // A new GUID's 16 bytes in Base64 give a 24-character ID that is unique for each add,
            // even for the same port.
            property.DeviceID = Convert.ToBase64String(Guid.NewGuid().ToByteArray());

            // This runs before the row is added, so the count here and the one used for
            // data.Number below are the same, and the property's DeviceNumber matches the row's
            // Number.
            parentWndHandle.SetDeviceProperty(property);
            
            AddDeviceListViewData data = new AddDeviceListViewData();

            data.Number = parentWndHandle.List_AddDevice.Items.Count + 1;
            data.ModelName = property.ModelName;
            data.ConnectionType = UICommonString.CONNECTION_TYPE_SERIAL;
            data.ConnectionInfo = property.SerialProperty.PortName;
            data.MacAddress = property.MacAddress;
            data.SetID = property.SetID;
            data.DeviceID = property.DeviceID;

            parentWndHandle.List_AddDevice.Items.Add(data);
            // After the add, the new row is the last item, so the list scrolls to show it.
            parentWndHandle.List_AddDevice.ScrollIntoView(parentWndHandle.List_AddDevice.Items[parentWndHandle.List_AddDevice.Items.Count - 1]);
        }
    }
}
