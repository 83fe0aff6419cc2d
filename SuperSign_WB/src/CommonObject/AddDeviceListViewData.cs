namespace SuperSign_WB.CommonObject
{
	/// <summary>
	/// Row data for the add-device list view; every field is a plain value with no validation, so
	/// empty or null strings pass through unchanged.
	/// </summary>
	public class AddDeviceListViewData
	{
		/// <summary>
		/// Number is a display position only; nothing here keeps it unique or in sequence.
		/// </summary>
		private int number;

		private string modelName;

		/// <summary>
		/// Holds whatever label the caller assigns; the labels in UICommonString are the shared
		/// values for this field.
		/// </summary>
		private string connectionType;

		private string connectionInfo;

		private string macAddress;

		private string setID;

		private string deviceID;

		public int Number
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return number;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				number = value;
			}
		}

		public string ModelName
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return modelName;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				modelName = value;
			}
		}

		public string ConnectionType
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return connectionType;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				connectionType = value;
			}
		}

		public string ConnectionInfo
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return connectionInfo;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				connectionInfo = value;
			}
		}

		public string MacAddress
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return macAddress;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				macAddress = value;
			}
		}

		public string SetID
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return setID;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				setID = value;
			}
		}

		public string DeviceID
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return deviceID;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				deviceID = value;
			}
		}

		/// <summary>
		/// Leaves Number at zero and every string null until the caller fills them.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public AddDeviceListViewData()
		{
		}
	}
}
