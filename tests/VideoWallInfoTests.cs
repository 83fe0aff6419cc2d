using System;
using SELSALIO.Driver.IPlugIn;
using SuperSign_WB.CommonObject;
using Xunit;

namespace SuperSignWB.Tests
{
    public class VideoWallInfoTests
    {
        [Fact]
        public void ControlBlockValuesLandAtTheirCell()
        {
            // The camera service's 800-byte block: X, Y, Z, then LU, each 5 x 5 doubles row by row.
            byte[] block = new byte[800];
            for (int table = 0; table < 4; table++)
                for (int cell = 0; cell < 25; cell++)
                    Buffer.BlockCopy(BitConverter.GetBytes(table * 100 + cell + 0.5), 0, block, (table * 25 + cell) * 8, 8);
            byte[] image = new byte[600 * 400 * 3];
            image[5] = 7;

            var wall = new VideoWallInfo();
            wall.UpdateSharedData(new CommonEventArgs { Result = block, Result2 = image });
            image[5] = 0;

            WBS_Result result = wall._wbs_SHM_Buff.result;
            Assert.Equal(0.5, result.X[0, 0]);
            Assert.Equal(7.5, result.X[1, 2]);
            Assert.Equal(124.5, result.Y[4, 4]);
            Assert.Equal(203.5, result.Z[0, 3]);
            Assert.Equal(316.5, result.LU[3, 1]);
            // The plug-in reuses its image buffer, so the wall keeps its own copy.
            Assert.Equal(7, wall.ImageData[5]);
        }
    }
}
