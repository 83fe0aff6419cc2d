/*
 * Takes camera requests from a plug-in host, runs each one on a worker thread and waits for it,
 * and sends camera results back as driver events. Initialize must run first because it creates the
 * CameraWBService that every request is dispatched to. Request starts
 * Request_on_MD_Camera_Manager, which picks a service call from the request's Feature, writes the
 * returned code into Result and sets the request's WaitingHandle to release the waiting caller.
 * The service calls Response from its own threads, and Response stamps the source, destination and
 * target before raising OnDriverEventOccurred.
 */
using SELSALIO.Driver.IPlugIn;
using nQbUGZQqwu2NNxWPO9;
using System;
using System.Threading;

namespace SELSALIO.Driver.CameraManager
{
    public class CameraInterface : CommonInterface
    {
        /// <summary>
        /// Raised on whichever thread calls Response, which is either the live-view poller or a
        /// request's worker thread, so handlers cannot assume they are on the UI thread.
        /// </summary>
        public event EventHandler<CommonEventArgs> OnDriverEventOccurred;
        private string CAMERA_WB_SERVICE_CLASS = String.Format(StringResources.YnfpDqU5w(0));
        /// <summary>
        /// Substring searched for in each type's full name during Initialize.
        /// </summary>
        private string CAMERA_PREFIX_NAME = String.Format(StringResources.YnfpDqU5w(86));
        /// <summary>
        /// Stays null until Initialize finds a matching type, and is checked at the start of every
        /// request.
        /// </summary>
        private CameraWBService m_cameraWbService;

        public CameraInterface() {
            m_cameraWbService = null;
        }

        /// <summary>
        /// Scans every type in the given assembly. Each type whose FullName contains the prefix
        /// replaces the service with a new instance, so if two types match, two services are built
        /// and the last one is kept. Each construction also resets the service's shared open flag.
        /// GetTypes throws when a type cannot be loaded, and that exception reaches the caller.
        /// </summary>
        public void Initialize(System.Reflection.Assembly assembly)
        {
            foreach(Type type in assembly.GetTypes())
            {
                if(type.FullName.Contains(CAMERA_PREFIX_NAME))
                {
                    m_cameraWbService = new CameraWBService(this);
                }
            }
        }

        /// <summary>
        /// Runs the request on its own thread and blocks the caller until the handler sets
        /// WaitingHandle or 30 seconds pass. On timeout Result becomes WBS_RETURN_UNKNOWN_ERROR and
        /// this method returns while the worker thread keeps running and may still write Result
        /// later. A request it cannot wait on gets WBS_RETURN_CAMERA_ERROR.
        /// </summary>
        public void Request(CommonEventArgs request)
        { 
            Thread thread;
            try
            {
                // The lambda captures request. The worker writes Result and sets WaitingHandle,
                // and that handle is the only signal the wait below sees.
                thread = new Thread(() => Request_on_MD_Camera_Manager(request));
                thread.Start();

                if (!request.WaitingHandle.WaitOne(30000))// timeout 30 Sec.
                {
                    request.Result = CameraManagerObject.WBS_RETURN_UNKNOWN_ERROR;
                }
            }
            catch (Exception)
            {
                request.Result = CameraManagerObject.WBS_RETURN_CAMERA_ERROR;
            }
        }

