/*
 * Writes parts of a DXF file: TEXT entities in the R12 layout, the STYLE table in both layouts,
 * URL/tooltip extended data, an extra HATCH entity for filled figures, empty VIEW and UCS tables,
 * VIEWPORT entities and the VPORT table. Every piece goes out through AddRecord as
 * group-code/value pairs in the exact order a DXF reader expects. The newer layouts take handles
 * from MainDoc.CreateNewHandle and point child records at their table's handle through code 330.
 * The R12 variants write the same data without handles or subclass markers. AddText12 can end in
 * AddVDEXTRAPARAM, which passes qualifying hatch figures on to addVDEXTRAhatch.
 */
using System;
using System.Collections.Generic;
using MiviTro.Professional;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdFigures;
using MiviTro.Generics;
using MiviTro.Geometry;
using MiviTro.Render;
using System.Windows.Forms;
using MiviTro.Professional.Constants;
using System.Collections;

namespace talveRia
{
    public partial class vdDXFSAVE
    {
        /// <summary>
        /// Writes one vdText as an R12 TEXT entity. Both points go into the text's object
        /// coordinate system before output. Optional groups are left out when they hold their
        /// default value.
        /// </summary>
        private void AddText12(vdFigure entity, string owner, bool add67)
        {
            vdText text = entity as vdText;
            AddRecord(0, "TEXT");

            // Writes the common entity groups (layer, colour and so on) right after the entity
            // type, before any text-specific group.
            addcommonproperties12(text, owner, add67);

            double zcoord;

            zcoord = text.Thickness;
            // Group 39 (thickness) is written only when nonzero, so flat text carries no thickness
            // group.
            if (zcoord != 0)
            {
                AddRecord(39, text.Thickness);
            }

            gPoint alignpoint;
            gPoint tmp;

            Vector vect;
            vect = text.ExtrusionVector;
            tmp = text.InsertionPoint;
            alignpoint = text.AlignmentPoint;
            int halign = 0, valign = 0;
            Matrix mat;
            mat = new Matrix();
            // The matrix maps world coordinates into the entity coordinate system defined by the
            // extrusion vector, which is where DXF expects text points.
            mat.ApplyWCS2ECS(vect);

            tmp = mat.Transform(tmp);
            alignpoint = mat.Transform(alignpoint);
            // usealign is true when the justification is anything other than left/baseline, except
            // for Aligned and Fit. Left/Base gives false, Right/Base gives true, and Fit gives
            // false whatever the vertical setting.
            bool usealign = ((text.VerJustify != VdConstVerJust.vdTextVerBase) || (text.HorJustify != VdConstHorJust.vdTextHorLeft))
                && (text.HorJustify != VdConstHorJust.vdTextHorAligned) && (text.HorJustify != VdConstHorJust.vdTextHorFit);
            // Maps horizontal justification to the DXF group 72 value. Center combined with
            // vertical Middle becomes 4 (the single "middle" mode) instead of 1. vdTextHorMiddle
            // keeps the initial 0.
            switch (text.HorJustify)
            {
                case VdConstHorJust.vdTextHorLeft:
                    halign = 0;
                    break;
                case VdConstHorJust.vdTextHorRight:
                    halign = 2;
                    break;
                case VdConstHorJust.vdTextHorCenter:
                    halign = 1;
                    if (text.VerJustify == VdConstVerJust.vdTextVerMiddle)
                    {
                        halign = 4;
                    }
                    break;
                case VdConstHorJust.vdTextHorAligned:
                    halign = 3;
                    break;
                case VdConstHorJust.vdTextHorFit:
                    halign = 5;
                    break;
                case VdConstHorJust.vdTextHorMiddle:
                    break;
            }
            // Maps vertical justification to group 73. For Center plus Middle the result is halign
            // 4 and valign 2.
            switch (text.VerJustify)
            {
                case VdConstVerJust.vdTextVerTop:
                    valign = 3;
                    break;
                case VdConstVerJust.vdTextVerBottom:
                    valign = 1;
                    break;
                case VdConstVerJust.vdTextVerBase:
                    valign = 0;
                    if (halign == 4)
                    {
                        valign = 2;
                    }
                    break;
                case VdConstVerJust.vdTextVerMiddle:
                    valign = 2;
                    break;
            }
            // When usealign is set, group 10 gets the alignment point and group 11 (written
            // further down) gets the insertion point. Otherwise the two are swapped, so both
            // points are always emitted.
            if (usealign)
            {
                AddRecord(10, alignpoint.x);
                AddRecord(20, alignpoint.y);
                AddRecord(30, alignpoint.z);
            }
            else
            {
                AddRecord(10, tmp.x);
                AddRecord(20, tmp.y);
                AddRecord(30, tmp.z);
            }
            
            AddRecord(40, text.Height);
            vdTextstyle style = MainDoc.TextStyles.FindName(text.Style.Name);
            // Underlined styles are expressed by prefixing the %%u control code to the text. This
            // changes text.TextString on the figure itself, and the StartsWith check keeps a
            // repeated save from adding a second prefix.
            if ((style != null) && style.Extra.IsUnderLine && !text.TextString.StartsWith("%%u"))
            {
                text.TextString = "%%u" + text.TextString;
            }
            AddRecord(1, StringToDXF(text.TextString));

            // Rotation is stored in radians and written in degrees, and only when it differs from
            // 0 within the class's equality tolerance. For example, PI/2 becomes 90.
            double angle = text.Rotation * 180 / Math.PI;
            if (!Globals.AreEqual(angle, 0, equality))
            {
                AddRecord(50, angle);
            }
            // Width factor 1 is the DXF default, so group 41 is only written for other values. The
            // same idea drives the nonzero checks for flags (71) and horizontal justification
            // (72).
            if (!Globals.AreEqual(text.WidthFactor, 1, equality))
            {
                AddRecord(41, text.WidthFactor);
            }
            if (text.Flag != 0)
            {
                AddRecord(71, ((int)text.Flag).ToString());
            }
            if (halign != 0)
            {
                AddRecord(72, halign.ToString());
            }
            // The style name is omitted for STANDARD, compared case-insensitively, so "standard"
            // is omitted too.
            if (!text.Style.Name.ToUpper().Equals("STANDARD"))
            {
                AddRecord(7, text.Style.Name);
            }
            if (usealign)
            {
                AddRecord(11, tmp.x);
                AddRecord(21, tmp.y);
                AddRecord(31, tmp.z);
            }
            else
            {
                AddRecord(11, alignpoint.x);
                AddRecord(21, alignpoint.y);
                AddRecord(31, alignpoint.z);
            }


            // Extrusion groups 210/220/230 are written only when the vector differs from the
            // default (0,0,1).
            if (vect.x != 0 || vect.y != 0 || vect.z != 1)
            {
                AddRecord(210, vect.x);
                AddRecord(220, vect.y);
                AddRecord(230, vect.z);
            }
            // Group 73 is written unconditionally, even when valign is 0.
            AddRecord(73, valign.ToString());
            if (entity.XProperties.Count != 0) Addxproperties(entity);



            // URL/tooltip xdata follows the entity's own extended properties.
            if ((entity.URL != "") || (entity.ToolTip != ""))
            {
                AddURLTool(entity);
            }

            // A non-empty label or a nonzero pen width lets AddVDEXTRAPARAM decide whether an
            // extra hatch entity is appended after this one.
            if ((entity.Label != "") || (!entity.PenWidth.Equals(0)))
            {
                AddVDEXTRAPARAM(entity, owner, add67);
            }
        }
        
