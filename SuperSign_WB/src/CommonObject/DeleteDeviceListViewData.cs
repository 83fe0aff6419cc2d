namespace SuperSign_WB.CommonObject
{
	/// <summary>
	/// Row data for the delete-device list; isChecked holds the row's check state between list
	/// refreshes.
	/// </summary>
	public class DeleteDeviceListViewData
	{
		private int number;

		private string modelName;

		private string connectionType;

		private string connectionInfo;

		private string setID;

		/// <summary>
		/// Starts false, so a newly built row is left unchecked until the user or caller sets it.
		/// </summary>
		private bool isCheckedValue;

		private string macAddress;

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

		/// <summary>
		/// Lowercase name matches the sensor row's property, so code that binds either type by name
		/// uses the same spelling.
		/// </summary>
		public bool isChecked
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return isCheckedValue;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				isCheckedValue = value;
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

		/// <summary>
		/// DeviceID is kept with the row so a checked row still names its device after the list is
		/// renumbered or reordered.
		/// </summary>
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
		/// Strings stay null and isChecked false until assigned.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public DeleteDeviceListViewData()
		{
		}
	}
}
