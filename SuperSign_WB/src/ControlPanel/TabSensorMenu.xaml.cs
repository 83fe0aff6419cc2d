/*
 * Switches the control panel area of the main window between four panels, one for each button.
 * Each handler marks its own button as selected by disabling and shading it, and enables and
 * reshades the other three. It then places its panel, taken from CommonObject.Instance, into
 * mainwindow.ControlPannel. The measure, calibration and duplication handlers also fill that
 * panel's sensor combo box from the shared sensor list, asking the driver for the list when the
 * cached one is empty. The constructor registers this control in CommonObject.Instance so other
 * code can reach it.
 */
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SELSALIO.Driver.IPlugIn;

namespace SuperSign_WB.ControlPanel
{
    public partial class TabSensorMenu : UserControl
    {
        MainWindow mainwindow;
        public TabSensorMenu()
        {
            mainwindow = Application.Current.MainWindow as MainWindow;

            InitializeComponent();

            // Registering here means the shared instance points to the most recently constructed
            // menu.
            CommonObject.Instance.TabSensorMenu = this;
            // The color value button starts disabled, the same state its own click handler leaves
            // it in; ToolTipService keeps its tooltip showing while it is disabled.
            btnColorvalue.IsEnabled = false;
            ToolTipService.SetShowOnDisabled(btnColorvalue, true);
        }
        private void btnColorvalue_Click(object sender, RoutedEventArgs e)
        {
            btnColorvalue.IsEnabled = false;
            btnMeasure.IsEnabled = true;
            btnCalibration.IsEnabled = true;
            btnDuplication.IsEnabled = true;
            ToolTipService.SetShowOnDisabled(btnColorvalue, true);
            // The selected button gets the lighter of the two shades and the other three get the
            // darker one, the same pairing each handler uses.
            btnColorvalue.Background = new SolidColorBrush(Color.FromArgb(255, 0x36, 0x3d, 0x43));
            btnDuplication.Background = new SolidColorBrush(Color.FromArgb(255, 0x27, 0x2c, 0x31));
            btnMeasure.Background = new SolidColorBrush(Color.FromArgb(255, 0x27, 0x2c, 0x31));
            btnCalibration.Background = new SolidColorBrush(Color.FromArgb(255, 0x27, 0x2c, 0x31));

            // These handlers never add to a non-empty area without clearing it first: an empty
            // area gets the panel, an area showing another panel has it replaced, and an area
            // already showing this panel is emptied.
            if (mainwindow.ControlPannel.Children.Count > 0)
            {
                if (!mainwindow.ControlPannel.Children.Contains(CommonObject.Instance.PanelColorValue))
                {
                    mainwindow.ControlPannel.Children.Clear();
                    mainwindow.ControlPannel.Children.Add(CommonObject.Instance.PanelColorValue);
                }
                else
                    mainwindow.ControlPannel.Children.Clear();
            }
            else
                mainwindow.ControlPannel.Children.Add(CommonObject.Instance.PanelColorValue);
        }
        private void btnMeasure_Click(object sender, RoutedEventArgs e)
        {
            btnMeasure.IsEnabled = false;
            btnColorvalue.IsEnabled = true;
            btnCalibration.IsEnabled = true;
            btnDuplication.IsEnabled = true;
            ToolTipService.SetShowOnDisabled(btnMeasure, true);
            btnMeasure.Background = new SolidColorBrush(Color.FromArgb(255, 0x36, 0x3d, 0x43));
            btnColorvalue.Background = new SolidColorBrush(Color.FromArgb(255, 0x27, 0x2c, 0x31));
            btnCalibration.Background = new SolidColorBrush(Color.FromArgb(255, 0x27, 0x2c, 0x31));
            btnDuplication.Background = new SolidColorBrush(Color.FromArgb(255, 0x27, 0x2c, 0x31));

            // A cached list with entries is reused, and the combo is filled only while it is still
            // empty, so repeated clicks add no duplicates.
            if (Volatile.Read(ref CommonObject.Instance.SensorList).Count > 0)
            {
                if (CommonObject.Instance.PanelMeasure.Cbx_SensorType.Items.Count == 0)
                {
                    foreach (var sensor in CommonObject.Instance.SensorList)
                    {
                        // Each combo entry is the fourth dot-separated segment of the sensor's
                        // ToString result; a result with fewer than four segments makes the
                        // indexing throw.
                        string plugins = sensor.ToString();
                        string[] components = plugins.Split('.');

                        CommonObject.Instance.PanelMeasure.Cbx_SensorType.Items.Add(components[3]);
                    }
                }
            }
            else
            {
                // With an empty cached list the driver is asked for the sensor list on each click,
                // the result is stored back with Volatile.Write for other readers, and each
                // returned sensor is appended to the combo.
                Volatile.Write(ref CommonObject.Instance.SensorList, (List<ISensor>)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Sensor, EventCommandType.CMD_GetValue, SensorControlCommand.GET_SENSOR_LIST, null, null));
                foreach (var sensor in CommonObject.Instance.SensorList)
                {
                    string plugins = sensor.ToString();
                    string[] components = plugins.Split('.');

                    CommonObject.Instance.PanelMeasure.Cbx_SensorType.Items.Add(components[3]);
                }
            }

