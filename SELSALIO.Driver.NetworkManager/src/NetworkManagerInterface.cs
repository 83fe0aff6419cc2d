using System;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using SELSALIO.Driver.IPlugIn;

namespace SELSALIO.Driver.NetworkManager
{
    /// <summary>
    /// Network plug-in: sends the frame a feature built (CommandCode) to the display in DeviceInfo
    /// over TCP, puts its reply in CommandAck and sets WaitingHandle. Request returns at once; a
    /// display that does not answer leaves the caller to its own time-out.
    /// </summary>
    public class NetworkManagerInterface : CommonInterface
    {
        public event EventHandler<CommonEventArgs> OnDriverEventOccurred;

        public void Initialize(Assembly assembly)
        {
        }

        public void Request(CommonEventArgs request)
        {
            new Thread(() => Send(request)) { IsBackground = true }.Start();
        }

        private static void Send(CommonEventArgs request)
        {
            try
            {
                NetworkProperty network = request.DeviceInfo.NetworkProperty;
                int timeOut = Math.Max(1, request.DeviceInfo.TimeOut) * 1000;
                using (TcpClient client = new TcpClient())
                {
                    if (!client.ConnectAsync(network.IpAddress, network.Port).Wait(timeOut)) return;
                    network.IsConnection = true;
                    NetworkStream stream = client.GetStream();
                    stream.ReadTimeout = timeOut;
                    // Latin-1 sends each character of the frame as one byte of its value, the
                    // 0xEF marker among them.
                    byte[] frame = Encoding.GetEncoding(28591).GetBytes(request.CommandCode ?? string.Empty);
                    stream.Write(frame, 0, frame.Length);

                    string reply = Receive(stream);
                    network.IsConnection = false;
                    if (reply.Length == 0) return;
                    network.ReceiveData = reply;
                    request.CommandAck = reply;
                    request.WaitingHandle.Set();
                }
            }
            catch (Exception)
            {
                // No reply: the caller's time-out reports it.
            }
        }

        /// <summary>
        /// Reads until the display closes the connection or sends nothing more for 100 ms after
        /// its first bytes; the first read waits up to the device's time-out.
        /// </summary>
        private static string Receive(NetworkStream stream)
        {
            StringBuilder reply = new StringBuilder();
            byte[] buffer = new byte[1024];
            int read;
            while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                reply.Append(Encoding.ASCII.GetString(buffer, 0, read));
                stream.ReadTimeout = 100;
                if (!stream.DataAvailable) Thread.Sleep(100);
                if (!stream.DataAvailable) break;
            }
            return reply.ToString();
        }
    }
}
