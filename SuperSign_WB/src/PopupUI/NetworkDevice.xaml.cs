#region Using Directives

using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using SELSALIO.Driver.IPlugIn;

using SuperSign_WB.Helper;
using SuperSign_WB.CommonObject;

#endregion

namespace SuperSign_WB.PopupUI
{
	/// <summary>
	/// NetworkDevice.xaml에 대한 상호 작용 논리
	/// </summary>
	public partial class NetworkDevice : UserControl              
	{
		/// <summary>
		/// 초기화
		/// </summary>
		public NetworkDevice()
		{			
			m_MainWindow = Application.Current.MainWindow as MainWindow;

			this.InitializeComponent();


			// Checking Manual raises Rbtn_Manual_Checked, so the initial enabled state comes from
			// that handler rather than from XAML.
			Rbtn_Manual.IsChecked = true;
		}
        /// <summary>
        /// Purpose : xaml에서 사용하는 메세지는 UI 스레드에서 보내기 때문에 UI 스레드와 연관된 Dispatcher가 걸려 있는 동안
        /// 다른 Event가 실행되지 못함 따라서 m_ParentWndHandle를 초기화해서 연결 할 필요가 있음
        /// </summary>
        /// <param name="handle">Add Device List 페이지의 핸들</param>
        public void InitParentWndHandle(AddDeviceList handle)
        {
            m_ParentWndHandle = handle;
        }

		/// <summary>
		/// 라디버튼 Scan 클릭시 발생하는 이벤트
		/// </summary>
		/// <param name="sender">이벤트 처리</param>
		/// <param name="e">이벤트 처리</param>
		private void Rbtn_Scan_Checked(object sender, RoutedEventArgs e)
		{
			// Scan mode disables manual entry, so Btn_Add cannot run with a half-filled address
			// while scanning.
			Btn_Scan.IsEnabled       = true;
			Spin_Port.IsEnabled      = false;
			Btn_Add.IsEnabled        = false;
			Txt_IpAddress.IsEnabled  = false;             
			Spin_TimeOut.IsEnabled   = false;

			// The dot separators inside the IP control are painted grey to match the disabled
			// fields; Manual mode restores them to white.
			Txt_IpAddress.dot1.Background = new SolidColorBrush(Color.FromArgb(255, 245, 245, 245));
			Txt_IpAddress.dot2.Background = new SolidColorBrush(Color.FromArgb(255, 245, 245, 245));
			Txt_IpAddress.dot3.Background = new SolidColorBrush(Color.FromArgb(255, 245, 245, 245));
		}

		/// <summary>
		/// 라디버튼 Maunal 클릭시 발생하는 이벤트
		/// </summary>
		/// <param name="sender">이벤트 처리</param>
		/// <param name="e">이벤트 처리</param>
		private void Rbtn_Manual_Checked(object sender, RoutedEventArgs e)
		{
			Btn_Scan.IsEnabled       = false;
			Spin_Port.IsEnabled      = true;
			Btn_Add.IsEnabled        = true; 
			Txt_IpAddress.IsEnabled  = true; 			
			Spin_TimeOut.IsEnabled   = true;

			Txt_IpAddress.dot1.Background = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
			Txt_IpAddress.dot2.Background = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
			Txt_IpAddress.dot3.Background = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
		}

