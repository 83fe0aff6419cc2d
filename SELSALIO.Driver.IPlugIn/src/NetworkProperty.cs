using System.Net.Sockets;

namespace SELSALIO.Driver.IPlugIn
{
   /// <summary>
   /// Plain holder for one TCP device connection; nothing here opens, checks or closes the socket.
   /// </summary>
   public class NetworkProperty
    {
        private Socket _ClientSocket;
        /// <summary>
        /// 사용될 클라이언트 소켓을 뜻한다. (장비와 입력에 사용됨)
        /// </summary>
        public Socket ClientSocket { get { return _ClientSocket; } set { _ClientSocket = value; } }

        private string _IpAddress;

        /// <summary>
        /// 사용할 장비의 아이피
        /// </summary>
        public string IpAddress { get { return _IpAddress; } set { _IpAddress = value; } }

        private int _Port;
        /// <summary>
        /// 사용할 장비의 포트
        /// </summary>
        public int Port { get { return _Port; } set { _Port = value; } }

        /// <summary>
        /// Only a flag set by whoever manages the socket; it is not read from ClientSocket, so the
        /// two can disagree.
        /// </summary>
        private bool _IsConnection;
        /// <summary>
        /// 사용할 장비와 연결여부
        /// </summary>
        public bool IsConnection { get { return _IsConnection; } set { _IsConnection = value; } }

        /// <summary>
        /// Holds the last data received from the device as text; each assignment replaces the
        /// previous value.
        /// </summary>
        private string _ReceiveData;
        /// <summary>
        /// 디바이스가 보낸 데이터
        /// </summary>
        public string ReceiveData { get  { return _ReceiveData; } set  { _ReceiveData = value; } }
    }

    /// <summary>
    /// All serial settings are kept as strings, so the consumer must parse them, for example "9600"
    /// to an int, and handle text that does not parse.
    /// </summary>
    public class SerialProperty
    {
        /// <summary>
        /// 시리얼 Port Name을 지칭한다.(내부적으로 구동함 "COM3", "COM5")
        /// </summary>
        private string _PortName;

        public string PortName
        {
            get { return _PortName; }
            set { _PortName = value; }
        }
        /// <summary>
        /// 시리얼 Port BaudRate (내부적으로 구동함 "9600", "14400"
        /// </summary>
        private string _BaudRate;

        public string BaudRate
        {
            get { return _BaudRate; }
            set { _BaudRate = value; }
        }
        /// <summary>
        /// 시리얼 Port DataBits (내부적으로 구동함 "8" , "7")
        /// </summary>
        private string _DataBits;

        public string DataBits
        {
            get { return _DataBits; }
            set { _DataBits = value; }
        }
        /// <summary>
        /// 시리얼 Port StopBits(내부적으로 구동함 "0", "1") 
        /// </summary>
        private string _StopBits;

        /// <summary>
        /// Stored as text such as "0" or "1", matching the examples in the field comment above.
        /// </summary>
        public string StopBits
        {
            get { return _StopBits; }
            set { _StopBits = value; }
        }
        /// <summary>
        /// 시리얼 Port Parity (내부적으로 구동함 "0", "1")
        /// </summary>
        private string _Parity;

        public string Parity
        {
            get { return _Parity; }
            set { _Parity = value; }
        }
    }
}
