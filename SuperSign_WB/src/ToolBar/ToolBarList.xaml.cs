/*
 * A toolbar for the main window whose buttons open modal dialogs, switch a display test pattern
 * through the driver, and save or load the device list as XML. Shared state lives in
 * CommonObject.Instance: the device list, the selected devices, the delete view list, the two
 * calibration views and the driver interface. Before each modal dialog opens, the main window's
 * BackPanel is made visible. A true result collapses it again. Loading parses every device node
 * into four private staging lists first. Only after the whole file parses are the items numbered
 * and pushed into the views, the shared lists and the driver's DB target.
 */
using SELSALIO.Driver.IPlugIn;
using Microsoft.Win32;
using SuperSign_WB.CommonObject;
using SuperSign_WB.Helper;
using SuperSign_WB.PopupUI;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Xml;


namespace SuperSign_WB.ToolBar
{
    /// <summary>
    /// Interaction logic for ToolBarList.xaml
    /// </summary>
    public partial class ToolBarList : UserControl
    {
        /// <summary>
        /// Taken from Application.Current.MainWindow in the constructor; every handler uses it as
        /// dialog owner and to toggle BackPanel.
        /// </summary>
        private MainWindow _mainWindow;
        /// <summary>
        /// Collects each device added from a loaded file; it is appended to on every load and not
        /// cleared in this control.
        /// </summary>
        private List<DeviceProperty> _addedDeviceList;
        private List<SensorDeviceListData> _sensorDeviceList;
        /// <summary>
        /// Staging list for parsed devices. It is filled during one load, copied into
        /// CommonObject.Instance.DeviceList, and then emptied.
        /// </summary>
        private List<DeviceProperty> _loadedDeviceList;
        /// <summary>
        /// The next three staging lists hold the sensor view, camera view and delete view forms of
        /// the same parsed devices. They are index-aligned with _loadedDeviceList.
        /// </summary>
        private List<SensorDeviceListData> _loadedSensorDeviceList;
        private List<CameraDeviceListData> _loadedCameraDeviceList;
        private List<DeleteDeviceListViewData> _loadedDeleteDeviceList;

        public ToolBarList()
        {
            // Read before InitializeComponent, so the application's main window must already be a
            // MainWindow when this control is built; otherwise the field is null.
            _mainWindow = Application.Current.MainWindow as MainWindow;
            _addedDeviceList = new List<DeviceProperty>();
            _sensorDeviceList = new List<SensorDeviceListData>();
            _loadedDeviceList = new List<DeviceProperty>();
            _loadedSensorDeviceList = new List<SensorDeviceListData>();
            _loadedCameraDeviceList = new List<CameraDeviceListData>();
            _loadedDeleteDeviceList = new List<DeleteDeviceListViewData>();
            InitializeComponent();
        }

        /// 
        /// Add some display devices to the list
        /// 
        private void Btn_AddDevice_Click(object sender, RoutedEventArgs e)
        {
            AddDeviceList addDeviceList = new AddDeviceList();
            addDeviceList.Owner = _mainWindow;
            _mainWindow.BackPanel.Visibility = Visibility.Visible;
            bool? result = addDeviceList.ShowDialog();

            // The dialog's Window_Closing hides the dimming back panel however it closes.
            if (result == true)
            {
                _mainWindow.BackPanel.Visibility = Visibility.Collapsed;
            }
        }

