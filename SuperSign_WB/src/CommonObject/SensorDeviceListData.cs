namespace SuperSign_WB.CommonObject
{
	/// <summary>
	/// Row data for the measuring-sensor list; isChecked holds the row's check state so the
	/// selection survives when rows are rebuilt or reordered.
	/// </summary>
	public class SensorDeviceListData
	{
		private int number;

		private string modelName;

		private string setID;

		private string connectionType;

		private string connectionInfo;

		private string macAddress;

		/// <summary>
		/// Tag is stored as given; UIDefaultValue.DEFAULT_TAG is the shared default, but nothing
		/// here applies it, so a new row's tag is null until set.
		/// </summary>
		private string tag;

		private bool isCheckedValue;

		/// <summary>
		/// DeviceID, not Number, is the field that stays with the device when the list is
		/// renumbered.
		/// </summary>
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

		public string Tag
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return tag;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				tag = value;
			}
		}

		/// <summary>
		/// The property starts with a lowercase letter, so any binding or lookup must use that
		/// exact name.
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
		/// All strings start null and isChecked false, so a new row begins unchecked.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public SensorDeviceListData()
		{
		}
	}
}
