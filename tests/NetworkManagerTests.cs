/*
 * Runs the network and serial plug-ins against a local TCP listener or a missing port. It checks
 * that a display's reply ends up in CommandAck with the wait handle set. When nothing answers, the
 * handle stays unset and CommandAck stays null.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using SELSALIO.Driver.IPlugIn;
using Xunit;

namespace SuperSignWB.Tests
{
    /// <summary>
    /// The network plug-in driven as DriverInterface drives it: Request, then a wait on the handle.
    /// </summary>
    public class NetworkManagerTests
    {
        /// <summary>
        /// A read frame for SetID 10 on the loopback address; the AutoReset handle is what each
        /// test waits on.
        /// </summary>
        private static CommonEventArgs Frame(int port)
        {
            var request = new CommonEventArgs { EventTarget = EventTarget.Target_Display, CommandType = EventCommandType.CMD_GetValue, CommandCode = "RGN\u00000a\u00efff\u0011", Destination = EventModule.MD_Network_Manager, WaitingHandle = new EventWaitHandle(false, EventResetMode.AutoReset) };
            request.DeviceInfo = new DeviceProperty { TimeOut = 2, SetID = "10" };
            request.DeviceInfo.NetworkProperty.IpAddress = "127.0.0.1";
            request.DeviceInfo.NetworkProperty.Port = port;
            return request;
        }

        [Fact]
        public void DisplayReplyReachesTheCaller()
        {
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Task<string> display = Task.Run(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    NetworkStream stream = client.GetStream();
                    byte[] buffer = new byte[64];
                    int read = stream.Read(buffer, 0, buffer.Length);
                    byte[] reply = Encoding.ASCII.GetBytes("g 0a OK80x");
                    stream.Write(reply, 0, reply.Length);
                    // Keeps the connection open for 300 ms after the reply before the using block
                    // closes it.
                    Thread.Sleep(300);
                    // Code page 28591 is ISO-8859-1, which maps each byte to the character of the
                    // same value, so the frame's zero and non-ASCII characters compare as sent.
                    return Encoding.GetEncoding(28591).GetString(buffer, 0, read);
                }
            });

            CommonEventArgs request = Frame(port);
            PlugInHost.Request(PlugInHost.Load(EventModule.MD_Network_Manager), request);

            Assert.True(request.WaitingHandle.WaitOne(5000));
            Assert.Equal("RGN\u00000a\u00efff\u0011", display.Result);
            Assert.Equal("g 0a OK80x", request.CommandAck);
            listener.Stop();
        }

        [Fact]
        public void ClosedPortLeavesTheCallerToItsTimeOut()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // Stopping the listener leaves a known port that nothing accepts on.
            listener.Stop();

            CommonEventArgs request = Frame(port);
            PlugInHost.Request(PlugInHost.Load(EventModule.MD_Network_Manager), request);

            // The 3000 ms wait ends without the handle being set, and a refused connection leaves
            // CommandAck null.
            Assert.False(request.WaitingHandle.WaitOne(3000));
            Assert.Null(request.CommandAck);
        }
    }

    public class SerialManagerTests
    {
        [Fact]
        public void MissingPortLeavesTheCallerToItsTimeOut()
        {
            // A port name that does not exist; the handle must stay unset through the 2000 ms wait
            // below.
            var request = new CommonEventArgs { CommandType = EventCommandType.CMD_GetValue, CommandCode = "RGN001239ff17", Destination = EventModule.MD_Serial_Manager, WaitingHandle = new EventWaitHandle(false, EventResetMode.AutoReset) };
            request.DeviceInfo = new DeviceProperty { TimeOut = 1, SetID = "1" };
            request.DeviceInfo.SerialProperty = new SerialProperty { PortName = "/dev/no-such-port", BaudRate = "9600", DataBits = "8", StopBits = "1", Parity = "0" };
            PlugInHost.Request(PlugInHost.Load(EventModule.MD_Serial_Manager), request);

            Assert.False(request.WaitingHandle.WaitOne(2000));
            Assert.Null(request.CommandAck);
        }
    }
}
