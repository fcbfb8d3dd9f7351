/*
 * Writes drawing entities and the APPID symbol table out as DXF group-code and value pairs, with
 * one AddRecord call per pair. Each Add method starts its record with group 0 and writes the
 * common properties through addcommonproperties or addcommonproperties12. It then writes its own
 * geometry groups, and last comes optional trailing data: xproperties, URL/tooltip, and the
 * VDEXTRAPARAM block. Methods ending in 12 write mostly the same groups; their APPID table leaves
 * out handles, owners and subclass markers. The table, its records, polyline vertices and SEQEND
 * each get a fresh handle from MainDoc.CreateNewHandle, so the order of output decides which
 * handle each record receives.
 */
namespace talveRia
{
    using System;
    using System.IO;
    using MiviTro.Geometry;
    using MiviTro.Professional.Constants;
    using MiviTro.Professional.vdCollections;
    using MiviTro.Professional.vdFigures;
    using MiviTro.Professional.vdObjects;
    using MiviTro.Professional.vdPrimaries;
    using MiviTro.Serialize;

    public partial class vdDXFSAVE
    {
        private StreamWriter file;
        /// <summary>
        /// Document being written. It supplies fresh handles through CreateNewHandle and the list
        /// of xproperty names used to build the APPID table.
        /// </summary>
        private vdDocument MainDoc;
        private long maxhandlepos;

        /// <summary>
        /// Writes a vd3DFace as a 3DFACE entity. Only a face with exactly four vertices is written;
        /// any other count, including zero, produces no output at all. Corners go to groups 10-13
        /// for x, 20-23 for y and 30-33 for z, so vertex i uses 10+i, 20+i and 30+i. The as-cast
        /// result is dereferenced directly, so entity is expected to be a vd3DFace.
        /// </summary>
        private void Add3DFace(vdFigure entity, string owner, bool add67)
        {
            vd3DFace figure = entity as vd3DFace;
            gPoints vertexList = figure.VertexList;
            if (vertexList.Count == 4)
            {
                this.AddRecord(0, "3DFACE");
                this.addcommonproperties(figure, owner, "AcDbFace", add67, "");
                this.AddRecord(10, vertexList[0].x);
                this.AddRecord(20, vertexList[0].y);
                this.AddRecord(30, vertexList[0].z);
                this.AddRecord(11, vertexList[1].x);
                this.AddRecord(21, vertexList[1].y);
                this.AddRecord(31, vertexList[1].z);
                this.AddRecord(12, vertexList[2].x);
                this.AddRecord(22, vertexList[2].y);
                this.AddRecord(32, vertexList[2].z);
                this.AddRecord(13, vertexList[3].x);
                this.AddRecord(23, vertexList[3].y);
                this.AddRecord(33, vertexList[3].z);
                // Group 70 carries the face's visibility value, converted through GetHashCode and
                // written as text.
                this.AddRecord(70, figure.visibility.GetHashCode().ToString());
                // Trailing optional data follows all geometry groups in a fixed order:
                // xproperties, then URL/tooltip, then VDEXTRAPARAM when there is a label or a
                // non-zero pen width.
                if (entity.XProperties.Count != 0)
                {
                    this.Addxproperties(entity);
                }
                if ((entity.URL != "") || (entity.ToolTip != ""))
                {
                    this.AddURLTool(entity);
                }
                if ((entity.Label != "") || !entity.PenWidth.Equals((double) 0.0))
                {
                    this.AddVDEXTRAPARAM(entity, owner, add67);
                }
            }
        }

