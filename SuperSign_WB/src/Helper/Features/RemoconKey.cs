/*
 * Sends a remote-control key press to a display and reports whether the display accepted it. A
 * set-value command maps the key name to a code through GetKeyValue and frames it with the set ID
 * into CommandCode. A response command reduces CommandAck to "OK" or "FAIL". Get-value commands
 * are not handled, so CommandCode is left unchanged for them.
 */
using SELSALIO.Driver.IPlugIn;
using System.Text;
using System;

namespace SuperSign_WB.Helper.Features
{
    public class RemoconKey
    {
        static string set;

        public static void FeatureRequest(ref CommonEventArgs args)
        {
            if (args.CommandType == EventCommandType.CMD_SetValue)
            {
                args.CommandCode = MakeSetValueProtocolString(args);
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
            // The set ID is parsed as decimal and sent as lowercase hex, so 17 gives "11".
            sb.Append(string.Format("{0:x2}", (int.Parse(body.DeviceInfo.SetID))));
            sb.Append((char)0xEF);
            sb.Append(GetKeyValue(body.Command));
            sb.Append((char)0x11);

            return sb.ToString();
        }

        private static string GetKeyValue(string command)
        {
            string setValue = string.Empty;
            // Only four key names are matched. Any other command, null included, leaves the value
            // empty, so the request then has nothing between its markers.
            switch (command)
            {
                case SELSALIO.Driver.SuperSign.Command.IRResponse.KEY_420:
                    // For an integer code, the result is "0x" followed by at least two lowercase
                    // hex digits, so 12 gives "0x0c".
                    setValue = string.Format("0x{0:x2}", SELSALIO.Driver.SuperSign.Command.IRCommand.KEY_420);
                    break;
                case SELSALIO.Driver.SuperSign.Command.IRResponse.KEY_YES:
                    setValue = string.Format("0x{0:x2}", SELSALIO.Driver.SuperSign.Command.IRCommand.KEY_YES);
                    break;
                case SELSALIO.Driver.SuperSign.Command.IRResponse.KEY_PLAY:
                    setValue = string.Format("0x{0:x2}", SELSALIO.Driver.SuperSign.Command.IRCommand.KEY_PLAY);
                    break;
                case SELSALIO.Driver.SuperSign.Command.IRResponse.KEY_SOURCE:
                    setValue = string.Format("0x{0:x2}", SELSALIO.Driver.SuperSign.Command.IRCommand.KEY_SOURCE);
                    break;
            }
            return setValue;
        }

        public static string MakeResultString(string asciiString)
        {
            // A reply containing ":OK" is reported as "OK"; any other reply, a refusal ("NG")
            // among them, gives "FAIL".
            if (asciiString.Contains(":OK"))
            {
                return "OK";
            }
            else
            {
                return "FAIL";
            }
        }
    }
}
