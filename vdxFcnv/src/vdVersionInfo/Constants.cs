using System;

namespace vdVersionInfo
{
    /// <summary>
    /// Version strings stamped into the build. The build number 6016 appears in build, Converter
    /// and Standard, so all three must change together.
    /// </summary>
    internal static class Constants
    {
        /// <summary>
        /// This describes the build type..... Release, RC, or Beta
        /// </summary>
        internal const string BetaDescription = " Release";
        /// <summary>
        /// This is the build number
        /// </summary>
        internal const string build = "6016";
        /// <summary>
        /// This is the converter version ( EXTRA_1 )
        /// </summary>
        internal const string Converter = "3.0.6016.0";
        /// <summary>
        /// This is the Revision number  ( EXTRA_2 )
        /// </summary>
        internal const string revision = "0";
        /// <summary>
        /// This is the Standard version ( MAJOR_VERSION.MINOR_VERSION )
        /// </summary>
        internal const string Standard = "6.1.6016.0";
    }
}
