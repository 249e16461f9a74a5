/*
 * Strips every leading and trailing double-quote character from a path string.
 */
namespace BeatDetectImport
{
    public static class Utilities
    {
        public static string RemoveQuotes(string path)
        {
            return path.Trim('"');
        }
    }
}
