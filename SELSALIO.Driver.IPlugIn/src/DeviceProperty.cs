namespace SELSALIO.Driver.IPlugIn
{
    /// <summary>
    /// Set device's information including connection type and communication property.
    /// </summary>
    public class DeviceProperty
    {
        /// <summary>
        /// Only the two sub-property references are volatile, so a thread always reads the latest
        /// object assigned to them. The other fields carry no such guarantee.
        /// </summary>
        private volatile NetworkProperty _networkInfo;
        private volatile SerialProperty _serialInfo;

        private int _deviceNumber;
        private string _deviceId;
        private string _macAddress;
        private string _setId;
        private string _connectionType;
        private int _timeout;
        private string _modelName;
        private string _tag;

        /// <summary>
        /// Set/Get device's order number of Setting Data list.
        /// </summary>
        public int DeviceNumber { get { return _deviceNumber; } set { _deviceNumber = value; } }

        /// <summary>
        /// Set/Get device id (Name of device)
        /// </summary>
        public string DeviceID { get { return _deviceId; } set { _deviceId = value; } }

        /// <summary>
        /// Set/Get physical network address
        /// </summary>
        public string MacAddress { get { return _macAddress; } set { _macAddress = value; } }

        /// <summary>
        /// Set/Get Set ID of monitor
        /// </summary>
        public string SetID { get { return _setId; } set { _setId = value; } }

        /// <summary>
        /// Set/Get Serial or Network. The value could be 'Serial' or 'Network'
        /// </summary>
        public string ConnectionType { get { return _connectionType; } set { _connectionType = value; } }

        /// <summary>
        /// Set/Get connection timeout
        /// </summary>
        public int TimeOut { get { return _timeout; } set { _timeout = value; } }

        /// <summary>
        /// Set/Get device model name
        /// </summary>
        public string ModelName { get { return _modelName; } set { _modelName = value; } }

        public string Tag { get { return _tag; } set { _tag = value; } }

        /// <summary>
        /// Set/Get network property.
        /// </summary>
        public NetworkProperty NetworkProperty { get { return _networkInfo; } set { _networkInfo = value; } }

        /// <summary>
        /// Set/Get serial property.
        /// </summary>
        public SerialProperty SerialProperty { get { return _serialInfo; } set { _serialInfo = value; } }


        /// <summary>
        /// Both sub-properties are created whatever ConnectionType holds. A new instance never
        /// returns null for NetworkProperty or SerialProperty unless a caller assigns null later.
        /// </summary>
        public DeviceProperty()
        {
            _networkInfo = new NetworkProperty();
            _serialInfo = new SerialProperty();
        }
    }
}
