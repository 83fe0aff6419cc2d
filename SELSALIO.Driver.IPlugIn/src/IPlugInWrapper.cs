using System;
using System.Reflection;

namespace SELSALIO.Driver.IPlugIn
{
    /// <summary>
    /// IPlugin 실행을 위한 랩퍼 클래스.
    /// 실제 IPlugin 실행을 이곳에서 정의함.
    /// 각 UI 형태에 따라 다른 로직을 필요로 하는 경우 상황에 맞추어 내부 구성.
    /// </summary>
    public class IPlugInWrapper
    {
        /// <summary>
        /// 외부에서 받아온 IPlugin을 연결합니다
        /// </summary>
        public CommonInterface _plugIn;

        /// <summary>
        /// IPlugIn 이벤트를 처리하기 위한 델리게이트
        /// </summary>
        public event EventHandler<CommonEventArgs> OnPlugInEventOccurred;

        /// <summary>
        /// The plug-in must not be null, because its event is subscribed immediately. The wrapper
        /// never unsubscribes, so the plug-in keeps a reference to it.
        /// </summary>
        public IPlugInWrapper(CommonInterface plugin)
        {
            _plugIn = plugin;
            _plugIn.OnDriverEventOccurred += OnDriverEventOccurred;
        }

        public void Initialize(Assembly assembly)
        {
            _plugIn.Initialize(assembly);
        }

        public void Request(CommonEventArgs request)
        {
            _plugIn.Request(request);
        }

        /// <summary>
        /// The null check skips forwarding when no one has subscribed. The original sender is
        /// passed on, not the wrapper.
        /// </summary>
        private void OnDriverEventOccurred(object sender, CommonEventArgs e)
        {
            if (OnPlugInEventOccurred != null)
                OnPlugInEventOccurred(sender, e);
        }
    }
}
