/*
 * Writes drawing entities as DXF group-code/value pairs: hatches, lightweight and R12 polylines,
 * rectangles, and proxy entities after they are exploded. Every value goes through the two
 * AddRecord overloads, which write a group code line and then a value line to the shared file
 * writer, so the order of calls is the order in the output. Before x and y are written, points are
 * moved into the entity's object coordinate system by a matrix built from its extrusion vector.
 * Each writer closes with the same optional trailers: extended properties, URL/tooltip, and an
 * extra-parameter block. Polylines that cannot be written as LWPOLYLINE are passed to the spline
 * or 3D polyline writers.
 */
using System;
using System.Collections.Generic;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;
using MiviTro.Serialize;

namespace talveRia
{
	public partial class vdDXFSAVE
	{
        /// <summary>
        /// Writes a vdPolyhatch as a HATCH entity with one boundary loop for each curve collection
        /// in PolyCurves, followed by pattern, gradient and trailer data. While each loop is
        /// written, the end of the previous edge is tracked so that arcs and ellipses can be
        /// written clockwise when they would otherwise not join.
        /// </summary>
        private void AddPolyhatch(vdFigure entity, string owner,bool add67)
        {

            vdPolyhatch hatch = entity as vdPolyhatch;
            // A hatch with no boundary loops writes nothing at all, not even the entity header.
            if (hatch.PolyCurves.Count == 0)
            {
                return;
            }

            double elevation = getPolyHatchElevation(hatch);

            AddRecord(0, "HATCH");
            addhatchcommonproperties(hatch, owner, "AcDbHatch", hatch.Handle.ToStringValue(), add67);
            // The elevation point always has x and y of 0, and only z carries the hatch elevation.
            AddRecord(10, 0);
            AddRecord(20, 0);
            AddRecord(30, elevation);

            // Unlike the polyline writers, the hatch always writes its extrusion, even when it is
            // the default (0,0,1).
            Vector xvect = hatch.ExtrusionVector;
            AddRecord(210, xvect.x);
            AddRecord(220, xvect.y);
            AddRecord(230, xvect.z);

            string pat = "";
            // Solid, gradient and general-gradient fills are all named SOLID. Gradient details are
            // appended after the loops by addGradientData.
            if ((hatch.HatchProperties.FillMode == VdConstFill.VdFillModeSolid) || (hatch.HatchProperties.FillMode == VdConstFill.VdFillModeGradient) || (hatch.HatchProperties.FillMode == VdConstFill.VdFillModeGeneralGradient)) { pat = "SOLID"; }
            else if (hatch.HatchProperties.FillMode == VdConstFill.VdFillModeFromLibPattern)
            {
                pat = hatch.HatchProperties.HatchPattern.Name;
            }
            else
            {
                pat = "_USER";
            }
            AddRecord(2, pat);
            // Group 70 is the solid-fill flag, so it is 1 only for the SOLID name chosen above.
            if (pat == ("SOLID"))
            {
                AddRecord(70, "1");
            }
            else
            {
                AddRecord(70, "0");
            }
            AddRecord(71, "0");

            // Maps world points into the hatch's ECS. Only the x and y of the mapped points are
            // written, because the elevation already carries z.
            Matrix m = new Matrix();
            m.ApplyWCS2ECS(xvect);
            // Group 91 is the loop count. Each loop below writes its own 92 flag and its own
            // edges.
            AddRecord(91, hatch.PolyCurves.Count.ToString());
            foreach (vdCurves curves in hatch.PolyCurves)
            {
                // A loop with no polyline is written as edges (92 = 1) with an edge count in 93. A
                // polyline loop is written with 92 = 2, and its vertex count is written later
                // inside the polyline or rect case.
                bool haspolyline = HasPolyline(curves);
                if (!haspolyline)
                {
                    AddRecord(92, "1");
                    AddRecord(93, curves.Count.ToString());
                }
                else
                {
                    AddRecord(92, "2");
                }
                // Holds the world-space end of the previous edge. It is null at the start of each
                // loop and after a circle or rect, so the first arc or ellipse in a loop, or one
                // after those, keeps its counter-clockwise direction.
                gPoint endpoint = null;
                foreach (vdCurve curve in curves)
                {
                    figuretype firsttype = GetFigureType(curve);

                    switch (firsttype)
                    {
                        case figuretype.line:
                            // Edge type 1 is a line. The stored end point is the untransformed one
                            // because the arc and ellipse join tests compare it with world-space
                            // points.
                            vdLine line = curve as vdLine;
                            AddRecord(72, "1");
                            gPoint start = m.Transform(line.StartPoint);
                            AddRecord(10, start.x);
                            AddRecord(20, start.y);
                            gPoint end = m.Transform(line.EndPoint);
                            AddRecord(11, end.x);
                            AddRecord(21, end.y);
                            endpoint = line.EndPoint;
                            break;
                        case figuretype.circle:
                            vdCircle circle = curve as vdCircle;
                            // A circle is written as an arc edge (type 2) running a full 0 to 360
                            // degrees counter-clockwise.
                            AddRecord(72, "2");
                            gPoint center = m.Transform(circle.Center);
                            AddRecord(10, center.x);
                            AddRecord(20, center.y);
                            AddRecord(40, circle.Radius);
                            AddRecord(50, 0);
                            AddRecord(51, 360);
                            AddRecord(73, "1");
                            endpoint = null;
                            break;
                        case figuretype.arc:
                            vdArc arc = curve as vdArc;
                            AddRecord(72, "2");
                            gPoint c = m.Transform(arc.Center);
                            AddRecord(10, c.x);
                            AddRecord(20, c.y);
                            AddRecord(40, arc.Radius);
                            double startangle = arc.StartAngle;
                            double endangle = arc.EndAngle;
                            // end2 is the arc's start point in world space, which is compared with
                            // the previous edge's end.
                            gPoint end2 = gPoint.Polar(arc.Center, arc.StartAngle, arc.Radius);
                            int ccw = 1;
                            // When the previous edge does not end at this arc's start, the angles
                            // are mirrored and the arc is flagged clockwise. For an arc from π/6
                            // to π/2 this gives start 2π − π/2 and end 2π − π/6, which become 270°
                            // and 330° below, with 73 = 0.
                            if (endpoint != null)
                            {
                                if (!end2.AreEqual(endpoint,equality))
                                {
                                    startangle = 2 * System.Math.PI - endangle;
                                    endangle = 2 * System.Math.PI - arc.StartAngle;
                                    ccw = 0;
                                }
                            }
                            startangle = startangle * 180 / System.Math.PI;
                            endangle = endangle * 180 / System.Math.PI;

                            // The next edge's join test uses this point, found at the written end
                            // angle, or at 360 minus it for a clockwise arc. For a counter-clockwise
                            // arc from 30° to 90° it is the point at 90°.
                            endpoint = gPoint.Polar(arc.Center, (ccw == 1 ? endangle : 360 - endangle) * (System.Math.PI) / 180, arc.Radius);
                            // When an end angle is below the start angle, 360 is added to it, so a
                            // counter-clockwise arc from 300° to 60° is written as 300° to 420°.
                            // This happens after the join point has been computed, so the join
                            // point is not affected.
                            if (endangle < startangle)
                            {
                                endangle += 360;
                            }
                            AddRecord(50, startangle);
                            AddRecord(51, endangle);
                            AddRecord(73, ccw.ToString());
                            break;
                        case figuretype.ellipse:
                            vdEllipse ellipse = curve as vdEllipse;
                            // Called before any lengths are read so that MajorLength and
                            // MinorLength below are consistent.
                            ellipse.fixMajorMinorLength();
                            AddRecord(72, "3");

                            gPoint e1 = new gPoint();
                            gPoint e2 = new gPoint();


                            e1.x =    System.Math.Cos(ellipse.StartAngle)* ellipse.MajorLength;
                            e1.y =  System.Math.Sin(ellipse.StartAngle) * ellipse.MinorLength;
                            e2.x = System.Math.Cos(ellipse.EndAngle)* ellipse.MajorLength;
                            e2.y = System.Math.Sin(ellipse.EndAngle) * ellipse.MinorLength;
                            double startangleel = Globals.GetAngle(new gPoint(0, 0, 0), e1);
                            double endangleel = Globals.GetAngle(new gPoint(0, 0, 0), e2);

                            gPoint center2 = ellipse.Center;

                            gPoint startpoint = new gPoint(), endpoint2 = new gPoint();
                            // Fills startpoint and endpoint2 with the world points at the
                            // ellipse's start and end parameters. These drive the join test and
                            // the next edge's join point.
                            getEllipseStarts(ellipse.Center, ellipse.MajorAngle, ellipse.MajorLength, ellipse.MinorLength, ellipse.StartAngle, ellipse.EndAngle, ref startpoint, ref endpoint2);

                            center2 = m.Transform(ellipse.Center);
                            AddRecord(10, center2.x);
                            AddRecord(20, center2.y);
                            // The major-axis endpoint (groups 11/21) is relative to the center and
                            // is not passed through m, unlike the center.
                            gPoint end3 = new gPoint(0, 0, 0).Polar(ellipse.MajorAngle,ellipse.MajorLength);
                            AddRecord(11, end3.x);
                            AddRecord(21, end3.y);
                            // Group 40 is the minor-to-major ratio. For example, a major length of
                            // 10 and a minor length of 4 give 0.4.
                            double ratio = ellipse.MinorLength / ellipse.MajorLength;
                            AddRecord(40, ratio);
                            startangleel = ellipse.StartAngle;
                            endangleel = ellipse.EndAngle;
                            int ccwel = 1;
                            // Uses the same mirroring as the arc when the previous edge does not
                            // meet the ellipse's start point.
                            if (endpoint != null)
                            {
                                if (!startpoint.AreEqual(endpoint,equality))
                                {
                                    startangleel = 2 * System.Math.PI - endangleel;
                                    endangleel = 2 * System.Math.PI - ellipse.StartAngle;
                                    ccwel = 0;
                                }
                            }
                            startangleel = startangleel * 180 / System.Math.PI;
                            endangleel = endangleel * 180 / System.Math.PI;
                            if (endangleel < startangleel)
                            {
                                endangleel += 360;
                            }
                            AddRecord(50, startangleel);
                            AddRecord(51, endangleel);
                            AddRecord(73, ccwel.ToString());
                            // The next join test uses endpoint2 whether or not this ellipse was
                            // flipped.
                            endpoint = endpoint2;
                            break;
                        case figuretype.polyline:
                            // In a loop marked as a polyline boundary, the polyline is written as
                            // the loop's vertex list. Otherwise it is written as a spline edge.
                            if (haspolyline)
                            {
                                vdPolyline polyline = curve as vdPolyline;
                                Vertexes vertices = polyline.VertexList;
                                // Bulges (72 = 1, then 42 per vertex) are written only for
                                // polylines that are not spline-fitted. Group 73 marks the
                                // boundary closed.
                                bool hasbulges = polyline.HasBulges() && polyline.SPlineFlag == VdConstSplineFlag.VdSplineNull;
                                if (!hasbulges)
                                {
                                    AddRecord(72, "0");
                                }
                                else
                                {
                                    AddRecord(72, "1");
                                }
                                AddRecord(73, "1");

                                // A spline-fitted polyline is replaced by 64 sample points and has
                                // no bulges.
                                if (polyline.SPlineFlag != VdConstSplineFlag.VdSplineNull)
                                {
                                    vertices = new Vertexes();
                                    vertices.AddRange(polyline.GetSamplePoints(64, 0));
                                    hasbulges = false;
                                }
                                // The vertex list returned by fixpoints is the one whose count and
                                // coordinates are written.
                                vertices = fixpoints(vertices, xvect);
                                AddRecord(93, vertices.Count.ToString());
                                foreach (Vertex v in vertices)
                                {
                                    AddRecord(10, v.x);
                                    AddRecord(20, v.y);
                                    if (hasbulges)
                                    {
                                        AddRecord(42, v.Bulge);
                                    }
                                }
                                endpoint = vertices.Last();
                            }
                            else
                            {
                                // Spline edge (type 4) of degree 3 (group 94), non-rational (73 =
                                // 0) and non-periodic (74 = 0). Control points are written from
                                // VertexList without passing through m.
                                vdPolyline spline = curve as vdPolyline;
                                int controlcount = spline.VertexList.Count;
                                AddRecord(72, "4");
                                AddRecord(94, "3");
                                AddRecord(73, "0");
                                AddRecord(74, "0");
                                // A cubic spline needs its control point count plus 4 knots, so 5
                                // control points give a knot count of 9 in group 95.
                                int knotcount = controlcount + 4;
                                AddRecord(95, knotcount.ToString());
                                AddRecord(96, controlcount.ToString());
                                DoubleArray knots = spline.CalculateKnots();
                                // When CalculateKnots returns nothing, a run of knots all equal to
                                // 1 is written, as many as group 95 declared.
                                if (knots.Count == 0)
                                {
                                    for (int i = 0; i < knotcount; i++)
                                    {
                                        AddRecord(40, 1);
                                    }
                                }
                                else
                                {
                                    foreach (double knot in knots)
                                    {
                                        AddRecord(40, knot);
                                    }
                                }
                                foreach (gPoint controlpoint in spline.VertexList)
                                {
                                    AddRecord(10, controlpoint.x);
                                    AddRecord(20, controlpoint.y);
                                }
                                endpoint = spline.VertexList.Last();
                            }

                            break;
                        case figuretype.rect:
                            vdRect rect = curve as vdRect;
                            gPoints points = rect.GetSamplePoints(4, 0);
                            Vertexes newpoints = new Vertexes();

                            newpoints.AddRange(points);

                            // A rect alone in its loop is a polyline boundary whose 92 = 2 is
                            // already written above. Its four sample points follow.
                            AddRecord(72, "0");
                            AddRecord(73, "1");
                            newpoints = fixpoints(newpoints, xvect);
                            AddRecord(93, points.Count.ToString());
                            foreach (gPoint v in points)
                            {
                                AddRecord(10, v.x);
                                AddRecord(20, v.y);
                            }
                            endpoint = null;
                            break;
                        default:
                            break;
                    }

                }
                // Group 97 closes each loop with zero source boundary objects.
                AddRecord(97, "0");
            }

            // Pattern data is written from the pattern name chosen above and the hatch properties.
            addpattern(pat, hatch.HatchProperties);
            if (hatch.HatchProperties.gradientTypeProp != vdGdiPenStyle.GradientType.NoGradient)
            {
                // Gradient data is written only when the hatch has a gradient type and the output
                // version is above 2000.
                if (version > 2000)
                {
                    addGradientData(hatch.HatchProperties);
                }
            }

            if (entity.XProperties.Count != 0) Addxproperties(entity);
            if (entity.URL != "" || entity.ToolTip != "")
                AddURLTool(entity);

            // The extra-parameter block is skipped when there are no hatch properties, or when the
            // fill is none, the label is empty and the pen width is 0. This condition is repeated
            // in every writer in this class.
            if (!((hatch.HatchProperties == null) || ((hatch.HatchProperties.FillMode == VdConstFill.VdFillModeNone) && (entity.Label == "") && (entity.PenWidth == 0))))
            {
                AddVDEXTRAPARAM(entity, owner,add67);
            }
        }

