/*
 * Holds fixed build, revision and version strings, plus a release description, as internal
 * constants.
 */
namespace vdVersionInfo
{
    internal static class Constants
    {
        internal const string build = "6016";
        internal const string revision = "0";
        internal const string Standard = "6.1.6016.0";
        internal const string Converter = "3.0.6016.0";
        internal const string BetaDescription = " Release";
    }
}
