/*
 * Wraps a native camera service library in managed calls that turn its exceptions into camera
 * error codes. One open session is shared across all instances through a static flag. After each
 * setup, detection or measurement step, the code reads a named shared-memory map once and sends
 * the control block and image bytes back through CameraInterface.Response. Live view instead runs
 * a BackgroundWorker that rereads the same map every 10 ms until it is cancelled. The one-shot
 * read and the poller fill the same two buffers under m_sharedDataLock, so their events never
 * interleave. The map must already exist when a read starts, because the reads only open it by
 * name.
 */
using System;
using System.Threading;
using System.ComponentModel;
using SELSALIO.Driver.IPlugIn;
using nQbUGZQqwu2NNxWPO9;
using System.IO.MemoryMappedFiles;
using System.Runtime.InteropServices;

namespace SELSALIO.Driver.CameraManager
{
    public class CameraWBService
    {
        /// <summary>
        /// Shared-map layout: the first CTRL_MAX_SIZE (800) bytes are the control block. The image
        /// block follows at offset 800 and is IMAGE_MAX_SIZE * THUMB_MAX_SIZE * 3 = 600 * 400 * 3 =
        /// 720,000 bytes, so one read covers 720,800 bytes.
        /// </summary>
        private const int  IMAGE_MAX_SIZE   = 600;
        private const int  THUMB_MAX_SIZE   = 400;
        private const int  CTRL_MAX_SIZE    = 800;

        private const string GMS_CMA_WBS_FILEMAP_NAME = "Local\\WBS_SHM";
        private string DMM_SHARED_MEM_KEY = String.Format(StringResources.YnfpDqU5w(364));

        /// <summary>
        /// Pack = 1 with the fields in declared order gives exactly 4 + 4 = 8 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct CurrentInfo
        {
            public int rowIdx;
            public int colIdx;
        };

        /// <summary>
        /// Passed by value to the native calls. Packing makes it 24 bytes: two ints followed by two
        /// doubles, with no padding between them.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct WallInfo
        {
            public int row;
            public int col;
            public double width;
            public double height;
        };

        public class CurDeviceInfo
        {
            public int rowIdx;
            public int colIdx;
        };

        public class WallSettingInfo
        {
            public int row;
            public int col;
            public double width;
            public double height;
        };

