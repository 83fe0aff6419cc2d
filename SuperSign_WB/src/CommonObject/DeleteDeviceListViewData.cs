/*
 * Holds one device entry plus a check flag as get/set properties over private fields, with no
 * validation, so strings start null, Number at 0 and the flag at false.
 */
namespace SuperSign_WB.CommonObject
{
	public class DeleteDeviceListViewData
	{
		private int number;

		private string modelName;

		private string connectionType;

		private string connectionInfo;

		private string setID;

		private bool isCheckedValue;

		private string macAddress;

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

		/// <summary>
		/// The property is named isChecked while its field is isCheckedValue; anything binding to
		/// it must use the lowercase property name.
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
		public DeleteDeviceListViewData()
		{
		}
	}
}