        /// <summary>
        /// Writes the STYLE table in the handle-based layout. The table gets a fresh handle, and
        /// each record names it as owner through group 330. Group 70 counts only non-deleted
        /// styles, matching the records the loop emits.
        /// </summary>
        private void AddTextStyles()
        {
            AddRecord(0, "TABLE");
            AddRecord(2, "STYLE");
            vdHandle handle = new vdHandle(MainDoc.CreateNewHandle()); ;
            vdTextstyle style;
            int flags;
            string fonts;
            int flags67;

            string strhandle = handle.ToStringValue();
            AddRecord(5, strhandle);
            AddRecord(330, "0");
            AddRecord(100, "AcDbSymbolTable");
            AddRecord(70, MainDoc.TextStyles.GetNotDeletedItems().Length.ToString());


            IEnumerator enums = MainDoc.TextStyles.GetEnumerator();
            
            while (enums.MoveNext())
            {

                style = (vdTextstyle)enums.Current;

                if (style.Deleted) continue;
                AddRecord(0, "STYLE");
                AddRecord(5, style.Handle.ToStringValue());
                AddRecord(330, strhandle);
                AddRecord(100, "AcDbSymbolTableRecord");
                AddRecord(100, "AcDbTextStyleTableRecord");

                AddRecord(2, StringToDXF(style.Name));
                // A "|" in the style name sets flag 16, the DXF bit for an externally dependent
                // symbol, and 0 otherwise.
                if (style.Name.Contains("|"))
                {
                    AddRecord(70, "16");
                }
                else
                {
                    AddRecord(70, "0");
                }

                AddRecord(40, style.Height);
                AddRecord(41, style.WidthFactor);
                AddRecord(50, style.Extra.ObliquingAngle);
                AddRecord(71, ((int)style.Flag).ToString());

                // Group 42 (last height used) is always written as the fixed value 0.2.
                AddRecord(42, 0.2);
                // .shx font names are written as-is, while other font names go through
                // StringToDXF. In both cases the name is repeated in ACAD xdata (1000) together
                // with a 1071 flag word.
                if (style.FontFile.ToLower().EndsWith(".shx"))
                {
                    AddRecord(3, style.FontFile);
                    AddRecord(4, style.BigFontFile);

                    AddRecord(1001, "ACAD");
                    AddRecord(1000, style.FontFile);
                    // Bold adds 33554432 and italic adds 16777216. These are separate bits, so a
                    // bold italic style writes 50331648.
                    flags = 0;
                    if (style.Extra.Bold)
                    {
                        flags += 33554432;
                    }
                    if (style.Extra.IsItalic)
                    {
                        flags += 16777216;
                    }
                    AddRecord(1071, flags.ToString());
                }
                else
                {

                    fonts = StringToDXF(style.FontFile);
                    AddRecord(3, fonts);
                    AddRecord(4, style.BigFontFile);
                    AddRecord(1001, "ACAD");
                    AddRecord(1000, fonts);
                    flags67 = 0;
                    if (style.Extra.Bold)
                    {
                        flags67+=33554432;
                    }
                    if (style.Extra.IsItalic)
                    {
                        flags67+=16777216;
                    }
                    AddRecord(1071, flags67.ToString());
                }

                // Extended properties of the style follow its ACAD xdata inside the same record.
                if (style.XProperties.Count > 0) Addxproperties(style);
            }

            AddRecord(0, "ENDTAB");
        }
        /// <summary>
        /// R12 variant of the STYLE table: no handles, no owner and no subclass markers. Group 70
        /// is taken from TextStyles.Count, while the loop still skips deleted styles.
        /// </summary>
        private void AddTextStyles12()
        {
            int count = MainDoc.TextStyles.Count;
            AddRecord(0, "TABLE");
            AddRecord(2, "STYLE");
            AddRecord(70, count.ToString());
            foreach (vdTextstyle style in MainDoc.TextStyles)
            {
                if (style.Deleted) continue;
                AddRecord(0, "STYLE");
                AddRecord(2, StringToDXF(style.Name));
                if (style.Name.Contains("|"))
                {
                    AddRecord(70, "16");
                }
                else
                {
                    AddRecord(70, "0");
                }

                AddRecord(40, style.Height);
                AddRecord(41, style.WidthFactor);
                AddRecord(50, style.Extra.ObliquingAngle);
                AddRecord(71, ((int)style.Flag).ToString());

                AddRecord(42, 0.2);
                // In this layout both branches send the font and big-font names through
                // StringToDXF, whatever the extension, and no ACAD font xdata is written.
                if (style.FontFile.ToLower().EndsWith(".shx"))
                {
                    AddRecord(3, StringToDXF(style.FontFile));
                    AddRecord(4, StringToDXF(style.BigFontFile));
                }
                else
                {
                    AddRecord(3, StringToDXF(style.FontFile));
                    AddRecord(4, StringToDXF(style.BigFontFile));
                }
                if (style.XProperties.Count > 0) Addxproperties(style);

            }

            AddRecord(0, "ENDTAB");
        }
        /// <summary>
        /// Attaches the figure's URL and tooltip as PE_URL xdata, with the tooltip wrapped in a
        /// 1002 brace pair.
        /// </summary>
        private void AddURLTool(vdFigure fig)
        {

            string tooltip = fig.ToolTip;
            // Strings longer than 256 characters are cut to their first 255, while a string of
            // exactly 256 is kept. For example, a 300-character tooltip is written as 255
            // characters.
            if (tooltip.Length > 256)
                tooltip = tooltip.Substring(0, 255);
            // Newlines are replaced by '^' so the tooltip stays a single xdata string value.
            tooltip = tooltip.Replace('\n', '^');
            string url = fig.URL;
            if (url.Length > 256)
                url = url.Substring(0, 255);
            AddRecord(1001, "PE_URL");
            AddRecord(1000, url);
            AddRecord(1002, "{");
            AddRecord(1000, tooltip);
            AddRecord(1002, "}");
        }
        /// <summary>
        /// Writes a separate HATCH entity that reproduces the fill of a circle, arc, ellipse,
        /// polyline or rect. For any other figure type it returns before writing anything.
        /// </summary>
        private void addVDEXTRAhatch(vdFigure entity, string owner, bool add67)
        {
            double zcoord;
            Vector n;

            IvdHatchFigure hatchF = entity as IvdHatchFigure;
            if (hatchF != null)
            {
                n = new Vector();
                zcoord = 0;
                Matrix mat;
                // Each case finds the extrusion vector n and the elevation zcoord, meaning the z
                // of a point on the figure once that point is expressed in its entity coordinate
                // system.
                switch (GetFigureType(entity))
                {
                    case figuretype.circle:
                        vdCircle cir;
                        cir = entity as vdCircle;
                        n = cir.ExtrusionVector;
                        mat = new Matrix();
                        mat.ApplyWCS2ECS(n);
                        zcoord = mat.Transform(cir.Center).z;
                        break;
                    case figuretype.arc:
                        vdArc arc;
                        arc = entity as vdArc;
                        n = arc.ExtrusionVector;
                        mat = new Matrix();

                        mat.ApplyWCS2ECS(n);
                        zcoord = mat.Transform(arc.Center).z;

                        break;
                    case figuretype.ellipse:
                        vdEllipse ellipse;
                        ellipse = entity as vdEllipse;
                        n = ellipse.ExtrusionVector;
                        mat = new Matrix();

                        mat.ApplyWCS2ECS(n);
                        zcoord = mat.Transform(ellipse.Center).z;
                        break;
                    case figuretype.polyline:
                        vdPolyline poly;
                        poly = entity as vdPolyline;
                        Vertexes pts;
                        pts = new Vertexes(poly.VertexList);
                        // For polylines the elevation comes from the first vertex, passed through
                        // the inverse of the figure's ECSMatrix.
                        zcoord = poly.ECSMatrix.GetInvertion().Transform(pts[0]).z;
                        n = poly.ExtrusionVector;
                        break;
                    case figuretype.rect:
                        vdRect rect;
                        rect = entity as vdRect;
                        gPoints pts1;
                        // For rects, four sample points are taken and the first one supplies the
                        // elevation, in the same way as the polyline case.
                        pts1 = rect.GetSamplePoints(4, 0); ;

                        zcoord = rect.ECSMatrix.GetInvertion().Transform(pts1[0]).z;

                        n = rect.ExtrusionVector;
                        break;
                    default:
                        return;
                }
                AddRecord(0, "HATCH");
                // The hatch gets a new handle of its own, which is separate from the source
                // figure's handle.
                addhatchcommonproperties(entity, owner, "AcDbHatch", new vdHandle(MainDoc.CreateNewHandle()).ToStringValue(), add67);
                // The elevation point is (0,0,zcoord), so only its z component carries
                // information.
                AddRecord(10, 0.0);
                AddRecord(20, 0.0);
                AddRecord(30, zcoord);
                AddRecord(210, n.x);
                AddRecord(220, n.y);
                AddRecord(230, n.z);
                String value = "";

                // The three solid fill modes map to "SOLID". Other non-pattern modes map to
                // "_USER". Pattern fills use the pattern's name, and any name spelled SOLID in
                // another case is normalised to upper case so the solid-fill flag below matches.
                if ((hatchF.HatchProperties.FillMode == VdConstFill.VdFillModeSolidPen) || (hatchF.HatchProperties.FillMode == VdConstFill.VdFillModeSolidCurrent) || (hatchF.HatchProperties.FillMode == VdConstFill.VdFillModeSolidBrush))
                {
                    value = "SOLID";
                }
                else if (hatchF.HatchProperties.FillMode != VdConstFill.VdFillModePattern)
                {
                    value = "_USER";
                }
                else
                {
                    value = hatchF.HatchProperties.HatchPattern.Name;
                    if (value.ToUpper() == "SOLID")
                    {
                        value = "SOLID";
                    }
                }
                AddRecord(2, value);
                // Group 70 is the solid-fill flag, 1 only for "SOLID".
                if (value == "SOLID")
                {
                    AddRecord(70, "1");
                }
                else
                {
                    AddRecord(70, "0");
                }

                // Associativity 0 and exactly one boundary path (group 91). AddHatchCurves then
                // writes that path, using n for its coordinate system.
                AddRecord(71, "0");
                AddRecord(91, "1");

                AddHatchCurves(entity, n);

                addpattern(value, hatchF.HatchProperties);

                // Gradient data is written only for versions after 2000, and only when a gradient
                // type is set.
                if (hatchF.HatchProperties.gradientTypeProp != vdGdiPenStyle.GradientType.None && version > 2000)
                {
                    addGradientData(hatchF.HatchProperties);
                }

                if (entity.XProperties.Count != 0) Addxproperties(entity);

                // VD_TEMPHATCH xdata marks this HATCH as one generated from another figure's fill.
                AddRecord(1001, "VD_TEMPHATCH");
                AddRecord(1000, "VD_TEMPHATCH");


            }
        }

