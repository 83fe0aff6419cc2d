namespace SELSALIO.Driver.IPlugIn
{
    /// <summary>
    /// 디스플레이 제어를 위한 커맨드 정의
    /// </summary>
    public static class DisplayControlCommand
    {
        /// <summary>
        /// 다음 패턴 출력
        /// </summary>
        public const string PATTERN_NEXT = "Next";
        /// <summary>
        /// 9계조 Level패턴 출력
        /// </summary>
        public const string PATTERN_LEVEL9 = "Level9";
        /// <summary>
        /// 17계조 Level패턴 출력
        /// </summary>
        public const string PATTERN_LEVEL17 = "Level17";
        /// <summary>
        /// 33계조 Level패턴 출력
        /// </summary>
        public const string PATTERN_LEVEL33 = "Level33";

        /// <summary>
        /// Gamma Send
        /// </summary>
        public const string GAMMA_SEND = "Send";

        /// <summary>
        /// Remote Btn
        /// </summary>
        public const string REMOTE_POWER = "Power";
        /// <summary>
        /// Values are case-sensitive if compared with ordinal equality, so "Monitoron" must be sent
        /// exactly as written.
        /// </summary>
        public const string REMOTE_MONITORON = "Monitoron";
        public const string REMOTE_MONITOROFF = "Monitoroff";
        public const string REMOTE_EXIT = "Exit";

        /// <summary>
        /// Picture OPTION
        /// </summary>
        public const string PICTURE_VIVID = "Vivid";
        /// <summary>
        /// Picture mode names; each one is the command text itself, not a number.
        /// </summary>
        public const string PICTURE_STANDARD = "Standard";
        public const string PICTURE_CINEMA = "Cinema";
    }

    
}