        /// <summary>
        /// Writes the same 3DFACE output as Add3DFace, except that common properties come from
        /// addcommonproperties12, which takes no subclass-marker name. The four-vertex rule, the
        /// vertex groups, the visibility value and the trailing data are unchanged.
        /// </summary>
        private void Add3DFace12(vdFigure entity, string owner, bool add67)
        {
            vd3DFace figure = entity as vd3DFace;
            gPoints vertexList = figure.VertexList;
            if (vertexList.Count == 4)
            {
                this.AddRecord(0, "3DFACE");
                this.addcommonproperties12(figure, owner, add67);
                this.AddRecord(10, vertexList[0].x);
                this.AddRecord(20, vertexList[0].y);
                this.AddRecord(30, vertexList[0].z);
                this.AddRecord(11, vertexList[1].x);
                this.AddRecord(21, vertexList[1].y);
                this.AddRecord(31, vertexList[1].z);
                this.AddRecord(12, vertexList[2].x);
                this.AddRecord(22, vertexList[2].y);
                this.AddRecord(32, vertexList[2].z);
                this.AddRecord(13, vertexList[3].x);
                this.AddRecord(23, vertexList[3].y);
                this.AddRecord(33, vertexList[3].z);
                this.AddRecord(70, figure.visibility.GetHashCode().ToString());
                if (entity.XProperties.Count != 0)
                {
                    this.Addxproperties(entity);
                }
                if ((entity.URL != "") || (entity.ToolTip != ""))
                {
                    this.AddURLTool(entity);
                }
                if ((entity.Label != "") || !entity.PenWidth.Equals((double) 0.0))
                {
                    this.AddVDEXTRAPARAM(entity, owner, add67);
                }
            }
        }

        /// <summary>
        /// Writes a vdPolyline as a POLYLINE header, then one VERTEX entity per vertex, then a
        /// closing SEQEND. Every vertex and the SEQEND gets its own new handle and names the
        /// polyline's handle as owner in group 330. The header's point groups 10/20/30 are written
        /// as zeros, and the coordinates go only into the vertices.
        /// </summary>
        private void Add3DPolyline(vdFigure entity, string owner, bool add67)
        {
            vdPolyline figure = entity as vdPolyline;
            this.AddRecord(0, "POLYLINE");
            this.addcommonproperties(figure, owner, "AcDb3dPolyline", add67, "");
            this.AddRecord(10, (double) 0.0);
            this.AddRecord(20, (double) 0.0);
            this.AddRecord(30, (double) 0.0);
            // Group 70 value 8 marks a 3D polyline, and adding 1 for closed gives 9. Only an exact
            // match with PlFlagCLOSE counts as closed; any other flag value writes 8.
            if (figure.Flag == VdConstPlineFlag.PlFlagCLOSE)
            {
                this.AddRecord(70, "9");
            }
            else
            {
                this.AddRecord(70, "8");
            }
            // Extended data and URL data are written here, before the first VERTEX, because the
            // next group-0 record ends the current entity. Written after the loop, they would
            // belong to a vertex or the SEQEND instead of the POLYLINE.
            if (entity.XProperties.Count != 0)
            {
                this.Addxproperties(entity);
            }
            if ((entity.URL != "") || (entity.ToolTip != ""))
            {
                this.AddURLTool(entity);
            }
            // Each vertex repeats the polyline's layer, linetype and color (group 62 through
            // fixColor), adds the AcDbVertex and AcDb3dPolylineVertex markers and sets flag 32.
            // For a closed triangle the output is POLYLINE with flag 9, three VERTEX records, then
            // SEQEND.
            foreach (Vertex vertex in figure.VertexList)
            {
                this.AddRecord(0, "VERTEX");
                this.AddRecord(5, new vdHandle(this.MainDoc.CreateNewHandle()).ToStringValue());
                this.AddRecord(330, figure.Handle.ToStringValue());
                this.AddRecord(100, "AcDbEntity");
                this.AddRecord(8, figure.Layer.Name);
                this.AddRecord(6, this.GetLineTypeName(entity.LineType));
                this.AddRecord(0x3e, this.fixColor(figure.PenColor));
                this.AddRecord(100, "AcDbVertex");
                this.AddRecord(100, "AcDb3dPolylineVertex");
                this.AddRecord(10, vertex.x);
                this.AddRecord(20, vertex.y);
                this.AddRecord(30, vertex.z);
                this.AddRecord(70, "32");
            }
            // SEQEND ends the vertex sequence. Its layer name passes through StringToDXF, and its
            // linetype group 6 is written only when the polyline's linetype is not ByLayer.
            this.AddRecord(0, "SEQEND");
            this.AddRecord(5, new vdHandle(this.MainDoc.CreateNewHandle()).ToStringValue());
            this.AddRecord(330, figure.Handle.ToStringValue());
            this.AddRecord(100, "AcDbEntity");
            this.AddRecord(8, this.StringToDXF(figure.Layer.Name));
            if (!entity.LineType.IsByLayer())
            {
                this.AddRecord(6, this.GetLineTypeName(entity.LineType));
            }
            // VDEXTRAPARAM is written only when HatchProperties exists and there is a fill mode, a
            // label or a non-zero pen width. When HatchProperties is null, this block is skipped
            // whatever the label or pen width.
            if (((figure.HatchProperties != null) && ((figure.HatchProperties.FillMode != VdConstFill.VdFillModeNone) || ((entity.Label != "") || !entity.PenWidth.Equals((double) 0.0)))))
            {
                this.AddVDEXTRAPARAM(entity, owner, add67);
            }
        }

