/*
 * A single public, writable static string assigned once in the static constructor.
 */
namespace SuperSign_WB.CommonObject
{
	public static class UIDefaultValue
	{
		public static string DEFAULT_TAG;

		static UIDefaultValue()
		{
			DEFAULT_TAG = string.Format("", new object[0]);
		}
	}
}
