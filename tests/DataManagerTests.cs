/*
 * Drives the data store plug-in with Request calls that add, delete, update and list devices. The
 * list comes back as a DataTable named TB_DEVICE with one row per device in the order added. A
 * second Load plays the restart, so devices added through one instance must be listed by another.
 */
using System;
using System.Data;
using System.IO;
using SELSALIO.Driver.IPlugIn;
using Xunit;

namespace SuperSignWB.Tests
{
    /// <summary>
    /// The data store plug-in driven as DriverInterface drives it (SendEvent to Target_DB).
    /// </summary>
    public class DataManagerTests
    {
        /// <summary>
        /// Lies beside the test binaries; xUnit builds a new class instance for each test, so the
        /// constructor deletes this file before every test, and File.Delete does nothing when it is
        /// absent.
        /// </summary>
        private readonly string _settings = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Settings.json");

        public DataManagerTests()
        {
            File.Delete(_settings);
        }

        /// <summary>
        /// The device goes in both Data and DeviceInfo; whatever the plug-in leaves in Result is
        /// returned, a DataTable for a list and RESULT_NG for a failed update.
        /// </summary>
        private static object Send(IPlugInWrapper store, EventCommandType type, string command, DeviceProperty device)
        {
            var request = new CommonEventArgs { EventTarget = EventTarget.Target_DB, CommandType = type, Command = command, Data = device, DeviceInfo = device, Destination = EventModule.MD_Data_Manager };
            PlugInHost.Request(store, request);
            return request.Result;
        }

        private static DataTable List(IPlugInWrapper store)
        {
            // The list request carries no device, so Data and DeviceInfo are null.
            return (DataTable)Send(store, EventCommandType.CMD_GetValue, DataControlCommand.INIT_DEVICE_LIST, null);
        }

        private static DeviceProperty Device(string id, string ip, int port, string setId)
        {
            // Each field is derived from the id so rows can be told apart: id "a" gives model Ma,
            // MAC maca and tag ta.
            var device = new DeviceProperty { DeviceID = id, ModelName = "M" + id, ConnectionType = "net", MacAddress = "mac" + id, SetID = setId, TimeOut = 3, Tag = "t" + id };
            device.NetworkProperty.IpAddress = ip;
            device.NetworkProperty.Port = port;
            return device;
        }

        [Fact]
        public void FreshStoreListsNoDevice()
        {
            DataTable table = List(PlugInHost.Load(EventModule.MD_Data_Manager));

            Assert.Equal(DB_TABLES.TB_DEVICE, table.TableName);
            Assert.Empty(table.Rows);
            Assert.True(table.Columns.Contains(DB_FIELDS.IP_ADDRESS) && table.Columns.Contains(DB_FIELDS.TIME_OUT));
        }

        [Fact]
        public void AddedDevicesListBackAfterRestart()
        {
            IPlugInWrapper store = PlugInHost.Load(EventModule.MD_Data_Manager);
            Send(store, EventCommandType.CMD_SetValue, DataControlCommand.ADD_NEW_DEVICE, Device("a", "127.0.0.1", 5000, "1"));
            var serial = new DeviceProperty { DeviceID = "b", ModelName = "Mb", TimeOut = 5, SetID = "2" };
            serial.SerialProperty.PortName = "COM3";
            // A serial device has no IP; its port name COM3 lands in the same PORT column that
            // holds a network device's port, listed as the string "5000".
            Send(store, EventCommandType.CMD_SetValue, DataControlCommand.ADD_NEW_DEVICE, serial);

            DataTable table = List(PlugInHost.Load(EventModule.MD_Data_Manager));

            Assert.Equal(2, table.Rows.Count);
            DataRow first = table.Rows[0];
            Assert.Equal("a", first[DB_FIELDS.DEVICE_ID]);
            Assert.Equal("Ma", first[DB_FIELDS.MODEL_NAME]);
            Assert.Equal("127.0.0.1", first[DB_FIELDS.IP_ADDRESS]);
            Assert.Equal("5000", first[DB_FIELDS.PORT]);
            Assert.Equal("maca", first[DB_FIELDS.MAC_ADDRESS]);
            Assert.Equal("3", first[DB_FIELDS.TIME_OUT]);
            Assert.Equal("ta", first[DB_FIELDS.TAG]);
            Assert.Equal("COM3", table.Rows[1][DB_FIELDS.PORT]);
            Assert.Equal("2", table.Rows[1][DB_FIELDS.SET_ID]);
        }

        [Fact]
        public void DeleteAndUpdateChangeOnlyTheirDevice()
        {
            IPlugInWrapper store = PlugInHost.Load(EventModule.MD_Data_Manager);
            foreach (string id in new[] { "a", "b", "c" })
                Send(store, EventCommandType.CMD_SetValue, DataControlCommand.ADD_NEW_DEVICE, Device(id, "127.0.0." + id.Length, 1, "1"));

            // A device carrying only its id, with IP and SetID null, is enough to delete b.
            Send(store, EventCommandType.CMD_SetValue, DataControlCommand.DELETE_DEVICE, Device("b", null, 0, null));
            DeviceProperty changed = Device("c", "127.0.0.9", 2, "7");
            changed.Tag = "new";
            Send(store, EventCommandType.CMD_SetValue, DataControlCommand.UPDATE_DEVICE_INFO, changed);
            // Updating an id that was never added fails with RESULT_NG and adds no row, as the
            // count of two below shows.
            Assert.Equal(CommonControlCommand.RESULT_NG, Send(store, EventCommandType.CMD_SetValue, DataControlCommand.UPDATE_DEVICE_INFO, Device("gone", "x", 0, "1")));

            DataTable table = List(store);
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal("a", table.Rows[0][DB_FIELDS.DEVICE_ID]);
            Assert.Equal("1", table.Rows[0][DB_FIELDS.SET_ID]);
            Assert.Equal("ta", table.Rows[0][DB_FIELDS.TAG]);
            Assert.Equal("c", table.Rows[1][DB_FIELDS.DEVICE_ID]);
            Assert.Equal("7", table.Rows[1][DB_FIELDS.SET_ID]);
            Assert.Equal("new", table.Rows[1][DB_FIELDS.TAG]);
            Assert.Equal("127.0.0.9", table.Rows[1][DB_FIELDS.IP_ADDRESS]);
        }
    }
}
