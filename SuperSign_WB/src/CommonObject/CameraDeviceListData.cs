/*
 * Same shape as the other device-row holders here, plus a selection flag: eight get/set properties
 * over private fields with no checks, so strings start null, Number at 0 and IsSelected at false.
 */
namespace SuperSign_WB.CommonObject
{
	public class CameraDeviceListData
	{
		private int number;

		private string modelName;

		private string connectionType;

		private string connectionInfo;

		private string setID;

		private string macAddress;

		/// <summary>
		/// Only stored; nothing in this type reacts when it changes.
		/// </summary>
		private bool isSelected;

		private string deviceID;

		public int Number
		{
			get
			{
				return number;
			}
			set
			{
				number = value;
			}
		}

		public string ModelName
		{
			get
			{
				return modelName;
			}
			set
			{
				modelName = value;
			}
		}

		public string ConnectionType
		{
			get
			{
				return connectionType;
			}
			set
			{
				connectionType = value;
			}
		}

		public string ConnectionInfo
		{
			get
			{
				return connectionInfo;
			}
			set
			{
				connectionInfo = value;
			}
		}

		public string SetID
		{
			get
			{
				return setID;
			}
			set
			{
				setID = value;
			}
		}

		public string MacAddress
		{
			get
			{
				return macAddress;
			}
			set
			{
				macAddress = value;
			}
		}

		public bool IsSelected
		{
			get
			{
				return isSelected;
			}
			set
			{
				isSelected = value;
			}
		}

		public string DeviceID
		{
			get
			{
				return deviceID;
			}
			set
			{
				deviceID = value;
			}
		}

		/// <summary>
		/// Leaves all fields at their defaults.
		/// </summary>
		public CameraDeviceListData()
		{
		}
	}
}
