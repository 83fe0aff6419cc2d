using System;
using System.IO.Ports;
using System.Reflection;
using System.Text;
using System.Threading;
using SELSALIO.Driver.IPlugIn;

namespace SELSALIO.Driver.SerialManager
{
    /// <summary>
    /// Serial plug-in: sends the frame a feature built (CommandCode) to the display on the port
    /// named in SerialProperty, puts its reply in CommandAck and sets WaitingHandle. Request
    /// returns at once; a display that does not answer leaves the caller to its own time-out.
    /// </summary>
    public class SerialManagerInterface : CommonInterface
    {
        public event EventHandler<CommonEventArgs> OnDriverEventOccurred;

        /// <summary>
        /// One request at a time on the ports.
        /// </summary>
        private static readonly object _portLock = new object();

        public void Initialize(Assembly assembly)
        {
        }

        public void Request(CommonEventArgs request)
        {
            new Thread(() => Send(request)) { IsBackground = true }.Start();
        }

        /// <summary>
        /// The SerialProperty texts are numbers: baud rate ("9600"), data bits ("8"), stop bits
        /// and parity as their enum values ("1", "0").
        /// </summary>
        private static void Send(CommonEventArgs request)
        {
            try
            {
                SerialProperty serial = request.DeviceInfo.SerialProperty;
                int timeOut = Math.Max(1, request.DeviceInfo.TimeOut) * 1000;
                lock (_portLock)
                {
                    using (SerialPort port = new SerialPort(serial.PortName, int.Parse(serial.BaudRate),
                        (Parity)int.Parse(serial.Parity), int.Parse(serial.DataBits), (StopBits)int.Parse(serial.StopBits)))
                    {
                        port.ReadTimeout = timeOut;
                        port.WriteTimeout = timeOut;
                        // Each character of the frame goes out as one byte of its value.
                        port.Encoding = Encoding.GetEncoding(28591);
                        port.Open();
                        port.Write(request.CommandCode ?? string.Empty);

                        // Only bytes that BytesToRead says are waiting are read: with none,
                        // Mono's ReadExisting waits the whole ReadTimeout and throws.
                        DateTime end = DateTime.Now.AddMilliseconds(timeOut);
                        while (port.BytesToRead == 0 && DateTime.Now < end)
                        {
                            Thread.Sleep(50);
                        }
                        if (port.BytesToRead == 0) return;
                        string reply = port.ReadExisting();
                        Thread.Sleep(100);
                        if (port.BytesToRead > 0) reply += port.ReadExisting();
                        request.CommandAck = reply;
                        request.WaitingHandle.Set();
                    }
                }
            }
            catch (Exception)
            {
                // No reply: the caller's time-out reports it.
            }
        }
    }
}
