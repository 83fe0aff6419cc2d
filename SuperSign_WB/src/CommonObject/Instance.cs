/*
 * Holds state shared across the application's views: the device lists, the current selection, the
 * driver interface and the view and panel objects. The static constructor creates the collections
 * and several panels before first use. Other fields, such as SensorCalibrationView, are assigned
 * by the views themselves. UpdateLog sends log entries to the main window's log control on the UI
 * thread. UpdateSharedMemoryData passes new shared data into VideoWallInfo, refreshes the live
 * view of each panel that is showing one, and then disposes the arguments.
 */
using System;
using SELSALIO.Driver.IPlugIn;
using System.Collections.Generic;
using System.Windows;
using SuperSign_WB.Helper;
using SuperSign_WB.CalibrationView;
using System.Windows.Media.Animation;
using SuperSign_WB.ControlPanel;

namespace SuperSign_WB.CommonObject
{
    public static class Instance
    {
        /// <summary>
        /// Most devices the list holds, and the upper bound for Set ID choices: the list view
        /// offers the values 1 to this number.
        /// </summary>
        public const int MAX_DEVICE_COUNT = 1000;

        /// <summary>
        /// All known devices. The list views find entries here by DeviceID or DeviceNumber.
        /// </summary>
        public static List<DeviceProperty> DeviceList;
        /// <summary>
        /// Holds the DeviceList objects themselves, as returned by Find, chosen through the sensor
        /// list's check boxes.
        /// </summary>
        public static List<DeviceProperty> SelectedDeviceList;
        public static List<DeleteDeviceListViewData> DeleteDeviceViewList;
        public static List<ISensor> SensorList;
        /// <summary>
        /// Volatile, so a replaced reference is seen at once by other threads reading it.
        /// </summary>
        public static volatile VideoWallInfo VideoWallInfo;

        public static DriverInterface DriverInterface;
        public static ModelHelper ModelHelper;
        public static TabCalibrationView TabCalibrationView;
        public static SensorCalibrationListView SensorCalibrationView;
        public static CameraCalibrationView CameraCalibrationView;
        public static TabSensorMenu TabSensorMenu;
        public static TabCameraMenu TabCameraMenu;
        public static PanelColorValue PanelColorValue;
        public static PanelMeasure PanelMeasure;
        public static PanelCalibration PanelCalibration;
        public static PanelDuplication PanelDuplication;
        public static PanelCameraSetting PanelCameraSetting;
        public static PanelDetectingDisplay PanelDetectingDisplay;
        public static PanelDetectingReflectedLight PanelDetectingReflectedLight;
        public static PanelCameraCalibration PanelCameraCalibration;

        /// <summary>
        /// Runs once before the class is first used. CameraCalibrationView is created here, so its
        /// list exists when the sensor list writes Set IDs into it.
        /// </summary>
        static Instance()
        {
            DeviceList = new List<DeviceProperty>();
            SelectedDeviceList = new List<DeviceProperty>();
            DeleteDeviceViewList = new List<DeleteDeviceListViewData>();
            SensorList = new List<ISensor>();
            VideoWallInfo = new VideoWallInfo();
            CameraCalibrationView = new CameraCalibrationView();
            TabCameraMenu = new TabCameraMenu();
            PanelMeasure = new PanelMeasure();
            PanelCalibration = new PanelCalibration();
            PanelDuplication = new PanelDuplication();
            PanelCameraSetting = new PanelCameraSetting();
            PanelDetectingDisplay = new PanelDetectingDisplay();
            PanelDetectingReflectedLight = new PanelDetectingReflectedLight();
            PanelCameraCalibration = new PanelCameraCalibration();
        }


        public static void UpdateLog(CommonEventArgs args)
        {
            // Assumes the application's main window is a MainWindow. Any other window gives null
            // here and an exception on the next line. The window is reached on the UI thread, so
            // the calibration steps may log from their own thread.
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                MainWindow mw = System.Windows.Application.Current.MainWindow as MainWindow;
                mw.Ctrl_Log.UpdateLogData(args);
            });
        }

        public static void UpdateSharedMemoryData(CommonEventArgs args)
        {
            // Runs first so the panels below redraw from the new data.
            VideoWallInfo.UpdateSharedData(args);

            if (PanelCameraSetting.IsLiveViewShow)
            {
                PanelCameraSetting.UpdateCameraLiveView();
            }

            if (PanelDetectingDisplay.IsLiveViewShow)
            {
                PanelDetectingDisplay.UpdateCameraLiveView();
            }
            if (PanelDetectingReflectedLight.IsLiveViewShow)
            {
                PanelDetectingReflectedLight.UpdateCameraLiveView();
            }
            if (PanelCameraCalibration.IsLiveViewShow)
            {
                PanelCameraCalibration.UpdateCameraLiveView();
            }

            // Disposed only after every panel has read it, so callers must not use args after this
            // call. GC.Collect then forces a collection on every update.
            args.Dispose();
            GC.Collect();
        }
    }
}
