namespace SELSALIO.Driver.IPlugIn
{
    /// <summary>
    /// 센서제어에 대한 메시지 정의
    /// </summary>
    public static class SensorControlCommand
    {
        /// <summary>
        /// Sensor 포트 검색
        /// </summary>
        public const string GET_SENSOR_LIST = "getSensorList";
    }
}
