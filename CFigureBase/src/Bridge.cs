/*
 * Defines a cable-tray line entity that keeps a Height value on top of what it inherits from
 * BaseLine, saves and loads it by name, and when drawn adds a crossing stroke at each end of its
 * vertex path. Four static commands build trays from user picks. CmdBridge and CmdBridgeSimple put
 * the entity in the active layout before appending picked points, while CmdContinueBridge and
 * CmdBreakBridge add to the action layout. Each command sets mLineAmount to 2 and turns picked
 * points into world coordinates with the document's User2WorldMatrix before they become vertices.
 */
using System;
using System.Collections.Generic;
using MiviTro.Actions;
using MiviTro.Geometry;
using MiviTro.Professional.ActionUtilities;
using MiviTro.Professional.CommandActions;
using MiviTro.Professional.Constants;
using MiviTro.Professional.DocumentManagers;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;
using MiviTro.Serialize;


namespace CFigureBase
{
    /// <summary>
    /// 用于绘制桥架的类
    /// </summary>
    public class Bridge : BaseLine
    {
        #region 私有属性
        /// <summary>
        /// Backing field for Height; it starts at 1 and is written only by the setter, DeSerialize
        /// and MatchProperties.
        /// </summary>
        double mHeight = 1;
        #endregion

        #region 公共属性
        /// <summary> 桥架的厚度。 </summary>
        [System.ComponentModel.DisplayName("厚度")]
        [System.ComponentModel.Description("桥架的厚度。")]
        public double Height
        {
            get { return mHeight; }
            set { mHeight = value; }
        }
        #endregion

        #region 重写

        /// <summary>
        /// Serilize the entity. Every user defined entity must serialize its fields. For this it will serialize the base class
        /// then its fields in a specific name and id. These id's are important because on deserialization with the specific id
        /// we can determine the appropriate field.
        /// </summary>
        /// <param name="serializer">represents a class for writing the document to a plane text xml file.</param>
        public override void Serialize(Serializer serializer)
        {
            // Base fields are written first, then Height under the name "Height", the same name
            // DeSerialize matches on.
            base.Serialize(serializer);

            serializer.Serialize(mHeight, "Height");
        }

