/*
 * Writes drawing entities as DXF group-code/value records through AddRecord, in the order the
 * calls appear: rectangles and short polylines as SOLID, polylines as SPLINE or as spline-fit
 * POLYLINE sequences, and vdText as TEXT. Each method casts the figure to its concrete type and
 * writes the entity type record. It then writes the common properties through a shared helper,
 * followed by the geometry. Optional trailing data follows: extrusion only when it is not (0,0,1),
 * xproperties, URL/tooltip and an extra-parameter block. The polyline sequence writers take a
 * fresh handle from MainDoc for every VERTEX and SEQEND record they write.
 */
using System;
using MiviTro.Professional.vdObjects;
using MiviTro.Geometry;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.Constants;

namespace talveRia
{
    public partial class vdDXFSAVE
    {
        #region Entities To DXF

        /// <summary>
        /// Exports a vdRect as a SOLID built from four sampled corners; when GetSamplePoints
        /// returns fewer than four points the method writes nothing, not even the entity type
        /// record.
        /// </summary>
        private void AddRect12(vdFigure entity, string owner, bool add67)
        {
            vdRect m_Entity = (vdRect)entity;
            Vector extrusionvector = m_Entity.ExtrusionVector;
            gPoints P = m_Entity.GetSamplePoints(4, 0.0);
            if (P.Count >= 4)
            {
                // The entity's ECS matrix is applied to the sampled corners before writing, so the
                // 10 to 13 coordinates come from the transformed points rather than the raw
                // samples.
                m_Entity.ECSMatrix.Transform(P);
                AddRecord(0, "SOLID");
                addhatchcommonproperties12(m_Entity, owner, add67);
                if (!m_Entity.Thickness.Equals(0.0))
                {
                    AddRecord(39, m_Entity.Thickness);
                }
                AddRecord(10, P[0].x);
                AddRecord(20, P[0].y);
                AddRecord(30, P[0].z);
                AddRecord(11, P[1].x);
                AddRecord(21, P[1].y);
                AddRecord(31, P[1].z);
                // DXF SOLID corners three and four are joined crosswise, so the third written
                // corner is P[3] and the fourth is P[2]; writing them in sample order would draw a
                // bowtie instead of the rectangle.
                AddRecord(12, P[3].x);
                AddRecord(22, P[3].y);
                AddRecord(32, P[3].z);
                AddRecord(13, P[2].x);
                AddRecord(23, P[2].y);
                AddRecord(33, P[2].z);
                // Extrusion is written only when it differs from (0,0,1) by exact Equals
                // comparison; a vector such as (0,0,0.9999999) still produces the 210/220/230
                // records.
                if (!(extrusionvector.x.Equals(0.0) && extrusionvector.y.Equals(0.0) && extrusionvector.z.Equals(1.0)))
                {
                    AddRecord(210, extrusionvector.x);
                    AddRecord(220, extrusionvector.y);
                    AddRecord(230, extrusionvector.z);
                }
                // Xproperties are written only when the collection is non-empty, and the
                // URL/tooltip block only when either string is non-empty.
                if (entity.XProperties.Count != 0)
                {
                    Addxproperties(entity);
                }
                if (entity.URL != "" || entity.ToolTip != "")
                {
                    AddURLTool(entity);
                }
                // The extra-parameter block needs hatch properties to exist and then any one of: a
                // fill mode other than none, a non-empty label, or a nonzero pen width.
                if (m_Entity.HatchProperties != null && (m_Entity.HatchProperties.FillMode != VdConstFill.VdFillModeNone || entity.Label != "" || !entity.PenWidth.Equals(0.0)))
                {
                    AddVDEXTRAPARAM(entity, owner, add67);
                }
            }
        }

