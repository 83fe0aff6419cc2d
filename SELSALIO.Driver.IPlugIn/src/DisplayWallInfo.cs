/*
 * Mutable record of a display wall's grid size, current cell, dimensions and image index.
 */
namespace SELSALIO.Driver.IPlugIn
{
    public class DisplayWallInfo
    {
        public int curRowIdx = 0, curColIdx = 0;
        public int row = 0, col = 0;
        public double width = 0, height = 0;
        public int ImageIdx = 0;
    }
}
