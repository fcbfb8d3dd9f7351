// Part of the engine stand-in (stubs/MiviTro): the actions the automation objects start (a rectangle corner, an arc's end angle, a circle's radius).
using System;
using MiviTro.Actions;
using MiviTro.Geometry;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;

namespace MiviTro.Actions
{
    /// <summary>Asks for the other corner of a rectangle from ReferencePoint; the value is the picked point.</summary>
    public class ActionGetRectFromPointDCS : BaseAction
    {
        public ActionGetRectFromPointDCS() : base(null, null) { }

        public vdRender Render { get { return Layout == null ? null : Layout.Render; } }
    }
}

namespace MiviTro.Professional.CommandActions
{
    /// <summary>Asks for the end of an arc around center; the value is the angle of the picked point.</summary>
    public class ActionArc : BaseAction
    {
        private readonly gPoint mCenter;

        public ActionArc(gPoint center, double radius, double startAngle, vdLayout layout) : base(center, layout) { mCenter = center; }

        protected override object PointValue(gPoint point) { return Math.Atan2(point.y - mCenter.y, point.x - mCenter.x); }
    }

    /// <summary>The same as ActionArc for an arc drawn clockwise.</summary>
    public class ActionArcClockWise : ActionArc
    {
        public ActionArcClockWise(gPoint center, double radius, double startAngle, vdLayout layout) : base(center, radius, startAngle, layout) { }
    }

    /// <summary>Asks for the radius of a circle around center; the value is the distance to the picked point.</summary>
    public class ActionCircle : BaseAction
    {
        public ActionCircle(gPoint center, vdLayout layout) : base(center, layout) { }

        protected override object PointValue(gPoint point) { return gPoint.Distance2D(ReferencePoint, point); }
    }
}
