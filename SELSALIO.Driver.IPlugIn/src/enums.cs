/*
 * Defines the kinds of event commands and their target categories; each enum ends with an NA
 * member.
 */
namespace SELSALIO.Driver.IPlugIn
{
    public enum EventCommandType
    {
        CMD_GetValue,
        CMD_SetValue,
        CMD_Response,
        CMD_NA,
    }

    public enum EventTarget
    {
        Target_Registration,
        Target_Display,
        Target_Camera,
        Target_Sensor,
        Target_DB,
        Target_Resonse,
        Target_NA
    }
}
