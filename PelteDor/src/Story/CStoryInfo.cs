/*
 * Declares an empty class whose only member is a constructor that does nothing.
 */
using System.Xml.Serialization;

namespace PelteDor.Story
{
    class CStoryInfo
    {
        public CStoryInfo()
        {

        }
    }
}