        /// <summary>
        /// All native entry points use cdecl and return an int code. The wrappers pass that code
        /// through unchanged unless an exception occurs.
        /// </summary>
        [DllImport("lgwbservice.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int WBS_Open(IntPtr hWnd);
        [DllImport("lgwbservice.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int WBS_LiveView(int control);
        [DllImport("lgwbservice.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int WBS_CameraSetup();
        [DllImport("lgwbservice.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int WBS_DetectMonitor(WallInfo wallInfo, int rowIdx, int colIdx);
        [DllImport("lgwbservice.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int WBS_DetectReflect();
        [DllImport("lgwbservice.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int WBS_Measure(WallInfo wallInfo);
        [DllImport("lgwbservice.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int WBS_Close();
        [DllImport("lgwbservice.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int WBS_DetectMonitorMulti(WallInfo wallInfo, int imageIdx);
        [DllImport("lgwbservice.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int WBS_DetectReflectAdaptive();
        /// <summary>
        /// Looks up a top-level window by title only, with a null class name. A zero result is
        /// passed to WBS_Open as is.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int FindWindow(string ClassName, string WindowsName);

        private MemoryMappedFile m_memoryMappedFile;
        private MemoryMappedViewAccessor m_memoryMappedViewAccessor;
        private CameraInterface m_driver;

        /// <summary>
        /// Runs the live-view poller. Cancellation is enabled so that UpdateSharedData(false) can
        /// stop it.
        /// </summary>
        private BackgroundWorker m_bwCameraService = new BackgroundWorker();

        /// <summary>
        /// Static, so the open state is shared by every CameraWBService in the process, and each
        /// constructor resets it to false.
        /// </summary>
        private static bool isOpened = false;
        /// <summary>
        /// Allocates the buffers before storing the driver. The DoWork handler is attached once
        /// here, so the same worker can be started again after it stops.
        /// </summary>
        public CameraWBService(CameraInterface driver)
        {
            m_memoryMappedFile = null;
            m_memoryMappedViewAccessor = null;
            m_driver = null;

            InitSharedBuffer();

            m_driver = driver;
            m_bwCameraService.WorkerSupportsCancellation = true;
            m_bwCameraService.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
            isOpened = false;
        }

        /// <summary>
        /// Receive the 800-byte control block and the 720,000-byte image block on each read, and
        /// are handed out as Result and Result2.
        /// </summary>
        private byte[] m_cameraSharedInfo = null;
        private byte[] m_imageSharedData = null;
        private readonly object m_sharedDataLock = new object();
        /// <summary>
        /// Allocated once and reused for every read. The same arrays are handed out as results, so
        /// receivers see them overwritten by the next read; each read and its response hold
        /// m_sharedDataLock, so the poller and a request never fill them at once.
        /// </summary>
        private void InitSharedBuffer()
        {
            m_cameraSharedInfo = new byte[CTRL_MAX_SIZE];
            m_imageSharedData = new byte[IMAGE_MAX_SIZE * THUMB_MAX_SIZE * 3];
        }

        /// <summary>
        /// Opens the native session only once: while isOpened is true, it returns 0 without a
        /// native call. The flag is set only when the native open returns WBS_RETURN_OK, so a
        /// failed open is retried on the next request. Any exception becomes
        /// WBS_RETURN_CAMERA_ERROR.
        /// </summary>
        public int WBS_OpenControl()
        {
            int ret = 0;

            try
            {
                if (!isOpened)
                {
                    IntPtr hWnd = (IntPtr)FindWindow(null, StringResources.YnfpDqU5w(456));
                    ret = WBS_Open(hWnd);
                    if (ret == CameraManagerObject.WBS_RETURN_OK)
                    {
                        isOpened = true;
                        Thread.Sleep(10);
                    }
                }
            }
            catch (AccessViolationException ex)
            {
                ret = CameraManagerObject.WBS_RETURN_CAMERA_ERROR;
            }
            catch (Exception ex) //Exception handling
            {
                ret = CameraManagerObject.WBS_RETURN_CAMERA_ERROR;
            }

            return ret;
        }

        /// <summary>
        /// Calls the native close only while a session is open; otherwise it returns 0. isOpened is
        /// cleared whatever code the close returns, so the next open calls the native open again.
        /// If the close throws, the exception is discarded, ret stays 0 and isOpened stays true.
        /// </summary>
        public int WBS_CloseControl()
        {
            int ret = 0;

            try
            {
                if (isOpened)
                {
                    ret = WBS_Close();
                    isOpened = false;
                }
            }
            catch (AccessViolationException ex)
            {
            }
            catch (Exception ex) //Exception handling
            {
            }

            return ret;
        }

        /// <summary>
        /// Passes the 1 or 0 from LiveViewControl straight to the native call. Exceptions are
        /// discarded and give a result of 0.
        /// </summary>
        public int WBS_LiveViewControl(int control)
        {
            int ret = 0;

            try
            {
                ret = WBS_LiveView(control);
            }
            catch (AccessViolationException ex)
            {
            }
            catch (Exception ex) //Exception handling
            {
            }

            return ret;
        }

        /// <summary>
        /// true starts the poller only if it is not already running; false only asks it to stop.
        /// Cancellation is noticed at the top of the next loop pass, so one more read and event can
        /// follow. A start request that arrives while a cancelled poller is still finishing is
        /// ignored, because IsBusy is still true.
        /// </summary>
        public void UpdateSharedData(bool control)
        {
            if (control)
            {
                if (!m_bwCameraService.IsBusy)
                {
                    m_bwCameraService.RunWorkerAsync();
                }
            }
            else
            {
                if (m_bwCameraService.IsBusy)
                {
                    m_bwCameraService.CancelAsync();
                }
            }
        }

        /// <summary>
        /// Each pass checks for cancellation, then reads both blocks under the lock, publishes them
        /// through Response in one reused args object, and sleeps 10 ms. Response and its handlers
        /// run while the lock is held, so a slow handler delays the one-shot reads made by request
        /// threads. If the map does not exist, OpenExisting throws and the poller ends before its
        /// first pass.
        /// </summary>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {

            BackgroundWorker worker = sender as BackgroundWorker;
            // The map is disposed when the loop ends, so a restarted poller opens its own.
            using (MemoryMappedFile memoryMappedFile = MemoryMappedFile.OpenExisting(StringResources.YnfpDqU5w(514)))
            {
                CommonEventArgs args = new CommonEventArgs();
                args.Feature = StringResources.YnfpDqU5w(544);
                while (true)
                {
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        break;
                    }

                    lock (m_sharedDataLock)
                    {
                        MemoryMappedViewStream streamCtrl = memoryMappedFile.CreateViewStream(0, CTRL_MAX_SIZE);
                        streamCtrl.Read(m_cameraSharedInfo, 0, CTRL_MAX_SIZE);
                        streamCtrl.Dispose();

                        // The image view starts directly after the control block, at offset
                        // CTRL_MAX_SIZE (800).
                        MemoryMappedViewStream streamImg = memoryMappedFile.CreateViewStream(CTRL_MAX_SIZE, IMAGE_MAX_SIZE * THUMB_MAX_SIZE * 3);
                        streamImg.Read(m_imageSharedData, 0, IMAGE_MAX_SIZE * THUMB_MAX_SIZE * 3);
                        streamImg.Dispose();

                        args.Result = m_cameraSharedInfo;
                        args.Result2 = m_imageSharedData;
                        m_driver.Response(args);
                    }
                    // Sleeps outside the lock, so request threads can take it between passes.
                    Thread.Sleep(10);
                }
            }
        }

        /// <summary>
        /// Does the same work as one poller pass, but runs once after a native step. It opens the
        /// map itself, so it throws when the map is absent, and the calling wrapper then returns
        /// WBS_RETURN_CAMERA_ERROR in place of the native code. The native code is not checked
        /// first, so the image is sent even after a failed step.
        /// </summary>
        void Update_Camera_Image()
        {
            lock (m_sharedDataLock)
            {
                using (MemoryMappedFile memoryMappedFile = MemoryMappedFile.OpenExisting(StringResources.YnfpDqU5w(566)))
                {
                    CommonEventArgs args = new CommonEventArgs();
                    args.Feature = StringResources.YnfpDqU5w(596);

                    using (MemoryMappedViewStream streamCtrl = memoryMappedFile.CreateViewStream(0, CTRL_MAX_SIZE))
                        streamCtrl.Read(m_cameraSharedInfo, 0, CTRL_MAX_SIZE);

                    using (MemoryMappedViewStream streamImg = memoryMappedFile.CreateViewStream(CTRL_MAX_SIZE, IMAGE_MAX_SIZE * THUMB_MAX_SIZE * 3))
                        streamImg.Read(m_imageSharedData, 0, IMAGE_MAX_SIZE * THUMB_MAX_SIZE * 3);

                    args.Result = m_cameraSharedInfo;
                    args.Result2 = m_imageSharedData;
                    m_driver.Response(args);
                }
            }
        }

        /// <summary>
        /// Runs the native setup and then pushes one image update. The setup code is returned
        /// unless either step throws.
        /// </summary>
        public int WBS_CameraSetupControl()
        {
            int ret = 0;

            try
            {
                ret = WBS_CameraSetup();
                Update_Camera_Image();
            }
            catch (AccessViolationException ex)
            {
                ret = CameraManagerObject.WBS_RETURN_CAMERA_ERROR;
            }
            catch (Exception ex) //Exception handling
            {
                ret = CameraManagerObject.WBS_RETURN_CAMERA_ERROR;
            }

            return ret;
        }

        /// <summary>
        /// Copies the wall layout into the packed struct and passes the current row and column
        /// indexes as separate arguments.
        /// </summary>
        public int WBS_DetectMonitorControl(CommonEventArgs args)
        {
            int ret = 0;

            try
            {
                WallInfo wallInfo = new WallInfo();
                wallInfo.row = args.WallInfo.row;
                wallInfo.col = args.WallInfo.col;
                wallInfo.width = args.WallInfo.width;
                wallInfo.height = args.WallInfo.height;

                int row = args.WallInfo.curRowIdx;
                int col = args.WallInfo.curColIdx;

                ret = WBS_DetectMonitor(wallInfo, row, col);
                Update_Camera_Image();
            }
            catch (AccessViolationException ex)
            {
                ret = CameraManagerObject.WBS_RETURN_CAMERA_ERROR;
            }
            catch (Exception ex) //Exception handling
            {
                ret = CameraManagerObject.WBS_RETURN_CAMERA_ERROR;
            }

            return ret;
        }

        public int WBS_DetectReflectControl()
        {
            int ret = 0;

            try
            {
                ret = WBS_DetectReflect();
                Update_Camera_Image();
            }
            catch (AccessViolationException ex)
            {
                ret = CameraManagerObject.WBS_RETURN_CAMERA_ERROR;
            }
            catch (Exception ex) //Exception handling
            {
                ret = CameraManagerObject.WBS_RETURN_CAMERA_ERROR;
            }

            return ret;
        }

        /// <summary>
        /// Follows the same pattern as detection, but only the wall layout goes to the native call.
        /// </summary>
        public int WBS_MeasureControl(CommonEventArgs args)
        {
            int ret = 0;

            try
            {
                ret = WBS_Measure( new WallInfo
                {
                    row = args.WallInfo.row,
                    col = args.WallInfo.col,
                    width = args.WallInfo.width,
                    height = args.WallInfo.height
                });
                Update_Camera_Image();
            }
            catch (AccessViolationException ex)
            {
                ret = CameraManagerObject.WBS_RETURN_CAMERA_ERROR;
            }
            catch (Exception ex) //Exception handling
            {
                ret = CameraManagerObject.WBS_RETURN_CAMERA_ERROR;
            }

            return ret;
        }

        /// <summary>
        /// Passes WallInfo.ImageIdx as the image index alongside the layout.
        /// </summary>
        public int WBS_DetectMonitorMultiControl(CommonEventArgs args)
        {
            int ret = 0;

            try
            {
                WallInfo wallInfo = new WallInfo();
                wallInfo.row = args.WallInfo.row;
                wallInfo.col = args.WallInfo.col;
                wallInfo.width = args.WallInfo.width;
                wallInfo.height = args.WallInfo.height;

                int nImageIdx = args.WallInfo.ImageIdx;

                ret = WBS_DetectMonitorMulti(wallInfo, nImageIdx);
                Update_Camera_Image();
            }
            catch (AccessViolationException ex)
            {
                ret = CameraManagerObject.WBS_RETURN_CAMERA_ERROR;
            }
            catch (Exception ex) //Exception handling
            {
                ret = CameraManagerObject.WBS_RETURN_CAMERA_ERROR;
            }

            return ret;
        }

        /// <summary>
        /// Calls the native adaptive detection with no arguments, then pushes one image update.
        /// </summary>
        public int WBS_DetectReflectAdaptiveControl(CommonEventArgs args)
        {
            int ret = 0;

            try
            {
                ret = WBS_DetectReflectAdaptive();
                Update_Camera_Image();
            }
            catch (AccessViolationException ex)
            {
                ret = CameraManagerObject.WBS_RETURN_CAMERA_ERROR;
            }
            catch (Exception ex) //Exception handling
            {
                ret = CameraManagerObject.WBS_RETURN_CAMERA_ERROR;
            }

            return ret;
        }

        /// <summary>
        /// Creates a new named map with the given capacity plus a view over all of it, and keeps
        /// both in fields. CreateNew throws if a map with that name already exists. For the layout
        /// read above, the capacity must be at least 720,800 bytes.
        /// </summary>
        public void CreateSharedMemory(string mapName, long capacity)
        {
            m_memoryMappedFile = MemoryMappedFile.CreateNew(mapName, capacity);
            m_memoryMappedViewAccessor = m_memoryMappedFile.CreateViewAccessor();
        }
    }
}