        /// <summary>
        /// Dispatches on the feature string. Every branch but close first opens a session, which
        /// calls the native open only when none is open yet. A branch stops at the first nonzero
        /// code, so Result holds the code of the step that failed. A feature that matches no branch
        /// never sets the handle, so Request waits the full 30 seconds. With no camera service (no
        /// Initialize, or no camera type found) every request gets WBS_RETURN_CAMERA_ERROR.
        /// </summary>
        private void Request_on_MD_Camera_Manager(CommonEventArgs request)
        {
            if (m_cameraWbService == null)
            {
                request.Result = CameraManagerObject.WBS_RETURN_CAMERA_ERROR;
                request.WaitingHandle.Set();
                return;
            }
            // These checks are separate ifs, not else-ifs, so after a branch that has no return
            // the feature is still compared with every later string.
            if (request.Feature == StringResources.YnfpDqU5w(120))
            {
                request.Result = m_cameraWbService.WBS_OpenControl();
                request.WaitingHandle.Set();
            }
            // Close is the only branch that does not open a session first. When no session is
            // open, it returns 0 without making a native call.
            if (request.Feature == StringResources.YnfpDqU5w(132))
            {
                request.Result = m_cameraWbService.WBS_CloseControl();
                request.WaitingHandle.Set();
            }
            // Live view branch: after the session is opened, LiveViewControl reads the request's
            // Command to switch both the native stream and the shared-memory poller on or off.
            if (request.Feature == StringResources.YnfpDqU5w(146))
            {
                request.Result = m_cameraWbService.WBS_OpenControl();
                if ((int)request.Result != CameraManagerObject.WBS_RETURN_OK)
                {
                    request.WaitingHandle.Set();
                    return;
                }
                request.Result = LiveViewControl(request);
                if ((int)request.Result != CameraManagerObject.WBS_RETURN_OK)
                {
                    request.WaitingHandle.Set();
                    return;
                }
                // The success path also sets the handle, so every matched branch releases Request
                // exactly once.
                request.WaitingHandle.Set();
            }
            if (request.Feature == StringResources.YnfpDqU5w(166))
            {
                request.Result = m_cameraWbService.WBS_OpenControl();
                if ((int)request.Result != CameraManagerObject.WBS_RETURN_OK)
                {
                    request.WaitingHandle.Set();
                    return;
                }
                request.Result = m_cameraWbService.WBS_CameraSetupControl();
                if ((int)request.Result != CameraManagerObject.WBS_RETURN_OK)
                {
                    request.WaitingHandle.Set();
                    return;
                }
                request.WaitingHandle.Set();
            }
            // Passes the wall layout and the current row and column from request.WallInfo.
            if (request.Feature == StringResources.YnfpDqU5w(192))
            {
                request.Result = m_cameraWbService.WBS_OpenControl();
                if ((int)request.Result != CameraManagerObject.WBS_RETURN_OK)
                {
                    request.WaitingHandle.Set();
                    return;
                }
                request.Result = m_cameraWbService.WBS_DetectMonitorControl(request);
                if ((int)request.Result != CameraManagerObject.WBS_RETURN_OK)
                {
                    request.WaitingHandle.Set();
                    return;
                }
                request.WaitingHandle.Set();
            }
            if (request.Feature == StringResources.YnfpDqU5w(222))
            {
                request.Result = m_cameraWbService.WBS_OpenControl();
                if ((int)request.Result != CameraManagerObject.WBS_RETURN_OK)
                {
                    request.WaitingHandle.Set();
                    return;
                }
                request.Result = m_cameraWbService.WBS_DetectReflectControl();
                if ((int)request.Result != CameraManagerObject.WBS_RETURN_OK)
                {
                    request.WaitingHandle.Set();
                    return;
                }
                request.WaitingHandle.Set();
            }
            if (request.Feature == StringResources.YnfpDqU5w(252))
            {
                request.Result = m_cameraWbService.WBS_OpenControl();
                if ((int)request.Result != CameraManagerObject.WBS_RETURN_OK)
                {
                    request.WaitingHandle.Set();
                    return;
                }
                request.Result = m_cameraWbService.WBS_MeasureControl(request);
                if ((int)request.Result != CameraManagerObject.WBS_RETURN_OK)
                {
                    request.WaitingHandle.Set();
                    return;
                }
                request.WaitingHandle.Set();
            }
            // Works like the single detection above, but passes WallInfo.ImageIdx instead of a row
            // and column.
            if (request.Feature == StringResources.YnfpDqU5w(270))
            {
                request.Result = m_cameraWbService.WBS_OpenControl();
                if ((int)request.Result != CameraManagerObject.WBS_RETURN_OK)
                {
                    request.WaitingHandle.Set();
                    return;
                }
                request.Result = m_cameraWbService.WBS_DetectMonitorMultiControl(request);
                if ((int)request.Result != CameraManagerObject.WBS_RETURN_OK)
                {
                    request.WaitingHandle.Set();
                    return;
                }
                request.WaitingHandle.Set();
            }
            if(request.Feature == StringResources.YnfpDqU5w(310))
            {
                request.Result = m_cameraWbService.WBS_OpenControl();
                if ((int)request.Result != CameraManagerObject.WBS_RETURN_OK)
                {
                    request.WaitingHandle.Set();
                    return;
                }
                request.Result = m_cameraWbService.WBS_DetectReflectAdaptiveControl(request);
                if ((int)request.Result != CameraManagerObject.WBS_RETURN_OK)
                {
                    request.WaitingHandle.Set();
                    return;
                }
                request.WaitingHandle.Set();
            }
        }

        /// <summary>
        /// Turns the Command into the native live-view flag. The string at index 356 gives 1 and
        /// starts the poller; any other value, null included, gives 0 and cancels it. The poller is
        /// switched whatever code the native call returns, and that code is what the caller
        /// receives.
        /// </summary>
        private int LiveViewControl(CommonEventArgs request)
        {
            int ret = 0;
            if(request.Command == StringResources.YnfpDqU5w(356))
            {
                ret = m_cameraWbService.WBS_LiveViewControl(1);
                m_cameraWbService.UpdateSharedData(true);
            }
            else
            {
                ret = m_cameraWbService.WBS_LiveViewControl(0);
                m_cameraWbService.UpdateSharedData(false);
            }

            return ret;
        }

        /// <summary>
        /// Called by CameraWBService with each filled event args, and overwrites any routing
        /// already set on the object. The poller reuses one args object, so every live-view event
        /// reaches handlers as the same instance.
        /// </summary>
        public void Response(CommonEventArgs eventInfo)
        {
            eventInfo.Source = EventModule.MD_Camera_Manager;
            eventInfo.Destination = EventModule.MD_UI_Manager;
            eventInfo.EventTarget = EventTarget.Target_Resonse;

            OnTranslateResponseEvent(eventInfo);
        }

        /// <summary>
        /// Does nothing when no handler is attached, so responses raised before anyone subscribes
        /// are dropped.
        /// </summary>
        private void OnTranslateResponseEvent(CommonEventArgs args)
        {
            if (OnDriverEventOccurred != null)
                OnDriverEventOccurred(this, args);
        }
    }
}
