/*
 * Lists picture type codes as an internal enum in a nested STDOLE namespace, with none at zero and
 * uninitialized at minus one.
 */
using MiviTro.Professional.vdFigures;
using MiviTro.Generics;
using MiviTro.Professional.vdCollections;
using MiviTro.Geometry;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdObjects;

namespace IxreNia
{
    namespace STDOLE
    {
        internal enum PICTYPE
        {
            PICTYPE_BITMAP = 1,
            PICTYPE_ENHMETAFILE = 4,
            PICTYPE_ICON = 3,
            PICTYPE_METAFILE = 2,
            PICTYPE_NONE = 0,
            PICTYPE_UNINITIALIZED = -1
        }
    }
}