        /// <summary>
        /// Writes the APPID table: a TABLE header with its own handle, owner "0" and an entry count
        /// in group 70. Up to four built-in application names follow, then the xproperty names,
        /// each as an APPID record owned by the table, and the table closes with ENDTAB.
        /// </summary>
        private void AddAPPID()
        {
            // The entry count is the four built-in names plus one per xproperty name, so two
            // xproperty names give 6. It is computed before the checks below drop any duplicate
            // built-in record.
            int num = 4;
            StringArray allXpropertiesNames = this.MainDoc.GetAllXpropertiesNames();
            num += allXpropertiesNames.Count;
            this.AddRecord(0, "TABLE");
            this.AddRecord(2, "APPID");
            // The table's handle is kept in stringValue so that every APPID record can point back
            // to it through group 330.
            string stringValue = new vdHandle(this.MainDoc.CreateNewHandle()).ToStringValue();
            this.AddRecord(5, stringValue);
            this.AddRecord(330, "0");
            this.AddRecord(100, "AcDbSymbolTable");
            this.AddRecord(70, num.ToString());
            // A built-in name is skipped here when an xproperty already uses it (compared
            // case-insensitively), because the loop below writes that name. This stops the same
            // application from being registered twice. The loop leaves out the exact name "ACAD",
            // so that one is still written here.
            if (!allXpropertiesNames.Contains("VDEXTRAPARAM", true))
            {
                this.AddRecord(0, "APPID");
                this.AddRecord(5, new vdHandle(this.MainDoc.CreateNewHandle()).ToStringValue());
                this.AddRecord(330, stringValue);
                this.AddRecord(100, "AcDbSymbolTableRecord");
                this.AddRecord(100, "AcDbRegAppTableRecord");
                this.AddRecord(2, "VDEXTRAPARAM");
                this.AddRecord(70, "0");
            }
            if (!allXpropertiesNames.Contains("VD_TEMPHATCH", true))
            {
                this.AddRecord(0, "APPID");
                this.AddRecord(5, new vdHandle(this.MainDoc.CreateNewHandle()).ToStringValue());
                this.AddRecord(330, stringValue);
                this.AddRecord(100, "AcDbSymbolTableRecord");
                this.AddRecord(100, "AcDbRegAppTableRecord");
                this.AddRecord(2, "VD_TEMPHATCH");
                this.AddRecord(70, "0");
            }
            // ACAD is written here when no name matches it case-insensitively, or when the exact
            // name "ACAD" exists, since the loop skips only that exact spelling. With names
            // {"acad"} this block is skipped and the loop writes "acad"; with names {"ACAD"} it is
            // written here and the loop skips it.
            if (!allXpropertiesNames.Contains("ACAD", true) || allXpropertiesNames.Contains("ACAD", false))
            {
                this.AddRecord(0, "APPID");
                this.AddRecord(5, new vdHandle(this.MainDoc.CreateNewHandle()).ToStringValue());
                this.AddRecord(330, stringValue);
                this.AddRecord(100, "AcDbSymbolTableRecord");
                this.AddRecord(100, "AcDbRegAppTableRecord");
                this.AddRecord(2, "ACAD");
                this.AddRecord(70, "0");
            }
            if (!allXpropertiesNames.Contains("PE_URL", true))
            {
                this.AddRecord(0, "APPID");
                this.AddRecord(5, new vdHandle(this.MainDoc.CreateNewHandle()).ToStringValue());
                this.AddRecord(330, stringValue);
                this.AddRecord(100, "AcDbSymbolTableRecord");
                this.AddRecord(100, "AcDbRegAppTableRecord");
                this.AddRecord(2, "PE_URL");
                this.AddRecord(70, "0");
            }
            // Each xproperty name is written except the exact, case-sensitive "ACAD". Names that
            // match the other built-ins were skipped above, so they appear once, here.
            foreach (string current in allXpropertiesNames)
            {
                if (!current.Equals("ACAD"))
                {
                    this.AddRecord(0, "APPID");
                    this.AddRecord(5, new vdHandle(this.MainDoc.CreateNewHandle()).ToStringValue());
                    this.AddRecord(330, stringValue);
                    this.AddRecord(100, "AcDbSymbolTableRecord");
                    this.AddRecord(100, "AcDbRegAppTableRecord");
                    this.AddRecord(2, current);
                    this.AddRecord(70, "0");
                }
            }
            this.AddRecord(0, "ENDTAB");
        }

