/*
 * Groups popup text keys as string constants whose values match their own names, so a key is
 * passed to a resource lookup such as FindResource, not shown as it stands.
 */
namespace SuperSign_WB.PopupUI
{
    /// <summary>
    /// Resource keys of the popup texts; each is a key of the string dictionary.
    /// </summary>
    public static class PopupString
    {
        public const string MESSAGE_BOX_TITLE_NOTIFY = "MESSAGE_BOX_TITLE_NOTIFY";
        public const string POPUP_ADD_LIMIT_ONETHOUSAND = "POPUP_ADD_LIMIT_ONETHOUSAND";
        public const string POPUP_OK = "POPUP_OK";
    }

    /// <summary>
    /// Title, content and button keys, grouped by the prefixes their names carry.
    /// </summary>
    public static class UIPopupString
    {
        public const string POPUP_TITLE_3_LEAVE_DEVICE = "POPUP_TITLE_3_LEAVE_DEVICE";
        public const string POPUP_TITLE_3_LEAVE_DEVICE_2 = "POPUP_TITLE_3_LEAVE_DEVICE_2";
        public const string POPUP_CONTENT_1_INFO_LEAVE = "POPUP_CONTENT_1_INFO_LEAVE";
        public const string POPUP_CONTENT_2_INFO_DUPLICATE = "POPUP_CONTENT_2_INFO_DUPLICATE";
        public const string POPUP_BUTTON_1_RETRY = "POPUP_BUTTON_1_RETRY";
    }

    /// <summary>
    /// These keys carry no prefix, so a key such as OK must exist in the dictionary under exactly
    /// that name.
    /// </summary>
    public static class TranslationStrings
    {
        public const string Device_Delete_Text_Content = "Device_Delete_Text_Content";
        public const string OK = "OK";
        public const string Cancel = "Cancel";
    }
}
