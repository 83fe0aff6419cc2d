// Stand-in for the camera plug-in's hidden-string table, which did not come with the source.
// It decodes nothing and holds none of the hidden texts: every lookup returns an empty string,
// as UICommonString's values do. So the camera plug-in matches none of its features.
namespace nQbUGZQqwu2NNxWPO9
{
    internal static class StringResources
    {
        internal static string YnfpDqU5w(int index)
        {
            return string.Empty;
        }
    }
}
