/*
 * Reads a display's model name. A get-value command gets a request string addressed by the set ID,
 * and a response command turns the reply into the name. The hex-digit pairs after the last colon
 * are decoded into characters, as in MacAddress, but a reply with no colon yields a fixed text
 * instead of being parsed.
 */
using SELSALIO.Driver.IPlugIn;
using System.Text;
using System;

namespace SuperSign_WB.Helper.Features
{
    public class ModelName
    {
        static string get;
        static string readValue;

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
            // The set ID is parsed as decimal and sent as at least two lowercase hex digits, so ID
            // 1 gives "01".
            sb.Append(string.Format("{0:x2}", (int.Parse(args.DeviceInfo.SetID))));
            sb.Append((char)0xEF);
            sb.Append(readValue);
            sb.Append((char)0x11);

            return sb.ToString();
        }


        public static string MakeResultString(string asciiString)
        {
            StringBuilder sb = new StringBuilder();
            string payload = string.Empty;
            if (asciiString.Contains(":"))
            {

                payload = asciiString.Substring(asciiString.LastIndexOf(":") + 2, asciiString.LastIndexOf("\r") - (asciiString.LastIndexOf(":") + 2));
                // Each pair of hex digits becomes one character, so "5859" gives "XY"; an odd
                // trailing digit is ignored.
                for (int i = 0; i < payload.Length / 2; i++)
                {
                    string tmpHex = payload.Substring(2 * i, 2);
                    int Hexdec = int.Parse(tmpHex, System.Globalization.NumberStyles.AllowHexSpecifier);

                    sb.Append((char)Hexdec);
                }
            }
            else
            {
                // A reply with no colon gives this text as the model name.
                payload = "Not supported";
                sb.Append(payload);
            }

            return sb.ToString();
        }
    }
}
