/*
 * Estimates a correlated color temperature from XYZ values. The static constructor fills two
 * index-aligned 31-row tables. XYZtoCorColorTemp converts the input to CIE 1960 u,v and walks the
 * tabulated lines until the point changes side. It then interpolates between the two bracketing
 * rows in reciprocal-temperature space, returning -1 for near-zero input or when no side change is
 * found.
 */
using System;

namespace SuperSign_WB.Calibration
{
	public class XYZtoCCTConvert
	{
		/// <summary>
		/// A table row: the point (U, V) and the slope T of the line through it.
		/// </summary>
		private class UVT
		{
			public double U;

			public double V;

			public double T;

			public UVT(double u, double v, double t)
			{
				U = u;
				V = v;
				T = t;
			}
		}

		private static double[] reciprocalTemps;

		private static UVT[] isotherms;

		public static int XYZtoCorColorTemp(double x, double y, double z)
		{
			double p = 0.0;
			double us = 0.0;
			double vs = 0.0;
			double di = 0.0;
			if (x < 1E-20 && y < 1E-20 && z < 1E-20)
			{
				return -1;
			}
			us = 4.0 * x / (x + 15.0 * y + 3.0 * z);
			vs = 6.0 * y / (x + 15.0 * y + 3.0 * z);
			double dm = 0.0;
			int i;
			for (i = 0; i < 31; i++)
			{
				// Offset of the sample from row i's line, measured along v; its sign gives the
				// side, and on i == 0 it only seeds dm.
				di = vs - isotherms[i].V - isotherms[i].T * (us - isotherms[i].U);
				// A sign flip between rows i-1 and i means the sample lies between their lines;
				// zero counts as non-negative.
				if (i > 0 && ((di < 0.0 && dm >= 0.0) || (di >= 0.0 && dm < 0.0)))
				{
					break;
				}
				dm = di;
			}
			if (i == 31)
			{
				return -1;
			}
			// Dividing by sqrt(1 + T^2) turns each offset into a perpendicular distance.
			di /= Math.Sqrt(1.0 + isotherms[i].T * isotherms[i].T);
			dm /= Math.Sqrt(1.0 + isotherms[i - 1].T * isotherms[i - 1].T);
			p = dm / (dm - di);
			// Example: i = 11 and normalized dm = 0.001, di = -0.001 give p = 0.5, so 0.0001 + 0.5
			// * 0.000025 = 0.0001125; 1 / 0.0001125 is about 8888.9, and the int cast truncates to
			// 8888.
			p = 1.0 / ((reciprocalTemps[i] - reciprocalTemps[i - 1]) * p + reciprocalTemps[i - 1]);
			return (int)p;
		}

		static XYZtoCCTConvert()
		{
			reciprocalTemps = new double[]
			{
				double.Epsilon, 1E-05, 2E-05, 3E-05, 4E-05, 5E-05, 6E-05, 7E-05, 8E-05, 9E-05,
				0.0001, 0.000125, 0.00015, 0.000175, 0.0002, 0.000225, 0.00025, 0.000275, 0.0003, 0.000325,
				0.00035, 0.000375, 0.0004, 0.000425, 0.00045, 0.000475, 0.0005, 0.000525, 0.00055, 0.000575,
				0.0006
			};
			isotherms = new UVT[]
			{
				new UVT(0.18006, 0.26352, -0.24341),
				new UVT(0.18066, 0.26589, -0.25479),
				new UVT(0.18133, 0.26846, -0.26876),
				new UVT(0.18208, 0.27119, -0.28539),
				new UVT(0.18293, 0.27407, -0.3047),
				new UVT(0.18388, 0.27709, -0.32675),
				new UVT(0.18494, 0.28021, -0.35156),
				new UVT(0.18611, 0.28342, -0.37915),
				new UVT(0.1874, 0.28668, -0.40955),
				new UVT(0.1888, 0.28997, -0.44278),
				new UVT(0.19032, 0.29326, -0.47888),
				new UVT(0.19462, 0.30141, -0.58204),
				new UVT(0.19962, 0.30921, -0.70471),
				new UVT(0.20525, 0.31647, -0.84901),
				new UVT(0.21142, 0.32312, -1.0182),
				new UVT(0.21807, 0.32909, -1.2168),
				new UVT(0.22511, 0.33439, -1.4512),
				new UVT(0.23247, 0.33904, -1.7298),
				new UVT(0.2401, 0.34308, -2.0637),
				new UVT(0.24792, 0.34655, -2.4681),
				new UVT(0.25591, 0.34951, -2.9641),
				new UVT(0.264, 0.352, -3.5814),
				new UVT(0.27218, 0.35407, -4.3633),
				new UVT(0.28039, 0.35577, -5.3762),
				new UVT(0.28863, 0.35714, -6.7262),
				new UVT(0.29685, 0.35823, -8.5955),
				new UVT(0.30505, 0.35907, -11.324),
				new UVT(0.3132, 0.35968, -15.628),
				new UVT(0.32129, 0.36011, -23.325),
				new UVT(0.32931, 0.36038, -40.77),
				new UVT(0.33724, 0.36051, -116.45)
			};
		}
	}
}
