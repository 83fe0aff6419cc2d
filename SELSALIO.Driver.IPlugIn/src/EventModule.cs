/*
 * Lists each manager module's name as a static string. Because these are fields rather than
 * constants, any code can change them at run time.
 */
namespace SELSALIO.Driver.IPlugIn
{
    /// <summary>
    /// IPlugIn 플러그 명령어 리스트
    /// </summary>
    public static class EventModule
    {
        public static string MD_Data_Manager = "DataManager";
        public static string MD_Network_Manager = "NetworkManager";
        public static string MD_Serial_Manager = "SerialManager";
        public static string MD_Sensor_Manager = "SensorManager";
        public static string MD_Camera_Manager = "CameraManager";
        public static string MD_UI_Manager = "UIManager";       
    }
}