        /// <summary>
        /// Exports a polyline with exactly three or four vertices as a SOLID; any other vertex
        /// count writes nothing.
        /// </summary>
        private void AddSolid12(vdFigure entity, string owner, bool add67)
        {
            vdPolyline m_Entity = (vdPolyline)entity;
            Vector extrusionvector = m_Entity.ExtrusionVector;
            Vertexes verts = m_Entity.VertexList;
            if (verts.Count == 3 || verts.Count == 4)
            {
                AddRecord(0, "SOLID");
                addhatchcommonproperties12(m_Entity, owner, add67);
                if (!m_Entity.Thickness.Equals(0.0))
                {
                    AddRecord(39, m_Entity.Thickness);
                }
                AddRecord(10, verts[0].x);
                AddRecord(20, verts[0].y);
                AddRecord(30, verts[0].z);
                AddRecord(11, verts[1].x);
                AddRecord(21, verts[1].y);
                AddRecord(31, verts[1].z);
                // For a triangle the third vertex is written as both the third (12) and fourth
                // (13) corner. For four vertices verts[3] goes to 12 and verts[2] to 13, matching
                // the crossed SOLID corner order; a ring A,B,C,D is written A,B,D,C.
                if (verts.Count == 3)
                {
                    AddRecord(12, verts[2].x);
                    AddRecord(22, verts[2].y);
                    AddRecord(32, verts[2].z);
                }
                else
                {
                    AddRecord(12, verts[3].x);
                    AddRecord(22, verts[3].y);
                    AddRecord(32, verts[3].z);
                }
                AddRecord(13, verts[2].x);
                AddRecord(23, verts[2].y);
                AddRecord(33, verts[2].z);
                if (!(extrusionvector.x.Equals(0.0) && extrusionvector.y.Equals(0.0) && extrusionvector.z.Equals(1.0)))
                {
                    AddRecord(210, extrusionvector.x);
                    AddRecord(220, extrusionvector.y);
                    AddRecord(230, extrusionvector.z);
                }
                if (entity.XProperties.Count != 0)
                {
                    Addxproperties(entity);
                }


                if (entity.URL != "" || entity.ToolTip != "")
                {
                    AddURLTool(entity);
                }
                if (m_Entity.HatchProperties != null && (m_Entity.HatchProperties.FillMode != VdConstFill.VdFillModeNone || entity.Label != "" || !entity.PenWidth.Equals(0.0)))
                {
                    AddVDEXTRAPARAM(entity, owner, add67);
                }
            }
        }