        /// <summary>
        /// Writes a non-spline polyline as LWPOLYLINE when all of its vertices share one ECS
        /// elevation. Cubic splines, Bezier or quadratic splines, and polylines whose vertices
        /// differ in elevation are passed to other writers, and those writers produce the whole
        /// entity.
        /// </summary>
        private void AddPolyline(vdFigure entity, string owner,bool add67)
        {
            vdPolyline vdpolyline = entity as vdPolyline;
            if (vdpolyline.SPlineFlag == MiviTro.Professional.Constants.VdConstSplineFlag.VdSplineCubic)
            {
                AddSPline(entity, owner,add67);
            }
            else if (vdpolyline.SPlineFlag == MiviTro.Professional.Constants.VdConstSplineFlag.VdSplineBezier || vdpolyline.SPlineFlag == MiviTro.Professional.Constants.VdConstSplineFlag.VdSplineQuadratic)
            {
                AddSPlinePolyline(entity, owner,add67);
            }
            else
            {

                // The planarity check must run before any records are written, because
                // Add3DPolyline writes its own entity from the start.
                Matrix m = new Matrix();

                Vertexes gp = vdpolyline.VertexList;
                Vector normal = vdpolyline.ExtrusionVector;

                m.ApplyWCS2ECS(normal);
                Vertex start = null;
                if (gp.Count > 0)
                {
                    start = new Vertex(gp[0]);
                    start = m.Transform(start);
                }
                else
                {
                    start = new Vertex();
                }

                double z1 = start.z;
                double z2 = 0;
                int index = 0;
                // Each vertex's ECS z is compared with the first vertex's z, within equality. For
                // example, z values 0, 0, 0.5 send the polyline to Add3DPolyline at the third
                // vertex.
                foreach (Vertex v in gp)
                {
                    start = new Vertex(v);
                    z2 = (m.Transform(start)).z;
                    if (index > 0)
                    {
                        if (!Globals.AreEqual(z1, z2, equality))
                        {
                            Add3DPolyline(entity, owner,add67);
                            return;
                        }
                    }
                    index++;
                }
                AddRecord(0, "LWPOLYLINE");
                addcommonproperties(vdpolyline, owner, "AcDbPolyline",add67, "");

                if (vdpolyline.Thickness != 0)
                {
                    AddRecord(39, vdpolyline.Thickness);
                }

                // Group 90 is the vertex count, and group 70 = 1 is written only when Flag equals
                // VdConstPlineClosed exactly.
                AddRecord(90, gp.Count.ToString());

                if (vdpolyline.Flag == VdConstPlineFlag.VdConstPlineClosed)
                {
                    AddRecord(70, "1");
                }
                // Group 43 is the constant width, taken from the entity's PenWidth.
                AddRecord(43, entity.PenWidth);
                start = null;
                if (gp.Count > 0)
                {
                    start = new Vertex(gp[0]);
                    start = m.Transform(start);
                }
                else
                {
                    start = new Vertex();
                }
                // Group 38 is the elevation, taken from the first vertex's ECS z. An empty
                // polyline uses a default Vertex.
                double z = start.z;
                double bulge = 0;
                AddRecord(38, z);
                foreach (Vertex v in gp)
                {
                    start = new Vertex(v);
                    start = m.Transform(start);
                    bulge = v.Bulge;
                    AddRecord(10, start.x);
                    AddRecord(20, start.y);
                    // A bulge is written only when it is non-zero within equality, so straight
                    // segments carry no 42 record.
                    if (!Globals.AreEqual(bulge, 0, equality))
                    {
                        AddRecord(42, bulge);
                    }
                }

                // The extrusion is omitted only when it is exactly (0,0,1). Any other value,
                // however close, is written.
                if (normal.x.Equals(0) && normal.y.Equals(0) && normal.z.Equals(1))
                {
                }
                else
                {
                    AddRecord(210, normal.x);
                    AddRecord(220, normal.y);
                    AddRecord(230, normal.z);
                }

                if (entity.XProperties.Count != 0) Addxproperties(entity);

                if (entity.URL != "" || entity.ToolTip != "")
                    AddURLTool(entity);

                if (!((vdpolyline.HatchProperties == null) || ((vdpolyline.HatchProperties.FillMode == VdConstFill.VdFillModeNone) && (entity.Label == "") && (entity.PenWidth == 0))))
                {
                    AddVDEXTRAPARAM(entity, owner,add67);
                }
            }
        }