        /// 
        /// Delete the selected display device from the list
        /// 
        private void Btn_DeleteDevice_Click(object sender, RoutedEventArgs e)
        {
            bool? result;

            // Emptiness is judged by the sensor calibration view's list rather than by DeviceList.
            // When it is empty, an information popup replaces the delete dialog.
            if (CommonObject.Instance.SensorCalibrationView.List_DeviceListView.Items.Count == 0)
            {
                DetailPopup popup = new DetailPopup();
                popup.Title.Content = (String)FindResource("ReadToDelete_Info");
                popup.TextBlock.Text = (String)FindResource("DeviceListEmpty_Message");

                popup.BtnCancel.Visibility = Visibility.Collapsed;
                popup.BtnOK.Content = (String)FindResource("TableDataClose_Button");
                // With Cancel collapsed, the single OK button is moved to a fixed margin; the
                // other popups in this control use the same value.
                popup.BtnOK.Margin = new Thickness(138, 106, 0, 0);
                _mainWindow.BackPanel.Visibility = Visibility.Visible;

                popup.Owner = _mainWindow;
                result = popup.ShowDialog();
            }
            else
            {
                DeleteDeviceList deleteDeviceList = new DeleteDeviceList();
                deleteDeviceList.Owner = _mainWindow;
                _mainWindow.BackPanel.Visibility = Visibility.Visible;

                result = deleteDeviceList.ShowDialog();
            }

            // Result comes from whichever dialog was shown; only true collapses the back panel
            // here.
            if (result == true)
            {
                _mainWindow.BackPanel.Visibility = Visibility.Collapsed;
            }
        }

        /// 
        /// Sending the video pattern on event to driver
        /// 
        private void Btn_PatternOn_Click(object sender, RoutedEventArgs e)
        {
            // Without any selected device, nothing is sent to the driver and the not-ready popup
            // explains why.
            if (CommonObject.Instance.SelectedDeviceList.Count < 1)
            {
                Message_Popup(
                       "NotReady_Info",
                       "NotReady_Message",
                       "NotReady_Button");
                return; 
            }

            // Pattern on is a set-value of FEATURE_TEST_PATTERN on the display target with
            // KEY_GAMMA_MAIN as the value; pattern off below differs only in sending
            // KEY_PATTERN_OFF.
            CommonObject.Instance.DriverInterface.SendEvent(
                EventTarget.Target_Display,
                EventCommandType.CMD_SetValue,
                FeatureList.FEATURE_TEST_PATTERN,
                StringTable.KEY_GAMMA_MAIN,
                null
                );
        }

        /// 
        /// Sending the video pattern off event to driver
        /// 
        private void Btn_PatternOff_Click(object sender, RoutedEventArgs e)
        {
            if (CommonObject.Instance.SelectedDeviceList.Count < 1)
            {
                Message_Popup(
                       "NotReady_Info",
                       "NotReady_Message",
                       "NotReady_Button");
                return;
            }

            CommonObject.Instance.DriverInterface.SendEvent(
                EventTarget.Target_Display,
                EventCommandType.CMD_SetValue,
                FeatureList.FEATURE_TEST_PATTERN,
                StringTable.KEY_PATTERN_OFF,
                null
                );
        }