        /// <summary>
        /// Exports a polyline as a degree-3 SPLINE, taking knots, weights, control points and end
        /// tangents from getSplineData and writing the polyline's own vertices as fit points.
        /// </summary>
        private void AddSPline(vdFigure entity, string owner, bool add67)
        {
            gPoints ControlPoints;
            DoubleArray weights;
            DoubleArray knots;
            Vector StartTangent;
            Vector EndTangent;
            vdPolyline m_Entity = (vdPolyline)entity;
            Vector extrusionvector = m_Entity.ExtrusionVector;
            Vertexes ctrlpoints = m_Entity.VertexList;
            AddRecord(0, "SPLINE");
            addcommonproperties(m_Entity, owner, "AcDbSpline", add67, "");
            if (!m_Entity.Thickness.Equals(0.0))
            {
                AddRecord(39, m_Entity.Thickness);
            }
            if (!(extrusionvector.x.Equals(0.0) && extrusionvector.y.Equals(0.0) && extrusionvector.z.Equals(1.0)))
            {
                AddRecord(210, extrusionvector.x);
                AddRecord(220, extrusionvector.y);
                AddRecord(230, extrusionvector.z);
            }
            // The flag value is the polyline flag's underlying integer, which an enum's
            // GetHashCode returns, plus 2 and plus 8; in the DXF spline flag bits these are
            // periodic and planar.
            AddRecord(70, (m_Entity.Flag.GetHashCode() + 2 + 8).ToString());
            AddRecord(71, "3");
            m_Entity.getSplineData(out ControlPoints, out knots, out weights, out StartTangent, out EndTangent);
            // The 72, 73 and 74 counts describe how many 40, 10 and 11 records follow below, so
            // they are taken from the same collections the loops later write.
            AddRecord(72, knots.Count.ToString());
            AddRecord(73, ControlPoints.Count.ToString());
            int numfitpoints = m_Entity.VertexList.Count;
            // When the polyline is flagged closed but its vertex list does not repeat the first
            // point, the fit-point count is raised by one, and the first point is written again
            // after the loop below to close the fit points.
            if (m_Entity.Flag == VdConstPlineFlag.PlFlagCLOSE && !m_Entity.VertexList.IsClosed())
            {
                numfitpoints++;
            }
            AddRecord(74, numfitpoints.ToString());
            // Knot, control-point and fit tolerances (42, 43, 44) are all written as 1e-10.
            AddRecord(42, 1e-10);
            AddRecord(43, 1e-10);
            AddRecord(44, 1e-10);
            // Start and end tangents are written only when getSplineData returns them; a null
            // tangent skips its 12 or 13 group entirely.
            if (StartTangent != null)
            {
                AddRecord(12, StartTangent.x);
                AddRecord(22, StartTangent.y);
                AddRecord(32, StartTangent.z);
            }
            if (EndTangent != null)
            {
                AddRecord(13, EndTangent.x);
                AddRecord(23, EndTangent.y);
                AddRecord(33, EndTangent.z);
            }
            foreach (double knot in knots)
            {
                AddRecord(40, knot);
            }
            // One 41 record is written per weight, after all 40 knot records and before the 10
            // control points.
            foreach (double weight in weights)
            {
                AddRecord(41, weight);
            }
            foreach (gPoint temp in ControlPoints)
            {
                AddRecord(10, temp.x);
                AddRecord(20, temp.y);
                AddRecord(30, temp.z);
            }
            foreach (gPoint vertex in m_Entity.VertexList)
            {
                AddRecord(11, vertex.x);
                AddRecord(21, vertex.y);
                AddRecord(31, vertex.z);
            }
            // Example: a closed polyline with five distinct vertices gives numfitpoints 6; the
            // loop above writes five 11/21/31 triples and this block writes vertex 0 again as the
            // sixth.
            if (numfitpoints > m_Entity.VertexList.Count)
            {
                AddRecord(11, m_Entity.VertexList[0].x);
                AddRecord(21, m_Entity.VertexList[0].y);
                AddRecord(31, m_Entity.VertexList[0].z);
            }
            if (entity.XProperties.Count != 0)
            {
                Addxproperties(entity);
            }
            if (entity.URL != "" || entity.ToolTip != "")
            {
                AddURLTool(entity);
            }
            if (m_Entity.HatchProperties != null && (m_Entity.HatchProperties.FillMode != VdConstFill.VdFillModeNone || entity.Label != "" || !entity.PenWidth.Equals(0.0)))
            {
                AddVDEXTRAPARAM(entity, owner, add67);
            }
        }

