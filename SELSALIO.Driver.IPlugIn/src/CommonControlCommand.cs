namespace SELSALIO.Driver.IPlugIn
{
    /// <summary>
    /// 모든 매니저에서 사용되는 커멘드
    /// </summary>
    public static class CommonControlCommand
    {
        /// <summary>
        /// 온
        /// </summary>
        public const string CONTROL_ON = "On";

        /// <summary>
        /// 오프
        /// </summary>
        public const string CONTROL_OFF = "Off";

        /// <summary>
        /// 성공
        /// </summary>
        public const string RESULT_OK = "OK";

        /// <summary>
        /// 실패
        /// </summary>
        public const string RESULT_NG = "NG";

        /// <summary>
        /// 시간 초과
        /// </summary>
        public const string RESULT_TIME_OUT = "Time Out";
    }
}