        /// <summary>
        /// R12 form of the APPID table, with no handles, owner groups or subclass markers. It
        /// writes the four built-in names unconditionally, then each xproperty name other than the
        /// exact "ACAD". Group 70 holds the same four-plus-names total as AddAPPID.
        /// </summary>
        private void AddAPPID12()
        {
            int num = 4;
            StringArray allXpropertiesNames = this.MainDoc.GetAllXpropertiesNames();
            num += allXpropertiesNames.Count;
            this.AddRecord(0, "TABLE");
            this.AddRecord(2, "APPID");
            this.AddRecord(70, num.ToString());
            this.AddRecord(0, "APPID");
            this.AddRecord(2, "VDEXTRAPARAM");
            this.AddRecord(70, "0");
            this.AddRecord(0, "APPID");
            this.AddRecord(2, "VD_TEMPHATCH");
            this.AddRecord(70, "0");
            this.AddRecord(0, "APPID");
            this.AddRecord(2, "ACAD");
            this.AddRecord(70, "0");
            this.AddRecord(0, "APPID");
            this.AddRecord(2, "PE_URL");
            this.AddRecord(70, "0");
            foreach (string current in allXpropertiesNames)
            {
                if (!current.Equals("ACAD"))
                {
                    this.AddRecord(0, "APPID");
                    this.AddRecord(2, current);
                    this.AddRecord(70, "0");
                }
            }
            this.AddRecord(0, "ENDTAB");
        }