        /// <summary>
        /// Exports a spline-fit polyline as a POLYLINE header, VERTEX records for its control
        /// vertices, VERTEX records for the sampled curve points, and a closing SEQEND. Coordinates
        /// are brought into object space with the inverse of the entity's ECS matrix.
        /// </summary>
        private void AddSPlinePolyline(vdFigure entity, string owner, bool add67)
        {
            vdPolyline m_Entity = (vdPolyline)entity;
            Vector extrusionvector = m_Entity.ExtrusionVector;
            MiviTro.Geometry.Matrix InvertionMat = new MiviTro.Geometry.Matrix();
            InvertionMat = m_Entity.ECSMatrix.GetInvertion();
            Vertexes orgVerts = m_Entity.VertexList;
            // Points[0] is read without a count check, so sampling must yield at least one point;
            // its z after the inverse transform becomes the polyline's elevation.
            gPoints Points = m_Entity.GetSamplePoints(16, 0.0);
            MiviTro.Geometry.Vertex tmpVert;
            tmpVert = new Vertex(Points[0]);
            double zcoord = InvertionMat.Transform(tmpVert).z;
            AddRecord(0, "POLYLINE");
            addcommonproperties(m_Entity, owner, "AcDb2dPolyline", add67, "");
            // Group 66 set to 1 announces that VERTEX records follow; 10 and 20 are written as 1
            // and only 30 carries the elevation.
            AddRecord(66, "1");
            AddRecord(10, "1");
            AddRecord(20, "1");
            AddRecord(30, zcoord);
            if (!m_Entity.Thickness.Equals(0.0))
            {
                AddRecord(39, m_Entity.Thickness);
            }
            AddRecord(70, "4"); //spline polyline
            // Start and end width (40 and 41) both take the pen width.
            AddRecord(40, m_Entity.PenWidth);
            AddRecord(41, m_Entity.PenWidth);
            // Any spline flag other than cubic is written as quadratic.
            if (m_Entity.SPlineFlag == VdConstSplineFlag.SFlagCUBIC)
            {
                AddRecord(75, "6");//cubic
            }
            else
            {
                AddRecord(75, "5");//quadratic
            }
            if (!(extrusionvector.x.Equals(0.0) && extrusionvector.y.Equals(0.0) && extrusionvector.z.Equals(1.0)))
            {
                AddRecord(210, extrusionvector.x);
                AddRecord(220, extrusionvector.y);
                AddRecord(230, extrusionvector.z);
            }
            if (entity.XProperties.Count != 0)
            {
                Addxproperties(entity);
            }
            if (entity.URL != "" || entity.ToolTip != "")
            {
                AddURLTool(entity);
            }
            // The parent handle is read once and written as the 330 owner of every VERTEX and
            // SEQEND, while each of those records takes a fresh handle from
            // MainDoc.CreateNewHandle; 5 control vertices and 17 samples consume 23 new handles.
            string myhandle = m_Entity.Handle.ToStringValue();
            string LayerName = m_Entity.Layer.Name;
            for (int Index = 0; Index < orgVerts.Count; Index++)
            {
                AddRecord(0, "VERTEX");
                AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                AddRecord(330, myhandle);
                AddRecord(100, "AcDbEntity");
                AddRecord(8, LayerName);
                // ByLayer and ByBlock colors both write color index 0; any other color writes its
                // OldColorIndex. Only the control-vertex records carry a 62 color; the sampled
                // vertices below omit it.
                if (!(m_Entity.PenColor.ByLayer || m_Entity.PenColor.ByBlock))
                {
                    AddRecord(62, m_Entity.PenColor.OldColorIndex.ToString());
                }
                else
                {
                    AddRecord(62, "0");
                }
                AddRecord(100, "AcDbVertex");
                AddRecord(100, "AcDb2dVertex");
                tmpVert = new Vertex(orgVerts[Index]);
                tmpVert = InvertionMat.Transform(tmpVert);
                AddRecord(10, tmpVert.x);
                AddRecord(20, tmpVert.y);
                AddRecord(30, tmpVert.z);
                // Vertex flag 16 marks a spline frame control point and flag 8 below marks a
                // spline-fit vertex, so all control points come first and the curve samples
                // follow.
                AddRecord(70, "16");
            }
            for (int i = 0; i < Points.Count; i++)
            {
                AddRecord(0, "VERTEX");
                AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                AddRecord(330, myhandle);
                AddRecord(100, "AcDbEntity");
                AddRecord(8, LayerName);
                AddRecord(100, "AcDbVertex");
                AddRecord(100, "AcDb2dVertex");

                // The sampled points get the same inverse ECS transform applied to the control
                // vertices above.
                tmpVert = new Vertex(Points[i]);
                tmpVert = InvertionMat.Transform(tmpVert);
                AddRecord(10, tmpVert.x);
                AddRecord(20, tmpVert.y);
                AddRecord(30, tmpVert.z);
                AddRecord(70, "8");//SplineVertex
            }
            // SEQEND ends the vertex sequence and, like every vertex, names the polyline handle as
            // its owner.
            AddRecord(0, "SEQEND");
            AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
            AddRecord(330, myhandle);
            AddRecord(100, "AcDbEntity");
            AddRecord(8, StringToDXF(LayerName));
            // Here the extra-parameter block comes after SEQEND, following the whole vertex
            // sequence.
            if (m_Entity.HatchProperties != null && (m_Entity.HatchProperties.FillMode != VdConstFill.VdFillModeNone || entity.Label != "" || !entity.PenWidth.Equals(0.0)))
            {
                AddVDEXTRAPARAM(entity, owner, add67);
            }
        }

