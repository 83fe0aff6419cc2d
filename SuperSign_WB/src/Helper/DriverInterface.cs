/*
 * Loads driver plug-in assemblies, then fills the sensor, camera and delete-device views and the
 * shared device list from rows returned by the data plug-in. Requests are wrapped in
 * CommonEventArgs and routed by target. Display requests are built by ModelHelper.FeatureRequest
 * and sent to the network or serial manager according to the device's connection type. The caller
 * then blocks on an auto-reset handle for up to the device timeout, and on success FeatureRequest
 * runs again in response mode to read the reply. Camera, sensor and database dispatches return at
 * once. Dispatch finds plug-ins by full type name and calls their receive method by reflection,
 * and a single event handler either forwards shared-memory updates or releases the waiting caller.
 */
using SELSALIO.Driver.IPlugIn;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Threading;

namespace SuperSign_WB.Helper
{
    /// <summary>
    /// IPlugin Interface 정의 클래스
    /// </summary>
    public class DriverInterface
    {
        /// <summary>
        /// IPlugIn Wrapper 리스트
        /// </summary>
        private List<IPlugInWrapper> _plugInList = new List<IPlugInWrapper>();

        /// <summary>
        /// IPlugIn 인터페이스 이름
        /// </summary>
        private readonly string _plugInInterfaceName = Functions.IPlugin;

        /// <summary>
        /// 공유 폴더 경로
        /// </summary>
        private readonly string _sharedMemoryPath = Functions.getSharedMemoryPath();

        /// <summary>
        /// Event 저장 용 리스트
        /// </summary>
        private List<CommonEventArgs> _eventList = new List<CommonEventArgs>();

        /// <summary>
        /// Lockobject
        /// </summary>
        private object _lockObject = new object();

        /// <summary>
        /// DriverInterface 생성자
        /// </summary>
        public DriverInterface()
        {
            //Addin(Plugin) 정보 Load
            loadDriverDll();

            //Device(Display, Sensor) 정보 Load
            DBLoad();
        }

        /// <summary>
        /// 드라이버 이벤트 저장 리스트
        /// </summary>
        /// <returns></returns>
        public List<CommonEventArgs> GetEventList()
        {
            // Returns the field itself, not a copy, so callers share and can modify the same list
            // instance.
            return _eventList;
        }