        /// <summary>
        /// Writes a polyline in R12 form: a POLYLINE header, one VERTEX entity for each point, and
        /// then SEQEND. Cubic splines are flattened to 32 sample points, while Bezier and quadratic
        /// splines go to AddSPlinePolyline12.
        /// </summary>
        private void AddPolyline12(vdFigure entity, string owner,bool add67)
        {

            Vertexes gp = new Vertexes();
            vdPolyline polyline = entity as vdPolyline;
            if (polyline.SPlineFlag == MiviTro.Professional.Constants.VdConstSplineFlag.VdSplineCubic)
            {
                gp.AddRange(polyline.GetSamplePoints(32, 0));
            }
            else if (polyline.SPlineFlag == VdConstSplineFlag.VdSplineBezier || polyline.SPlineFlag == VdConstSplineFlag.VdSplineQuadratic)
            {
                AddSPlinePolyline12(entity, owner,add67);
                return;
            }
            else
            {
                gp = polyline.VertexList;
            }
            // A polyline that ends up with no points writes nothing.
            if (gp.Count == 0) return;
            // A solid-filled polyline with 3 or 4 points is written as a SOLID entity by
            // AddSolid12 instead.
            if (polyline.HatchProperties != null && polyline.HatchProperties.FillMode == VdConstFill.VdFillModeSolid && (gp.Count == 3 || gp.Count == 4))
            {
                AddSolid12(entity, owner,add67);
                return;
            }
            Vector normal = entity.ExtrusionVector;

            Vertex end;
            Matrix m = new Matrix();
            m.ApplyWCS2ECS(normal);
            // The header elevation is the first point's ECS z. Each VERTEX below also writes its
            // own z.
            Vertex start = new Vertex(gp[0]);
            double z = m.Transform(start).z;

            AddRecord(0, "POLYLINE");
            addcommonproperties12(polyline, owner,add67);

            // Group 66 tells the reader that VERTEX entities follow, and the list is closed by
            // SEQEND. The dummy 10/20 of 1 are followed by the real elevation in 30; group 70
            // marks a closed polyline.
            AddRecord(66, "1");
            AddRecord(10, "1");
            AddRecord(20, "1");
            AddRecord(30, z);
            if (polyline.Flag == VdConstPlineFlag.PlFlagCLOSE) AddRecord(70, "1");

            if (normal.x.Equals(0) && normal.y.Equals(0) && normal.z.Equals(1))
            {
            }
            else
            {
                AddRecord(210, normal.x);
                AddRecord(220, normal.y);
                AddRecord(230, normal.z);
            }

            // Extended data, URL and extra parameters belong to the POLYLINE header, so they must
            // be written before the first VERTEX.
            if (entity.XProperties.Count != 0) Addxproperties(entity);

            if (entity.URL != "" || entity.ToolTip != "")
                AddURLTool(entity);


            if (!(polyline.HatchProperties == null || ((polyline.HatchProperties.FillMode == VdConstFill.VdFillModeNone) && (entity.Label == "") && (entity.PenWidth == 0))))
            {
                AddVDEXTRAPARAM(entity, owner,add67);
            }

            // Each VERTEX gets a new handle from MainDoc and the polyline's layer. Each call
            // therefore uses one handle per point plus one for SEQEND.
            foreach (Vertex v in gp)
            {
                AddRecord(0, "VERTEX");
                AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                AddRecord(8, polyline.Layer.Name);

                end = new Vertex(v);
                end = m.Transform(end);
                AddRecord(10, end.x);
                AddRecord(20, end.y);
                AddRecord(30, end.z);
                // Bulges are written only for non-spline polylines, so the sampled points of a
                // cubic spline carry none.
                if ((polyline.SPlineFlag == VdConstSplineFlag.VdSplineNull) && v.Bulge != 0)
                {
                    AddRecord(42, v.Bulge);
                }
            }
            AddRecord(0, "SEQEND");
            AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
            AddRecord(8, polyline.Layer.Name);
        }
        /// <summary>
        /// Writes a proxy entity as the entities it explodes into, through the common entity
        /// writer. viewportcount is not read here.
        /// </summary>
        private void AddProxyEntity(vdFigure entity, string owner, int viewportcount, bool add67)
        {
            vdEntities ents = entity.Explode();
            addentities(ents, owner,add67,false);
        }
        /// <summary>
        /// The R12 variant sends the exploded entities to the R12 entity writer.
        /// </summary>
        private void AddProxyEntity12(vdFigure entity, string owner, int viewportcount, bool add67)
        {
            vdEntities ents = entity.Explode();
            addentities12(ents, owner,add67);
        }

