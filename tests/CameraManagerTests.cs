/*
 * Drives the camera manager plug-in through reflection. It checks that a response is raised back
 * as an event addressed from the camera manager to the UI manager. It also checks that each
 * failing path shown (no native camera library, a request without a feature, a plug-in never
 * initialized) leaves WBS_RETURN_CAMERA_ERROR as the result.
 */
using System;
using System.Threading;
using SELSALIO.Driver.IPlugIn;
using Xunit;

namespace SuperSignWB.Tests
{
    public class CameraManagerTests
    {
        [Fact]
        public void ResponseReachesTheProgramAsAReplyTowardTheUserInterface()
        {
            IPlugInWrapper wrapper = PlugInHost.Load(EventModule.MD_Camera_Manager);
            CommonEventArgs received = null;
            wrapper.OnPlugInEventOccurred += (sender, e) => received = e;

            var args = new CommonEventArgs { Feature = CameraControlFeatures.WBS_UPDATE_SHM, WaitingHandle = new EventWaitHandle(false, EventResetMode.AutoReset) };
            // Response is reached by name through reflection on the plug-in object; the handler
            // above captures what the plug-in raises, so Assert.Same shows it forwards this args
            // object itself.
            wrapper._plugIn.GetType().GetMethod("Response").Invoke(wrapper._plugIn, new object[] { args });

            Assert.Same(args, received);
            Assert.Equal(EventModule.MD_Camera_Manager, received.Source);
            Assert.Equal(EventModule.MD_UI_Manager, received.Destination);
            Assert.Equal(EventTarget.Target_Resonse, received.EventTarget);
        }

        [Fact]
        public void FailuresReachTheProgramAsCameraErrorCodes()
        {
            IPlugInWrapper wrapper = PlugInHost.Load(EventModule.MD_Camera_Manager);

            // The camera's native service library is not on this machine, so its open throws.
            Type serviceType = wrapper._plugIn.GetType().Assembly.GetType("SELSALIO.Driver.CameraManager.CameraWBService");
            // The service takes the plug-in instance as its only constructor argument.
            object service = Activator.CreateInstance(serviceType, wrapper._plugIn);
            Assert.Equal(CameraManagerObject.WBS_RETURN_CAMERA_ERROR, serviceType.GetMethod("WBS_OpenControl").Invoke(service, null));

            var unwaited = new CommonEventArgs();
            PlugInHost.Request(wrapper, unwaited);
            Assert.Equal(CameraManagerObject.WBS_RETURN_CAMERA_ERROR, unwaited.Result);

            // Not initialized: no camera service.
            var noService = new IPlugInWrapper((CommonInterface)Activator.CreateInstance(wrapper._plugIn.GetType()));
            var measure = new CommonEventArgs { Feature = CameraControlFeatures.WBS_MEASURE, WaitingHandle = new EventWaitHandle(false, EventResetMode.AutoReset) };
            PlugInHost.Request(noService, measure);
            Assert.Equal(CameraManagerObject.WBS_RETURN_CAMERA_ERROR, measure.Result);
        }
    }
}
