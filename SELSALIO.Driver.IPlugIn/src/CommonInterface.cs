using System;
using System.Reflection;

namespace SELSALIO.Driver.IPlugIn
{
    /// <summary>
    /// 드라이버 IPlugIn 최상위 부모 인터페이스 (각 IPlugIn Driver 는 이 인터페이스를 무조건 상속 받아야 한다)
    /// </summary>
    public interface CommonInterface
    {
        /// <summary>
        /// 이벤트 발생
        /// </summary>
        event EventHandler<CommonEventArgs> OnDriverEventOccurred;

        /// <summary>
        /// 초기화 하기
        /// </summary>
        /// <param name="assembly"> 드라이버를 방문하는 어셈블리</param>
        void Initialize(Assembly assembly);

        /// <summary>
        /// IPlugIn 드라이버 요청 이벤트
        /// </summary>
        /// <param name="request">전달인자 (파라미터)</param>
        void Request(CommonEventArgs request);
    }
}
