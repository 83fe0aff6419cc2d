/*
 * Holds one device entry with a tag and a check flag as plain get/set properties over private
 * fields, with no validation, so strings start null, Number at 0 and isChecked at false.
 */
namespace SuperSign_WB.CommonObject
{
	public class SensorDeviceListData
	{
		private int number;

		private string modelName;

		private string setID;

		private string connectionType;

		private string connectionInfo;

		private string macAddress;

		/// <summary>
		/// No default tag is applied here; Tag stays null until a caller sets it.
		/// </summary>
		private string tag;

		private bool isCheckedValue;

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

		public string Tag
		{
			get
			{
				return tag;
			}
			set
			{
				tag = value;
			}
		}

		/// <summary>
		/// Lowercase property name over the isCheckedValue field; bindings must use isChecked as
		/// written.
		/// </summary>
		public bool isChecked
		{
			get
			{
				return isCheckedValue;
			}
			set
			{
				isCheckedValue = value;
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
		public SensorDeviceListData()
		{
		}
	}
}
