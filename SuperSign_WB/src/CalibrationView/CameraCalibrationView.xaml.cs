/*
 * Runs a camera-based white-balance measurement of a video wall made of display cells. The row and
 * column up-down texts build a grid of DisplayCell controls, and cameras from the list are placed
 * on cells one per cell with the add-all button. The shared CommonObject singleton holds the wall
 * size, assigned count and selected-device list that the rest of the program reads. A measure
 * click puts every assigned cell into measurement mode and sends one measure command through the
 * driver interface. It then reads per-cell XYZ and luminance from a shared result buffer and shows
 * the reference cell's chromaticity and every other assigned cell's difference from it. The clear
 * and orientation buttons reset the grid or set the panel dimensions sent with the measure
 * command.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using SELSALIO.Driver.IPlugIn;
using System.Threading;
using SuperSign_WB.Resource.Control;
using SuperSign_WB.Calibration;
using SuperSign_WB.PopupUI;

namespace SuperSign_WB.CalibrationView
{
    /// <summary>
    /// CameraCalibrationView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CameraCalibrationView : UserControl
    {
        /// <summary>
        /// Application main window cast with as; used for its BackPanel dimming overlay and as
        /// owner of the popups shown here.
        /// </summary>
        private MainWindow _mainWindow;

        private string deviceID;
        /// <summary>
        /// Pointer position at the last left-button press, relative to the window root;
        /// PreviewMouseMove compares against it to decide when a drag starts.
        /// </summary>
        private Point MouseStartPoint;
        /// <summary>
        /// Chromaticity x of the reference cell from the latest measure; kept in a field so the
        /// display loop can subtract it from every other cell.
        /// </summary>
        private double referenceX;
        private double referenceY;
        private double referenceLuminance;

        /// <summary>
        /// Per-cell chromaticity x indexed by zero-based row and column, sized MAX_WALL_SIZE
        /// square; only assigned non-reference cells are written by a measure, so other entries
        /// keep earlier values.
        /// </summary>
        private double[,] cellX;
        private double[,] cellY;
        private double[,] cellLuminance;


        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr FindWindow(string strClassName, string strWindowName);

        /// <summary>
        /// Passing IntPtr.Zero as the class name makes the search match on window title alone.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr FindWindow(IntPtr hWnd2, string lpszWindow);

        /// <summary>
        /// Used only with WM_CLOSE below; SendMessage waits until the target window has processed
        /// the message.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
        const uint WM_CLOSE = 0x0010;

        /// <summary>
        /// The arrays are allocated before InitializeComponent, and MakeGrid and InitGrid come
        /// after it because they read the up-down texts it creates.
        /// </summary>
        public CameraCalibrationView()
        {
            _mainWindow = Application.Current.MainWindow as MainWindow;
            deviceID = "None";
            cellX = new double[CommonObject.VideoWallInfo.MAX_WALL_SIZE, CommonObject.VideoWallInfo.MAX_WALL_SIZE];
            cellY = new double[CommonObject.VideoWallInfo.MAX_WALL_SIZE, CommonObject.VideoWallInfo.MAX_WALL_SIZE];
            cellLuminance = new double[CommonObject.VideoWallInfo.MAX_WALL_SIZE, CommonObject.VideoWallInfo.MAX_WALL_SIZE];
            InitializeComponent();

            MakeGrid();
            InitGrid();
            // Setting IsChecked from code does not raise Click, so the landscape panel size is set
            // through its handler.
            Btn_Landscape.IsChecked = true;
            Btn_Landscape_Click(Btn_Landscape, null);
            // Clear always starts disabled, overriding whatever InitGrid decided from the starting
            // wall size.
            Btn_Clear.IsEnabled = false;
        }

        /// <summary>
        /// Rebuilds Grid_VideoWall from the up-down texts: removes all cells and definitions, adds
        /// Row rows and Column columns, then one stretched DisplayCell per slot in row-major order.
        /// Example: 2 rows by 3 columns gives six cells, (1,1) to (2,3). Both texts are parsed
        /// before anything is cleared, so a non-numeric text throws first and leaves the current
        /// grid as it was; every exception is caught and dropped.
        /// </summary>
        private void MakeGrid()
        {
            try
            {
                int Row = Int32.Parse(Toolkit_Row.Text);
                int Column = Int32.Parse(Toolkit_Column.Text);

                //비디오월 셋팅 변경시 새로 생성해주기 위해 Clear 시켜줌.
                Grid_VideoWall.Children.Clear();
                Grid_VideoWall.RowDefinitions.Clear();
                Grid_VideoWall.ColumnDefinitions.Clear();

                for (int i = 0; i < Row; i++)
                {
                    Grid_VideoWall.RowDefinitions.Add(new RowDefinition());
                }
                for (int i = 0; i < Column; i++)
                {
                    Grid_VideoWall.ColumnDefinitions.Add(new ColumnDefinition());
                }

                foreach (RowDefinition rd in Grid_VideoWall.RowDefinitions)
                {
                    // Every row gets the same star weight (integer division of the height), so the
                    // rows split the height evenly among themselves; the columns below work the
                    // same way.
                    rd.Height = new GridLength((int)Grid_VideoWall.ActualHeight / Column, GridUnitType.Star);
                }
                foreach (ColumnDefinition cd in Grid_VideoWall.ColumnDefinitions)
                {
                    cd.Width = new GridLength((int)Grid_VideoWall.ActualWidth / Row, GridUnitType.Star);
                }

                for (int i = 0; i < Row; i++)
                {
                    for (int j = 0; j < Column; j++)
                    {
                        // Cell indices are 1-based; the measurement arrays and result buffer
                        // subtract 1 from them.
                        DisplayCell d = new DisplayCell(i + 1, j + 1);
                        // NaN means automatic size, so together with Stretch the cell fills its
                        // grid slot.
                        d.Cell_Grid.Height = Double.NaN;
                        d.Cell_Grid.Width = Double.NaN;
                        d.Cell_Grid.HorizontalAlignment = HorizontalAlignment.Stretch;
                        d.Cell_Grid.VerticalAlignment = VerticalAlignment.Stretch;
                        Grid_VideoWall.Children.Add(d);
                        Grid.SetRow(d, i);
                        Grid.SetColumn(d, j);
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Copies the parsed wall size into the shared wall info and zeroes AssignedCount because
        /// the freshly built cells hold no devices. Clear is enabled only when the wall is larger
        /// than 1x1. A parse failure throws here; in the constructor this call is not inside a try
        /// block.
        /// </summary>
        private void InitGrid()
        {
            CommonObject.Instance.VideoWallInfo._wallInfo.row = Int32.Parse(Toolkit_Row.Text);
            CommonObject.Instance.VideoWallInfo._wallInfo.col = Int32.Parse(Toolkit_Column.Text);
            CommonObject.Instance.VideoWallInfo.AssignedCount = 0;

            if (CommonObject.Instance.VideoWallInfo._wallInfo.row > 1 || CommonObject.Instance.VideoWallInfo._wallInfo.col > 1)
            {
                Btn_Clear.IsEnabled = true;
            }

        }

        /// <summary>
        /// Rebuilds the shared SelectedDeviceList from the selected cells in grid child order,
        /// looking up each cell's DeviceID in the shared DeviceList. Cells whose ID has no match
        /// are skipped. Volatile.Read fetches the current list reference; the list itself is
        /// cleared and filled in place.
        /// </summary>
        public void UpdateSelectedDeviceList()
        {
            Volatile.Read(ref CommonObject.Instance.SelectedDeviceList).Clear();

            // The foreach casts every child to DisplayCell, so the grid is expected to hold only
            // DisplayCell children.
            foreach (DisplayCell cell in Grid_VideoWall.Children)
            {
                if (cell.IsSelected)
                {
                    DeviceProperty result = Volatile.Read(ref CommonObject.Instance.DeviceList).Find(device => device.DeviceID == cell.DeviceID);
                    if (result != null)
                    {
                        Volatile.Read(ref CommonObject.Instance.SelectedDeviceList).Add(result);
                    }
                }
            }
        }
        #region UI 이벤트

        /// <summary>
        /// Both sizes are stored because either control may have changed. Every camera is
        /// unchecked, then a 1x1 wall removes all cells and disables Clear, while any other size
        /// rebuilds the grid. In both branches the selected-device list is refreshed, which leaves
        /// it empty in the 1x1 case. Parsing happens before any write, so a non-numeric text
        /// changes nothing.
        /// </summary>
        private void numericWallRow_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            try
            {
                CommonObject.Instance.VideoWallInfo._wallInfo.row = Int32.Parse(Toolkit_Row.Text);
                CommonObject.Instance.VideoWallInfo._wallInfo.col = Int32.Parse(Toolkit_Column.Text);

                //전체선택 초기화
                foreach (CommonObject.CameraDeviceListData item in List_CameraDeviceList.Items)
                {
                    item.IsSelected = false;
                    List_CameraDeviceList.SelectedItems.Remove(item);
                    List_CameraDeviceList.Items.Refresh();
                }

                //행이나 열을 1로 지정해주면 오류가 발생하여 내용물을 전부 지워줌.
                if (CommonObject.Instance.VideoWallInfo._wallInfo.row == 1 && CommonObject.Instance.VideoWallInfo._wallInfo.col == 1)
                {
                    Grid_VideoWall.Children.Clear();
                    Btn_Clear.IsEnabled = false;
                    UpdateSelectedDeviceList();
                }
                else
                {
                    MakeGrid();
                    InitGrid();
                    UpdateSelectedDeviceList();
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Its body matches numericWallRow_ValueChanged line for line, so a change to one usually
        /// belongs in both.
        /// </summary>
        private void numericWallColumn_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            try
            {
                CommonObject.Instance.VideoWallInfo._wallInfo.row = Int32.Parse(Toolkit_Row.Text);
                CommonObject.Instance.VideoWallInfo._wallInfo.col = Int32.Parse(Toolkit_Column.Text);

                //전체선택 초기화
                foreach (CommonObject.CameraDeviceListData item in List_CameraDeviceList.Items)
                {
                    item.IsSelected = false;
                    List_CameraDeviceList.SelectedItems.Remove(item);
                    List_CameraDeviceList.Items.Refresh();
                }

                //행이나 열을 1로 지정해주면 오류가 발생하여 내용물을 전부 지워줌.
                if (CommonObject.Instance.VideoWallInfo._wallInfo.row == 1 && CommonObject.Instance.VideoWallInfo._wallInfo.col == 1)
                {
                    Grid_VideoWall.Children.Clear();
                    Btn_Clear.IsEnabled = false;
                    UpdateSelectedDeviceList();
                }
                else
                {
                    MakeGrid();
                    InitGrid();
                    UpdateSelectedDeviceList();
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Preview handler, so the press point is recorded before the ListView acts on the click.
        /// </summary>
        private void ListView_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            MouseStartPoint = e.GetPosition(null);
        }

        /// <summary>
        /// Starts a drag once the left button is held and the pointer has moved past the system
        /// minimum drag distance on either axis. For example, with a threshold of 4 pixels, a
        /// 5-pixel horizontal move starts the drag.
        /// </summary>
        private void ListView_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            Point mousePos = e.GetPosition(null);
            Vector diff = MouseStartPoint - mousePos;

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance || Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance)
                {
                    // Get the dragged ListViewItem
                    ListView listView = sender as ListView;
                    // OriginalSource is the innermost element under the pointer, often a part of
                    // the item template, so the code climbs to the ListViewItem container.
                    ListViewItem listViewItem = FindAncestor<ListViewItem>((DependencyObject)e.OriginalSource);

                    if (listViewItem != null)
                    {
                        // Find the data behind the ListViewItem
                        CommonObject.CameraDeviceListData cameradata = (CommonObject.CameraDeviceListData)listView.ItemContainerGenerator.ItemFromContainer(listViewItem);

                        // Initialize the drag & drop operation
                        DataObject dragData = new DataObject(CommonObject.UICommonString.DROP_FORMAT_CAMERA, cameradata);
                        // DoDragDrop blocks until the drop completes or is cancelled; the payload
                        // is stored under DROP_FORMAT_CAMERA for the drop target to look up.
                        DragDrop.DoDragDrop(listViewItem, dragData, DragDropEffects.Move);
                    }
                }
            }
        }

        /// <summary>
        /// Returns current itself when it is already a T, otherwise climbs visual parents, and
        /// returns null on reaching the root. VisualTreeHelper.GetParent throws
        /// InvalidOperationException for an element that is not a Visual or Visual3D.
        /// </summary>
        private static T FindAncestor<T>(DependencyObject current) where T : DependencyObject
        {
            do
            {
                if (current is T)
                {
                    return (T)current;
                }
                current = VisualTreeHelper.GetParent(current);
            }
            while (current != null);
            return null;

        }

        #endregion


        #region 화이트밸런스 이벤트

        /// <summary>
        /// Resets the count and every cell and unchecks every camera. Then, for each camera in list
        /// order, it fills the first unassigned cell in grid order and marks that cell assigned.
        /// Example: three cameras on a 2x2 wall fill (1,1), (1,2) and (2,1) and leave (2,2) empty;
        /// with five cameras, the fifth finds no unassigned cell and is not placed.
        /// </summary>
        private void Btn_AddAll_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Media.BrushConverter bc;
            Thickness th;

            CommonObject.Instance.VideoWallInfo.AssignedCount = 0;

            foreach (DisplayCell cell in Grid_VideoWall.Children)
            {
                cell.InitDisplayCell();
            }

            foreach (CommonObject.CameraDeviceListData listitem in List_CameraDeviceList.Items)
            {
                //Checkbox 초기화.
                listitem.IsSelected = false;
                List_CameraDeviceList.SelectedItems.Remove(listitem);
                List_CameraDeviceList.Items.Refresh();
            }

            foreach (CommonObject.CameraDeviceListData listitem in List_CameraDeviceList.Items)
            {
                foreach (DisplayCell cell in Grid_VideoWall.Children)
                {
                    if (!cell.IsAssigned)
                    {
                        cell.InitDisplayCell();
                        cell.ModelName = listitem.ModelName;
                        cell.ConnectionType = listitem.ConnectionType;
                        cell.ConnectionInfo = listitem.ConnectionInfo;
                        cell.MacAddress = listitem.MacAddress;
                        cell.SetID = listitem.SetID;
                        cell.Number = listitem.Number.ToString();
                        cell.DeviceID = listitem.DeviceID;

                        // Counts one for each camera placed on a cell.
                        CommonObject.Instance.VideoWallInfo.AssignedCount++;

                        //툴팁 및 라벨 등록
                        cell.Tooltip_No.Text = (String)FindResource("XAML_CONTROLBOX_DEVICEID_TXT2") + listitem.Number.ToString();
                        cell.Tooltip_ModelName.Text = (String)FindResource("XAML_PROPERTY_MODELNAME") + " : " + listitem.ModelName;
                        cell.Tooltip_ConnectionInfo.Text = (String)FindResource("XAML_DP_TOOLTIP_ConnectionInfo") + " : " + listitem.ConnectionInfo;
                        cell.Tooltip_SetID.Text = (String)FindResource("XAML_DP_TOOLTIP_SETID") + " : " + listitem.SetID;
                        cell.Label_No.Content = (String)FindResource("XAML_CONTROLBOX_DEVICEID_TXT2") + listitem.Number.ToString();


                        // Marking the cell assigned here makes the next camera's search skip it.
                        cell.IsAssigned = true;
                        //Cell 백그라운드 지정
                        bc = new BrushConverter();
                        th = new Thickness();
                        th.Bottom = th.Top = th.Right = th.Left = 1;
                        cell.Cell_Border.BorderBrush = (Brush)bc.ConvertFrom("#FF0875C2");
                        cell.Cell_Border.BorderThickness = th;
                        cell.Cell_Border.Background = (Brush)bc.ConvertFrom("#FF0068C1");
                        cell.Label_No.Foreground = (Brush)bc.ConvertFrom("#FFFFFFFF");
                        // Leaves the cell loop so each camera takes exactly one cell.
                        break;
                    }
                }
            }
            UpdateSelectedDeviceList();
        }

        /// <summary>
        /// Measures the whole wall in one command and shows the results relative to the single
        /// reference cell.
        /// </summary>
        private void Btn_Measure_Click(object sender, RoutedEventArgs e)
        {
            int Result = 0;

            // Old results are erased first, so a failed or rejected run shows no stale numbers.
            ClearMeasure();

            // Row and column come from the registered view's up-down texts, and width and height
            // from the shared wall info set by the orientation buttons.
            DisplayWallInfo _displaywallInfo = new DisplayWallInfo();

            _displaywallInfo.col = Int32.Parse(CommonObject.Instance.CameraCalibrationView.Toolkit_Column.Text);
            _displaywallInfo.row = Int32.Parse(CommonObject.Instance.CameraCalibrationView.Toolkit_Row.Text);

            _displaywallInfo.width = CommonObject.Instance.VideoWallInfo._wallInfo.width;
            _displaywallInfo.height = CommonObject.Instance.VideoWallInfo._wallInfo.height;

            _displaywallInfo.curRowIdx = 0;
            _displaywallInfo.curColIdx = 0;
            _displaywallInfo.ImageIdx = 0;

            //그리드 요소중 레퍼런스가 여러개일경우 계산오류가 발생하기 때문에 
            //카운트로 1개만 선택돼있는지 아닌지 체크(포문 돌릴때 마다 초가화)
            int referenceCount = 0;
            foreach (DisplayCell cell in CommonObject.Instance.CameraCalibrationView.Grid_VideoWall.Children)
            {
                // Every assigned cell is put into measurement mode before the single measure
                // command is sent. The matching ExitMode calls come after the result is read, or
                // at once when the measure fails.
                if (cell.IsAssigned)
                {
                    CameraCalibration.EnterMode(cell.IndexRow, cell.IndexCol);
                }


            }
            // The wall size comes from the up-down texts, and the panel size from the orientation
            // chosen (landscape at start).
            Result = (int)CommonObject.Instance.DriverInterface.SendEvent(EventTarget.Target_Camera, EventCommandType.CMD_SetValue, CameraControlFeatures.WBS_MEASURE, null, _displaywallInfo, null, null);

            // On a failed result every assigned cell leaves measurement mode, and the method
            // returns without reading the result buffer.
            if (!CommonObject.Instance.PanelCameraCalibration.CheckAPI(Result))
            {
                foreach (DisplayCell cell in CommonObject.Instance.CameraCalibrationView.Grid_VideoWall.Children)
                {
                    if (cell.IsAssigned)
                    {
                        CameraCalibration.ExitMode(cell.IndexRow, cell.IndexCol);
                    }
                }
                return;
            }

            //측정 결과를 받아옴
            foreach (DisplayCell cell in CommonObject.Instance.CameraCalibrationView.Grid_VideoWall.Children)
            {
                if (cell.IsAssigned)
                {
                    CameraCalibration.ExitMode(cell.IndexRow, cell.IndexCol);
                }

                // The reference branch is not gated on IsAssigned. When several cells are
                // referenced, the fields keep the last one's values and referenceCount rises past
                // 1.
                if (cell.IsReferenced)
                {
                    referenceX = CommonObject.Instance.VideoWallInfo._wbs_SHM_Buff.result.X[cell.IndexRow - 1, cell.IndexCol - 1] / (CommonObject.Instance.VideoWallInfo._wbs_SHM_Buff.result.X[cell.IndexRow - 1, cell.IndexCol - 1] + CommonObject.Instance.VideoWallInfo._wbs_SHM_Buff.result.Y[cell.IndexRow - 1, cell.IndexCol - 1] + CommonObject.Instance.VideoWallInfo._wbs_SHM_Buff.result.Z[cell.IndexRow - 1, cell.IndexCol - 1]);
                    referenceY = CommonObject.Instance.VideoWallInfo._wbs_SHM_Buff.result.Y[cell.IndexRow - 1, cell.IndexCol - 1] / (CommonObject.Instance.VideoWallInfo._wbs_SHM_Buff.result.X[cell.IndexRow - 1, cell.IndexCol - 1] + CommonObject.Instance.VideoWallInfo._wbs_SHM_Buff.result.Y[cell.IndexRow - 1, cell.IndexCol - 1] + CommonObject.Instance.VideoWallInfo._wbs_SHM_Buff.result.Z[cell.IndexRow - 1, cell.IndexCol - 1]);
                    referenceLuminance = CommonObject.Instance.VideoWallInfo._wbs_SHM_Buff.result.LU[cell.IndexRow - 1, cell.IndexCol - 1];

                    referenceCount++;
                }
                else if (!cell.IsReferenced && cell.IsAssigned)
                {
                    cellX[cell.IndexRow - 1, cell.IndexCol - 1] = CommonObject.Instance.VideoWallInfo._wbs_SHM_Buff.result.X[cell.IndexRow - 1, cell.IndexCol - 1] / (CommonObject.Instance.VideoWallInfo._wbs_SHM_Buff.result.X[cell.IndexRow - 1, cell.IndexCol - 1] + CommonObject.Instance.VideoWallInfo._wbs_SHM_Buff.result.Y[cell.IndexRow - 1, cell.IndexCol - 1] + CommonObject.Instance.VideoWallInfo._wbs_SHM_Buff.result.Z[cell.IndexRow - 1, cell.IndexCol - 1]);
                    cellY[cell.IndexRow - 1, cell.IndexCol - 1] = CommonObject.Instance.VideoWallInfo._wbs_SHM_Buff.result.Y[cell.IndexRow - 1, cell.IndexCol - 1] / (CommonObject.Instance.VideoWallInfo._wbs_SHM_Buff.result.X[cell.IndexRow - 1, cell.IndexCol - 1] + CommonObject.Instance.VideoWallInfo._wbs_SHM_Buff.result.Y[cell.IndexRow - 1, cell.IndexCol - 1] + CommonObject.Instance.VideoWallInfo._wbs_SHM_Buff.result.Z[cell.IndexRow - 1, cell.IndexCol - 1]);
                    cellLuminance[cell.IndexRow - 1, cell.IndexCol - 1] = CommonObject.Instance.VideoWallInfo._wbs_SHM_Buff.result.LU[cell.IndexRow - 1, cell.IndexCol - 1];
                }
            }

            // Exactly one reference gives absolute values for it and differences for the others.
            // Example: a reference x of 0.3127 and a cell x of 0.3150 show Δx : 0.0023, with F4
            // giving four decimals.
            if (referenceCount == 1)
            {
                foreach (DisplayCell cell in CommonObject.Instance.CameraCalibrationView.Grid_VideoWall.Children)
                {
                    if (cell.IsReferenced)
                    {
                        showMeasureResult(cell,
                            referenceX.ToString("F4"),
                            referenceY.ToString("F4"),
                            referenceLuminance.ToString("F4"),
                            1);
                    }
                    else if (cell.IsAssigned && !(cell.IsReferenced))
                    {
                        double diffX = cellX[cell.IndexRow - 1, cell.IndexCol - 1] - referenceX;
                        double diffY = cellY[cell.IndexRow - 1, cell.IndexCol - 1] - referenceY;
                        double diffLuminance = cellLuminance[cell.IndexRow - 1, cell.IndexCol - 1] - referenceLuminance;

                        showMeasureResult(cell,
                            diffX.ToString("F4"),
                            diffY.ToString("F4"),
                            diffLuminance.ToString("F4"),
                            2);
                    }
                }
            }
            else
            {
                // Reached with zero or several references. The overlay is shown behind an OK-only
                // notice and is hidden again only when the dialog returns true.
                _mainWindow.BackPanel.Visibility = System.Windows.Visibility.Visible;

                DetailPopup popup = new DetailPopup();
                popup.Title.Content = (String)FindResource("XAML_MSG_NORMAL");
                popup.TextBlock.Text = (String)FindResource("XAML_CONTROLBOX_NOREFMEASURE_TXT");
                popup.BtnOK.Content = (String)FindResource("XAML_MSGBOX_YES");
                // With Cancel hidden, the OK button is placed by this fixed margin.
                popup.BtnOK.Margin = new System.Windows.Thickness(138, 106, 0, 0);

                popup.BtnCancel.Visibility = Visibility.Hidden;
                popup.Owner = _mainWindow;

                if (popup.ShowDialog() == true)
                {
                    _mainWindow.BackPanel.Visibility = System.Windows.Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Recolours the three labels, then writes absolute labels for mode 1 or Δ labels for mode
        /// 2. Any other mode recolours the labels but leaves their text unchanged.
        /// </summary>
        private void showMeasureResult(DisplayCell cell, string x, string y, string luminance, int mode)
        {
            BrushConverter bc = new BrushConverter();

            cell.Label_x.Foreground = (Brush)bc.ConvertFrom("#FFFF9C00");
            cell.Label_y.Foreground = (Brush)bc.ConvertFrom("#FF73FF0C");
            cell.Label_Y.Foreground = (Brush)bc.ConvertFrom("#FF18BCFF");

            if (mode == 1)
            {
                cell.Label_x.Content = "x : " + x;
                cell.Label_y.Content = "y : " + y;
                cell.Label_Y.Content = "Y : " + luminance;
            }
            else if (mode == 2)
            {
                cell.Label_x.Content = "Δx : " + x;
                cell.Label_y.Content = "Δy : " + y;
                cell.Label_Y.Content = "ΔY : " + luminance;
            }
        }


        /// <summary>
        /// Empties only the three result labels on each cell of the registered view's grid;
        /// assignments, tooltips and colours stay.
        /// </summary>
        private void ClearMeasure()
        {
            foreach (DisplayCell cell in CommonObject.Instance.CameraCalibrationView.Grid_VideoWall.Children)
            {
                cell.Label_x.Content = string.Empty;
                cell.Label_y.Content = string.Empty;
                cell.Label_Y.Content = string.Empty;
            }
        }

        /// <summary>
        /// Sets the panel width and height that the next measure sends with the command; portrait
        /// swaps the two values, and the last button clicked wins.
        /// </summary>
        private void Btn_Landscape_Click(object sender, RoutedEventArgs e)
        {
            CommonObject.Instance.VideoWallInfo._wallInfo.width = 1.213;
            CommonObject.Instance.VideoWallInfo._wallInfo.height = 0.684;
        }

        private void Btn_Portrait_Click(object sender, RoutedEventArgs e)
        {
            CommonObject.Instance.VideoWallInfo._wallInfo.width = 0.684;
            CommonObject.Instance.VideoWallInfo._wallInfo.height = 1.213;
        }

        /// <summary>
        /// Asks for confirmation while the overlay dims the main window. The overlay is hidden in
        /// both outcomes, and only a true dialog result resets the wall.
        /// </summary>
        private void Btn_Clear_Click(object sender, RoutedEventArgs e)
        {
            DetailPopup popup = new DetailPopup();
            popup.Title.Content = (String)FindResource("XAML_MSG_NORMAL");
            popup.TextBlock.Text = (String)FindResource("XAML_CONTROLBOX_INITMEASURE_TXT");
            popup.BtnCancel.Content = (String)FindResource("XAML_MSGBOX_CANCEL");
            popup.BtnOK.Content = (String)FindResource("XAML_MSGBOX_OK");
            popup.Owner = _mainWindow;

            _mainWindow.BackPanel.Visibility = System.Windows.Visibility.Visible;

            if (popup.ShowDialog() == true)
            {
                _mainWindow.BackPanel.Visibility = System.Windows.Visibility.Hidden;
                InitVideoWallGrid();
            }
            else
            {
                _mainWindow.BackPanel.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// Unchecks every camera, zeroes the shared row, column and assigned count, removes every
        /// cell, and sets both up-down texts back to 1.
        /// </summary>
        public void InitVideoWallGrid()
        {
            foreach (CommonObject.CameraDeviceListData listitem in List_CameraDeviceList.Items)
            {
                listitem.IsSelected = false;
                List_CameraDeviceList.SelectedItems.Remove(listitem);
                List_CameraDeviceList.Items.Refresh();
            }

            CommonObject.Instance.VideoWallInfo._wallInfo.row = 0;
            CommonObject.Instance.VideoWallInfo._wallInfo.col = 0;
            CommonObject.Instance.VideoWallInfo.AssignedCount = 0;
            Grid_VideoWall.Children.Clear();
            Toolkit_Row.Text = "1";
            Toolkit_Column.Text = "1";
        }

        /// <summary>
        /// Finds the cell at the given 1-based row and column and returns the device with its
        /// DeviceID from the shared DeviceList. Returns null when no cell sits at that position or
        /// the ID has no match.
        /// </summary>
        public DeviceProperty GetDeviceProperty(int row, int col)
        {
            DeviceProperty result = null;
            foreach (DisplayCell cell in Grid_VideoWall.Children)
            {
                if (cell.IndexRow == row && cell.IndexCol == col)
                {
                    result = Volatile.Read(ref CommonObject.Instance.DeviceList).Find(dp => cell.DeviceID == dp.DeviceID);
                    break;
                }
            }
            return result;
        }

        #endregion

        /// <summary>
        /// Looks up a top-level window titled CameraPropertyView and asks it to close; nothing
        /// happens when none exists. The two handlers below do the same for the Settings and
        /// CameraCalibrationView titles.
        /// </summary>
        private void OnMouseEnter_PropertyButton(object sender, System.Windows.Input.MouseEventArgs e)
        {
            IntPtr ParentHwnd = FindWindow(IntPtr.Zero, "CameraPropertyView");

            if (ParentHwnd != IntPtr.Zero)
            {
                SendMessage(ParentHwnd, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
            }
        }

        private void OnMouseEnter_SettingButton(object sender, System.Windows.Input.MouseEventArgs e)
        {
            IntPtr ParentHwnd = FindWindow(IntPtr.Zero, "Settings");

            if (ParentHwnd != IntPtr.Zero)
            {
                SendMessage(ParentHwnd, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
            }
        }

        private void OnMouseEnter_ClearButton(object sender, System.Windows.Input.MouseEventArgs e)
        {
            IntPtr ParentHwnd = FindWindow(IntPtr.Zero, "CameraCalibrationView");

            if (ParentHwnd != IntPtr.Zero)
            {
                SendMessage(ParentHwnd, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
            }
        }
    }
}