        /// <summary>
        /// Adds the extra hatch only for version 14 and later, and only for hatch-capable figures
        /// that are not vdPolyhatch and whose fill mode is not VdFillModeNull. In all other cases
        /// nothing is written.
        /// </summary>
        private void AddVDEXTRAPARAM(vdFigure fig,string owner,bool add67)
        {
            if (version >= 14)
            {
                IvdHatchFigure figure1 = fig as IvdHatchFigure;
                if (((figure1 != null) && !(fig is vdPolyhatch)) && (figure1.HatchProperties.FillMode != VdConstFill.VdFillModeNull))
                {
                    addVDEXTRAhatch(fig, owner, add67);
                }
            }
        }
        /// <summary>
        /// Writes empty VIEW and UCS tables in the handle-based layout. Each table gets a fresh
        /// handle, owner "0" and an entry count of 0.
        /// </summary>
        private void AddView_UCS()
        {
            // views record
            AddRecord(0, "TABLE");
            AddRecord(2, "VIEW");
            AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
            AddRecord(330, "0");
            AddRecord(100, "AcDbSymbolTable");
            AddRecord(70, "0");

            //no entry
            AddRecord(0, "ENDTAB");

            // ucs records

            AddRecord(0, "TABLE");
            AddRecord(2, "UCS");
            AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
            AddRecord(330, "0");
            AddRecord(100, "AcDbSymbolTable");
            AddRecord(70, "0");
            AddRecord(0, "ENDTAB");
        }
        /// <summary>
        /// R12 form of the empty VIEW and UCS tables, with only type, name and a zero count.
        /// </summary>
        private void AddView_UCS12()
        {
            // views record
            AddRecord(0, "TABLE");
            AddRecord(2, "VIEW");
            AddRecord(70, "0");
            //no entry
            AddRecord(0, "ENDTAB");

            // ucs records

            AddRecord(0, "TABLE");
            AddRecord(2, "UCS");
            AddRecord(70, "0");
            AddRecord(0, "ENDTAB");
        }
        /// <summary>
        /// Writes one paper-space VIEWPORT entity for a layout. Its view direction, target and
        /// twist come from the layout's world-to-view matrix, and its handle is recorded in
        /// viewporthandles under the given name so other output can refer to it.
        /// </summary>
        private void AddViewport(vdLayout lay, string name, int count,string belongs)
        {
            // Maps the layout render mode to group 281: WireFrame 0, HiddenLine 1, FlatShaded 2,
            // FlatShadedWireFrame 3, GouraudShaded 5. Any other mode keeps 0.
            int renderMode = 0;
            if (lay.RenderMode == vdRender.Mode.WireFrame)
            {
                renderMode = 0;
            }
            else if (lay.RenderMode == vdRender.Mode.HiddenLine)
            {
                renderMode = 1;
            }
            else if (lay.RenderMode == vdRender.Mode.FlatShaded)
            {
                renderMode = 2;
            }
            else if (lay.RenderMode == vdRender.Mode.FlatShadedWireFrame)
            {
                renderMode = 3;
            }
            else if (lay.RenderMode == vdRender.Mode.GouraudShaded)
            {
                renderMode = 5;
            }

            gPoint target;
            Vector viewDir;
            double vtwist;
            // MatrixViewProperties breaks World2ViewMatrix into target point, view direction and
            // twist angle, and these feed groups 16–37 and 51.
            MatrixViewProperties(lay.World2ViewMatrix, out target, out viewDir, out vtwist);



            AddRecord(0, "VIEWPORT");
            string hand = new vdHandle(MainDoc.CreateNewHandle()).ToStringValue();
            AddRecord(5, hand);
            // The name/handle pair is stored before any further records, so the handle is known to
            // later sections regardless of what follows.
            viewporthandles.AddItem(new BlkRecord(name, hand));
            // belongs is the owner handle written in group 330.
            AddRecord(330, belongs);
            AddRecord(100, "AcDbEntity");
            // Group 67 = 1 places the viewport in paper space, on layer 0.
            AddRecord(67, "1");
            AddRecord(8, "0");
            AddRecord(100, "AcDbViewport");
            gPoint center = lay.ViewCenter;
            AddRecord(10, center.x);
            AddRecord(20, center.y);
            AddRecord(30, center.z);
            // Width (40) is a fixed value, while height (41) and view height (45) both use
            // ViewSize.
            AddRecord(40, 24.97);
            AddRecord(41, lay.ViewSize);
            AddRecord(68, "1");
            AddRecord(69, "1");
            // The view centre is reused as the display centre (12/22). Snap base, snap spacing and
            // grid spacing are fixed at 0 and 1.
            AddRecord(12, center.x);
            AddRecord(22, center.y);
            AddRecord(13, 0.0);
            AddRecord(23, 0.0);
            AddRecord(14, 1.0);
            AddRecord(24, 1.0);
            AddRecord(15, 1.0);
            AddRecord(25, 1.0);
            AddRecord(16, viewDir.x);
            AddRecord(26, viewDir.y);
            AddRecord(36, viewDir.z);
            AddRecord(17, target.x);
            AddRecord(27, target.y);
            AddRecord(37, target.z);
            AddRecord(42, 50.0);
            AddRecord(43, 0.0);
            AddRecord(44, 0.0);
            AddRecord(45, lay.ViewSize);
            AddRecord(50, 0.0);
            // Twist is converted from radians to degrees for group 51.
            AddRecord(51, Globals.RadiansToDegrees(vtwist));
            AddRecord(72, "1000");
            AddRecord(90, "32800");
            AddRecord(1, "");
            // Group 281 carries the render mode mapped at the top of the method.
            AddRecord(281, renderMode.ToString());
            AddRecord(71, "1");
            AddRecord(74, "0");
            // The UCS origin and X/Y axes (groups 110–132) describe the world system: origin
            // (0,0,0), X (1,0,0), Y (0,1,0).
            AddRecord(110, 0.0);
            AddRecord(120, 0.0);
            AddRecord(130, 0.0);
            AddRecord(111, 1.0);
            AddRecord(121, 0.0);
            AddRecord(131, 0.0);
            AddRecord(112, 0.0);
            AddRecord(122, 1.0);
            AddRecord(132, 0.0);
            AddRecord(79, "0");
            AddRecord(146, 0.0);

        }
        /// <summary>
        /// R12 form of a viewport. The fields after the basic entity groups go into ACAD "MVIEW"
        /// xdata as a brace-wrapped list of 1010/1040/1070 values, in place of subclass groups.
        /// Nothing is written when lay is null.
        /// </summary>
        private void AddViewport12(vdLayout lay, string name, int count, string belongs)
        {
            vdLayout vdl = lay;
            if (vdl != null)
            {
                gPoint target;
                Vector viewDir;
                double vtwist;
                MatrixViewProperties(vdl.World2ViewMatrix, out target, out viewDir, out vtwist);

                AddRecord(0, "VIEWPORT");
                // A handle is written here but, unlike AddViewport, it is not recorded in
                // viewporthandles and no owner group follows.
                AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                AddRecord(67, "1");
                AddRecord(8, "0");
                gPoint center = vdl.ViewCenter;
                AddRecord(10, center.x);
                AddRecord(20, center.y);
                AddRecord(30, center.z);
                AddRecord(40, 24.97);
                AddRecord(41, vdl.ViewSize);
                AddRecord(68, "1");
                AddRecord(69, "1");
                AddRecord(1001, "ACAD");
                AddRecord(1000, "MVIEW");
                AddRecord(1002, "{");
                AddRecord(1070, "16");
                AddRecord(1010, target.x);
                AddRecord(1020, target.y);
                AddRecord(1030, target.z);
                // vtwist is written as MatrixViewProperties returned it, with no degree
                // conversion, followed by view size and centre.
                AddRecord(1040, vtwist);
                AddRecord(1040, vdl.ViewSize);
                AddRecord(1040, vdl.ViewCenter.x);
                AddRecord(1040, vdl.ViewCenter.y);
                AddRecord(1040, 50.0);
                AddRecord(1040, 0.0);
                AddRecord(1040, 0.0);
                AddRecord(1070, "0");
                AddRecord(1070, "1000");
                AddRecord(1070, "1");
                AddRecord(1070, "1");
                AddRecord(1070, "0");
                AddRecord(1070, "0");
                AddRecord(1070, "0");
                AddRecord(1070, "0");
                AddRecord(1040, 0.0);
                AddRecord(1040, 0.0);
                AddRecord(1040, 0.0);
                AddRecord(1040, 1.0);
                AddRecord(1040, 1.0);
                AddRecord(1040, 1.0);
                AddRecord(1040, 1.0);
                AddRecord(1070, "0");
                // The empty inner brace pair is written before the list is closed, so the xdata
                // ends with two braces in a row.
                AddRecord(1002, "{");
                AddRecord(1002, "}");
                AddRecord(1002, "}");

            }
        }
        /// <summary>
        /// Writes the VPORT table with a single *Active entry built from the model layout. That
        /// entry gives a reader the starting view: centre, size, direction, target, twist, lens
        /// length and render mode.
        /// </summary>
        private void Addvport()
        {
            vdLayout lay = MainDoc.Model;

            string strhandle = "";
            int renderMode = 0;
            // Same render mode mapping to group 281 as in AddViewport.
            if (lay.RenderMode == vdRender.Mode.WireFrame)
            {
                renderMode = 0;
            }
            else if (lay.RenderMode == vdRender.Mode.HiddenLine)
            {
                renderMode = 1;
            }
            else if (lay.RenderMode == vdRender.Mode.FlatShaded)
            {
                renderMode = 2;
            }
            else if (lay.RenderMode == vdRender.Mode.FlatShadedWireFrame)
            {
                renderMode = 3;
            }
            else if (lay.RenderMode == vdRender.Mode.GouraudShaded)
            {
                renderMode = 5;
            }
            gPoint target;
            Vector viewDir;
            double vtwist;
            MatrixViewProperties(lay.World2ViewMatrix, out target, out viewDir, out vtwist);

            AddRecord(0, "TABLE");
            AddRecord(2, "VPORT");
            strhandle = new vdHandle(MainDoc.CreateNewHandle()).ToStringValue();
            AddRecord(5, strhandle);
            AddRecord(330, "0");
            AddRecord(100, "AcDbSymbolTable");
            AddRecord(70, "2");
            AddRecord(0, "VPORT");
            AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
            AddRecord(330, strhandle);
            AddRecord(100, "AcDbSymbolTableRecord");
            AddRecord(100, "AcDbViewportTableRecord");
            // *Active covers the whole screen, with lower-left (0,0) and upper-right (1,1) in
            // groups 10–21.
            AddRecord(2, "*Active");
            AddRecord(70, "0");
            AddRecord(10, 0.0);
            AddRecord(20, 0.0);
            AddRecord(11, 1.0);
            AddRecord(21, 1.0);
            AddRecord(12, lay.ViewCenter.x);
            AddRecord(22, lay.ViewCenter.y);
            AddRecord(13, 0.0);
            AddRecord(23, 0.0);
            AddRecord(14, 1.0);
            AddRecord(24, 1.0);
            AddRecord(15, 1.0);
            AddRecord(25, 1.0);
            AddRecord(16, viewDir.x);
            AddRecord(26, viewDir.y);
            AddRecord(36, viewDir.z);
            AddRecord(17, target.x);
            AddRecord(27, target.y);
            AddRecord(37, target.z);
            // View height is ViewSize, aspect ratio is fixed at 1, and the lens length comes from
            // the layout's FocalLength.
            AddRecord(40, lay.ViewSize);
            AddRecord(41, 1.0);
            AddRecord(42, lay.FocalLength);
            AddRecord(43, 0.0);
            AddRecord(44, 0.0);
            AddRecord(50, 0.0);
            // Twist is converted to degrees here, as in AddViewport.
            AddRecord(51, Globals.RadiansToDegrees(vtwist));
            // Groups 71–78 and 65 are fixed view, zoom, icon, snap and grid settings, with nothing
            // taken from the layout.
            AddRecord(71, "0");
            AddRecord(72, "100");
            AddRecord(73, "1");
            AddRecord(74, "3");
            AddRecord(75, "0");
            AddRecord(76, "0");
            AddRecord(77, "0");
            AddRecord(78, "0");
            AddRecord(281, renderMode.ToString());
            AddRecord(65, "1");
            // The UCS of the entry is the world system, written as origin and X/Y axis vectors.
            AddRecord(110, 0.0);
            AddRecord(120, 0.0);
            AddRecord(130, 0.0);
            AddRecord(111, 1.0);
            AddRecord(121, 0.0);
            AddRecord(131, 0.0);
            AddRecord(112, 0.0);
            AddRecord(122, 1.0);
            AddRecord(132, 0.0);
            AddRecord(79, "0");
            AddRecord(146, 0.0);
            AddRecord(0, "ENDTAB");
        }
        /// <summary>
        /// R12 form of the VPORT table, using the same *Active entry but without handles, subclass
        /// markers, render mode or UCS groups.
        /// </summary>
        private void Addvport12()
        {
            vdLayout lay = MainDoc.Model;
            gPoint target;
            Vector viewDir;
            double vtwist;
            MatrixViewProperties(lay.World2ViewMatrix, out target, out viewDir, out vtwist);

            AddRecord(0, "TABLE");
            AddRecord(2, "VPORT");
            AddRecord(70, "2");
            AddRecord(0, "VPORT");
            AddRecord(2, "*Active");
            AddRecord(70, "0");
            AddRecord(10, 0.0);
            AddRecord(20, 0.0);
            AddRecord(11, 1.0);
            AddRecord(21, 1.0);
            AddRecord(12, lay.ViewCenter.x);
            AddRecord(22, lay.ViewCenter.y);
            AddRecord(13, 0.0);
            AddRecord(23, 0.0);
            AddRecord(14, 1.0);
            AddRecord(24, 1.0);
            AddRecord(15, 1.0);
            AddRecord(25, 1.0);
            AddRecord(16, viewDir.x);
            AddRecord(26, viewDir.y);
            AddRecord(36, viewDir.z);
            AddRecord(17, target.x);
            AddRecord(27, target.y);
            AddRecord(37, target.z);
            AddRecord(40, lay.ViewSize);
            AddRecord(41, 1.0);
            AddRecord(42, lay.FocalLength);
            AddRecord(43, 0.0);
            AddRecord(44, 0.0);
            AddRecord(50, 0.0);
            // vtwist goes into group 51 unconverted, as in AddViewport12.
            AddRecord(51, vtwist);
            AddRecord(71, "0");
            AddRecord(72, "100");
            AddRecord(73, "1");
            AddRecord(74, "3");
            AddRecord(75, "0");
            AddRecord(76, "0");
            AddRecord(77, "0");
            AddRecord(78, "0");
            AddRecord(0, "ENDTAB");
        }
    }




}
