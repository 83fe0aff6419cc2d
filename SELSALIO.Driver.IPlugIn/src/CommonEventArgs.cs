using System;
using System.Threading;

namespace SELSALIO.Driver.IPlugIn
{
    /// <summary>
    /// When a DLL raise a event, the EventArgs send all informations to it's parent object as a argument of event handler.
    /// </summary>
    public class CommonEventArgs : IDisposable
    {
        private string _eventSource;
        private string _eventDestination;
        private EventTarget _eventTarget;
        private string _eventId;
        private EventCommandType _commandType;
        private string _feature;
        private string _command;
        private object _result;
        private object _result2;
        private string _commandCode;
        private string _commandAck;
        private object _data;
        private object _data2;
        private DisplayWallInfo _wallInfo;
        private DeviceProperty _deviceInfo;
        private EventWaitHandle _commandWaitingHandle;
        private bool _isSync;
        private int _isSuccess;

        /// <summary>
        /// Set by event raising object.
        /// </summary>
        public string Source { get { return _eventSource; } set { _eventSource = value; } }

        /// <summary>
        /// Set by event raising object.
        /// </summary>
        public string Destination { get { return _eventDestination; } set { _eventDestination = value; } }

        /// <summary>
        /// Set by event raising object.
        /// </summary>
        public EventTarget EventTarget { get { return _eventTarget; } set { _eventTarget = value; } }

        /// <summary>
        /// Set by event raising object.
        /// </summary>
        public string EventId { get { return _eventId; } set { _eventId = value; } }

        /// <summary>
        /// Set by event raising object.
        /// </summary>
        public EventCommandType CommandType { get { return _commandType; } set { _commandType = value; } }

        /// <summary>
        /// Set by event raising object.
        /// </summary>
        public string Feature { get { return _feature; } set { _feature = value; } }

        /// <summary>
        /// Set by event raising object.
        /// </summary>
        public string Command { get { return _command; } set { _command = value; } }

        /// <summary>
        /// Set by event raising object.
        /// </summary>
        public object Result { get { return _result; } set { _result = value; } }

        /// <summary>
        /// Set by event raising object.
        /// </summary>
        public object Result2 { get { return _result2; } set { _result2 = value; } }

        /// <summary>
        /// Set by event raising object.
        /// </summary>
        public string CommandCode { get { return _commandCode; } set { _commandCode = value; } }

        /// <summary>
        /// Set by event raising object.
        /// </summary>
        public string CommandAck { get { return _commandAck; } set { _commandAck = value; } }

        /// <summary>
        /// Set by event raising object.
        /// </summary>
        public object Data { get { return _data; } set { _data = value; } }

        /// <summary>
        /// Set by event raising object.
        /// </summary>
        public object Data2 { get { return _data2; } set { _data2 = value; } }

        /// <summary>
        /// Set by event raising object.
        /// </summary>
        public DisplayWallInfo WallInfo { get { return _wallInfo; } set { _wallInfo = value; } }

        /// <summary>
        /// Set by event raising object.
        /// </summary>
        public DeviceProperty DeviceInfo { get { return _deviceInfo; } set { _deviceInfo = value; } }

        /// <summary>
        /// Set by event raising object.
        /// </summary>
        public EventWaitHandle WaitingHandle { get { return _commandWaitingHandle; } set { _commandWaitingHandle = value; } }

        /// <summary>
        /// Set by event raising object.
        /// </summary>
        public bool IsSync { get { return _isSync; } set { _isSync = value; } }

        /// <summary>
        /// Set by event raising object.
        /// </summary>
        public int IsSuccess { get { return _isSuccess; } set { _isSuccess = value; } }

        /// <summary>
        /// Set once and never reset, so disposal happens at most once per instance.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Dispose only drops the references held by Result, Result2, Data and Data2. WaitingHandle
        /// and DeviceInfo are neither closed nor cleared. No property throws after disposal; the
        /// four cleared ones just return null.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // The references are already released, so the finalizer is skipped for this instance.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// When disposing is false, nothing is touched beyond the flag.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls do nothing after the first.
            if (!disposed)
            {
                // Runs only on an explicit Dispose call. From the finalizer, the referenced
                // objects may already be collected and need no clearing.
                if (disposing)
                {
                    _result = null;
                    _result2 = null;
                    _data = null;
                    _data2 = null;
                }

                disposed = true;
            }
        }

        /// <summary>
        /// Only reached if Dispose was never called. With disposing false, it just marks the
        /// instance as disposed.
        /// </summary>
        ~CommonEventArgs()
        { Dispose(false); }
    }
}