        /// <summary>
        /// Writes a vdArc as an ARC entity. A matrix built from the extrusion vector moves the
        /// center from world coordinates into the entity's own coordinate system, where DXF keeps
        /// arc centers. The radius is written unchanged, and thickness (group 39) is left out when
        /// it is exactly zero.
        /// </summary>
        private void AddArc(vdFigure entity, string owner, bool add67)
        {
            vdArc arc = entity as vdArc;
            this.AddRecord(0, "ARC");
            this.addcommonproperties(arc, owner, "AcDbCircle", add67, "");
            if (!arc.Thickness.Equals(0.0))
            {
                this.AddRecord(0x27, arc.Thickness);
            }
            gPoint center = arc.Center;
            Vector extrusionVector = arc.ExtrusionVector;
            Matrix matrix = new Matrix();
            matrix.ApplyWCS2ECS(extrusionVector);
            center = matrix.Transform(center);
            this.AddRecord(10, center.x);
            this.AddRecord(20, center.y);
            this.AddRecord(30, center.z);
            this.AddRecord(40, arc.Radius);
            // Extrusion groups 210/220/230 are written only when the vector differs from the
            // default (0,0,1), compared exactly.
            if (!extrusionVector.x.Equals(0.0) || (!extrusionVector.y.Equals(0.0) || !extrusionVector.z.Equals(1.0)))
            {
                this.AddRecord(210, extrusionVector.x);
                this.AddRecord(220, extrusionVector.y);
                this.AddRecord(230, extrusionVector.z);
            }
            this.AddRecord(100, "AcDbArc");
            // Angles are converted from radians to degrees for groups 50 and 51. A StartAngle of
            // π/2 becomes 90, and an EndAngle of π becomes 180.
            double val = (arc.StartAngle * 180.0) / 3.1415926535897931;
            double d = (arc.EndAngle * 180.0) / 3.1415926535897931;
            this.AddRecord(50, val);
            this.AddRecord(0x33, d);
            if (entity.XProperties.Count != 0)
            {
                this.Addxproperties(entity);
            }
            if ((entity.URL != "") || (entity.ToolTip != ""))
            {
                this.AddURLTool(entity);
            }
            // VDEXTRAPARAM is added only when HatchProperties is not null and there is a fill
            // mode, a label or a non-zero pen width.
            if ((arc.HatchProperties != null) && ((arc.HatchProperties.FillMode != VdConstFill.VdFillModeNone) || ((entity.Label != "") || !entity.PenWidth.Equals((double) 0.0))))
            {
                this.AddVDEXTRAPARAM(entity, owner, add67);
            }
        }

        /// <summary>
        /// Writes the same ARC output as AddArc, including the coordinate conversion and the degree
        /// angles, except that common properties come from addcommonproperties12.
        /// </summary>
        private void AddArc12(vdFigure entity, string owner, bool add67)
        {
            vdArc arc = entity as vdArc;
            this.AddRecord(0, "ARC");
            this.addcommonproperties12(arc, owner, add67);
            if (!arc.Thickness.Equals(0.0))
            {
                this.AddRecord(0x27, arc.Thickness);
            }
            gPoint center = arc.Center;
            Vector extrusionVector = arc.ExtrusionVector;
            Matrix matrix = new Matrix();
            matrix.ApplyWCS2ECS(extrusionVector);
            center = matrix.Transform(center);
            this.AddRecord(10, center.x);
            this.AddRecord(20, center.y);
            this.AddRecord(30, center.z);
            this.AddRecord(40, arc.Radius);
            if (!extrusionVector.x.Equals(0.0) || (!extrusionVector.y.Equals(0.0) || !extrusionVector.z.Equals(1.0)))
            {
                this.AddRecord(210, extrusionVector.x);
                this.AddRecord(220, extrusionVector.y);
                this.AddRecord(230, extrusionVector.z);
            }
            this.AddRecord(100, "AcDbArc");
            double val = (arc.StartAngle * 180.0) / 3.1415926535897931;
            double d = (arc.EndAngle * 180.0) / 3.1415926535897931;
            this.AddRecord(50, val);
            this.AddRecord(0x33, d);
            if (entity.XProperties.Count != 0)
            {
                this.Addxproperties(entity);
            }
            if ((entity.URL != "") || (entity.ToolTip != ""))
            {
                this.AddURLTool(entity);
            }
            if ((arc.HatchProperties != null) && ((arc.HatchProperties.FillMode != VdConstFill.VdFillModeNone) || ((entity.Label != "") || !entity.PenWidth.Equals((double) 0.0))))
            {
                this.AddVDEXTRAPARAM(entity, owner, add67);
            }
        }

