/*
 * Builds the request that reads a value from a display chosen by its set ID, and decodes the
 * display's reply into text. FeatureRequest picks the step from the command type: a get-value
 * command fills CommandCode, and a response command turns CommandAck into Result.
 */
using SELSALIO.Driver.IPlugIn;
using System.Text;
using System;
using System.Globalization;

namespace SuperSign_WB.Helper.Features
{
    public class MacAddress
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
            // The markers 0x00, 0xEF and 0x11 are appended as single characters of those byte
            // values.
            sb.Append((char)0x00);
            // The set ID is parsed as decimal and written as at least two lowercase hex digits, so
            // ID 10 gives "0a" and ID 200 gives "c8".
            sb.Append(string.Format("{0:x2}", (int.Parse(args.DeviceInfo.SetID))));
            sb.Append((char)0xEF);
            sb.Append(readValue);
            sb.Append((char)0x11);

            return sb.ToString();
        }


        public static string MakeResultString(string asciiString)
        {
            StringBuilder sb = new StringBuilder();
            // The payload starts two characters after the last colon and ends before the last
            // carriage return.
            string payload = asciiString.Substring(asciiString.LastIndexOf(":") + 2, asciiString.LastIndexOf("\r") - (asciiString.LastIndexOf(":") + 2));
            // Each pair of hex digits becomes one character, so "4142" gives "AB"; an odd last
            // digit is dropped by the integer division.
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
