// Part of the engine stand-in (stubs/MiviTro): general helpers.
namespace MiviTro.Professional.Utilities
{
    public static class vdGlobals
    {
        /// <summary>The file name of a path, with either kind of separator.</summary>
        public static string GetFileName(string path)
        {
            if (path == null) return "";
            int i = path.LastIndexOfAny(new[] { '\\', '/' });
            return i < 0 ? path : path.Substring(i + 1);
        }
    }
}
