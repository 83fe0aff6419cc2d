/*
 * Holds one device entry as plain get/set properties over private fields, with no validation or
 * change notification, so every string stays null and Number stays 0 until a caller sets it.
 */
namespace SuperSign_WB.CommonObject
{
	public class AddDeviceListViewData
	{
		/// <summary>
		/// Plain int with no uniqueness or range check.
		/// </summary>
		private int number;

		private string modelName;

		private string connectionType;

		private string connectionInfo;

		private string macAddress;

		private string setID;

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
		/// Assigns nothing; unset properties keep their defaults.
		/// </summary>
		public AddDeviceListViewData()
		{
		}
	}
}