        /// <summary>
        /// DB Load 함수
        /// </summary>
        private void DBLoad()
        {
            // The query is dispatched through _plugInList, so loadDriverDll must run first. If no
            // plug-in matches the data destination, Result is not filled and dtResult.Rows fails
            // here inside the constructor.
            DataTable dtResult = (DataTable)(SendEvent(EventTarget.Target_DB, EventCommandType.CMD_GetValue, null, DataControlCommand.INIT_DEVICE_LIST, null));
            if (dtResult.Rows.Count > 0)
            {
                foreach (DataRow row in dtResult.Rows)
                {
                    SuperSign_WB.CommonObject.SensorDeviceListData sensorDeviceProperty = new SuperSign_WB.CommonObject.SensorDeviceListData();

                    // Numbers are 1-based and continue from the rows already in the view. For
                    // example, with 2 rows present, the new row gets 3.
                    sensorDeviceProperty.Number = SuperSign_WB.CommonObject.Instance.SensorCalibrationView.List_DeviceListView.Items.Count + 1;

                    sensorDeviceProperty.ModelName = row[DB_FIELDS.MODEL_NAME].ToString();

                    sensorDeviceProperty.SetID = row[DB_FIELDS.SET_ID].ToString();
                    sensorDeviceProperty.DeviceID = row[DB_FIELDS.DEVICE_ID].ToString();
                    sensorDeviceProperty.ConnectionType = row[DB_FIELDS.CONNECTION_TYPE].ToString();
                    sensorDeviceProperty.MacAddress = row[DB_FIELDS.MAC_ADDRESS].ToString();

                    // ConnectionInfo is only a display field: the IP column for network devices
                    // and the port column for every other connection type.
                    if (sensorDeviceProperty.ConnectionType == CommonObject.UICommonString.CONNECTION_TYPE_NETWORK)
                    {
                        sensorDeviceProperty.ConnectionInfo = row[DB_FIELDS.IP_ADDRESS].ToString();
                    }
                    else
                    {
                        sensorDeviceProperty.ConnectionInfo = row[DB_FIELDS.PORT].ToString();
                    }

                    sensorDeviceProperty.Tag = row[DB_FIELDS.TAG].ToString();

                    #region [Sensor Calibration View Device List]
                    //교정뷰 리스트에 리스트 삽입.
                    SuperSign_WB.CommonObject.Instance.SensorCalibrationView.List_DeviceListView.Items.Add(sensorDeviceProperty);

                    // 교정뷰 리스트 체크박스 초기화
                    SuperSign_WB.CommonObject.Instance.SensorCalibrationView.checkHeader_sensor.IsChecked = false;
                    #endregion

                    #region [Camera Calibration View Device List]
                    SuperSign_WB.CommonObject.CameraDeviceListData cameraDeviceProperty = new SuperSign_WB.CommonObject.CameraDeviceListData();
                    cameraDeviceProperty.Number = SuperSign_WB.CommonObject.Instance.CameraCalibrationView.List_CameraDeviceList.Items.Count + 1;
                    cameraDeviceProperty.ModelName = row[DB_FIELDS.MODEL_NAME].ToString();
                    cameraDeviceProperty.ConnectionType = row[DB_FIELDS.CONNECTION_TYPE].ToString();
                    cameraDeviceProperty.MacAddress = row[DB_FIELDS.MAC_ADDRESS].ToString();

                    // The camera and delete entries branch on sensorDeviceProperty.ConnectionType, which
                    // holds the same column value as their own.
                    if (sensorDeviceProperty.ConnectionType == CommonObject.UICommonString.CONNECTION_TYPE_NETWORK)
                    {
                        cameraDeviceProperty.ConnectionInfo = row[DB_FIELDS.IP_ADDRESS].ToString();
                    }
                    else
                    {
                        cameraDeviceProperty.ConnectionInfo = row[DB_FIELDS.PORT].ToString();
                    }

                    cameraDeviceProperty.SetID = row[DB_FIELDS.SET_ID].ToString();
                    cameraDeviceProperty.DeviceID = row[DB_FIELDS.DEVICE_ID].ToString();

                    //카메라캘리브레이션 뷰 디바이스리스트에 DB로 부터 읽은 리스트 추가
                    SuperSign_WB.CommonObject.Instance.CameraCalibrationView.List_CameraDeviceList.Items.Add(cameraDeviceProperty);
                    #endregion

                    #region [Delete Device List]
                    SuperSign_WB.CommonObject.DeleteDeviceListViewData deleteDeviceProperty = new SuperSign_WB.CommonObject.DeleteDeviceListViewData();
                    // The delete list keeps its own count, so its numbers match the sensor view
                    // only when both lists started out with the same length.
                    deleteDeviceProperty.Number = CommonObject.Instance.DeleteDeviceViewList.Count + 1;
                    deleteDeviceProperty.ModelName = row[DB_FIELDS.MODEL_NAME].ToString();
                    deleteDeviceProperty.SetID = row[DB_FIELDS.SET_ID].ToString();
                    deleteDeviceProperty.DeviceID = row[DB_FIELDS.DEVICE_ID].ToString();
                    deleteDeviceProperty.ConnectionType = row[DB_FIELDS.CONNECTION_TYPE].ToString();
                    if (sensorDeviceProperty.ConnectionType == CommonObject.UICommonString.CONNECTION_TYPE_NETWORK)
                    {
                        deleteDeviceProperty.ConnectionInfo = row[DB_FIELDS.IP_ADDRESS].ToString();
                    }
                    else
                    {
                        deleteDeviceProperty.ConnectionInfo = row[DB_FIELDS.PORT].ToString();
                    }

                    deleteDeviceProperty.MacAddress = row[DB_FIELDS.MAC_ADDRESS].ToString();
                    CommonObject.Instance.DeleteDeviceViewList.Add(deleteDeviceProperty);
                    #endregion

                    DeviceProperty property = new DeviceProperty();
                    property.ModelName = row[DB_FIELDS.MODEL_NAME].ToString();
                    // Copies the sensor view row number, which ties this DeviceList entry to its
                    // row in the sensor calibration view.
                    property.DeviceNumber = sensorDeviceProperty.Number;
                    property.ConnectionType = row[DB_FIELDS.CONNECTION_TYPE].ToString();
                    property.MacAddress = row[DB_FIELDS.MAC_ADDRESS].ToString();
                    // Both the IP and port columns are copied whatever the connection type. Later
                    // dispatch picks the network or serial manager from ConnectionType alone.
                    property.NetworkProperty.IpAddress = row[DB_FIELDS.IP_ADDRESS].ToString();
                    property.SerialProperty.PortName = row[DB_FIELDS.PORT].ToString();
                    // A network device keeps its TCP port in the same column.
                    int port;
                    // A numeric value such as "5000" sets NetworkProperty.Port to 5000. A
                    // non-numeric value leaves Port unchanged and is kept only as the serial port
                    // name.
                    if (int.TryParse(property.SerialProperty.PortName, out port)) property.NetworkProperty.Port = port;
                    // TimeOut is in seconds, since it is later multiplied by 1000 for WaitOne. An
                    // empty or non-numeric column throws FormatException here, and nothing in
                    // DBLoad catches it.
                    property.TimeOut = int.Parse(row[DB_FIELDS.TIME_OUT].ToString());
                    property.SetID = row[DB_FIELDS.SET_ID].ToString();
                    property.DeviceID = row[DB_FIELDS.DEVICE_ID].ToString();
                    property.Tag = row[DB_FIELDS.TAG].ToString();
                    CommonObject.Instance.DeviceList.Add(property);
                }
            }
        }