        /// <summary>
        /// Same POLYLINE/VERTEX/SEQEND structure as AddSPlinePolyline, but the transform is built
        /// from the extrusion vector alone with ApplyWCS2ECS and 32 samples are requested. Vertex
        /// records carry only handle, layer, coordinates and flag, with no owner, subclass or color
        /// records.
        /// </summary>
        private void AddSPlinePolyline12(vdFigure entity, string owner, bool add67)
        {
            vdPolyline m_Entity = (vdPolyline)entity;
            Vector extrusionvector = m_Entity.ExtrusionVector;
            Matrix InvertionMat = new Matrix();
            InvertionMat.ApplyWCS2ECS(extrusionvector);
            Vertexes orgVerts = m_Entity.VertexList;
            gPoints Points = m_Entity.GetSamplePoints(32, 0.0);
            MiviTro.Geometry.Vertex tmpVert;
            tmpVert = new Vertex(Points[0]);
            double zcoord = InvertionMat.Transform(tmpVert).z;
            AddRecord(0, "POLYLINE");
            addcommonproperties12(m_Entity, owner, add67);
            AddRecord(66, "1");
            AddRecord(10, "1");
            AddRecord(20, "1");
            AddRecord(30, zcoord);
            if (!m_Entity.Thickness.Equals(0.0))
            {
                AddRecord(39, m_Entity.Thickness);
            }
            AddRecord(70, "4"); //spline polyline
            AddRecord(40, m_Entity.PenWidth);
            AddRecord(41, m_Entity.PenWidth);
            if (m_Entity.SPlineFlag == VdConstSplineFlag.SFlagCUBIC)
            {
                AddRecord(75, "6");//cubic
            }
            else
            {
                AddRecord(75, "5");//quadratic
            }
            if (!(extrusionvector.x.Equals(0.0) && extrusionvector.y.Equals(0.0) && extrusionvector.z.Equals(1.0)))
            {
                AddRecord(210, extrusionvector.x);
                AddRecord(220, extrusionvector.y);
                AddRecord(230, extrusionvector.z);
            }
            if (entity.XProperties.Count != 0)
            {
                Addxproperties(entity);
            }
            if (entity.URL != "" || entity.ToolTip != "")
            {
                AddURLTool(entity);
            }
            // In this variant the extra-parameter block is written before the vertices, directly
            // after the header records.
            if (m_Entity.HatchProperties != null && (m_Entity.HatchProperties.FillMode != VdConstFill.VdFillModeNone || entity.Label != "" || !entity.PenWidth.Equals(0.0)))
            {
                AddVDEXTRAPARAM(entity, owner, add67);
            }
            string myhandle = m_Entity.Handle.ToStringValue();
            string LayerName = m_Entity.Layer.Name;
            for (int Index = 0; Index < orgVerts.Count; Index++)
            {
                AddRecord(0, "VERTEX");
                AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                AddRecord(8, LayerName);
                tmpVert = new Vertex(orgVerts[Index]);
                tmpVert = InvertionMat.Transform(tmpVert);
                AddRecord(10, tmpVert.x);
                AddRecord(20, tmpVert.y);
                AddRecord(30, tmpVert.z);
                AddRecord(70, "16");
            }
            for (int i = 0; i < Points.Count; i++)
            {
                AddRecord(0, "VERTEX");
                AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                AddRecord(8, LayerName);
                tmpVert = new Vertex(Points[i]);
                tmpVert = InvertionMat.Transform(tmpVert);
                AddRecord(10, tmpVert.x);
                AddRecord(20, tmpVert.y);
                AddRecord(30, tmpVert.z);
                AddRecord(70, "8");//SplineVertex
            }
            AddRecord(0, "SEQEND");
            AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
            AddRecord(8, LayerName);
            return;
        }

