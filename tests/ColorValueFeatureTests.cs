/*
 * Builds each display feature's request frame and parses a canned reply through a pair of
 * ModelHelper calls. It checks the frame's trailing characters and the parsed Result for reads,
 * writes, refused or empty replies, and the device-info and remote-key queries.
 */
using SELSALIO.Driver.IPlugIn;
using SuperSign_WB.Helper;
using Xunit;

namespace SuperSignWB.Tests
{
    /// <summary>
    /// The display features (colour values, model name, MAC address, remote keys) as
    /// DriverInterface calls them through ModelHelper: a request frame first, then the same args
    /// switched to CMD_Response to parse the reply.
    /// </summary>
    public class ColorValueFeatureTests
    {
        /// <summary>
        /// The same args object goes through both calls: the first fills CommandCode, then the
        /// reply is put in CommandAck and CommandType switched so the second call parses it into
        /// Result. SetID "10" shows up in frames as hex 0a.
        /// </summary>
        private static CommonEventArgs Run(string feature, EventCommandType type, string command, string reply)
        {
            var args = new CommonEventArgs { Feature = feature, CommandType = type, Command = command, DeviceInfo = new DeviceProperty { SetID = "10" } };
            var helper = new ModelHelper();
            helper.FeatureRequest(ref args);
            args.CommandAck = reply;
            args.CommandType = EventCommandType.CMD_Response;
            helper.FeatureRequest(ref args);
            return args;
        }

        [Theory]
        [InlineData(FuncName.RedGain)]
        [InlineData(FuncName.GreenGain)]
        [InlineData(FuncName.BlueGain)]
        [InlineData(FuncName.RedOffset)]
        [InlineData(FuncName.GreenOffset)]
        [InlineData(FuncName.BlueOffset)]
        [InlineData(FuncName.Backlight)]
        [InlineData(FuncName.Contrast)]
        public void ReadAndWriteFramesAndReplies(string feature)
        {
            // The hex digits after OK are the value, so 7f gives "127"; a read frame carries ff
            // where a write frame carries its value.
            CommonEventArgs read = Run(feature, EventCommandType.CMD_GetValue, null, "a 0a OK7fx");
            Assert.EndsWith("\u00000a\u00efff\u0011", read.CommandCode);
            Assert.Equal("127", read.Result);

            // The value 200 is sent as hex c8, and the first three characters match the read frame
            // of the same feature.
            CommonEventArgs write = Run(feature, EventCommandType.CMD_SetValue, "200", "a 0a OKc8x");
            Assert.EndsWith("\u00000a\u00efc8\u0011", write.CommandCode);
            Assert.Equal(read.CommandCode.Substring(0, 3), write.CommandCode.Substring(0, 3));
            Assert.Equal(CommonControlCommand.RESULT_OK, write.Result);
        }

        [Fact]
        public void RefusedOrEmptyRepliesAreFailures()
        {
            // A read gives a null Result both for an NG reply and for an OK reply with no digits,
            // while a refused write gives RESULT_NG.
            Assert.Null(Run(FuncName.RedGain, EventCommandType.CMD_GetValue, null, "a 0a NG00x").Result);
            Assert.Null(Run(FuncName.RedGain, EventCommandType.CMD_GetValue, null, "a 0a OKx").Result);
            Assert.Equal(CommonControlCommand.RESULT_NG, Run(FuncName.RedGain, EventCommandType.CMD_SetValue, "5", "a 0a NG00x").Result);
        }

        [Fact]
        public void DeviceInfoAndKeyReplies()
        {
            // The part after "OK:" is hex ASCII, 53 53 giving SS; the MAC frame below has no value
            // between the SetID and its last character.
            Assert.Equal("SS", Run(FuncName.ModelName, EventCommandType.CMD_GetValue, null, "a 0a OK: 5353\r").Result);
            CommonEventArgs mac = Run(FuncName.MacAddress, EventCommandType.CMD_GetValue, null, "a 0a OK: 30303a6530\r");
            Assert.Equal("\u00000a\u00ef\u0011", mac.CommandCode);
            Assert.Equal("00:e0", mac.Result);
            Assert.Equal("OK", Run(FuncName.RemoconKey, EventCommandType.CMD_SetValue, DisplayControlCommand.REMOTE_EXIT, "a 0a :OK00x").Result);
            Assert.Equal("FAIL", Run(FuncName.RemoconKey, EventCommandType.CMD_SetValue, DisplayControlCommand.REMOTE_EXIT, "a 0a NG00x").Result);
        }
    }
}
