namespace SELSALIO.Driver.IPlugIn
{
    /// <summary>
    /// Constants, so their values are compiled into the assemblies that use them; changing one
    /// requires rebuilding every plug-in.
    /// </summary>
    public static class CameraControlFeatures
    {
        public const string WBS_OPEN = "Open";
        public const string WBS_CLOSE = "Close";
        public const string WBS_LIVE_VIEW = "LiveView";
        public const string WBS_CAMERA_SETUP = "CameraSetup";
        public const string WBS_DETECT_MONITOR = "DetectMonitor";
        public const string WBS_DETECT_REFLECT = "DetectReflect";
        public const string WBS_MEASURE = "Measure";
        public const string WBS_UPDATE_SHM = "UpdateSHM";
        public const string WBS_DETECT_MONITOR_MULTI = "DetectMonitorMulti";
        public const string WBS_DETECT_REFLECT_ADAPTIVE = "DetectReflectAdaptive";
    }

    /// <summary>
    /// 카메라 매니저 의 제어, 결과값 최종 전달 메시지 정의
    /// </summary>
    public static class CameraManagerObject
    {
        /// <summary>
        /// Zero means success and every failure is negative. Callers may test for a value below
        /// zero, so new error codes should also be negative and unique.
        /// </summary>
        public const int WBS_RETURN_OK = 0;
        /// <summary>
        /// General camera error, separate from the more specific codes that follow.
        /// </summary>
        public const int WBS_RETURN_CAMERA_ERROR = -1;
        /* 카메라 리부팅 필요 */
        public const int WBS_RETURN_CAMERA_REBOOT = -2;
        /* 카메라 배터리 부족 - 충전 필요 */
        public const int WBS_RETURN_CAMERA_LOW_BATTERY = -3;
        /* 카메라 입력 파라 오류 */
        public const int WBS_RETURN_CAMERA_PARAMETER_ERROR = -4;
        /* Wall Calibration 수행 필요 */
        public const int WBS_RETURN_WALL_GUIDELINE_ERROR = -5;
        /* 벽면 각도 오류 */
        public const int WBS_RETURN_WALL_ANGLE_ERROR = -6;
        /* 벽면 검출 실패 */
        public const int WBS_RETURN_WALL_DETECT_ERROR = -7;
        /* 벽면 반사 실패 */
        public const int WBS_RETURN_WALL_REFLECT_ERROR = -8;
        /* 미확인 오류 */
        public const int WBS_RETURN_UNKNOWN_ERROR = -9;
        /* 시리얼 통신 BUSY */
        public const int WBS_RETURN_BUSY = -10;
        /* 커맨드나 파라를 잘못 보낸 경우*/
        public const int WBS_RETURN_INPUT_ERROR = -11;
        /* 지원하지 않은 렌즈 타입 */
        public const int WBS_RETURN_CAMERA_UNSUPPORT_LENS = -12;
        /* 초점 거리 값 에러 */
        public const int WBS_RETURN_CAMERA_FOCAL_LENGTH_ERROR = -13;
        /* Not support auto focus */
        public const int WBS_RETURN_CAMERA_NOT_AUTO_FOCUS = -14;
        /* Not find monitor */
        public const int WBS_RETURN_NO_MONITOR = -15;
    }
}