		/// <summary>
		/// Manual Add버튼을 눌렀을때 발생되는 이벤트
		/// </summary>
		/// <param name="sender">이벤트 처리</param>
		/// <param name="e">이벤트 처리</param>
		private void Btn_Add_Click(object sender, RoutedEventArgs e)
		{
			int errorInfoCount = 0;									// 오류 발생정보
			int macduplicate   = 0;									// MAC Address 중복
			DeviceProperty driverInformation = new DeviceProperty();

			driverInformation.ConnectionType        = UICommonString.CONNECTION_TYPE_NETWORK;
			driverInformation.NetworkProperty.IpAddress = Txt_IpAddress.Text;
			driverInformation.NetworkProperty.Port  = Int32.Parse(Spin_Port.Text);
			// Int32.Parse throws FormatException on an empty or non-numeric spinner text, so the
			// handler aborts before any driver call.
			driverInformation.TimeOut               = Int32.Parse(Spin_TimeOut.Text);
			driverInformation.Tag                   = UIDefaultValue.DEFAULT_TAG;

			// The MAC must be empty before the Get calls, because the driver reads this same
			// DeviceProperty when answering SetID and ModelName.
			driverInformation.MacAddress = string.Empty;					// 비어있는 값으로 Driver의 GetDeviceInfo()에서 사용
			driverInformation.SetID = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Registration,
																							EventCommandType.CMD_GetValue,
																							FeatureList.FEATURE_SET_ID,
																							null,
																							driverInformation);

			if (driverInformation.SetID == null)
			{
				errorInfoCount++;
			}

			driverInformation.ModelName = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Registration,
																								  EventCommandType.CMD_GetValue,
																								  FeatureList.FEATURE_MODEL_NAME,
																								  null,
																								  driverInformation);

			if (driverInformation.ModelName == null)
			{
				errorInfoCount++;
			}

