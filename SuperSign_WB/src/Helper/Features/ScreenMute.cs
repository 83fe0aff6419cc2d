/*
 * Sets a display's screen mute and reads its state back. FeatureRequest sends a set-value command
 * to a request built from the wanted state and a get-value command to a query request. A response
 * command goes through MakeResultString to ParseMuteState. Both requests have the same layout: a
 * leading field, a zero character, the hex set ID, 0xEF, a value and 0x11. Only the query pads
 * small IDs with an extra "0".
 */
using SELSALIO.Driver.IPlugIn;
using System.Text;
using System;

namespace SuperSign_WB.Helper.Features
{
    public class ScreenMute
    {
        static string set;
        static string get;

        public static void FeatureRequest(ref CommonEventArgs args)
        {
            if (args.CommandType == EventCommandType.CMD_SetValue)
            {
                args.CommandCode = MakeSetValueProtocolString(args);
            }

            if (args.CommandType == EventCommandType.CMD_GetValue)
            {
                args.CommandCode = MakeGetValueProtocolString(args);
            }

            if (args.CommandType == EventCommandType.CMD_Response)
            {
                args.Result = MakeResultString(args.CommandAck);
            }
        }

        private static string MakeSetValueProtocolString(CommonEventArgs body)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(set);
            sb.Append((char)0x00);
            sb.Append(string.Format("{0:x2}", (int.Parse(body.DeviceInfo.SetID))));
            sb.Append((char)0xEF);
            // GetMuteValue returns an empty string for any state other than the two it knows,
            // which leaves the value field of the request empty.
            sb.Append(GetMuteValue(body.Command));
            sb.Append((char)0x11);

            return sb.ToString();
        }

        public static string MakeGetValueProtocolString(CommonEventArgs args)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(set);
            sb.Append((char)0x00);
            // IDs below 16 get an extra "0" (0x30) before the hex ID, so ID 5 is sent as "005".
            if (int.Parse(args.DeviceInfo.SetID) < 16)
                sb.Append((char)0x30);
            sb.Append(string.Format("{0:x2}", (int.Parse(args.DeviceInfo.SetID))));
            sb.Append((char)0xEF);
            sb.Append(get);
            sb.Append((char)0x11);

            return sb.ToString();
        }

        private static string GetMuteValue(string command)
        {
            string setValue = string.Empty;
            switch (command)
            {
                case SELSALIO.Driver.SuperSign.Command.DisplayControlResponse.Off:
                    setValue = SELSALIO.Driver.SuperSign.Command.DisplayControlCommand.Off;
                    break;
                case "0x11":
                    setValue = SELSALIO.Driver.SuperSign.Command.DisplayControlCommand.BothVideo;
                    break;

            }
            return setValue;
        }

        public static string MakeResultString(string asciiString)
        {
            string payload = null;

            if (asciiString.Contains(":"))
            {
                // The state code is the text from two characters past the last colon up to the
                // last carriage return. It is upper-cased before it is matched.
                payload = asciiString.Substring(asciiString.LastIndexOf(":") + 2, asciiString.LastIndexOf("\r") - (asciiString.LastIndexOf(":") + 2));
                return ParseMuteState(payload.ToUpper());
            }
            // A reply without a colon returns null rather than an empty string, so Result becomes
            // null.
            return payload;
        }

        private static string ParseMuteState(string value)
        {
            string OnOff = string.Empty;
            // Only "00" and "01" are mapped. Any other code, such as "02", gives an empty string.
            switch (value)
            {
                case "00":
                    OnOff = SELSALIO.Driver.SuperSign.Command.DisplayControlResponse.Off;
                    break;
                case "01":
                    OnOff = SELSALIO.Driver.SuperSign.Command.DisplayControlResponse.On;
                    break;

            }
            return OnOff;
        }
    }
}
