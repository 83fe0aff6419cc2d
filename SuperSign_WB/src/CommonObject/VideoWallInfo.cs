using System;
using SELSALIO.Driver.IPlugIn;

namespace SuperSign_WB.CommonObject
{
    /// <summary>
    /// The wall the camera measures and the last results the camera service left in shared
    /// memory. Holds no WPF type.
    /// </summary>
    public class VideoWallInfo
    {
        /// <summary>
        /// Rows and columns of the result tables; the wall up-downs allow at most this many.
        /// </summary>
        public const int MAX_WALL_SIZE = 5;

        /// <summary>
        /// Live view image: 600 x 400 pixels, 3 bytes each.
        /// </summary>
        public const int IMAGE_WIDTH = 600;
        public const int IMAGE_HEIGHT = 400;

        public DisplayWallInfo _wallInfo = new DisplayWallInfo();
        public int AssignedCount;
        public WBS_SHM_Buff _wbs_SHM_Buff = new WBS_SHM_Buff();

        /// <summary>
        /// Copy of the last live view image, or null before the first update.
        /// </summary>
        public byte[] ImageData;

        /// <summary>
        /// Reads the 800-byte control block in Result (X, Y, Z then LU, each 5 x 5 doubles row by
        /// row) and copies the image in Result2. The plug-in reuses both arrays, so they are
        /// copied here.
        /// </summary>
        public void UpdateSharedData(CommonEventArgs args)
        {
            byte[] block = args.Result as byte[];
            if (block != null)
            {
                int offset = 0;
                foreach (double[,] table in new[] { _wbs_SHM_Buff.result.X, _wbs_SHM_Buff.result.Y, _wbs_SHM_Buff.result.Z, _wbs_SHM_Buff.result.LU })
                {
                    for (int row = 0; row < MAX_WALL_SIZE; row++)
                    {
                        for (int col = 0; col < MAX_WALL_SIZE; col++)
                        {
                            table[row, col] = BitConverter.ToDouble(block, offset);
                            offset += sizeof(double);
                        }
                    }
                }
            }

            byte[] image = args.Result2 as byte[];
            if (image != null)
            {
                ImageData = (byte[])image.Clone();
            }
        }
    }

    /// <summary>
    /// Control block of the camera service's shared memory.
    /// </summary>
    public class WBS_SHM_Buff
    {
        public WBS_Result result = new WBS_Result();
    }

    /// <summary>
    /// Measured X, Y, Z and luminance of each wall cell, indexed [row, col] from 0.
    /// </summary>
    public class WBS_Result
    {
        public double[,] X = new double[VideoWallInfo.MAX_WALL_SIZE, VideoWallInfo.MAX_WALL_SIZE];
        public double[,] Y = new double[VideoWallInfo.MAX_WALL_SIZE, VideoWallInfo.MAX_WALL_SIZE];
        public double[,] Z = new double[VideoWallInfo.MAX_WALL_SIZE, VideoWallInfo.MAX_WALL_SIZE];
        public double[,] LU = new double[VideoWallInfo.MAX_WALL_SIZE, VideoWallInfo.MAX_WALL_SIZE];
    }
}
