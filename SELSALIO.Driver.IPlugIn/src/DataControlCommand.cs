namespace SELSALIO.Driver.IPlugIn
{
    /// <summary>
    /// Command names sent to the data manager; a receiver matches them as exact strings, so their
    /// spelling is part of the contract.
    /// </summary>
    public static class DataControlCommand
    {
        /// <summary>
        /// 새 디바이스 추가
        /// </summary>
        public const string ADD_NEW_DEVICE = "AddNewDevice";

        /// <summary>
        /// 디바이스 삭제
        /// </summary>
        public const string DELETE_DEVICE = "DeleteDevice";

        /// <summary>
        /// 디바이스 초기화
        /// </summary>
        public const string INIT_DEVICE_LIST = "InitDeviceList";

        /// <summary>
        /// 디바이스 정보 업데이트
        /// </summary>
        public const string UPDATE_DEVICE_INFO = "UpdateDeviceInfo";
    }

    
}
