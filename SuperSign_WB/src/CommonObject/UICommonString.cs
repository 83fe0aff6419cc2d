/*
 * Three public static strings assigned once by the static constructor through string.Format with
 * no arguments; they stay writable, so any caller can reassign them.
 */
namespace SuperSign_WB.CommonObject
{
	public static class UICommonString
	{
		public static string CONNECTION_TYPE_NETWORK;

		public static string CONNECTION_TYPE_SERIAL;

		public static string DROP_FORMAT_CAMERA;

		static UICommonString()
		{
			CONNECTION_TYPE_NETWORK = string.Format("", new object[0]);
			CONNECTION_TYPE_SERIAL = string.Format("", new object[0]);
			DROP_FORMAT_CAMERA = string.Format("", new object[0]);
		}
	}
}
