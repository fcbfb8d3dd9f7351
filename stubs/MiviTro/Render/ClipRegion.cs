// Part of the engine stand-in (stubs/MiviTro): the clipping area of a render.
using System.Collections.Generic;
using MiviTro.Generics;
using MiviTro.Geometry;

namespace MiviTro.Render
{
    /// <summary>
    /// A stack of clip polygons in view coordinates. The stand-in does no polygon boolean
    /// operations: the area is the most recently pushed polygon.
    /// </summary>
    public class ClipRegion
    {
        private readonly Stack<gPoints> mPolygons = new Stack<gPoints>();

        internal void Push(gPoints polygon, GpcWrapper.ClippingOperation operation) { mPolygons.Push(polygon); }
        internal bool Pop()
        {
            if (mPolygons.Count == 0) return false;
            mPolygons.Pop();
            return true;
        }
        internal void Clear() { mPolygons.Clear(); }

        /// <summary>The polygons of the area, or null when nothing is clipped.</summary>
        public vdArray<gPoints> GetPolygons()
        {
            if (mPolygons.Count == 0) return null;
            vdArray<gPoints> ret = new vdArray<gPoints>();
            ret.AddItem(mPolygons.Peek());
            return ret;
        }
    }
}
