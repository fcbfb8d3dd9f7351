using System;

/// <summary>
/// This file contains all the informations about the library version.
/// </summary>
namespace vdVersionInfo
{
    /// <summary>
    /// Provides the version numbers of the library
    /// </summary>
    internal static class Constants
    {
        internal const string build = "6016";
        internal const string revision = "0";

        internal const string BetaDescription = " Release";
        /// <summary>
        /// These strings repeat build and revision literally, so changing either constant means
        /// editing both version strings to match.
        /// </summary>
        internal const string Standard = "6.1.6016.0";
        internal const string Converter = "3.0.6016.0";
    }
}
