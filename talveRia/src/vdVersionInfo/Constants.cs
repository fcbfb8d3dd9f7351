/*
 * Version strings derived from one build number: with build 6016, Converter becomes 3.0.6016.0 and
 * Standard becomes 6.1.6016.0.
 */
using System;

namespace vdVersionInfo
{
    internal static class Constants
    {
		internal const string build = "6016";
        internal const string Converter = "3.0." + build + ".0";
        internal const string revision = "0";
        internal const string Standard = "6.1." + build + ".0";
        internal const string BetaDescription = " Release";               
    }
}