        /// <summary>
        /// Driver Dll을 Load 하는 함수
        /// </summary>
        private void loadDriverDll()
        {
            // The search pattern comes from Functions.getIPlugInText, so only files matching it in
            // the plug-in folder are loaded.
            string[] files = Directory.GetFiles(Functions.getPlugInPath(), Functions.getIPlugInText());
            foreach (string file in files)
            {
                // GetFiles already returns the path below the plug-in folder; it is made absolute
                // from the current directory, so loading depends on the working directory and not
                // only on the exe location.
                Assembly assembly = Assembly.LoadFile(Path.GetFullPath(file));
                // GetTypes throws ReflectionTypeLoadException if any type in the assembly fails to
                // load. That exception is not caught, so one bad file stops loading of the files
                // after it.
                Type[] types = assembly.GetTypes();
                foreach (Type type in types)
                {
                    // The interface is matched by its name string, not by a Type reference.
                    if (type.GetInterface(_plugInInterfaceName) != null)
                    {
                        // Activator.CreateInstance needs a public parameterless constructor. The
                        // instance must also be castable to CommonInterface, or
                        // InvalidCastException is thrown.
                        var plugIn = new IPlugInWrapper((CommonInterface)Activator.CreateInstance(type));
                        // The handler is attached before Initialize runs, so events the wrapper
                        // raises during or after initialization reach
                        // PlugIn_OnPlugInEventOccurred.
                        plugIn.OnPlugInEventOccurred += PlugIn_OnPlugInEventOccurred;
                        plugIn.Initialize(assembly);
                        _plugInList.Add(plugIn);
                        // Only the first matching type in each assembly is wrapped. Any other
                        // plug-in types in the same file are ignored.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 목적지로 이벤트를 전달하는 함수
        /// </summary>
        /// <param name="e"></param>
        private void SetEventToTarget(CommonEventArgs e)
        {
            try
            {
                foreach (var iPlugIn in _plugInList)
                {
                    var type = iPlugIn._plugIn.GetType();
                    // This is a substring match on the full type name, so every plug-in whose name
                    // contains Destination receives the event, not only an exact match.
                    if (type.FullName.Contains(e.Destination))
                    {
                        // If the receive method is not found, Invoke is called on null. That
                        // exception, like any thrown by the plug-in, lands in the empty catch. The
                        // catch is outside the loop, so the remaining plug-ins are then skipped.
                        var method = type.GetMethod(Functions.getReceiveEvent(), BindingFlags.Public | BindingFlags.Instance);
                        method.Invoke(iPlugIn._plugIn, new object[] { e });
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        #region [Send Event]
        /// <summary>
        /// 드라이버로 이벤트 전달 함수
        /// </summary>
        /// <param name="cmdType">명령 타입</param>
        /// <param name="feature">기능 명</param>
        /// <param name="command">결과</param>
        /// <param name="row">Display 행</param>
        /// <param name="col">Display 열</param>
        /// <returns></returns>
        public object SendEventToDisplay(EventCommandType cmdType, string feature, string command, int row, int col)
        {
            var eArgs = new CommonEventArgs();

            eArgs.EventTarget = EventTarget.Target_Display;
            eArgs.CommandType = cmdType;
            eArgs.Feature = feature;
            eArgs.Command = command;
            // Auto-reset means one Set releases exactly one WaitOne. A Set that comes before the
            // wait stays signaled, so a plug-in that replies synchronously inside the receive call
            // does not cause a timeout.
            eArgs.WaitingHandle = new EventWaitHandle(false, EventResetMode.AutoReset);
            // The request id is the Base64 form of a new GUID's 16 bytes, which is a 24-character
            // string that is unique per call.
            eArgs.EventId = Convert.ToBase64String(Guid.NewGuid().ToByteArray());

            // get IP/Port/Timeout
            eArgs.DeviceInfo = SuperSign_WB.CommonObject.Instance.CameraCalibrationView.GetDeviceProperty(row, col);
            // If no device is configured at this row and column, the method returns null without
            // building or sending a command, and nothing is logged.
            if (eArgs.DeviceInfo == null) return null;


            // This is the request phase. FeatureRequest turns Feature and Command into the
            // device-specific request before the destination is chosen.
            CommonObject.Instance.ModelHelper.FeatureRequest(ref eArgs);

            if (eArgs.DeviceInfo.ConnectionType == CommonObject.UICommonString.CONNECTION_TYPE_NETWORK)
            {
                eArgs.Destination = EventModule.MD_Network_Manager;
            }
            else
            {
                eArgs.Destination = EventModule.MD_Serial_Manager;
            }
            SetEventToTarget(eArgs);

            // With TimeOut 3, the wait lasts 3000 ms. The handle is released by
            // PlugIn_OnPlugInEventOccurred when the manager plug-in raises an event carrying this
            // same handle.
            if (!eArgs.WaitingHandle.WaitOne(eArgs.DeviceInfo.TimeOut * 1000))
            {
                eArgs.Result = null;
                // On timeout, the log records RESULT_TIME_OUT and the caller gets null. The
                // response phase is skipped.
                eArgs.CommandAck = CommonControlCommand.RESULT_TIME_OUT;
                CommonObject.Instance.UpdateLog(eArgs);
                return eArgs.Result;
            }

            // Switching CommandType to CMD_Response makes the second FeatureRequest interpret the
            // device reply and fill Result.
            eArgs.CommandType = EventCommandType.CMD_Response;
            CommonObject.Instance.ModelHelper.FeatureRequest(ref eArgs);

            CommonObject.Instance.UpdateLog(eArgs);
            return eArgs.Result;
        }

        /// <summary>
        /// 드라이버로 이벤트 전달 함수
        /// </summary>
        /// <param name="eventType">목표객체의 Event 타입 </param>
        /// <param name="cmdType">명령 Type</param>
        /// <param name="feature">기능 명</param>
        /// <param name="command">결과</param>
        /// <param name="data">전달할 Data</param>
        /// <returns></returns>
        public object SendEvent(EventTarget eventType, EventCommandType cmdType, string feature, string command = null, object data = null)
        {
            var eArgs = new CommonEventArgs();
            eArgs.EventTarget = eventType;
            eArgs.CommandType = cmdType;
            eArgs.Feature = feature;
            eArgs.Command = command;
            eArgs.WaitingHandle = new EventWaitHandle(false, EventResetMode.AutoReset);
            eArgs.EventId = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
            eArgs.Data = data;

            // Registration and DB targets treat data as the DeviceProperty to use. Display uses
            // every device in SelectedDeviceList, and camera and sensor go to their managers
            // without a device.
            switch (eventType)
            {
                case EventTarget.Target_Registration:
                    setTargetDisplay(ref eArgs, data);
                    break;
                case EventTarget.Target_Display:
                    setTargetDisplayAll(ref eArgs);
                    break;
                case EventTarget.Target_Camera:
                    setTargetCamera(ref eArgs);
                    break;
                case EventTarget.Target_Sensor:
                    setTargetSensor(ref eArgs);
                    break;
                case EventTarget.Target_DB:
                    setTargetDataBase(ref eArgs, data);
                    break;
                // Target_NA sends nothing and returns the Result of the freshly built args.
                case EventTarget.Target_NA:
                    break;
            }

            return eArgs.Result;
        }

        /// <summary>
        /// 드라이버로 이벤트 전달 함수(Display Position)
        /// </summary>
        /// <param name="eventType">목표 객체의 Event 타입</param>
        /// <param name="cmdType">명령 type</param>
        /// <param name="feature">기능명</param>
        /// <param name="command">결과</param>
        /// <param name="info"> Display 정보(Num)</param>
        /// <param name="data">전달할 Data 및 위치 정보?</param>
        /// <param name="data2">펑션 요청시 전달해야 하는 지? (필요 없을 시 Null)</param>
        /// <returns></returns>
        public object SendEvent(EventTarget eventType, EventCommandType cmdType, string feature, string command, DisplayWallInfo info, object data, object data2)
        {
            var eArgs = new CommonEventArgs();
            eArgs.EventTarget = eventType;
            eArgs.CommandType = cmdType;
            eArgs.Feature = feature;
            eArgs.Command = command;
            eArgs.WaitingHandle = new EventWaitHandle(false, EventResetMode.AutoReset);
            eArgs.EventId = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
            eArgs.Data = data;
            eArgs.Data2 = data2;
            // Data2 and WallInfo are carried only by this overload, for plug-ins that need the
            // wall position.
            eArgs.WallInfo = info;

            switch (eventType)
            {
                case EventTarget.Target_Registration:
                    setTargetDisplay(ref eArgs, data);
                    break;
                case EventTarget.Target_Display:
                    setTargetDisplayAll(ref eArgs);
                    break;
                case EventTarget.Target_Camera:
                    setTargetCamera(ref eArgs);
                    break;
                case EventTarget.Target_Sensor:
                    setTargetSensor(ref eArgs);
                    break;
                // Unlike the shorter overload, this one does not dispatch DB requests. Database
                // queries must use the other SendEvent.
                case EventTarget.Target_DB:
                    break;
                case EventTarget.Target_NA:
                    break;
            }
            return eArgs.Result;
        }

        /// <summary>
        /// 이벤트 전달 함수(모델 선택시 사용 )
        /// </summary>
        /// <param name="e">이벤트 정보</param>
        /// <param name="data">선택된 모델의 Device Property</param>
        /// <returns></returns>
        private object setTargetDisplay(ref CommonEventArgs e, object data)
        {
            try
            {
                // A data value that is not a DeviceProperty throws InvalidCastException. The empty
                // catch absorbs it, and the method returns e.Result as it stands.
                e.DeviceInfo = (DeviceProperty)data;
                CommonObject.Instance.ModelHelper.FeatureRequest(ref e);
                if (e.DeviceInfo.ConnectionType == CommonObject.UICommonString.CONNECTION_TYPE_NETWORK)
                {
                    e.Destination = EventModule.MD_Network_Manager;
                }
                else
                {
                    e.Destination = EventModule.MD_Serial_Manager;
                }

                SetEventToTarget(e);

                // The wait uses the selected model's own timeout in seconds. On timeout this path
                // returns null without writing a log entry, unlike the display paths.
                if (!e.WaitingHandle.WaitOne(e.DeviceInfo.TimeOut * 1000))
                {
                    e.Result = null;
                    return e.Result;
                }

                e.CommandType = EventCommandType.CMD_Response;
                CommonObject.Instance.ModelHelper.FeatureRequest(ref e);
            }
            catch (Exception)
            {
            }

            return e.Result;
        }

        /// <summary>
        /// 이벤트 전달 함수(Wall 단위 실행시 사용, 캘리뷰)
        /// </summary>
        /// <param name="e">이벤트 정보</param>
        /// <returns></returns>
        private object setTargetDisplayAll(ref CommonEventArgs e)
        {
            // These are saved because each pass changes CommandType to CMD_Response, and
            // FeatureRequest may rewrite the target. Restoring both at the start of each pass
            // makes every device get the original request.
            EventCommandType cmdType = e.CommandType;
            EventTarget evType = e.EventTarget;

            foreach (DeviceProperty device in CommonObject.Instance.SelectedDeviceList)
            {
                try
                {
                    e.DeviceInfo = device;
                    e.CommandType = cmdType;
                    e.EventTarget = evType;
                    // The reply fields are cleared so that one device's answer cannot carry over
                    // to the next device.
                    e.CommandAck = string.Empty;
                    e.Result = null;
                    e.Result2 = null;

                    CommonObject.Instance.ModelHelper.FeatureRequest(ref e);
                    if (e.DeviceInfo.ConnectionType == CommonObject.UICommonString.CONNECTION_TYPE_NETWORK)
                    {
                        e.Destination = EventModule.MD_Network_Manager;
                    }
                    else
                    {
                        e.Destination = EventModule.MD_Serial_Manager;
                    }

                    SetEventToTarget(e);

                    // All devices share one WaitingHandle. Auto-reset makes each Set release only
                    // the wait for the device currently in progress.
                    if (!e.WaitingHandle.WaitOne(e.DeviceInfo.TimeOut * 1000))
                    {
                        e.Result = null;
                        e.CommandAck = CommonControlCommand.RESULT_TIME_OUT;
                        CommonObject.Instance.UpdateLog(e);
                        // A timeout on any device ends the loop, so the devices after it in
                        // SelectedDeviceList are not sent the command.
                        return e.Result;
                    }

                    e.CommandType = EventCommandType.CMD_Response;
                    CommonObject.Instance.ModelHelper.FeatureRequest(ref e);
                    CommonObject.Instance.UpdateLog(e);
                }
                catch (Exception)
                {
                }
            }
            // Only the last device's Result is returned, and each device's outcome is recorded
            // through UpdateLog. Exceptions for a single device are swallowed, and the loop moves
            // on to the next device.
            return e.Result;
        }

        /// <summary>
        /// 이벤트 전달 함수(Camera 모듈로 이벤트 전달 , 캘리뷰)
        /// </summary>
        /// <param name="e">이벤트 정보</param>
        /// <returns></returns>
        private object setTargetCamera(ref CommonEventArgs e)
        {
            // Camera events are fire-and-forget. The handle is not waited on, so Result is only
            // what the plug-in set synchronously during Request.
            e.Destination = EventModule.MD_Camera_Manager;
            SetEventToTarget(e);
            
            return e.Result;
        }

        /// <summary>
        /// 이벤트 전달 함수(Sensor에 이벤트 전달)
        /// </summary>
        /// <param name="e">이벤트 정보</param>
        /// <returns></returns>
        private object setTargetSensor(ref CommonEventArgs e)
        {
            e.Destination = EventModule.MD_Sensor_Manager;
            SetEventToTarget(e);

            // For the brightness request, the reply is read from Data as it stands after the
            // sensor plug-in has handled the event.
            if (e.Feature == Functions.getreqBrightness())
            {
                e.Result = e.Data;
            }
            return e.Result;
        }

        /// <summary>
        /// 이벤트 전달 함수(Database에 이벤트 전달)
        /// </summary>
        /// <param name="e">이벤트 정보</param>
        /// <param name="data">이벤트를 전달할 Device Property</param>
        /// <returns></returns>
        private object setTargetDataBase(ref CommonEventArgs e, object data)
        {
            e.Destination = EventModule.MD_Data_Manager;
            // The database path uses no handle wait. Whatever the data plug-in put in Result
            // during the receive call is returned directly.
            e.DeviceInfo = (DeviceProperty)data;
            // This call is synchronous, with no wait. The data plug-in must fill Result before
            // Request returns.
            SetEventToTarget(e);
            
            return e.Result;
        }
        #endregion

        /// <summary>
        /// Driver에서 이벤트가 발생하였을 때 호출되는 이벤트 핸들러 함수 입니다.
        /// 수신된 이벤트는 SuperSign UI에서 처리되고 저장되어 집니다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PlugIn_OnPlugInEventOccurred(object sender, CommonEventArgs e)
        {
            // Shared-memory updates are forwarded to CommonObject and do not signal the handle, so
            // they never release a waiting request.
            if (e.Feature == CameraControlFeatures.WBS_UPDATE_SHM)
            {
                CommonObject.Instance.UpdateSharedMemoryData(e);
            }
            else
            {
                if (e.WaitingHandle != null)
                {
                    // This wakes the SendEventToDisplay, setTargetDisplay or setTargetDisplayAll
                    // call blocked on this handle. Events without a handle are ignored.
                    e.WaitingHandle.Set();
                }
            }
        }
    }
}
