namespace SuperSign_WB.CommonObject
{
	/// <summary>
	/// Row data for the camera list; IsSelected holds the row's selection state, and the other
	/// fields mirror those of the sensor and device rows.
	/// </summary>
	public class CameraDeviceListData
	{
		private int number;

		private string modelName;

		private string connectionType;

		private string connectionInfo;

		private string setID;

		private string macAddress;

		/// <summary>
		/// Starts false; nothing in this class keeps only one camera selected, so any such limit is
		/// left to the caller.
		/// </summary>
		private bool isSelected;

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

		public bool IsSelected
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return isSelected;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				isSelected = value;
			}
		}

		/// <summary>
		/// DeviceID stays the same when rows are renumbered or reordered, unlike Number.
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
		/// Leaves every string null and IsSelected false until the caller assigns them.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public CameraDeviceListData()
		{
		}
	}
}