        /// <summary>
        /// Writes a vdAttrib as an ATTRIB entity. The insertion and alignment points are moved into
        /// entity coordinates with the extrusion matrix. The two justification enums become DXF
        /// codes for group 72 (horizontal) and group 74 (vertical), and the justification also
        /// decides which point goes into group 10 and which into group 11.
        /// </summary>
        private void AddAtribute(vdFigure entity, string owner, bool add67)
        {
            bool flag;
            vdAttrib attrib = entity as vdAttrib;
            this.AddRecord(0, "ATTRIB");
            this.addcommonproperties(attrib, owner, "AcDbText", add67, "");
            if (!attrib.Thickness.Equals(0.0))
            {
                this.AddRecord(0x27, attrib.Thickness);
            }
            Vector extrusionVector = attrib.ExtrusionVector;
            gPoint insertionPoint = attrib.InsertionPoint;
            gPoint alignmentPoint = attrib.AlignmentPoint;
            int num = 0;
            int num2 = 0;
            Matrix matrix = new Matrix();
            matrix.ApplyWCS2ECS(extrusionVector);
            insertionPoint = matrix.Transform(insertionPoint);
            alignmentPoint = matrix.Transform(alignmentPoint);
            // flag is true when the text is not plain base-left and is neither aligned nor fit.
            // Right+Top gives true; Left+Base, Aligned or Fit give false.
            if ((attrib.VerJustify != VdConstVerJust.VdBaseJust) || (attrib.HorJustify != VdConstHorJust.VdLeftJust))
            {
                flag = attrib.HorJustify != VdConstHorJust.VdAlignedJust;
            }
            else
            {
                flag = false;
            }
            if (flag)
            {
                flag = attrib.HorJustify != VdConstHorJust.VdFitJust;
            }
            // Horizontal code for group 72: left 0, center 1, right 2, aligned 3, fit 5, and
            // center with vertical middle becomes 4. VdMiddleJust and VdHomogenousJust keep the
            // initial 0.
            switch (attrib.HorJustify)
            {
                case VdConstHorJust.VdLeftJust:
                    num = 0;
                    break;

                case VdConstHorJust.VdRightJust:
                    num = 2;
                    break;

                case VdConstHorJust.VdCenterJust:
                    num = 1;
                    if (attrib.VerJustify == VdConstVerJust.VdMiddleJust)
                    {
                        num = 4;
                    }
                    break;

                case VdConstHorJust.VdAlignedJust:
                    num = 3;
                    break;

                case VdConstHorJust.VdFitJust:
                    num = 5;
                    break;

                case VdConstHorJust.VdMiddleJust:
                    break;

                case VdConstHorJust.VdHomogenousJust:
                    break;
            }
            // Vertical code for group 74: base 0, bottom 1, middle 2, top 3. Center+Middle
            // therefore writes 72=4 and 74=2.
            switch (attrib.VerJustify)
            {
                case VdConstVerJust.VdTopJust:
                    num2 = 3;
                    break;

                case VdConstVerJust.VdBottomJust:
                    num2 = 1;
                    break;

                case VdConstVerJust.VdBaseJust:
                    num2 = 0;
                    if (num == 4)
                    {
                        num2 = 2;
                    }
                    break;

                case VdConstVerJust.VdMiddleJust:
                    num2 = 2;
                    break;
            }
            // When flag is true, the alignment point goes to group 10 and the insertion point to
            // group 11 below; otherwise the two are swapped.
            if (flag)
            {
                this.AddRecord(10, alignmentPoint.x);
                this.AddRecord(20, alignmentPoint.y);
                this.AddRecord(30, alignmentPoint.z);
            }
            else
            {
                this.AddRecord(10, insertionPoint.x);
                this.AddRecord(20, insertionPoint.y);
                this.AddRecord(30, insertionPoint.z);
            }
            this.AddRecord(40, attrib.Height);
            // The value text and, below, the tag pass through StringToDXF before they are written.
            this.AddRecord(1, this.StringToDXF(attrib.ValueString));
            double d = (attrib.Rotation * 180.0) / 3.1415926535897931;
            // Rotation, converted to degrees, is written only when it differs from 0 within the
            // tolerance in equality. Width factor is likewise written only when it differs from 1.
            if (!Globals.AreEqual(d, 0.0, this.equality))
            {
                this.AddRecord(50, d);
            }
            if (!Globals.AreEqual(attrib.WidthFactor, 1.0, this.equality))
            {
                this.AddRecord(0x29, attrib.WidthFactor);
            }
            // Groups 71 and 72 are left out when their value is 0.
            if (attrib.Flag != 0)
            {
                this.AddRecord(0x47, attrib.Flag.GetHashCode().ToString());
            }
            if (num != 0)
            {
                this.AddRecord(0x48, num.ToString());
            }
            // The style name is left out when it is STANDARD in any letter case.
            if (!attrib.Style.Name.ToUpper().Equals("STANDARD"))
            {
                this.AddRecord(7, attrib.Style.Name);
            }
            if (flag)
            {
                this.AddRecord(11, insertionPoint.x);
                this.AddRecord(0x15, insertionPoint.y);
                this.AddRecord(0x1f, insertionPoint.z);
            }
            else
            {
                this.AddRecord(11, alignmentPoint.x);
                this.AddRecord(0x15, alignmentPoint.y);
                this.AddRecord(0x1f, alignmentPoint.z);
            }
            if (!extrusionVector.x.Equals(0.0) || (!extrusionVector.y.Equals(0.0) || !extrusionVector.z.Equals(1.0)))
            {
                this.AddRecord(210, extrusionVector.x);
                this.AddRecord(220, extrusionVector.y);
                this.AddRecord(230, extrusionVector.z);
            }
            this.AddRecord(100, "AcDbAttribute");
            this.AddRecord(2, this.StringToDXF(attrib.TagString));
            // Group 70 holds the attribute flags: 1 when invisible, plus 2 when constant, so an
            // invisible constant attribute writes 3.
            int num3 = 0;
            if (attrib.InVisibleMode)
            {
                num3++;
            }
            if (attrib.IsConstant)
            {
                num3 += 2;
            }
            this.AddRecord(70, num3.ToString());
            // Vertical justification is always written, even when 0, after the AcDbAttribute data
            // and before the trailing optional data.
            this.AddRecord(0x4a, num2.ToString());
            if (entity.XProperties.Count != 0)
            {
                this.Addxproperties(entity);
            }
            if ((entity.URL != "") || (entity.ToolTip != ""))
            {
                this.AddURLTool(entity);
            }
            if ((entity.Label != "") || !entity.PenWidth.Equals((double) 0.0))
            {
                this.AddVDEXTRAPARAM(entity, owner, add67);
            }
        }