        /// <summary>
        /// Exports a vdText as a single-line TEXT entity, mapping justification to DXF codes 72 and
        /// 73 and choosing which of the insertion and alignment points goes to group 10 and which
        /// to 11.
        /// </summary>
        private void AddText(vdFigure entity, string owner, bool add67)
        {
            bool IsAligned;
            vdText m_Entity = (vdText)entity;
            AddRecord(0, "TEXT");
            addcommonproperties(m_Entity, owner, "AcDbText", add67, "");
            if (!m_Entity.Thickness.Equals(0.0))
            {
                AddRecord(39, m_Entity.Thickness);
            }
            Vector extrusionvector = m_Entity.ExtrusionVector;
            gPoint InsertionPoint = m_Entity.InsertionPoint;
            gPoint AlignmentPoint = m_Entity.AlignmentPoint;
            int horAlign = 0;
            int verAlign = 0;
            // Both points are moved from world coordinates into the ECS derived from the extrusion
            // vector before being written.
            Matrix ECSMatrix = new Matrix();
            ECSMatrix.ApplyWCS2ECS(extrusionvector);
            InsertionPoint = ECSMatrix.Transform(InsertionPoint);
            AlignmentPoint = ECSMatrix.Transform(AlignmentPoint);
            // Baseline-left, aligned and fit text keep the insertion point in group 10 and the
            // alignment point in 11; every other justification swaps them. Baseline-right text,
            // for instance, writes the alignment point in 10 and the insertion point in 11.
            if (
                (
                    (m_Entity.VerJustify == VdConstVerJust.VdTextVerBaseLine) &&
                    (m_Entity.HorJustify == VdConstHorJust.VdTextHorLeft)
                )
                ||
                (m_Entity.HorJustify == VdConstHorJust.VdTextHorAligned || m_Entity.HorJustify == VdConstHorJust.VdTextHorFit)
                )
            {
                IsAligned = false;

            }
            else
            {
                IsAligned = (true);
            }

            // Horizontal codes: left 0, center 1, right 2, aligned 3, fit 5, and center combined
            // with vertical center becomes 4. Unmatched values leave horAlign at 0.
            switch (m_Entity.HorJustify)
            {
                case VdConstHorJust.VdTextHorLeft:
                    horAlign = 0;
                    break;
                case VdConstHorJust.VdTextHorRight:
                    horAlign = 2;
                    break;
                case VdConstHorJust.VdTextHorCenter:
                    horAlign = 1;
                    if (m_Entity.VerJustify == VdConstVerJust.VdTextVerCen)
                    {
                        horAlign = 4;
                    }
                    break;
                case VdConstHorJust.VdTextHorAligned:
                    horAlign = 3;
                    break;
                case VdConstHorJust.VdTextHorFit:
                    horAlign = 5;
                    break;

                default:
                    break;
            }
            // Vertical codes: baseline 0, bottom 1, center 2, top 3; unmatched values leave
            // verAlign at 0.
            switch (m_Entity.VerJustify)
            {
                case VdConstVerJust.VdTextVerTop:
                    verAlign = 3;
                    break;
                case VdConstVerJust.VdTextVerBottom:
                    verAlign = 1;
                    break;
                case VdConstVerJust.VdTextVerBaseLine:
                    verAlign = 0;
                    if (horAlign == 4)
                    {
                        verAlign = 2;
                    }
                    break;
                case VdConstVerJust.VdTextVerCen:
                    verAlign = 2;
                    break;
                default:
                    break;
            }
            if (IsAligned)
            {
                AddRecord(10, AlignmentPoint.x);
                AddRecord(20, AlignmentPoint.y);
                AddRecord(30, AlignmentPoint.z);
            }
            else
            {
                AddRecord(10, InsertionPoint.x);
                AddRecord(20, InsertionPoint.y);
                AddRecord(30, InsertionPoint.z);
            }
            AddRecord(40, m_Entity.Height);
            // When the named style is found and is underlined, "%%u" is prepended to the entity's
            // own TextString, so exporting changes the entity; the StartsWith check stops repeated
            // exports from adding the prefix twice. A style not found skips this step.
            vdTextstyle tStyle = MainDoc.TextStyles.FindName(m_Entity.Style.Name);
            if (tStyle != null && tStyle.Extra.IsUnderLine && !m_Entity.TextString.StartsWith("%%u"))
            {
                m_Entity.TextString = "%%u" + m_Entity.TextString;
            }
            // Newlines become spaces after StringToDXF because TEXT holds a single line, so "A\nB"
            // is written as "A B".
            string text = StringToDXF(m_Entity.TextString).Replace("\n", " ");
            AddRecord(1, text);
            // Rotation is converted from radians to degrees, so 1.5708 gives about 90.0; the 50
            // record is skipped when the angle equals 0 within the equality tolerance.
            double CurrAngle = m_Entity.Rotation * 180 / 3.1415926535898;
            if (!Globals.AreEqual(CurrAngle, 0, equality))
            {
                AddRecord(50, CurrAngle);
            }

            // Width factor 41 is written only when it differs from 1 within tolerance, generation
            // flags 71 only when not the default, and horizontal code 72 only when nonzero.
            if (!Globals.AreEqual(m_Entity.WidthFactor, 1, equality))
            {
                AddRecord(41, m_Entity.WidthFactor);
            }
            if (m_Entity.Flag != default(VdConstTextstyleFlag))
            {
                AddRecord(71, m_Entity.Flag.GetHashCode().ToString());
            }
            if (horAlign != 0)
            {
                AddRecord(72, horAlign.ToString());
            }
            // The comparison uses ToUpper, so "Standard" and "STANDARD" both omit the 7 style
            // record.
            if (!m_Entity.Style.Name.ToUpper().Equals("STANDARD"))
            {
                AddRecord(7, StringToDXF(m_Entity.Style.Name));
            }

            if (IsAligned)
            {
                AddRecord(11, InsertionPoint.x);
                AddRecord(21, InsertionPoint.y);
                AddRecord(31, InsertionPoint.z);
            }
            else
            {
                AddRecord(11, AlignmentPoint.x);
                AddRecord(21, AlignmentPoint.y);
                AddRecord(31, AlignmentPoint.z);
            }
            if (!(extrusionvector.x.Equals(0.0) && extrusionvector.y.Equals(0.0) && extrusionvector.z.Equals(1.0)))
            {
                AddRecord(210, extrusionvector.x);
                AddRecord(220, extrusionvector.y);
                AddRecord(230, extrusionvector.z);
            }
            // A second AcDbText subclass marker precedes the vertical alignment 73, which is
            // written even when it is 0.
            AddRecord(100, "AcDbText");
            AddRecord(73, verAlign.ToString());
            if (entity.XProperties.Count != 0)
            {
                Addxproperties(entity);
            }
            if (entity.URL != "" || entity.ToolTip != "")
            {
                AddURLTool(entity);
            }

            // Text has no hatch condition: a non-empty label or a nonzero pen width alone triggers
            // the extra-parameter block.
            if (entity.Label != "" || !entity.PenWidth.Equals(0.0))
            {
                AddVDEXTRAPARAM(entity, owner, add67);
            }
        }
        #endregion
    }
}
