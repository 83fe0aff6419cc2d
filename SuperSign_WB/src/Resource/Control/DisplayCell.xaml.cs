/*
 * A cell in the video-wall grid of the camera calibration view that records which camera device is
 * assigned to it and shows that through its colours, labels and tooltip. Selection, reference
 * marking and clearing each update the cell's flags and colours, sync the matching item in
 * CameraCalibrationView.List_CameraDeviceList through InitListViewItems, and then call
 * UpdateSelectedDeviceList. Dropping a device onto a cell clears every cell's selection, empties
 * any other cell holding the same device number, and recounts assigned cells. A right click on an
 * assigned cell closes a window found by title and opens a context menu at the cursor.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Runtime.InteropServices;
using SuperSign_WB.Resource;


namespace SuperSign_WB.Resource.Control
{
    /// <summary>
    /// DisplayCell.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class DisplayCell : UserControl
    {
        // ADD-S 2015/07/29
        // Display
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr SendMessage(IntPtr hWnd, UInt32 Msg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        /// <summary>
        /// This overload takes the class name as IntPtr, so passing IntPtr.Zero lets FindWindow
        /// match a top-level window by its title alone.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr FindWindow(IntPtr hWnd, string lpWindowName);

        /// <summary>
        /// The standard Win32 message that asks a window to close, sent on right click.
        /// </summary>
        private const uint WM_CLOSE = 0x0010;
        // ADD-E 2015/07/29

        private MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
        private string DND_CONTENT = "DND_Content_CameraCalibration";

        // ADD-S 2015/07/23 #23
        public bool IsSelected { get; set; }
        /// <summary>
        /// Set only by a device drop and cleared by InitDisplayCell; it decides whether a
        /// deselected cell gets the assigned background or white, and whether a right click opens
        /// the menu.
        /// </summary>
        public bool IsAssigned { get; set; }
        /// <summary>
        /// While true, left clicks are ignored; it is also passed to the context menu.
        /// </summary>
        public bool IsReferenced { get; set; }
        /// <summary>
        /// Grid position, written into the row/column tooltip when the cell is created.
        /// </summary>
        public int IndexRow { get; set; }
        public int IndexCol { get; set; }

        public string ModelName { get; set; }
        /// <summary>
        /// Device number kept as a string and matched against each list item's Number.ToString();
        /// empty means no device is assigned.
        /// </summary>
        public string Number { get; set; }
        public string ConnectionType { get; set; }
        public string ConnectionInfo { get; set; }
        public string MacAddress { get; set; }
        public string SetID { get; set; }
        public string DeviceID { get; set; }
        // ADD-E 2015/07/23 #23
        public DisplayCell(int row, int col)
        {
            // The named elements touched by InitDisplayCell exist only after InitializeComponent,
            // so this call must come first.
            InitializeComponent();
            IndexRow = row;
            IndexCol = col;
            // InitDisplayCell calls UpdateSelectedDeviceList, so
            // CommonObject.Instance.CameraCalibrationView must already exist when a cell is
            // constructed.
            InitDisplayCell();
        }
        // ADD-S #23 2015/07/23
        public void InitDisplayCell()
        {

            BrushConverter bc = new BrushConverter();
            Thickness borderWidth = new Thickness();

            // Returns the cell to the unassigned state: all flags false and all device fields
            // empty. BorderThickness is reset to 1, but BorderBrush is left unchanged.
            IsSelected = false;
            IsAssigned = false;
            IsReferenced = false;
            ConnectionType = string.Empty;
            ConnectionInfo = string.Empty;
            MacAddress = string.Empty;
            SetID = string.Empty;
            ModelName = string.Empty;
            Number = string.Empty;
            DeviceID = string.Empty;

            // FindResource throws when the key is missing, so the ?? fallback only covers a
            // resource that is present but null.
            this.Tooltip_No.Text = (string)this.FindResource("String_None") ?? "";
            this.Tooltip_ModelName.Text = (string)this.FindResource("String_Model_Name") + " : " + "-";
            this.Tooltip_ConnectionInfo.Text = (string)this.FindResource("String_Connection") + " : " + "-";
            this.Tooltip_SetID.Text = (string)this.FindResource("String_ID") + " : " + "-";
            // For row 2 and column 3 the text reads the resource string followed by " : 2 , 3".
            this.Tooltip_RowColumn.Text = (string)this.FindResource("String_Row_and_Column") + " : " + this.IndexRow.ToString() + " , " + this.IndexCol.ToString();
            this.Label_No.Content = string.Empty;
            this.Label_x.Content = string.Empty;
            this.Label_y.Content = string.Empty;
            this.Label_Y.Content = string.Empty;
            Cell_Border.Background = (Brush)bc.ConvertFrom("#FFFFFFFF");
           
            borderWidth.Top = borderWidth.Right = borderWidth.Left = borderWidth.Bottom = 1;
            Cell_Border.BorderThickness = borderWidth; 
            CommonObject.Instance.CameraCalibrationView.UpdateSelectedDeviceList();
        }

        /// <summary>
        /// Finds list items whose number equals this cell's Number, sets their own IsSelected flag
        /// to the argument, and removes them from the ListView's selection whatever the argument
        /// is.
        /// </summary>
        public void InitListViewItems(bool control)
        {
 
            foreach (CommonObject.CameraDeviceListData cameradevicelistdata in CommonObject.Instance.CameraCalibrationView.List_CameraDeviceList.Items)
            {
                // Number does not change inside the loop, so an unassigned cell leaves at the
                // first item and no list item is touched.
                if (Number == string.Empty) break;

                if (cameradevicelistdata.Number.ToString() == Number)
                {
                    cameradevicelistdata.IsSelected = control;
                    CommonObject.Instance.CameraCalibrationView.List_CameraDeviceList.SelectedItems.Remove(cameradevicelistdata);
                    // Re-renders the list so the changed flag is drawn.
                    CommonObject.Instance.CameraCalibrationView.List_CameraDeviceList.Items.Refresh();   
                }

            }

        }

        /// <summary>
        /// Clears both selection and reference and restores the resting border. The background
        /// becomes the assigned colour or white, and the x, y and Y labels are emptied; the drop
        /// handler runs this on every cell.
        /// </summary>
        public void InitSelection()
        {
            BrushConverter bc = new BrushConverter();
            Thickness borderWidth = new Thickness();
            borderWidth.Top = borderWidth.Right = borderWidth.Left = borderWidth.Bottom = 1;
            Cell_Border.BorderBrush = (Brush)bc.ConvertFrom("#FFC1CACB");           
            Cell_Border.BorderThickness = borderWidth;
            IsSelected = false;
            IsReferenced = false;
            // For example, a deselected cell holding a device gets #FF8EADC8, and an empty one
            // gets white.
            if (IsAssigned)
            {
                /* [SSINT-1029] #933 Cell색을 Assigned 된 Cell = #FF8EADC8로 수정 */
                Cell_Border.Background = (Brush)bc.ConvertFrom("#FF8EADC8");
            }
            else
            {
                Cell_Border.Background = (Brush)bc.ConvertFrom("#FFFFFFFF");
            }

            this.Label_No.Foreground = (Brush)bc.ConvertFrom("#FFFFFFFF");
            InitListViewItems(false);
            this.Label_x.Content = string.Empty;
            this.Label_y.Content = string.Empty;
            this.Label_Y.Content = string.Empty;
            
            CommonObject.Instance.CameraCalibrationView.UpdateSelectedDeviceList();

        }

        /// <summary>
        /// Marks the cell selected without marking it as reference, and flags the matching list
        /// item.
        /// </summary>
        public void EnableSelection() 
        {
            BrushConverter bc = new BrushConverter();
            Thickness borderWidth = new Thickness();
            borderWidth.Top = borderWidth.Right = borderWidth.Left = borderWidth.Bottom = 1;
            Cell_Border.BorderBrush = (Brush)bc.ConvertFrom("#FF1E90FF");
            Cell_Border.BorderThickness = borderWidth;
            IsSelected = true;
            Cell_Border.Background = (Brush)bc.ConvertFrom("#FF4682B4");
            this.Label_No.Foreground = (Brush)bc.ConvertFrom("#FF1E90FF");
            
            InitListViewItems(true);
            
            CommonObject.Instance.CameraCalibrationView.UpdateSelectedDeviceList();
        }

        /// <summary>
        /// Marks the cell as both selected and referenced, so left clicks are ignored until
        /// InitSelection or ResetReferenceDevice clears the flag.
        /// </summary>
        public void SetReference()
        {
            BrushConverter bc = new BrushConverter();
            Thickness borderWidth = new Thickness();
            borderWidth.Top = borderWidth.Right = borderWidth.Left = borderWidth.Bottom = 1;
            Cell_Border.BorderBrush = (Brush)bc.ConvertFrom("#FFBC8F8F");
            Cell_Border.BorderThickness = borderWidth;
            IsSelected = true;
            IsReferenced = true;
            Cell_Border.Background = (Brush)bc.ConvertFrom("#FFBC8F8F");
            this.Label_No.Foreground = (Brush)bc.ConvertFrom("#FFBC8F8F");

            InitListViewItems(true);

            CommonObject.Instance.CameraCalibrationView.UpdateSelectedDeviceList();
        }

        private void Cell_Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A referenced cell cannot be toggled by clicking.
            if (IsReferenced) 
            {
                return;
            }

            IsSelected = !IsSelected;
            BrushConverter bc = new BrushConverter();
            
            // This runs after IsSelected flips but before InitListViewItems updates the list
            // item's flag below.
            CommonObject.Instance.CameraCalibrationView.UpdateSelectedDeviceList();
            
            if (IsSelected)
            {
                Cell_Border.Background = (Brush)bc.ConvertFrom("#FF4682B4");
                this.Label_No.Foreground = (Brush)bc.ConvertFrom("#FF1E90FF");    
                InitListViewItems(true);
               
            }
            else 
            {
                if (IsAssigned)
                {
                    /* [SSINT-1029] #943 Cell색을 Assigned 된 Cell = #FF8EADC8로 수정 */
                    Cell_Border.Background = (Brush)bc.ConvertFrom("#FF8EADC8");
                }
                else
                {
                    Cell_Border.Background = (Brush)bc.ConvertFrom("#FFFFFFFF");
                }

                this.Label_No.Foreground = (Brush)bc.ConvertFrom("#FFFFFFFF");
                InitListViewItems(false);
            }
        }

        private void Cell_Border_Drop(object sender, DragEventArgs e)
        {
               
            // Only data in the camera drop format assigns a device; any other drop falls through
            // to the list update at the end.
            if (e.Data.GetDataPresent(CommonObject.UICommonString.DROP_FORMAT_CAMERA))
            {
                CommonObject.CameraDeviceListData droppedDevice = e.Data.GetData(CommonObject.UICommonString.DROP_FORMAT_CAMERA) as CommonObject.CameraDeviceListData;

                {
                    // Every cell, including this one, loses its selection. Any assigned cell
                    // holding the dropped device's number is emptied, so one device stays in at
                    // most one cell.
                    foreach (DisplayCell cell in CommonObject.Instance.CameraCalibrationView.Grid_VideoWall.Children)
                    {
                        cell.InitSelection();

                        // Cells whose label is empty have never been assigned or were reset by
                        // InitDisplayCell.
                        if (cell.Label_No.Content.ToString() == string.Empty) continue;
          
                        // For example, dropping device 5 on cell (1,2) while cell (0,0) holds 5
                        // empties (0,0). Dropping 5 back onto its own cell empties it here and
                        // refills it below.
                        if (droppedDevice.Number.ToString() == cell.Number && cell.IsAssigned)
                        {
                            cell.InitDisplayCell();
                        }
                    }
                }

                IsAssigned = true;


                ModelName = droppedDevice.ModelName;
                MacAddress = droppedDevice.MacAddress;
                ConnectionInfo = droppedDevice.ConnectionInfo;
                ConnectionType = droppedDevice.ConnectionType;
                SetID = droppedDevice.SetID;
                Number = droppedDevice.Number.ToString();
                DeviceID = droppedDevice.DeviceID;
               
                // Counted again from the cells, so a drop on an assigned cell or a move from another
                // cell does not add one.
                CommonObject.Instance.VideoWallInfo.AssignedCount = CommonObject.Instance.CameraCalibrationView.Grid_VideoWall.Children.OfType<DisplayCell>().Count(cell => cell.IsAssigned);

                // The cell label and the number tooltip get the same "No" resource text followed
                // by the device number.
                this.Label_No.Content = (string)this.FindResource("String_No") + droppedDevice.Number.ToString();
                this.Tooltip_No.Text = (string)this.FindResource("String_No") + droppedDevice.Number.ToString();
                this.Tooltip_ModelName.Text = (string)this.FindResource("String_Model_Name") + " : " + droppedDevice.ModelName;
                this.Tooltip_ConnectionInfo.Text = (string)this.FindResource("String_Connection") + " : " + droppedDevice.ConnectionInfo;
                this.Tooltip_SetID.Text = (string)this.FindResource("String_ID") + " : " + droppedDevice.SetID;

                BrushConverter bc = new BrushConverter();
                Thickness borderWidth = new Thickness();
                borderWidth.Top = borderWidth.Right = borderWidth.Left = borderWidth.Bottom = 1;
                // Returns the border from the thick drag highlight set in DragEnter to the resting
                // style.
                Cell_Border.BorderBrush = (Brush)bc.ConvertFrom("#FFC1CACB");
                Cell_Border.BorderThickness = borderWidth; 
                Cell_Border.Background = (Brush)bc.ConvertFrom("#FF8EADC8");
            }
            // Runs for every drop, whatever its format.
            CommonObject.Instance.CameraCalibrationView.UpdateSelectedDeviceList();

        }

        /// <summary>
        /// Shows a 3-pixel highlight border while camera data is dragged over the cell.
        /// </summary>
        private void Cell_Border_DragEnter(object sender, DragEventArgs e)
        {

            if (e.Data.GetDataPresent(CommonObject.UICommonString.DROP_FORMAT_CAMERA))
            {
                BrushConverter bc = new BrushConverter();
                Thickness borderWidth = new Thickness();
                borderWidth.Top = borderWidth.Right = borderWidth.Left = borderWidth.Bottom = 3;
                Cell_Border.BorderBrush = (Brush)bc.ConvertFrom("#FF32CD32");
                Cell_Border.BorderThickness = borderWidth;
            }

            // DragDropEffects.None makes the drag show a no-drop cursor here.
            if (!e.Data.GetDataPresent(CommonObject.UICommonString.DROP_FORMAT_CAMERA) || sender == e.Source)
                e.Effects = DragDropEffects.None;

        }

        /// <summary>
        /// Removes the drag highlight only when the drag carries camera data, matching the check in
        /// DragEnter.
        /// </summary>
        private void Cell_Border_DragLeave(object sender, DragEventArgs e)
        {

            if (e.Data.GetDataPresent(CommonObject.UICommonString.DROP_FORMAT_CAMERA))
            {

                BrushConverter bc = new BrushConverter();
                Thickness borderWidth = new Thickness();
                borderWidth.Top = borderWidth.Right = borderWidth.Left = borderWidth.Bottom = 1;
                Cell_Border.BorderBrush = (Brush)bc.ConvertFrom("#FFC1CACB");
                Cell_Border.BorderThickness = borderWidth;
            }
        }
     
        /// <summary>
        /// A hover border of thickness 3 that replaces any selection or reference border colour.
        /// </summary>
        private void Cell_Border_MouseEnter(object sender, MouseEventArgs e)
        {
            BrushConverter bc = new BrushConverter();
            Thickness borderWidth = new Thickness();
            borderWidth.Top = borderWidth.Right = borderWidth.Left = borderWidth.Bottom = 3;
            Cell_Border.BorderBrush = (Brush)bc.ConvertFrom("#FFA9A9A9");
            Cell_Border.BorderThickness = borderWidth;

        }

        /// <summary>
        /// Always restores the resting grey border, so after the pointer passes over a selected or
        /// referenced cell, its border colour set by EnableSelection or SetReference is gone while
        /// its background stays.
        /// </summary>
        private void Cell_Border_MouseLeave(object sender, MouseEventArgs e)
        {
            BrushConverter bc = new BrushConverter();
            Thickness borderWidth = new Thickness();
            borderWidth.Top = borderWidth.Right = borderWidth.Left = borderWidth.Bottom = 1;
            Cell_Border.BorderBrush = (Brush)bc.ConvertFrom("#FFC1CACB");
            Cell_Border.BorderThickness = borderWidth;

        }

        public void ResetReferenceDevice()
        {
            // This only clears the flag and the background. Border and label colours stay as
            // SetReference left them until InitSelection runs.
            if (IsAssigned && IsSelected)
            {
                // Only a cell that is both assigned and selected is changed; for any other cell
                // the call does nothing.
                IsReferenced = false;
                BrushConverter bc = new BrushConverter();
                Cell_Border.Background = (Brush)bc.ConvertFrom("#FF8EADC8");
            }
        }

        /// <summary>
        /// A right click does nothing on a cell with no device.
        /// </summary>
        private void Cell_Border_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (IsAssigned)
            {
                // ADD-S 2015/07/29
                IntPtr WINDOW_HANDLER = FindWindow(IntPtr.Zero, "Program View");
                if (WINDOW_HANDLER != IntPtr.Zero)
                {
                    // SendMessage waits until that window has handled WM_CLOSE before the menu is
                    // created.
                    SendMessage(WINDOW_HANDLER, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
                }
                // ADD-E 2015/07/29

                DisplayCellContextMenu ctxMenu = new DisplayCellContextMenu(this.IsReferenced, this.Number);

                // Windows Forms gives the cursor in screen pixels; they are turned into the
                // device-independent units of the window position.
                Point cursor = PresentationSource.FromVisual(this).CompositionTarget.TransformFromDevice.Transform(new Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y));
                // The menu's top-left corner is placed at the pointer. Topmost keeps it above the
                // main window, and Show returns at once without blocking.
                ctxMenu.Left = cursor.X;
                ctxMenu.Top = cursor.Y;
                ctxMenu.Topmost = true;
                ctxMenu.Show();               
            }
        }

    }

}
