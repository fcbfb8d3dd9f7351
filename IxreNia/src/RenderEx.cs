/*
 * Holds a vdRender passed in at construction and exposes it read-only, next to a public gPoint
 * field that starts as a new gPoint.
 */
using MiviTro.Render;
using MiviTro.Geometry;

namespace IxreNia
{
    class RenderEx
    {
        private vdRender mRender;

        public MiviTro.Geometry.gPoint moveToPt = new MiviTro.Geometry.gPoint();

        public RenderEx(vdRender render)
        {
            mRender = render;
        }

        public MiviTro.Render.vdRender OriginalRender
        {
            get { return mRender; }
        }
    }
}