        /// <summary>
        /// Writes one group: the code on an indented line, then the value formatted with
        /// doubleformat and the number format from Activator.GetNumberFormat. This keeps the
        /// decimal separator independent of the current culture's settings.
        /// </summary>
        private void AddRecord(int code, double value)
        {
            file.Write("  ");
            file.WriteLine(code);
            file.WriteLine(value.ToString(doubleformat, MiviTro.Serialize.Activator.GetNumberFormat()));
        }
        /// <summary>
        /// The string overload writes the value exactly as given. This is why flags and counts are
        /// passed to it as strings.
        /// </summary>
        private void AddRecord(int code, string value)
        {
            file.Write("  ");
            file.WriteLine(code);
            file.WriteLine(value);
        }

        /// <summary>
        /// Writes a vdRect as a closed four-vertex LWPOLYLINE. Group 90 is always 4 and group 70 is
        /// always 1.
        /// </summary>
        private void AddRect(vdFigure entity, string owner,bool add67)
        {
            vdRect rect = entity as vdRect;

            AddRecord(0, "LWPOLYLINE");
            addcommonproperties(rect, owner, "AcDbPolyline",add67, "");
            if (rect.Thickness != 0)
            {
                AddRecord(39, rect.Thickness);
            }
            AddRecord(90, "4");

            AddRecord(70, "1");
            AddRecord(43, entity.PenWidth);
            // The four sample points are passed through the rect's ECSMatrix and then mapped into
            // the ECS built from its extrusion. Group 38 takes the first point's z.
            gPoints gp = rect.GetSamplePoints(4, 0);
            rect.ECSMatrix.Transform(gp);
            gPoint start = new gPoint();
            Vector normal = rect.ExtrusionVector;

            Matrix m = new Matrix();
            m.ApplyWCS2ECS(normal);
            start = gp[0];
            double z = m.Transform(start).z;
            AddRecord(38, z);
            for (int i = 0; i < 4; i++)
            {
                start = new Vertex(gp[i]);
                start = m.Transform(start);
                AddRecord(10, start.x);
                AddRecord(20, start.y);
            }

            if (normal.x.Equals(0) && normal.y.Equals(0) && normal.z.Equals(1))
            {
            }
            else
            {
                AddRecord(210, normal.x);
                AddRecord(220, normal.y);
                AddRecord(230, normal.z);
            }
            if (entity.XProperties.Count != 0) Addxproperties(entity);

            if (entity.URL != "" || entity.ToolTip != "")
                AddURLTool(entity);

            // The extra-parameter block follows the same rule as the other writers: it is skipped
            // when there are no hatch properties, or when the fill is none, the label is empty and
            // the pen width is 0.
            if (!((rect.HatchProperties == null) || ((rect.HatchProperties.FillMode == VdConstFill.VdFillModeNone) && (entity.Label == "") && (entity.PenWidth == 0))))
            {
                AddVDEXTRAPARAM(entity, owner,add67);
            }
        }
	}
}
