using System.Net;
using System.Threading.Tasks;
using System.Windows;
using SELSALIO.Driver.IPlugIn;
using SuperSign_WB.CommonObject;
using SuperSign_WB.Helper;

namespace SuperSign_WB.PopupUI
{
    /// <summary>
    /// Looks for displays in an address range and adds those that answer to the Add Device list,
    /// as the manual Add does.
    /// </summary>
    public partial class ScanNetworkDevice : Window
    {
        /// <summary>
        /// Static, like NetworkDevice's: every scan dialog adds to the Add Device list last handed
        /// in.
        /// </summary>
        static AddDeviceList m_ParentWndHandle;

        public ScanNetworkDevice()
        {
            InitializeComponent();
        }

        public void InitParentWndHandle(AddDeviceList handle)
        {
            m_ParentWndHandle = handle;
        }

        private async void Btn_Start_Click(object sender, RoutedEventArgs e)
        {
            IPAddress first, last;
            if (!IPAddress.TryParse(Txt_StartIpAddress.Text, out first) || !IPAddress.TryParse(Txt_EndIpAddress.Text, out last)
                || Spin_Port.Value == null || Spin_TimeOut.Value == null)
            {
                return;
            }
            uint start = ToNumber(first), end = ToNumber(last);
            if (end < start)
            {
                return;
            }
            int port = Spin_Port.Value.Value, timeOut = Spin_TimeOut.Value.Value;

            Btn_Start.IsEnabled = Btn_Close.IsEnabled = false;
            Progress_Scan.Minimum = start;
            Progress_Scan.Maximum = end;
            for (uint address = start; address <= end && address >= start; address++)
            {
                Progress_Scan.Value = address;
                string ip = new IPAddress(new[] { (byte)(address >> 24), (byte)(address >> 16), (byte)(address >> 8), (byte)address }).ToString();
                DeviceProperty device = await Task.Run(() => ReadDevice(ip, port, timeOut));
                if (device != null && !NetworkDevice.CheckMacAddress(device.MacAddress))
                {
                    NetworkDevice.RegisterDevice(device);
                }
            }
            Btn_Start.IsEnabled = Btn_Close.IsEnabled = true;
        }

        /// <summary>
        /// The display at ip with its Set ID, model name and MAC address, or null when it does not
        /// answer all three.
        /// </summary>
        private static DeviceProperty ReadDevice(string ip, int port, int timeOut)
        {
            DeviceProperty device = new DeviceProperty();
            device.ConnectionType = UICommonString.CONNECTION_TYPE_NETWORK;
            device.NetworkProperty.IpAddress = ip;
            device.NetworkProperty.Port = port;
            device.TimeOut = timeOut;
            device.Tag = UIDefaultValue.DEFAULT_TAG;
            device.MacAddress = string.Empty;
            device.SetID = (string)Instance.DriverInterface.SendEvent(EventTarget.Target_Registration, EventCommandType.CMD_GetValue, FeatureList.FEATURE_SET_ID, null, device);
            if (device.SetID == null) return null;
            device.ModelName = (string)Instance.DriverInterface.SendEvent(EventTarget.Target_Registration, EventCommandType.CMD_GetValue, FeatureList.FEATURE_MODEL_NAME, null, device);
            device.MacAddress = (string)Instance.DriverInterface.SendEvent(EventTarget.Target_Registration, EventCommandType.CMD_GetValue, FeatureList.FEATURE_MAC_ADDRESS, null, device);
            return device.ModelName == null || device.MacAddress == null ? null : device;
        }

        /// <summary>
        /// The address as a number in host order, so a range can be counted through.
        /// </summary>
        private static uint ToNumber(IPAddress address)
        {
            byte[] bytes = address.GetAddressBytes();
            return (uint)(bytes[0] << 24 | bytes[1] << 16 | bytes[2] << 8 | bytes[3]);
        }

        private void Btn_Close_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        /// <summary>
        /// Hides the overlay its caller shows however the dialog closes.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            DetailPopup.HideOverlay(m_ParentWndHandle);
        }
    }
}
