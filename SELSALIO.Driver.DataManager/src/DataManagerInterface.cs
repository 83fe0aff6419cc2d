using System;
using System.Data;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SELSALIO.Driver.IPlugIn;

namespace SELSALIO.Driver.DataManager
{
    /// <summary>
    /// Data store plug-in: keeps the device list in the JSON settings file beside the program,
    /// table DB_TABLES.TB_DEVICE with the DB_FIELDS columns. Every request is answered before
    /// Request returns, because DriverInterface does not wait for the data store.
    /// </summary>
    public class DataManagerInterface : CommonInterface
    {
        /// <summary>
        /// Name of the settings file in the program's folder.
        /// </summary>
        public const string SETTINGS_FILE = "Settings.json";

        public event EventHandler<CommonEventArgs> OnDriverEventOccurred;

        private readonly object _lockObject = new object();
        private string _settingsPath;

        /// <summary>
        /// The stored table, read once when the plug-in starts; every change is saved at once.
        /// </summary>
        private DataTable _table;

        public void Initialize(Assembly assembly)
        {
            _settingsPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SETTINGS_FILE);
            _table = Load();
        }

        /// <summary>
        /// INIT_DEVICE_LIST puts the stored table in Result; ADD_NEW_DEVICE, DELETE_DEVICE and
        /// UPDATE_DEVICE_INFO change the device handed in (DeviceInfo, else Data) and save.
        /// </summary>
        public void Request(CommonEventArgs request)
        {
            lock (_lockObject)
            {
                DataTable table = _table;
                if (request.Command == DataControlCommand.INIT_DEVICE_LIST)
                {
                    request.Result = table.Copy();
                    return;
                }

                DeviceProperty device = request.DeviceInfo ?? request.Data as DeviceProperty;
                if (device == null)
                {
                    request.Result = CommonControlCommand.RESULT_NG;
                    return;
                }

                DataRow row = FindRow(table, device.DeviceID);
                switch (request.Command)
                {
                    case DataControlCommand.ADD_NEW_DEVICE:
                        row = table.NewRow();
                        table.Rows.Add(row);
                        break;
                    case DataControlCommand.DELETE_DEVICE:
                        if (row != null) table.Rows.Remove(row);
                        row = null;
                        break;
                    case DataControlCommand.UPDATE_DEVICE_INFO:
                        if (row == null)
                        {
                            request.Result = CommonControlCommand.RESULT_NG;
                            return;
                        }
                        break;
                    default:
                        request.Result = CommonControlCommand.RESULT_NG;
                        return;
                }

                if (row != null) Fill(row, device);
                Save(table);
                request.Result = CommonControlCommand.RESULT_OK;
            }
        }

        private static DataRow FindRow(DataTable table, string deviceId)
        {
            foreach (DataRow row in table.Rows)
            {
                if (row[DB_FIELDS.DEVICE_ID].ToString() == deviceId) return row;
            }
            return null;
        }

        /// <summary>
        /// A network device keeps its TCP port in the Port column, a serial device its port name.
        /// </summary>
        private static void Fill(DataRow row, DeviceProperty device)
        {
            bool serial = device.NetworkProperty == null || string.IsNullOrEmpty(device.NetworkProperty.IpAddress);
            row[DB_FIELDS.DEVICE_ID] = device.DeviceID;
            row[DB_FIELDS.MODEL_NAME] = device.ModelName;
            row[DB_FIELDS.CONNECTION_TYPE] = device.ConnectionType;
            row[DB_FIELDS.PORT] = serial ? device.SerialProperty.PortName : device.NetworkProperty.Port.ToString();
            row[DB_FIELDS.IP_ADDRESS] = serial ? string.Empty : device.NetworkProperty.IpAddress;
            row[DB_FIELDS.MAC_ADDRESS] = device.MacAddress;
            row[DB_FIELDS.TIME_OUT] = device.TimeOut.ToString();
            row[DB_FIELDS.SET_ID] = device.SetID;
            row[DB_FIELDS.TAG] = device.Tag;
        }

        private static DataTable NewTable()
        {
            DataTable table = new DataTable(DB_TABLES.TB_DEVICE);
            foreach (string field in new[] { DB_FIELDS.ID, DB_FIELDS.DEVICE_ID, DB_FIELDS.MODEL_NAME, DB_FIELDS.CONNECTION_TYPE,
                DB_FIELDS.PORT, DB_FIELDS.IP_ADDRESS, DB_FIELDS.MAC_ADDRESS, DB_FIELDS.TIME_OUT, DB_FIELDS.SET_ID, DB_FIELDS.TAG })
            {
                table.Columns.Add(field, typeof(string));
            }
            return table;
        }

        /// <summary>
        /// The stored table; an empty one when there is no settings file yet.
        /// </summary>
        private DataTable Load()
        {
            DataTable table = NewTable();
            if (!File.Exists(_settingsPath)) return table;

            JArray rows = JObject.Parse(File.ReadAllText(_settingsPath))[DB_TABLES.TB_DEVICE] as JArray;
            if (rows == null) return table;
            foreach (JObject stored in rows)
            {
                DataRow row = table.NewRow();
                foreach (DataColumn column in table.Columns)
                {
                    JToken value = stored[column.ColumnName];
                    row[column] = value == null ? string.Empty : value.ToString();
                }
                table.Rows.Add(row);
            }
            return table;
        }

        private void Save(DataTable table)
        {
            JArray rows = new JArray();
            int id = 0;
            foreach (DataRow row in table.Rows)
            {
                row[DB_FIELDS.ID] = (++id).ToString();
                JObject stored = new JObject();
                foreach (DataColumn column in table.Columns)
                {
                    stored[column.ColumnName] = row[column] == DBNull.Value ? string.Empty : row[column].ToString();
                }
                rows.Add(stored);
            }
            JObject settings = new JObject();
            settings[DB_TABLES.TB_DEVICE] = rows;
            File.WriteAllText(_settingsPath, settings.ToString(Formatting.Indented));
        }
    }
}
