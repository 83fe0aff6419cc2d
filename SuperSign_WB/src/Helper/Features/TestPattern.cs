/*
 * Shows a test pattern on a display and reports whether the display accepted it. A set-value
 * command turns the pattern name into a value string through GetPatternValue, then frames it with
 * the set ID into CommandCode. A response command gives "OK" when the reply contains ":OK" and
 * "FAIL" otherwise. Get-value commands are not handled here.
 */
using SELSALIO.Driver.IPlugIn;
using System.Text;
using System;

namespace SuperSign_WB.Helper.Features
{
    public class TestPattern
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
            // The set ID is parsed as decimal and written as at least two lowercase hex digits, so
            // 31 gives "1f".
            sb.Append(string.Format("{0:x2}", (int.Parse(body.DeviceInfo.SetID))));
            sb.Append((char)0xEF);
            sb.Append(GetPatternValue(body));
            sb.Append((char)0x11);

            return sb.ToString();
        }


        private static string GetPatternValue(CommonEventArgs body)
        { 
            string setValue = string.Empty;
            // Each fixed pattern maps to four comma-separated hex bytes. They differ only in the
            // last byte, which runs from 1 to 12 in case order. An unknown name gives an empty
            // string.
            switch (body.Command)
            {
                case "ColorBar100":
                    // 032 is decimal 32, since a leading zero does not mean octal in C#, so it
                    // prints as "20". This case therefore yields "0x20,0x00,0x00,0x01".
                    setValue = string.Format("0x{0:x2},0x{1:x2},0x{2:x2},0x{3:x2}", 032, 00, 00, 01);
                    break;
                case "ColorBar75":
                    setValue = string.Format("0x{0:x2},0x{1:x2},0x{2:x2},0x{3:x2}", 032, 00, 00, 02);
                    break;
                case "GreyBar10":
                    setValue = string.Format("0x{0:x2},0x{1:x2},0x{2:x2},0x{3:x2}", 032, 00, 00, 03);
                    break;
                case SELSALIO.Driver.SuperSign.Command.TestPatternResponse.GreyBar30:
                    setValue = string.Format("0x{0:x2},0x{1:x2},0x{2:x2},0x{3:x2}", 032, 00, 00, 04);
                    break;
                case "Magenta":
                    setValue = string.Format("0x{0:x2},0x{1:x2},0x{2:x2},0x{3:x2}", 032, 00, 00, 05);
                    break;
                case SELSALIO.Driver.SuperSign.Command.TestPatternResponse.GreyBar10Gama:
                    setValue = string.Format("0x{0:x2},0x{1:x2},0x{2:x2},0x{3:x2}", 032, 00, 00, 06);
                    break;
                case SELSALIO.Driver.SuperSign.Command.TestPatternResponse.GreyBar20:
                    setValue = string.Format("0x{0:x2},0x{1:x2},0x{2:x2},0x{3:x2}", 032, 00, 00, 07);
                    break;
                case SELSALIO.Driver.SuperSign.Command.TestPatternResponse.GreyBar50:
                    setValue = string.Format("0x{0:x2},0x{1:x2},0x{2:x2},0x{3:x2}", 032, 00, 00, 08);
                    break;
                case SELSALIO.Driver.SuperSign.Command.TestPatternResponse.RedBar100:
                    setValue = string.Format("0x{0:x2},0x{1:x2},0x{2:x2},0x{3:x2}", 032, 00, 00, 09);
                    break;
                case SELSALIO.Driver.SuperSign.Command.TestPatternResponse.GreenBar100:
                    // Decimal 10 prints as "0a", so this value ends in "0x0a". The next two cases
                    // end in "0x0b" and "0x0c".
                    setValue = string.Format("0x{0:x2},0x{1:x2},0x{2:x2},0x{3:x2}", 032, 00, 00, 10);
                    break;
                case SELSALIO.Driver.SuperSign.Command.TestPatternResponse.BlueBar100:
                    setValue = string.Format("0x{0:x2},0x{1:x2},0x{2:x2},0x{3:x2}", 032, 00, 00, 11);
                    break;
                case SELSALIO.Driver.SuperSign.Command.TestPatternResponse.Burst151515:
                    setValue = string.Format("0x{0:x2},0x{1:x2},0x{2:x2},0x{3:x2}", 032, 00, 00, 12);
                    break;
                case "Burst5050100":
                    // This name takes its value from the caller's Data converted with ToString,
                    // not from a fixed byte list.
                    setValue = body.Data.ToString();
                    break;
            }
            return setValue;
        }


        public static string MakeResultString(string asciiString)
        {
            StringBuilder sb = new StringBuilder();

            // Any reply without ":OK", including one with no colon at all, gives "FAIL".
            if (asciiString.Contains(":OK"))
            {
                sb.Append("OK");
            }
            else
            {
                sb.Append("FAIL");
            }
            return sb.ToString();
        }   
    }
}
