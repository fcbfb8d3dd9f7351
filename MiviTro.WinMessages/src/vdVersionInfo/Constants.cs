/*
 * Version strings built from shared build and revision parts: Standard resolves to "6.1.6016.0"
 * and Converter to "3.0.6016.0".
 */
using System;

namespace vdVersionInfo
{
	internal static class Constants
	{
		internal const string BetaDescription =" Release";
		internal const string build="6016";
		internal const string revision="0";

		/// <summary>
		/// Version 6.1
		/// </summary>
		internal const string  Standard="6.1."+build+"."+revision;
		internal const string  Converter="3.0."+build+"."+revision;
		
	}
}
