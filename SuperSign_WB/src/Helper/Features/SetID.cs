/*
 * Asks a display for its set ID and decodes the answer into Result. The request uses the broadcast
 * character in place of a numbered ID, so it never reads DeviceInfo.SetID. The reply's hex-digit
 * pairs after the last colon are decoded into characters.
 */
using SELSALIO.Driver.IPlugIn;
using System.Text;
using System;
using System.Globalization;

namespace SuperSign_WB.Helper.Features
{
    public class SetID
    {
        static string get;
        static string set;

        public static void FeatureRequest(ref CommonEventArgs args)
        {
            if (args.CommandType == EventCommandType.CMD_GetValue)
            {
                args.CommandCode = MakeGetValueProtocolString(args);
            }

            if (args.CommandType == EventCommandType.CMD_Response)
            {
                args.Result = MakeResultString(args.CommandAck);
            }
        }

        public static string MakeGetValueProtocolString(CommonEventArgs args)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(get);
            sb.Append((char)0x00);
            sb.Append(SELSALIO.Driver.SuperSign.Command.SetID.BroadCastChar);
            sb.Append((char)0xEF);
            sb.Append(set);
            sb.Append((char)0x11);

            return sb.ToString();
        }


        public static string MakeResultString(string asciiString)
        {
            StringBuilder sb = new StringBuilder();
            string payload = asciiString.Substring(asciiString.LastIndexOf(":") + 2, asciiString.LastIndexOf("\r") - (asciiString.LastIndexOf(":") + 2));
            // Each character comes from two hex digits, so "3031" decodes to "01"; an odd trailing
            // digit is dropped.
            for (int i = 0; i < payload.Length / 2; i++)
            {
                string tmpHex = payload.Substring(2 * i, 2);
                int Hexdec = int.Parse(tmpHex, System.Globalization.NumberStyles.AllowHexSpecifier);

                sb.Append((char)Hexdec);
            }
            return sb.ToString();
        }
    }
}
