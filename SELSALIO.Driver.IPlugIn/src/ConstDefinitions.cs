/*
 * Holds the table and field names used to look up device records in the JSON settings file. They
 * are static strings rather than constants, so any code can reassign them at run time.
 */
namespace SELSALIO.Driver.IPlugIn
{
    /// <summary>
    /// 설정파일(Json)에 지정명
    /// </summary>
    public static class DB_TABLES
    {
        /// <summary>
        /// 장비 정보
        /// </summary>
        public static string TB_DEVICE = "TB_Device";
    }

    /// <summary>
    /// 설정파일(Json)에 지정명
    /// </summary>
    public static class DB_FIELDS
    {
        /// <summary>
        /// Each value below is the exact key text, so editing one changes that key for every
        /// reader.
        /// </summary>
        public static string ID = "Id" ;
        public static string DEVICE_ID = "DeviceId";
        public static string MODEL_NAME = "ModelName";
        public static string CONNECTION_TYPE = "ConnectionType";
        public static string PORT = "Port";
        public static string IP_ADDRESS = "IpAddress";
        public static string MAC_ADDRESS = "MacAddress";
        public static string TIME_OUT = "TimeOut";
        public static string SET_ID = "SetId";
        public static string TAG = "Tag";
    }
}
