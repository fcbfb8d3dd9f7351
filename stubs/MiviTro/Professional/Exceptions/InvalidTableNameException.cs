// Part of the engine stand-in (stubs/MiviTro): the rule for names of table entries.
using System;

namespace MiviTro.Professional.Exceptions
{
    public class InvalidTableNameException : Exception
    {
        /// <summary>A name is valid when it is not empty and has none of the characters &lt;&gt;/\":;?*|=`.</summary>
        public static bool IsTableNameValid(string name)
        {
            return !string.IsNullOrEmpty(name) && name.IndexOfAny("<>/\\\":;?*|=`".ToCharArray()) < 0;
        }
    }
}
