namespace SELSALIO.Driver.IPlugIn
{
    /// <summary>
    /// IPlugIn 플러그 명령어 리스트
    /// </summary>
    public static class EventModule
    {
        /// <summary>
        /// string.Format with no arguments returns the text unchanged, so each value equals its
        /// literal, for example "DataManager".
        /// </summary>
        public static string MD_Data_Manager = string.Format("DataManager");
        public static string MD_Network_Manager = string.Format("NetworkManager");
        public static string MD_Serial_Manager = string.Format("SerialManager");
        public static string MD_Sensor_Manager = string.Format("SensorManager");
        public static string MD_Camera_Manager = string.Format("CameraManager");
        public static string MD_UI_Manager = string.Format("UIManager");       
    }
}
