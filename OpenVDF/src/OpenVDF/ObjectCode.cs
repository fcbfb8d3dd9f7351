/*
 * Assigns an integer code to each kind of drawing object, such as entities, layers and styles,
 * with COD_UNKNOWN at 100, well above the others.
 */
namespace OpenVDF
{
    public enum ObjectCode
    {
        COD_3DFACE = 0x12,
        COD_ARC = 1,
        COD_ATTRIB = 2,
        /// <summary>
        /// Shares value 2 with COD_ATTRIB, so casting 2 to this enum cannot tell the two apart.
        /// </summary>
        COD_ATTRIBDEF = 2,
        COD_BLOCK = 3,
        COD_CIRCLE = 4,
        COD_DIMENSION = 0x0f,
        COD_DIMSTYLE = 14,
        COD_ELLIPSE = 11,
        COD_IMAGE = 13,
        COD_INSERT = 5,
        COD_LAYER = 6,
        COD_LAYOUT = 0x16,
        COD_LINE = 7,
        COD_POINT = 0x11,
        COD_POLYFACE = 0x13,
        COD_POLYHATCH = 20,
        COD_POLYLINE = 8,
        COD_RECT = 12,
        COD_TEXT = 9,
        COD_TEXTSTYLE = 10,
        COD_UNKNOWN = 100,
        COD_VIEWPORT = 0x15,
        COD_XPROPERTY = 0x10,
    }
}
