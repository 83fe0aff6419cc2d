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
            wrapper._plugIn.GetType().GetMethod("Response").Invoke(wrapper._plugIn, new object[] { args });

            Assert.Same(args, received);
            Assert.Equal(EventModule.MD_Camera_Manager, received.Source);
            Assert.Equal(EventModule.MD_UI_Manager, received.Destination);
            Assert.Equal(EventTarget.Target_Resonse, received.EventTarget);
        }
    }
}