			driverInformation.MacAddress = (string)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Registration,
																								  EventCommandType.CMD_GetValue,
																								  FeatureList.FEATURE_MAC_ADDRESS,
																								  null,
																								  driverInformation);


			if (driverInformation.MacAddress == null)
			{
				errorInfoCount++;
			}

			//Driver의 DriverInformation의 DeviceProperty 참고하여 MAC Address 중복 여부 확인
			bool bIsConnected = CheckMacAddress(driverInformation.MacAddress);
			if (bIsConnected == true)
			{
				macduplicate++;
			}

			// If information is missing and the MAC also duplicates, confirming the retry popup
			// does not return here; control falls through so the duplicate popup is shown as well.
			if (0 < errorInfoCount)
			{
				// IP가 존재하지 않습니다.
				DetailPopup popup = new DetailPopup();
				popup.Title.Content = (string)FindResource(UIPopupString.POPUP_TITLE_3_LEAVE_DEVICE);              
				popup.TextBlock.Text = (string)FindResource(UIPopupString.POPUP_CONTENT_1_INFO_LEAVE);
				popup.BtnCancel.Visibility = Visibility.Hidden;
				popup.BtnOK.Content = (string)FindResource(UIPopupString.POPUP_BUTTON_1_RETRY);
				popup.BtnOK.Margin = new Thickness(138, 106, 0, 0);
				popup.Owner = m_MainWindow;

				m_ParentWndHandle.Scan_BackPanel.Visibility = Visibility.Visible;
				if ((bool)popup.ShowDialog())
				{
					m_ParentWndHandle.Scan_BackPanel.Visibility = Visibility.Hidden;

					// With missing information alone, a confirmed popup ends the add.
					if (0 == macduplicate)
					{
						return;
					}
				}
				else
				{
					// A popup closed without confirming ends the add too, so a device with a null
					// SetID, ModelName or MacAddress is never registered.
					m_ParentWndHandle.Scan_BackPanel.Visibility = Visibility.Hidden;
					return;
				}
			}

			if (0 < macduplicate)
			{
				// MAC Address 중복
				DetailPopup popup = new DetailPopup();
				popup.Title.Content = (string)FindResource(UIPopupString.POPUP_TITLE_3_LEAVE_DEVICE_2);
				popup.TextBlock.Text = (string)FindResource(UIPopupString.POPUP_CONTENT_2_INFO_DUPLICATE);
				popup.BtnCancel.Visibility = Visibility.Hidden;
				popup.BtnOK.Content = (string)FindResource(UIPopupString.POPUP_BUTTON_1_RETRY);
				popup.BtnOK.Margin = new Thickness(138, 106, 0, 0);
				popup.Owner = m_MainWindow;

				m_ParentWndHandle.Scan_BackPanel.Visibility = Visibility.Visible;
				// However the popup closes, a duplicate is not added.
				popup.ShowDialog();
				m_ParentWndHandle.Scan_BackPanel.Visibility = Visibility.Hidden;
				return;
			}

			RegisterDevice(driverInformation);
		}

		/// <summary>
		/// Puts a display that answered into the Add Device list; the scan adds its displays here too.
		/// </summary>
		public static void RegisterDevice(DeviceProperty driverInformation)
		{
			// 장치 등록이 가능
			driverInformation.DeviceNumber = m_ParentWndHandle.List_AddDevice.Items.Count + 1;
			// A fresh GUID's 16 bytes encode to a 24-character Base64 ID, unique per added device.
			driverInformation.DeviceID = Convert.ToBase64String(Guid.NewGuid().ToByteArray());

			m_ParentWndHandle.SetDeviceProperty(driverInformation);




            AddDeviceListViewData addDeviceListViewData = new AddDeviceListViewData();
            // Count is still unchanged here because Items.Add runs last, so Number equals
            // DeviceNumber set above.
            addDeviceListViewData.Number = m_ParentWndHandle.List_AddDevice.Items.Count + 1;
            addDeviceListViewData.ModelName = driverInformation.ModelName;
            addDeviceListViewData.ConnectionType = UICommonString.CONNECTION_TYPE_NETWORK;
            addDeviceListViewData.ConnectionInfo = driverInformation.NetworkProperty.IpAddress;
            addDeviceListViewData.MacAddress = driverInformation.MacAddress;
            addDeviceListViewData.SetID = driverInformation.SetID;
            addDeviceListViewData.DeviceID = driverInformation.DeviceID;

            m_ParentWndHandle.List_AddDevice.Items.Add(addDeviceListViewData);
        }


        #region MAC Address 중복검사
        /// <summary>
        /// Returns true when the MAC matches a network-type entry either among devices already
        /// registered or among rows pending in the Add Device list; other connection types with the
        /// same MAC are ignored.
        /// </summary>
        public static bool CheckMacAddress(string macAddress)
        {
            // Driver의 DriverInformation의 DeviceProperty 참고하여 MAC Address 중복 여부 확인
            bool isConnected     = false;
            DeviceProperty find  = CommonObject.Instance.DeviceList.
                                        Find(device => macAddress == device.MacAddress &&
                                             device.ConnectionType == UICommonString.CONNECTION_TYPE_NETWORK);

            if (find != null)
            {
                isConnected = true;
            }
            else
            {
                isConnected = false;
            }

            // Add Device 화면에 등록된 MAC Address 중복 여부 확인
            foreach (AddDeviceListViewData existing in m_ParentWndHandle.List_AddDevice.Items)
            {                
                if (existing.MacAddress        == macAddress && 
                    existing.ConnectionType    == UICommonString.CONNECTION_TYPE_NETWORK)
                {
                    isConnected = true;
                }
            }

            return isConnected;
        }
        #endregion

		/// <summary>
		/// Scan 버튼을 눌렀을때 발생되는 이벤트
		/// </summary>
		/// <param name="sender">이벤트 처리</param>
		/// <param name="e">이벤트 처리</param>
		private void Btn_Scan_Click(object sender, RoutedEventArgs e)
		{
			ScanNetworkDevice popup = new ScanNetworkDevice();
			popup.Owner = m_MainWindow;
			m_ParentWndHandle.Scan_BackPanel.Visibility = Visibility.Visible;
			// The scan dialog hides the back panel however it closes.
			if ((bool)popup.ShowDialog())
			{
				m_ParentWndHandle.Scan_BackPanel.Visibility = Visibility.Hidden;
			}
		}
        MainWindow m_MainWindow;
        /// <summary>
        /// Static, so every NetworkDevice instance shares the last handle passed to
        /// InitParentWndHandle; it must be set before any Add or Scan click, since those handlers
        /// dereference it without a null check.
        /// </summary>
        static AddDeviceList m_ParentWndHandle;



	}
}