        /// <summary>
        /// Writes the same ATTRIB output as AddAtribute, with common properties from
        /// addcommonproperties12. The value (group 1) and tag (group 2) are written as stored, with
        /// no StringToDXF pass.
        /// </summary>
        private void AddAtribute12(vdFigure entity, string owner, bool add67)
        {
            bool flag;
            vdAttrib attrib = entity as vdAttrib;
            this.AddRecord(0, "ATTRIB");
            this.addcommonproperties12(attrib, owner, add67);
            if (!attrib.Thickness.Equals(0.0))
            {
                this.AddRecord(0x27, attrib.Thickness);
            }
            Vector extrusionVector = attrib.ExtrusionVector;
            gPoint insertionPoint = attrib.InsertionPoint;
            gPoint alignmentPoint = attrib.AlignmentPoint;
            int num = 0;
            int num2 = 0;
            Matrix matrix = new Matrix();
            matrix.ApplyWCS2ECS(extrusionVector);
            insertionPoint = matrix.Transform(insertionPoint);
            alignmentPoint = matrix.Transform(alignmentPoint);
            // The same rule as in AddAtribute decides flag, and flag decides whether group 10 gets
            // the alignment point or the insertion point.
            if ((attrib.VerJustify != VdConstVerJust.VdBaseJust) || (attrib.HorJustify != VdConstHorJust.VdLeftJust))
            {
                flag = attrib.HorJustify != VdConstHorJust.VdAlignedJust;
            }
            else
            {
                flag = false;
            }
            if (flag)
            {
                flag = attrib.HorJustify != VdConstHorJust.VdFitJust;
            }
            switch (attrib.HorJustify)
            {
                case VdConstHorJust.VdLeftJust:
                    num = 0;
                    break;

                case VdConstHorJust.VdRightJust:
                    num = 2;
                    break;

                case VdConstHorJust.VdCenterJust:
                    num = 1;
                    if (attrib.VerJustify == VdConstVerJust.VdMiddleJust)
                    {
                        num = 4;
                    }
                    break;

                case VdConstHorJust.VdAlignedJust:
                    num = 3;
                    break;

                case VdConstHorJust.VdFitJust:
                    num = 5;
                    break;

                case VdConstHorJust.VdMiddleJust:
                    break;

                case VdConstHorJust.VdHomogenousJust:
                    break;
            }
            // The vertical mapping matches AddAtribute: base 0, bottom 1, middle 2, top 3.
            switch (attrib.VerJustify)
            {
                case VdConstVerJust.VdTopJust:
                    num2 = 3;
                    break;

                case VdConstVerJust.VdBottomJust:
                    num2 = 1;
                    break;

                case VdConstVerJust.VdBaseJust:
                    num2 = 0;
                    if (num == 4)
                    {
                        num2 = 2;
                    }
                    break;

                case VdConstVerJust.VdMiddleJust:
                    num2 = 2;
                    break;
            }
            if (flag)
            {
                this.AddRecord(10, alignmentPoint.x);
                this.AddRecord(20, alignmentPoint.y);
                this.AddRecord(30, alignmentPoint.z);
            }
            else
            {
                this.AddRecord(10, insertionPoint.x);
                this.AddRecord(20, insertionPoint.y);
                this.AddRecord(30, insertionPoint.z);
            }
            this.AddRecord(40, attrib.Height);
            this.AddRecord(1, attrib.ValueString);
            double d = (attrib.Rotation * 180.0) / 3.1415926535897931;
            if (!Globals.AreEqual(d, 0.0, this.equality))
            {
                this.AddRecord(50, d);
            }
            if (!Globals.AreEqual(attrib.WidthFactor, 1.0, this.equality))
            {
                this.AddRecord(0x29, attrib.WidthFactor);
            }
            if (attrib.Flag != 0)
            {
                this.AddRecord(0x47, attrib.Flag.GetHashCode().ToString());
            }
            if (num != 0)
            {
                this.AddRecord(0x48, num.ToString());
            }
            if (!attrib.Style.Name.ToUpper().Equals("STANDARD"))
            {
                this.AddRecord(7, attrib.Style.Name);
            }
            if (flag)
            {
                this.AddRecord(11, insertionPoint.x);
                this.AddRecord(0x15, insertionPoint.y);
                this.AddRecord(0x1f, insertionPoint.z);
            }
            else
            {
                this.AddRecord(11, alignmentPoint.x);
                this.AddRecord(0x15, alignmentPoint.y);
                this.AddRecord(0x1f, alignmentPoint.z);
            }
            if (!extrusionVector.x.Equals(0.0) || (!extrusionVector.y.Equals(0.0) || !extrusionVector.z.Equals(1.0)))
            {
                this.AddRecord(210, extrusionVector.x);
                this.AddRecord(220, extrusionVector.y);
                this.AddRecord(230, extrusionVector.z);
            }
            this.AddRecord(100, "AcDbAttribute");
            this.AddRecord(2, attrib.TagString);
            int num3 = 0;
            if (attrib.InVisibleMode)
            {
                num3++;
            }
            if (attrib.IsConstant)
            {
                num3 += 2;
            }
            // Same flag sum as AddAtribute: 1 when invisible plus 2 when constant.
            this.AddRecord(70, num3.ToString());
            this.AddRecord(0x4a, num2.ToString());
            if (entity.XProperties.Count != 0)
            {
                this.Addxproperties(entity);
            }
            if ((entity.URL != "") || (entity.ToolTip != ""))
            {
                this.AddURLTool(entity);
            }
            if ((entity.Label != "") || !entity.PenWidth.Equals((double) 0.0))
            {
                this.AddVDEXTRAPARAM(entity, owner, add67);
            }
        }
    }
}