        /// <summary>
        /// DeSerilize the entity. Every user defined entity must DeSerialize its fields. For this it will DeSerialize the base class
        /// then its fields in specific names. These names are important because on deserialization with the specific name
        /// we can determine the appropriate field.
        /// </summary>
        /// <param name="deserializer">represents a class for reading xml file.</param>
        /// <param name="fieldname">the field name of the specific field</param>
        /// <param name="value">the value of the specific field</param>
        /// <returns> false if not just break and read next field from xml file or true if the specific field readed sucsessfully.</returns>
        public override bool DeSerialize(DeSerializer deserializer, string fieldname, object value)
        {
            // Fields the base class recognises are consumed there, so only names it does not claim
            // reach the switch below.
            if (base.DeSerialize(deserializer, fieldname, value))
                return true;

            switch (fieldname)
            {
                case "Height":
                    // The value is unboxed straight to double, so it must have been saved as a
                    // double, as Serialize does.
                    mHeight = (double)value;
                    break;
                default:
                    // Returning false tells the caller that this entity does not know the field.
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Draws the base line, then a stroke of length mDistance across each end, centred on the
        /// end vertex and perpendicular to the first or last segment.
        /// </summary>
        protected override void DrawLine(vdRender render)
        {
            base.DrawLine(render);
            // With fewer than two vertices there is no segment direction, so no end strokes are
            // drawn.
            if (mVertexes.Count < 2) return;
            gPoint p0 = mVertexes[0].AsgPoint();
            gPoint p1 = mVertexes[1].AsgPoint();
            // p2 and p3 are the last and second-to-last vertices; with exactly two vertices they
            // are p1 and p0.
            gPoint p2 = mVertexes.Last().AsgPoint();
            gPoint p3 = mVertexes[mVertexes.Count - 2].AsgPoint();

            // Example: p0 (0,0), p1 (10,0) and mDistance 4 give angle 0; turning by a right angle
            // puts the stroke from (0,2) to (0,-2).
            gPoint p2l = p0.Polar(p0.GetAngle(p1) + Math.PI / 2, mDistance / 2);
            gPoint p2r = p0.Polar(p0.GetAngle(p1) + Math.PI / 2, -mDistance / 2);
            // At the far end the angle is taken from the last vertex back toward the previous one,
            // which still gives a stroke across that segment.
            gPoint p3l = p2.Polar(p2.GetAngle(p3) + Math.PI / 2, mDistance / 2);
            gPoint p3r = p2.Polar(p2.GetAngle(p3) + Math.PI / 2, -mDistance / 2);
            render.DrawLine(this, p2l, p2r);
            render.DrawLine(this, p3l, p3r);
        }

        /// <summary>
        /// Copies Height only when the source is a CLine; any other source passes on just the
        /// base-class properties.
        /// </summary>
        public override void MatchProperties(vdPrimary _from, vdDocument thisdocument)
        {
            base.MatchProperties(_from, thisdocument);

            CLine Copy = _from as CLine;
            if (Copy == null) return;
            mHeight = Copy.Height;
        }
        #endregion

        #region 命令
        /// <summary>
        /// Interactive polyline command: asks for a first point, then keeps adding picked points
        /// until the pick status is no longer On, redrawing after each one.
        /// </summary>
        public static Bridge CmdBridge(vdDocument document)
        {

            document.Prompt("请选择第一个点:");
            object val = document.ActionUtility.getUserPoint();
            document.Prompt(null);
            // Anything other than a point from the first pick ends the command before any entity
            // is created.
            if (!(val != null && val is gPoint)) return null;
            gPoint p = val as gPoint;

            Bridge Line = new Bridge();
            // The entity is tied to the document and placed in the active layout before the picks,
            // so it is drawn while it grows.
            Line.SetUnRegisterDocument(document);
            document.ActiveLayOut.Entities.AddItem(Line);
            Line.InitializeProperties();
            Line.setDocumentDefaults();
            Line.mLineAmount = 2;

            // p is converted to world coordinates here and, through CopyFrom below, stays the
            // reference point offered to each next pick.
            p = document.User2WorldMatrix.Transform(p);
            Line.VertexList.Add(p);
            StatusCode sts = StatusCode.On;
            gPoint nextP;

            while (sts == StatusCode.On)
            {
                document.Prompt("下一点:");
                sts = document.ActionUtility.getUserRefPoint(p, out nextP);
                document.Prompt(null);
                if (sts == StatusCode.On)
                {
                    // Once the tray has a drawn segment, its current appearance is invalidated
                    // before the new vertex changes it.
                    if (Line.VertexList.Count > 1)
                        Line.Invalidate();
                    nextP = document.User2WorldMatrix.Transform(nextP);
                    Line.VertexList.Add(nextP);
                    p.CopyFrom(nextP);
                    Line.Update();
                    Line.Invalidate();
                    document.Redraw(true);
                }
            }

            // A tray holding only its first vertex is removed from the layout and null is
            // returned; otherwise it is updated, redrawn and returned.
            if (Line.VertexList.Count > 1)
            {
                Line.Update();
                Line.Invalidate();
                document.Redraw(true);
                return Line;
            }
            else
            {
                document.ActiveLayOut.Entities.RemoveItem(Line);
                return null;
            }
        }

        /// <summary>
        /// Two-pick variant: a start point and an end point give a single straight tray with two
        /// vertices.
        /// </summary>
        public static Bridge CmdBridgeSimple(vdDocument document)
        {
            document.Prompt("请选择第一个点:");
            object val = document.ActionUtility.getUserPoint();
            document.Prompt(null);
            if (!(val != null && val is gPoint)) return null;
            gPoint p = val as gPoint;

            Bridge Line = new Bridge();
            Line.SetUnRegisterDocument(document);
            document.ActiveLayOut.Entities.AddItem(Line);
            Line.InitializeProperties();
            Line.setDocumentDefaults();
            Line.mLineAmount = 2;
            p = document.User2WorldMatrix.Transform(p);
            Line.VertexList.Add(p);
            document.Prompt("请选择终点:");
            object val2 = document.ActionUtility.getUserRefPointLine(p);
            // A result that is not a point means the user gave no end point, so the half-built tray
            // is taken out of the layout.
            if (!(val2 is gPoint))
            {
                document.ActiveLayOut.Entities.RemoveItem(Line);
                return null;
            }
            gPoint p2=null;
            if (val2 is gPoint)
            {
                p2 = (gPoint)val2;
            }
            document.Prompt(null);
            // The end point is turned into world coordinates like the start point before it
            // becomes a vertex.
            p2 = document.User2WorldMatrix.Transform(p2);
            Line.VertexList.Add(p2);
            Line.Update();
            Line.Invalidate();
            document.Redraw(true);
            return Line;
        }

        /// <summary>
        /// Builds one multi-vertex tray from a chain of rubber-band picks, using the given text,
        /// text height and distance; it returns false only when no start point is given.
        /// </summary>
        public static bool CmdContinueBridge(vdDocument document, String Text, Double TextHeight, Double dis)
        {
            gPoint p;
            Stack<gPoint> points = new Stack<gPoint>();
            document.Prompt("请输入起始点:");
            StatusCode sts1 = document.ActionUtility.getUserPoint(out p);
            document.Prompt(null);
            if (sts1 != StatusCode.On)
            {
                document.Prompt(null);
                return false;
            }
            // Z is zeroed so every vertex lies in the XY plane.
            p.z = 0;
            // wcentre keeps the start point for the "Close" option; later picks assign new objects
            // to p and leave it unchanged.
            var wcentre = p;
            // The stack holds picked points in user coordinates, and its top anchors the next
            // rubber-band line.
            points.Push(new gPoint(p));
            var CLine = new Bridge();
            CLine.InitializeProperties();
            CLine.Text = Text;
            CLine.TextHeight = TextHeight;
            CLine.Distance=dis;
            CLine.mLineAmount = 2;
            CLine.VertexList.Add(document.User2WorldMatrix.Transform(new gPoint(p)));
            while (sts1 == StatusCode.On)
            {
                var line = new MiviTro.Professional.CommandActions.ActionLine(points.Peek(), document.ActiveLayOut);
                document.Prompt("下一个点:");
                document.ActionAdd(line);
                sts1 = line.WaitToFinish();
                document.Prompt(null);
                if (sts1 == StatusCode.On)
                {
                    p = line.Value as gPoint;
                    if (p != null) p.z = 0;
                    // "Close" puts a copy of the start point in p and ends the loop; because the
                    // value is not "", the branch below still appends that point, closing the
                    // outline.
                    if (line.Value is String && String.Compare((string)line.Value, "Close") == 0)
                    {
                        p = (gPoint)wcentre.Clone();
                        sts1 = StatusCode.Cancel;
                    }
                    // An empty string ends the loop without adding a vertex.
                    if (line.Value is String && String.Compare((string)line.Value, "") == 0)
                    {
                        sts1 = StatusCode.Cancel;
                    }                   
                    else
                    {
                        // Only the new vertex is turned into world coordinates as it is added.
                        CLine.VertexList.Add(document.User2WorldMatrix.Transform(p));
                        points.Push(new gPoint(p));
                        CLine.Update();

                        // The tray enters the action layout only when the second point is pushed,
                        // so cancelling right after the start point leaves no entity behind.
                        if (points.Count == 2)
                            document.ActionLayout.Entities.AddItem(CLine);
                        CLine.Invalidate();
                        document.ActionDrawFigure(CLine);
                    }
                }
            }
            document.Prompt(null);
            // True is returned whenever a start point was picked, even if no segment followed.
            return true;
        }
        /// <summary>
        /// Repeatedly builds separate two-vertex trays: each pass takes a start point and one
        /// further pick, adds a tray between them, then starts over. It returns false when a start
        /// pick fails and true when a pass ends without a segment.
        /// </summary>
        public static bool CmdBreakBridge(vdDocument document, String Text, Double TextHeight, Double dis)
        {
            while (true)
            {
                gPoint P1;
                Stack<gPoint> points = new Stack<gPoint>();
                document.Prompt("请输入起始点:");
                StatusCode sts1 = document.ActionUtility.getUserPoint(out P1);
                document.Prompt(null);
                if (sts1 != StatusCode.On)
                {
                    document.Prompt(null);
                    return false;
                }
                P1.z = 0;
                // Points here are converted to world coordinates as they are picked.
                P1 = document.User2WorldMatrix.Transform(P1);
                // wcentre is the world start point; with "Close" the segment's end is a copy of
                // it, so that tray starts and ends at the same place.
                var wcentre = P1;
                points.Push(new gPoint(P1));
                bool segmentAdded = false;

                while (sts1 == StatusCode.On)
                {
                    // The stack only ever holds the start point here, because adding a segment
                    // ends the inner loop.
                    var line = new MiviTro.Professional.CommandActions.ActionLine(points.Peek(), document.ActiveLayOut);
                    document.Prompt("下一个点:");
                    document.ActionAdd(line);
                    sts1 = line.WaitToFinish();
                    if (sts1 == StatusCode.On)
                    {
                        P1 = line.Value as gPoint;
                        if (P1 != null)
                        {
                            P1.z = 0;
                            P1 = document.User2WorldMatrix.Transform(P1);
                        }
                        if (line.Value is String && String.Compare((string)line.Value, "Close") == 0)
                        {
                            P1 = (gPoint)wcentre.Clone();
                            sts1 = StatusCode.Cancel;
                        }
                        if (line.Value is String && String.Compare((string)line.Value, "") == 0)
                        {
                            sts1 = StatusCode.Cancel;
                        }

                        else
                        {
                            // Each segment is its own Bridge whose vertices are the stored start
                            // and the new pick, both already in world coordinates.
                            var vdCLine = new Bridge();
                            vdCLine.InitializeProperties();
                            vdCLine.Text = Text;
                            vdCLine.TextHeight = TextHeight;
                            vdCLine.Distance = dis;
                            vdCLine.mLineAmount = 2;
                            vdCLine.VertexList.Add(points.Peek());
                            vdCLine.VertexList.Add(P1);
                            points.Clear();

                            document.ActionLayout.Entities.AddItem(vdCLine);
                            vdCLine.Invalidate();
                            document.ActionDrawFigure(vdCLine);
                            segmentAdded = true;
                            // Leaving the inner loop with segmentAdded set sends control back to a
                            // fresh start-point prompt.
                            break;
                        }
                    }
                }
                if (segmentAdded)
                    continue;
                // Reached when the next pick is cancelled or returns an empty string before a
                // segment is made, which ends the command.
                document.Prompt(null);
                return true;
            }
        }
        #endregion
    }
}
