using SELSALIO.Driver.IPlugIn;
using System;
using System.Globalization;
using System.Text;

namespace SuperSign_WB.Helper.Features
{
    /// <summary>
    /// Frames shared by the colour-value features (gains, offsets, backlight, contrast): a read
    /// asks for the value, a write sends the decimal Command as two hex digits, and the reply is
    /// parsed to the decimal number the panels read, or to OK / NG after a write.
    /// </summary>
    public class ColorValue
    {
        /// <summary>
        /// Sent in the value position of a read.
        /// </summary>
        private const string READ_VALUE = "ff";

        /// <summary>
        /// A display accepts a frame by answering with this text, followed by the value in hex.
        /// </summary>
        private const string ACK = "OK";

        public static void Request(CommonEventArgs args, string code)
        {
            if (args.CommandType == EventCommandType.CMD_GetValue)
            {
                args.CommandCode = MakeProtocolString(code, args.DeviceInfo.SetID, READ_VALUE);
            }

            if (args.CommandType == EventCommandType.CMD_SetValue)
            {
                args.CommandCode = MakeProtocolString(code, args.DeviceInfo.SetID, string.Format("{0:x2}", int.Parse(args.Command)));
            }

            if (args.CommandType == EventCommandType.CMD_Response)
            {
                args.Result = MakeResultString(args.CommandAck, args.Command == null);
            }
        }

        private static string MakeProtocolString(string code, string setId, string value)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(code);
            sb.Append((char)0x00);
            sb.Append(string.Format("{0:x2}", int.Parse(setId)));
            sb.Append((char)0xEF);
            sb.Append(value);
            sb.Append((char)0x11);

            return sb.ToString();
        }

        /// <summary>
        /// A read gives the hex digits after the acknowledgement as a decimal number, or null when
        /// the display did not accept it; a write gives OK or NG.
        /// </summary>
        public static string MakeResultString(string asciiString, bool isRead)
        {
            int ack = asciiString == null ? -1 : asciiString.LastIndexOf(ACK);
            if (!isRead)
            {
                return ack < 0 ? CommonControlCommand.RESULT_NG : CommonControlCommand.RESULT_OK;
            }
            if (ack < 0)
            {
                return null;
            }

            string digits = string.Empty;
            for (int i = ack + ACK.Length; i < asciiString.Length && Uri.IsHexDigit(asciiString[i]); i++)
            {
                digits += asciiString[i];
            }
            int value;
            return int.TryParse(digits, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value) ? value.ToString() : null;
        }
    }
}