        /// 
        /// Save the device list as an XML file
        /// 
        private void Btn_ConfigSave_Click(object sender, RoutedEventArgs e)
        {
            // An empty device list is refused before any file dialog opens, so no empty XML file
            // is written.
            if (CommonObject.Instance.DeviceList.Count == 0)
            {
                Message_Popup(
                       "CreateFail_Info",
                       "CreateFail_DeviceCount_Message",
                       "TableDataClose_Button");
                return; 
            }

            SaveFileDialog saveDialog = new SaveFileDialog();
            saveDialog.DefaultExt = (String)FindResource("DevicelistXmlExt_NonMdi");
            saveDialog.FileName = (String)FindResource("DevicelistXmlFile_NonMdi");
            saveDialog.Filter = (String)FindResource("DevicelistXmlFilter_NonMdi");
            saveDialog.FilterIndex = 1;
            saveDialog.RestoreDirectory = true;
            // The panel stays visible if the save is refused below. In that case Message_Popup
            // collapses it when its OK returns true.
            _mainWindow.BackPanel.Visibility = Visibility.Visible;
            bool? result = saveDialog.ShowDialog();

            if (result == true)
            {
                String fileName = saveDialog.FileName;
                // A dialog whose DereferenceLinks is false ends the save with the overwrite-mode
                // message before any file is opened.
                if (saveDialog.DereferenceLinks == false)
                {
                    Message_Popup("FileSaveFail_Info",
                       "OverWriteMode_Message",
                        "TableDataClose_Button");
                    return;
                }

                // A plain substring test: the FileFormat resource text may appear anywhere in the
                // path, not only as the extension.
                if (fileName.Contains((String)FindResource("FileFormat"))==false)
                {
                    Message_Popup("FileSaveFail_Info",
                        "WrongFastFileName_Message",
                        "TableDataClose_Button");
                    return;
                }

                System.IO.FileStream stream;
                // OpenFile opens the chosen path for writing; the result is cast to FileStream so
                // it can be closed explicitly after the writer.
                if ((stream = (System.IO.FileStream)saveDialog.OpenFile()) != null)
                {
                    _mainWindow.BackPanel.Visibility = Visibility.Collapsed;
                    // XmlWriter.Create over a stream leaves the stream open by default, which is
                    // why stream.Close follows writer.Close.
                    XmlWriter writer = XmlWriter.Create(stream);
                    writer.WriteStartDocument();
                    // The element names written here are the names the load handler looks up, so
                    // renaming one on either side breaks loading of files made by the other.
                    writer.WriteStartElement("XmlMainTemplate");

                    foreach (DeviceProperty device in CommonObject.Instance.DeviceList)
                    {
                        // One XmlSubMainTemplate per device, holding nine child elements; loading
                        // finds child elements by name, so their order is not relied on.
                        writer.WriteStartElement("XmlSubMainTemplate");

                        writer.WriteStartElement("Number_Title");
                        writer.WriteValue(device.DeviceNumber);
                        writer.WriteEndElement();

                        writer.WriteStartElement("ConnectionType_Title");
                        writer.WriteString(device.ConnectionType);
                        writer.WriteEndElement();

                        writer.WriteStartElement("XmlMainMacaddress_Text");
                        writer.WriteString(device.MacAddress);
                        writer.WriteEndElement();

                        writer.WriteStartElement("XmlMainModelName_Text");
                        writer.WriteString(device.ModelName);
                        writer.WriteEndElement();

                        writer.WriteStartElement("XmlMainSetID_Text");
                        writer.WriteString(device.SetID);
                        writer.WriteEndElement();

                        writer.WriteStartElement("XmlMainTag_Text");
                        writer.WriteString(device.Tag);
                        writer.WriteEndElement();

                        writer.WriteStartElement("XmlMainTimeout_Text");
                        writer.WriteValue(device.TimeOut);
                        writer.WriteEndElement();

                        writer.WriteStartElement("Port_Title");
                        // The network port is written for every device, including serial ones.
                        writer.WriteValue(device.NetworkProperty.Port);
                        writer.WriteEndElement();

                        writer.WriteStartElement("ConnectionInfo_Title");

                        // A null IP address marks a serial device, so the serial port name is
                        // stored in ConnectionInfo_Title instead. The load handler reverses this
                        // using the connection type.
                        if (device.NetworkProperty.IpAddress == null)
                        {
                            writer.WriteString(device.SerialProperty.PortName);
                        }
                        else
                        {
                            writer.WriteString(device.NetworkProperty.IpAddress);
                        }
                        writer.WriteEndElement();

                        writer.WriteEndElement();
                    }

                    // WriteEndDocument closes any still open elements, including the
                    // XmlMainTemplate root.
                    writer.WriteEndDocument();
                    writer.Close();
                    stream.Close();
                }
            }
            else
            {
                // A cancelled dialog returns false and gets the back panel collapsed here.
                if (result == false)
                {
                    _mainWindow.BackPanel.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// 
        /// Load the device list that was created through [Save].
        /// 
        private void Btn_ConfigLoad_Click(object sender, RoutedEventArgs e)
        {
            // Counts network devices skipped because their MAC is already listed; a non-zero value
            // produces one popup at the very end.
            int duplicateCount = 0;
            // The parsed field values are declared outside the loop and overwritten on each device
            // node.
            int timeOut = 0;
            String deviceId = null;
            String connectionType = null;
            String macAddress = null;
            String modelName = null;
            String setId = null;
            String tag = null;
            String connectionInfo = null;

            OpenFileDialog openDialog = new OpenFileDialog();
            openDialog.FileName = (String)FindResource("DevicelistXmlFile_NonMdi");
            openDialog.Filter = (String)FindResource("DevicelistXmlFilter_NonMdi");
            _mainWindow.BackPanel.Visibility = Visibility.Visible;

            bool? result = openDialog.ShowDialog();
            if (result == true)
            {
                String fileName = openDialog.FileName;
                _mainWindow.BackPanel.Visibility = Visibility.Collapsed;

                try
                {
                    XmlDocument document = new XmlDocument();

                    try
                    {
                        // Any failure while reading or parsing the XML, including a missing file
                        // or malformed markup, shows the invalid-data popup and ends the load.
                        using (var reader = XmlReader.Create(fileName))
                        {
                            document.Load(reader);
                            reader.Close();
                        }
                    }
                    catch (Exception)
                    {
                        FileLoadfail_Popup();
                        return;
                    }

                    XmlElement rootElement = document.DocumentElement;
                    XmlNodeList childNodes = rootElement.ChildNodes;
                    // The path is rooted at the document, so devices are found only when the root
                    // element is named XmlMainTemplate.
                    XmlNodeList deviceNodes = document.SelectNodes("XmlMainTemplate/XmlSubMainTemplate");

                    int nodeTotal = 0;
                    int remainder = 0;

                    // With no device nodes the failure popup is shown, remainder stays 0, and the
                    // loops below find nothing to stage or add.
                    if (deviceNodes.Count == 0)
                    {
                        FileLoadfail_Popup();
                    }
                    else
                    {
                        // This reduces to (childNodes.Count - deviceNodes.Count) % 8, so the
                        // root's other children must come in multiples of eight. Example: 3
                        // devices and 3 root children give 24 + 3 - 3 = 24, remainder 0. One extra
                        // root child gives 25, remainder 1, and the file is rejected.
                        nodeTotal = deviceNodes.Count * 8 + childNodes.Count - deviceNodes.Count;
                        remainder = nodeTotal % 8;
                        // The limit is checked against every device node before duplicates are
                        // dropped. Example: 8 listed devices and 5 in the file compare 13 with
                        // MAX_DEVICE_COUNT.
                        if (CheckDeviceListLimit(deviceNodes.Count) == false)
                        {
                            return;
                        }
                    }

                    if (remainder > 0)
                    {
                        FileLoadfail_Popup();
                        return;
                    }

                    // One set of four objects is filled per device node. A new set is created
                    // after each node, because the staging lists keep references to the old set.
                    SensorDeviceListData sensorData = new SensorDeviceListData();
                    CameraDeviceListData cameraData = new CameraDeviceListData();
                    DeleteDeviceListViewData deleteData = new DeleteDeviceListViewData();
                    DeviceProperty deviceProperty = new DeviceProperty();

                    foreach (XmlNode node in deviceNodes)
                    {
                        try
                        {
                            // Files carry no device ID, so each loaded device gets a new one: the
                            // 16 GUID bytes as a 24-character Base64 string, shared by all four
                            // objects.
                            Guid guid = Guid.NewGuid();
                            deviceId = Convert.ToBase64String(guid.ToByteArray());
                            // The stored number is only parsed, so a non-integer fails the load;
                            // its value is not used because numbers are reassigned below.
                            int.Parse(node["Number_Title"].InnerText);
                            connectionType = node["ConnectionType_Title"].InnerText;
                            macAddress = node["XmlMainMacaddress_Text"].InnerText;
                            modelName = node["XmlMainModelName_Text"].InnerText;
                            setId = node["XmlMainSetID_Text"].InnerText;
                            tag = node["XmlMainTag_Text"].InnerText;
                            // A non-numeric timeout, or any missing element other than Port_Title,
                            // throws here. The node indexer then returns null, and the catch shows
                            // the failure popup.
                            timeOut = int.Parse(node["XmlMainTimeout_Text"].InnerText);
                            connectionInfo = node["ConnectionInfo_Title"].InnerText;
                            // Lists saved before the port was kept have no port element.
                            deviceProperty.NetworkProperty.Port = node["Port_Title"] == null ? 0 : int.Parse(node["Port_Title"].InnerText);
                        }
                        catch (Exception)
                        {
                            FileLoadfail_Popup();
                            return;
                        }

                        sensorData.DeviceID = deviceId;
                        cameraData.DeviceID = deviceId;
                        deleteData.DeviceID = deviceId;
                        deviceProperty.DeviceID = deviceId;

                        // DeviceList does not change during this loop, so every staged item gets
                        // the same provisional number; the loops after it renumber each list.
                        sensorData.Number = CommonObject.Instance.DeviceList.Count + 1;
                        cameraData.Number = CommonObject.Instance.DeviceList.Count + 1;
                        deleteData.Number = CommonObject.Instance.DeviceList.Count + 1;
                        deviceProperty.DeviceNumber = CommonObject.Instance.DeviceList.Count + 1;

                        sensorData.ConnectionType = connectionType;
                        cameraData.ConnectionType = connectionType;
                        deleteData.ConnectionType = connectionType;
                        deviceProperty.ConnectionType = connectionType;

                        sensorData.MacAddress = macAddress;
                        cameraData.MacAddress = macAddress;
                        deleteData.MacAddress = macAddress;
                        deviceProperty.MacAddress = macAddress;

                        sensorData.ModelName = modelName;
                        cameraData.ModelName = modelName;
                        deleteData.ModelName = modelName;
                        deviceProperty.ModelName = modelName;

                        sensorData.SetID = setId;
                        cameraData.SetID = setId;
                        deleteData.SetID = setId;
                        deviceProperty.SetID = setId;

                        // Tag goes only to the sensor view item and the device. Timeout goes only
                        // to the device, and the device takes ConnectionInfo as an IP or a port
                        // name below.
                        sensorData.Tag = tag;
                        deviceProperty.Tag = tag;

                        deviceProperty.TimeOut = timeOut;

                        sensorData.ConnectionInfo = connectionInfo;
                        cameraData.ConnectionInfo = connectionInfo;
                        deleteData.ConnectionInfo = connectionInfo;

                        // Only the network connection type stores ConnectionInfo as an IP address;
                        // every other type treats it as a serial port name.
                        if (sensorData.ConnectionType == UICommonString.CONNECTION_TYPE_NETWORK)
                        {
                            deviceProperty.NetworkProperty.IpAddress = connectionInfo;
                        }
                        else
                        {
                            deviceProperty.SerialProperty.PortName = connectionInfo;
                        }

                        // Comparison is against devices already in DeviceList; devices staged from
                        // this same file are added to it only after this loop.
                        if (CheckedDuplication(macAddress, connectionType) == true)
                        {
                            _loadedSensorDeviceList.Add(sensorData);
                            _loadedCameraDeviceList.Add(cameraData);
                            _loadedDeleteDeviceList.Add(deleteData);
                            _loadedDeviceList.Add(deviceProperty);

                            sensorData = new SensorDeviceListData();
                            cameraData = new CameraDeviceListData();
                            deleteData = new DeleteDeviceListViewData();
                            deviceProperty = new DeviceProperty();
                        }
                        else
                        {
                            duplicateCount++;
                            sensorData = new SensorDeviceListData();
                            cameraData = new CameraDeviceListData();
                            deleteData = new DeleteDeviceListViewData();
                            deviceProperty = new DeviceProperty();
                        }
                    }

                    // Each view continues its own numbering. Example: a view with 2 items
                    // receiving 3 loaded devices numbers them 3, 4 and 5.
                    foreach (SensorDeviceListData sensorItem in _loadedSensorDeviceList)
                    {
                        sensorItem.Number = CommonObject.Instance.SensorCalibrationView.List_DeviceListView.Items.Count + 1;
                        CommonObject.Instance.SensorCalibrationView.List_DeviceListView.Items.Add(sensorItem);
                    }

                    foreach (CameraDeviceListData cameraItem in _loadedCameraDeviceList)
                    {
                        cameraItem.Number = CommonObject.Instance.CameraCalibrationView.List_CameraDeviceList.Items.Count + 1;
                        CommonObject.Instance.CameraCalibrationView.List_CameraDeviceList.Items.Add(cameraItem);
                    }

                    foreach (DeviceProperty deviceItem in _loadedDeviceList)
                    {
                        // Renumbered one by one as each device is appended, so the numbers stay
                        // consecutive after the existing entries.
                        deviceItem.DeviceNumber = CommonObject.Instance.DeviceList.Count + 1;
                        CommonObject.Instance.DeviceList.Add(deviceItem);

                        _addedDeviceList.Add(deviceItem);
                        // One ADD_NEW_DEVICE event per added device is sent to the DB target with
                        // the device as payload; skipped duplicates are never sent.
                        CommonObject.Instance.DriverInterface.SendEvent(
                            EventTarget.Target_DB,
                            EventCommandType.CMD_SetValue,
                            null,
                            DataControlCommand.ADD_NEW_DEVICE,
                            deviceItem
                        );
                    }

                    foreach (DeleteDeviceListViewData deleteItem in _loadedDeleteDeviceList)
                    {
                        deleteItem.Number = CommonObject.Instance.DeleteDeviceViewList.Count + 1;
                        // Loaded entries start unticked in the delete list.
                        deleteItem.isChecked = false;
                        CommonObject.Instance.DeleteDeviceViewList.Add(deleteItem);
                    }

                    // The staging lists are fields and would otherwise carry items into the next
                    // load. The failure popup also clears them.
                    _loadedSensorDeviceList.Clear();
                    _loadedCameraDeviceList.Clear();
                    _loadedDeleteDeviceList.Clear();
                    _loadedDeviceList.Clear();
                }
                catch (System.IO.IOException exc)
                {
                    // Only IOException is caught at this level and it is just written to the
                    // console; parse failures are handled by the inner catches.
                    Console.WriteLine(exc.ToString());
                }
            }
            else
            {
                // A cancelled open dialog returns false and the back panel is collapsed here.
                if (result == false)
                {
                    _mainWindow.BackPanel.Visibility = Visibility.Collapsed;
                }
            }

            // Reached only when the load ran to the end; an early return skips this popup even if
            // duplicates were counted.
            if(duplicateCount > 0)
                Message_Popup(
                          "FileDataAdjust_Info",
                          "FileMacaddressCollision_Message",
                         "TableDataClose_Button");
        }

        /// 
        /// Duplicate check before adding a device
        /// 
        public bool CheckedDuplication(String mac, String connectionType)
        {
            if (connectionType.Equals(UICommonString.CONNECTION_TYPE_NETWORK) == false)
            {
                return true;
            }

            foreach (var device in CommonObject.Instance.DeviceList)
            {
                if (device.MacAddress == mac
                    && device.ConnectionType.Equals(UICommonString.CONNECTION_TYPE_NETWORK))
                {
                    return false;
                }
            }

            return true;
        }

        /// 
        /// Warning Popup when XML data of a file cannot be read
        /// 
        public void FileLoadfail_Popup()
        {
            DetailPopup popup = new DetailPopup();
            popup.Title.Content = (String)FindResource("ReadToDelete_Info");
            popup.TextBlock.Text = (String)FindResource("FileDataInvalid_Message");

            popup.BtnCancel.Visibility = Visibility.Collapsed;
            popup.BtnOK.Content = (String)FindResource("TableDataClose_Button");
            popup.BtnOK.Margin = new Thickness(138, 106, 0, 0);

            popup.Owner = _mainWindow;
            _mainWindow.BackPanel.Visibility = Visibility.Visible;

            bool? result = popup.ShowDialog();

            // What was staged before the failure is dropped however the popup closes.
            _loadedSensorDeviceList.Clear();
            _loadedCameraDeviceList.Clear();
            _loadedDeleteDeviceList.Clear();
            _loadedDeviceList.Clear();
            if (result == true)
            {
                _mainWindow.BackPanel.Visibility = Visibility.Collapsed;
            }
        }

        /// 
        /// Popup that notifies success or failure of work such as file saving or reading
        /// 
        public void Message_Popup(String title, String content, String close)
        {
            DetailPopup popup = new DetailPopup();
            popup.Title.Content = (String)FindResource(title);
            popup.TextBlock.Text = (String)FindResource(content);

            popup.BtnCancel.Visibility = Visibility.Collapsed;
            popup.BtnOK.Content = (String)FindResource(close);
            popup.BtnOK.Margin = new Thickness(138, 106, 0, 0);

            popup.Owner = _mainWindow;
            _mainWindow.BackPanel.Visibility = Visibility.Visible;

            bool? result = popup.ShowDialog();

            if (result == true)
            {
                _mainWindow.BackPanel.Visibility = Visibility.Collapsed;
            }
        }

        /// 
        /// [Option] popup output
        /// 
        private void Btn_Option_Click(object sender, RoutedEventArgs e)
        {
            UpdateLanguage updateLanguage = new UpdateLanguage();
            updateLanguage.Owner = _mainWindow;
            _mainWindow.BackPanel.Visibility = Visibility.Visible;
            bool? result = updateLanguage.ShowDialog();

            if (result == true)
            {
                _mainWindow.BackPanel.Visibility = Visibility.Collapsed;
            }
        }

        /// 
        /// Popup Output for [Product Information]
        /// 
        private void Btn_Help_Click(object sender, RoutedEventArgs e)
        {
            Infomation information = new Infomation();
            information.Owner = _mainWindow;
            _mainWindow.BackPanel.Visibility = Visibility.Visible;
            bool? result = information.ShowDialog();

            if (result == true)
            {
                _mainWindow.BackPanel.Visibility = Visibility.Collapsed;
            }
        }


        /// <summary>
        /// Returns true when the current device count plus addCount does not exceed
        /// MAX_DEVICE_COUNT; a total equal to the limit is allowed. Otherwise it shows the limit
        /// popup and returns false, which makes the caller stop the load.
        /// </summary>
        private bool CheckDeviceListLimit(int addCount)
        {
            bool isAllowed = false;
            int totalCount = CommonObject.Instance.DeviceList.Count + addCount;

            if (totalCount > CommonObject.Instance.MAX_DEVICE_COUNT)
            {
                DetailPopup popup = new DetailPopup();
                popup.Title.Content = (String)FindResource("MaximumDeviceListLimit_Info");
                popup.TextBlock.Text = (String)FindResource("DeviceListScaleExceededLimit_Message");

                popup.BtnCancel.Visibility = Visibility.Collapsed;
                popup.BtnOK.Content = (String)FindResource("TableDataClose_Button");
                popup.BtnOK.Margin = new Thickness(138, 106, 0, 0);

                popup.Owner = _mainWindow;
                _mainWindow.BackPanel.Visibility = Visibility.Visible;

                bool? result = popup.ShowDialog();

                if (result == true)
                {
                    _mainWindow.BackPanel.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                isAllowed = true;
            }

            return isAllowed;
        }
    }
}