            // Same placement rule as the color value handler, applied to the measure panel.
            if (mainwindow.ControlPannel.Children.Count > 0)
            {
                if (!mainwindow.ControlPannel.Children.Contains(CommonObject.Instance.PanelMeasure))
                {
                    mainwindow.ControlPannel.Children.Clear();
                    mainwindow.ControlPannel.Children.Add(CommonObject.Instance.PanelMeasure);
                }
                else
                    mainwindow.ControlPannel.Children.Clear();
            }
            else
                mainwindow.ControlPannel.Children.Add(CommonObject.Instance.PanelMeasure);

        }
        /// <summary>
        /// Same selection pattern as btnMeasure_Click, aimed at the calibration panel, whose
        /// UpdateProgressMin is called on each click before the sensor list is checked.
        /// </summary>
        private void btnCalibration_Click(object sender, RoutedEventArgs e)
        {
            btnCalibration.IsEnabled = false;
            btnColorvalue.IsEnabled = true;
            btnMeasure.IsEnabled = true;
            btnDuplication.IsEnabled = true;
            ToolTipService.SetShowOnDisabled(btnCalibration, true);
            btnCalibration.Background = new SolidColorBrush(Color.FromArgb(255, 0x36, 0x3d, 0x43));
            btnColorvalue.Background = new SolidColorBrush(Color.FromArgb(255, 0x27, 0x2c, 0x31));
            btnMeasure.Background = new SolidColorBrush(Color.FromArgb(255, 0x27, 0x2c, 0x31));
            btnDuplication.Background = new SolidColorBrush(Color.FromArgb(255, 0x27, 0x2c, 0x31));

            CommonObject.Instance.PanelCalibration.UpdateProgressMin();

            if (Volatile.Read(ref CommonObject.Instance.SensorList).Count > 0)
            {
                if (CommonObject.Instance.PanelCalibration.cbxSensorType.Items.Count == 0)
                {
                    foreach (var sensor in CommonObject.Instance.SensorList)
                    {
                        string plugins = sensor.ToString();
                        string[] components = plugins.Split('.');

                        CommonObject.Instance.PanelCalibration.cbxSensorType.Items.Add(components[3]);
                    }
                }
            }
            else
            {
                // The fetched list replaces the shared reference, so the measure and duplication
                // handlers reuse it instead of querying the driver again; their combos are still
                // filled only when their own handler runs.
                Volatile.Write(ref CommonObject.Instance.SensorList, (List<ISensor>)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Sensor, EventCommandType.CMD_GetValue, SensorControlCommand.GET_SENSOR_LIST, null, null));
                foreach (var sensor in CommonObject.Instance.SensorList)
                {
                    string plugins = sensor.ToString();
                    string[] components = plugins.Split('.');

                    CommonObject.Instance.PanelCalibration.cbxSensorType.Items.Add(components[3]);
                }

            }
            // Same placement rule as the other handlers, applied to the calibration panel.
            if (mainwindow.ControlPannel.Children.Count > 0)
            {
                if (!mainwindow.ControlPannel.Children.Contains(CommonObject.Instance.PanelCalibration))
                {
                    mainwindow.ControlPannel.Children.Clear();
                    mainwindow.ControlPannel.Children.Add(CommonObject.Instance.PanelCalibration);
                }
                else
                    mainwindow.ControlPannel.Children.Clear();
            }
            else
                mainwindow.ControlPannel.Children.Add(CommonObject.Instance.PanelCalibration);
        }
        /// <summary>
        /// Same selection pattern again, aimed at the duplication panel, with UpdateProgressMin
        /// called on each click before the sensor list is checked.
        /// </summary>
        private void btnDuplication_Click(object sender, RoutedEventArgs e)
        {
            btnDuplication.IsEnabled = false;
            btnColorvalue.IsEnabled = true;
            btnMeasure.IsEnabled = true;
            btnCalibration.IsEnabled = true;
            ToolTipService.SetShowOnDisabled(btnDuplication, true);
            btnDuplication.Background = new SolidColorBrush(Color.FromArgb(255, 0x36, 0x3d, 0x43));
            btnColorvalue.Background = new SolidColorBrush(Color.FromArgb(255, 0x27, 0x2c, 0x31));
            btnMeasure.Background = new SolidColorBrush(Color.FromArgb(255, 0x27, 0x2c, 0x31));
            btnCalibration.Background = new SolidColorBrush(Color.FromArgb(255, 0x27, 0x2c, 0x31));

            CommonObject.Instance.PanelDuplication.UpdateProgressMin();

            if (Volatile.Read(ref CommonObject.Instance.SensorList).Count > 0)
            {
                if (CommonObject.Instance.PanelDuplication.cbxSensorType.Items.Count == 0)
                {
                    foreach (var sensor in CommonObject.Instance.SensorList)
                    {
                        string plugins = sensor.ToString();
                        string[] components = plugins.Split('.');

                        CommonObject.Instance.PanelDuplication.cbxSensorType.Items.Add(components[3]);
                    }
                }
            }
            else
            {
                // Driver query when no sensors are cached, shared with the other two handlers
                // through the same SensorList field.
                Volatile.Write(ref CommonObject.Instance.SensorList, (List<ISensor>)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Sensor, EventCommandType.CMD_GetValue, SensorControlCommand.GET_SENSOR_LIST, null, null));
                foreach (var sensor in CommonObject.Instance.SensorList)
                {
                    string plugins = sensor.ToString();
                    string[] components = plugins.Split('.');

                    CommonObject.Instance.PanelDuplication.cbxSensorType.Items.Add(components[3]);
                }

            }
            // Same placement rule as the other handlers, applied to the duplication panel.
            if (mainwindow.ControlPannel.Children.Count > 0)
            {
                if (!mainwindow.ControlPannel.Children.Contains(CommonObject.Instance.PanelDuplication))
                {
                    mainwindow.ControlPannel.Children.Clear();
                    mainwindow.ControlPannel.Children.Add(CommonObject.Instance.PanelDuplication);
                }
                else
                    mainwindow.ControlPannel.Children.Clear();
            }
            else
                mainwindow.ControlPannel.Children.Add(CommonObject.Instance.PanelDuplication);
        }
    }
}
