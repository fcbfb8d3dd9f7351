// Part of the engine stand-in (stubs/MiviTro): actions that show a figure or a line while the user picks.
using System;
using MiviTro.Actions;
using MiviTro.Geometry;
using MiviTro.Professional.vdPrimaries;

namespace MiviTro.Professional.Actions
{
    /// <summary>An action whose figure (Entity) follows the cursor until the pick.</summary>
    public class ActionEntity : BaseAction
    {
        public ActionEntity(gPoint reference, vdLayout layout) : base(reference, layout) { }

        public virtual bool HideRubberLine { get { return false; } }
        public virtual vdFigure Entity { get { return null; } }
        /// <summary>True when the figure must be rebuilt as the cursor moves.</summary>
        public virtual bool needUpdate { get { return false; } }
    }
}

namespace MiviTro.Professional.CommandActions
{
    /// <summary>Picks a point with a rubber line from the reference point.</summary>
    public class ActionLine : BaseAction
    {
        public ActionLine(gPoint reference, vdLayout layout) : base(reference, layout) { }
    }

    /// <summary>
    /// Picks the end of an arc that starts at the reference point and passes through the second
    /// point; the value is the end point as a vertex whose Bulge is the arc's (the bulge of the
    /// start vertex).
    /// </summary>
    public class ActionPolyLineSecondArcPt : BaseAction
    {
        private readonly gPoint mSecond;

        public ActionPolyLineSecondArcPt(gPoint reference, gPoint secondPoint, Vertexes vertexes, vdLayout layout) : base(reference, layout)
        {
            mSecond = new gPoint(secondPoint);
        }

        protected override object PointValue(gPoint end)
        {
            gPoint s = ReferencePoint, m = mSecond;
            Vertex v = new Vertex(end.x, end.y, end.z, 0.0);
            double cross = (m.x - s.x) * (end.y - s.y) - (m.y - s.y) * (end.x - s.x);
            if (Math.Abs(cross) < 1e-12) return v;
            // The angle at the second point sees the part of the circle that the arc leaves out.
            double ux = s.x - m.x, uy = s.y - m.y, wx = end.x - m.x, wy = end.y - m.y;
            double seen = Math.Atan2(Math.Abs(ux * wy - uy * wx), ux * wx + uy * wy);
            v.Bulge = Math.Tan((2 * Math.PI - 2 * seen) * Math.Sign(cross) / 4);
            return v;
        }
    }
}
