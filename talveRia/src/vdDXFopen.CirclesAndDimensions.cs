/*
 * Converts DXF entity records into document figures: AddCircle builds a circle, and AddDim builds
 * a dimension or, for ordinate type codes, a text and a polyline drawn in its place. Both methods
 * follow one pattern: they take the current record, call ReadCurrentRecord repeatedly, let
 * IsCommonProperty claim shared properties, and switch on the group code for the rest until a
 * record with code 0 ends the entity. Points are gathered in entity coordinates and moved to world
 * coordinates after the loop, using a matrix built from the extrusion vector. Each result goes to
 * the layout named through codes 67 or 330 when MainDoc.LayOuts finds it, else to the addto
 * collection. AddDim also attaches dimension blocks from MainDoc.Blocks, or records them in
 * Resolvetypes while blocks are not yet finished.
 */
using System;

using MiviTro.Geometry;
using MiviTro.Professional;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdFigures;
using MiviTro.Serialize;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.Constants;
using Activator = MiviTro.Serialize.Activator;


namespace talveRia
{
    public partial class vdDXFopen
    {
        /// <summary>
        /// Reads one circle's records from the current position and adds the finished vdCircle
        /// either to the layout it names or to addto.
        /// </summary>
        private void AddCircle(vdEntities addto)
        {
            // The center is collected in entity coordinates from codes 10/20/30 and converted only
            // after every record is read, so the result does not depend on whether the extrusion
            // codes come before or after the center.
            gPoint curpoint = new gPoint();
            vdCircle AddedEnt = new vdCircle();
            // The figure is tied to MainDoc and given document defaults before any record is
            // applied, so values read from the file overwrite those defaults.
            AddedEnt.SetUnRegisterDocument(MainDoc);
            AddedEnt.setDocumentDefaults();
            InitFigureValues(AddedEnt);
            string LayOutName = "";
            // aRecord is taken once, and the loop tests aRecord.CodeStr after each
            // ReadCurrentRecord call, so it depends on that call refilling the same Record object.
            Record aRecord = CurrentRecord;
            do
            {
                ReadCurrentRecord();
                // Only records that IsCommonProperty does not handle reach the group-code switch.
                if (!IsCommonProperty(AddedEnt, aRecord, false))
                {
                    switch (aRecord.CodeStr)
                    {
                        case 10:
                            // Parsing uses Activator.GetNumberFormat() rather than the current
                            // culture; a malformed value makes Double.Parse throw, and this method
                            // does not catch it.
                            curpoint.x = Double.Parse(aRecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 20:
                            curpoint.y = Double.Parse(aRecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 30:
                            curpoint.z = Double.Parse(aRecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 40:
                            AddedEnt.Radius = Double.Parse(aRecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 39:
                            AddedEnt.Thickness = Double.Parse(aRecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 210:
                            AddedEnt.ExtrusionVector.x = Double.Parse(aRecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 220:
                            AddedEnt.ExtrusionVector.y = Double.Parse(aRecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 230:
                            AddedEnt.ExtrusionVector.z = Double.Parse(aRecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        // Code 67 with value 1 selects the first layout in MainDoc.LayOuts, but
                        // only if no layout name is set yet. A later 330 record still overrides
                        // it, while a 330 read earlier keeps 67 from changing it.
                        case 67:
                            if (aRecord.ValueStr == "1" && LayOutName == "")
                            {
                                LayOutName = MainDoc.LayOuts[0].Name;
                            }
                            break;
                        // The 330 value is used as the layout name that FindName looks up after
                        // the loop.
                        case 330:
                            LayOutName = aRecord.ValueStr;
                            break;
                        // HasXprops is called again for as long as the current record still
                        // carries code 1001, so consecutive 1001 groups are handled here before
                        // the outer loop continues.
                        case 1001:
                            do
                            {
                                HasXprops(AddedEnt, new double[3], aRecord);
                            }
                            while (aRecord.CodeStr == 1001);
                            break;
                    }
                }
            }
            while (aRecord.CodeStr != 0);
            // ApplyECS2WCS sets up the entity-to-world transform for the circle's extrusion
            // vector, which maps the collected center into world coordinates.
            Matrix TransMatrix = new MiviTro.Geometry.Matrix();
            TransMatrix.ApplyECS2WCS(AddedEnt.ExtrusionVector);
            AddedEnt.Center = TransMatrix.Transform(curpoint);
            // An empty or unknown layout name makes FindName return null, so the circle goes to
            // addto.
            vdLayout MyLayOut = MainDoc.LayOuts.FindName(LayOutName);
            if (MyLayOut != null)
            {
                MyLayOut.Entities.AddItem(AddedEnt);
            }
            else
                addto.AddItem(AddedEnt);
        }
        /// <summary>
        /// Reads one dimension's records and maps the DXF dimension type (code 70) onto a
        /// vdDimension. For ordinate types it adds a vdText and a vdPolyline instead, unless a
        /// block that already holds figures is found.
        /// </summary>
        private void AddDim(vdEntities addto)
        {
            MiviTro.Professional.vdFigures.vdPolyline aPolyLine = null;
            MiviTro.Professional.vdFigures.vdText aText = null;

            // Definition points by group code: FirstDef 10/20/30, LineDef 11/21/31, TextDef
            // 12/22/32, ThirdDef 13/23/33, FourthDef 14/24/34, ArDef1 15/25/35, ArDef2 16/26/36.
            // Each is filled one coordinate at a time and keeps its initial value when its codes
            // are absent.
            gPoint FirstDef = new gPoint();
            gPoint ThirdDef = new gPoint();
            gPoint FourthDef = new gPoint();
            gPoint LineDef = new gPoint();
            gPoint TextDef = new gPoint();
            gPoint ArDef1 = new gPoint();
            gPoint ArDef2 = new gPoint();
            vdDimension AddedEnt = new vdDimension();
            AddedEnt.SetUnRegisterDocument(MainDoc);
            AddedEnt.setDocumentDefaults();
            InitFigureValues(AddedEnt);

            // ExtVector starts as (0,0,1), so a dimension without codes 210/220/230 gets an
            // extrusion along Z.
            Vector ExtVector = new MiviTro.Geometry.Vector(0, 0, 1);
            // When Saveit is true, the text and polyline built for ordinate types are added in
            // place of the dimension.
            bool Saveit = false;
            double ActMeasured = 0;
            double RotAngle = 0;
            double horrotation = 0;
            string LayOutName = "";
            string blockname = "";
            // dimtype holds the raw code 70 value, flag bits included; the switch below lists each
            // base type together with the flag combinations it accepts.
            int dimtype = 0;


            Record aRecord = CurrentRecord;
            do
            {
                ReadCurrentRecord();
                if (!IsCommonProperty(AddedEnt, aRecord, false))
                {
                    switch (aRecord.CodeStr)
                    {
                        case 1:
                            // ConvertString is applied to the text-valued codes 1, 2 and 3 before
                            // they are used.
                            AddedEnt.dimText = (ConvertString(aRecord.ValueStr));
                            break;
                        case 2:
                            blockname = (ConvertString(aRecord.ValueStr));
                            break;
                        case 3:
                            AddedEnt.Style = MainDoc.DimStyles.FindName(ConvertString(aRecord.ValueStr));
                            break;
                        case 70:
                            // int.Parse uses the current culture and throws on a value that is not
                            // an integer.
                            dimtype = int.Parse(aRecord.ValueStr);
                            break;
                        case 10:
                            FirstDef.x = Double.Parse(aRecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 20:
                            FirstDef.y = Double.Parse(aRecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 30:
                            FirstDef.z = Double.Parse(aRecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 11:
                            LineDef.x = Double.Parse(aRecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 21:
                            LineDef.y = Double.Parse(aRecord.ValueStr, Activator.GetNumberFormat());

                            break;
                        case 31:
                            LineDef.z = Double.Parse(aRecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 12:
                            TextDef.x = Double.Parse(aRecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 22:
                            TextDef.y = Double.Parse(aRecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 32:
                            TextDef.z = Double.Parse(aRecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 13:
                            ThirdDef.x = Double.Parse(aRecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 23:
                            ThirdDef.y = Double.Parse(aRecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 33:
                            ThirdDef.z = Double.Parse(aRecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 14:
                            FourthDef.x = Double.Parse(aRecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 24:
                            FourthDef.y = Double.Parse(aRecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 34:
                            FourthDef.z = Double.Parse(aRecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 15:
                            ArDef1.x = Double.Parse(aRecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 25:
                            ArDef1.y = Double.Parse(aRecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 35:
                            ArDef1.z = Double.Parse(aRecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 16:
                            ArDef2.x = Double.Parse(aRecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 26:
                            ArDef2.y = Double.Parse(aRecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 36:
                            ArDef2.z = Double.Parse(aRecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 210:
                            ExtVector.x = Double.Parse(aRecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 220:
                            ExtVector.y = Double.Parse(aRecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 230:
                            ExtVector.z = Double.Parse(aRecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 42:
                            /*****************/
                            /*actual mesaured*/
                            /*****************/
                            ActMeasured = Double.Parse(aRecord.ValueStr, Activator.GetNumberFormat());
                            // Code 42 sets Measurement at once and is also kept in ActMeasured for
                            // the ordinate text.
                            AddedEnt.Measurement = ActMeasured;
                            break;
                        case 50:
                            // Codes 50 and 51 are in degrees; they are converted to radians only
                            // after the loop.
                            RotAngle = Double.Parse(aRecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 51:
                            horrotation = Double.Parse(aRecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 54:
                            double Dummy = Double.Parse(aRecord.ValueStr, Activator.GetNumberFormat());

                            break;
                        case 67:
                            if (aRecord.ValueStr == "1" && LayOutName == "")
                            {
                                LayOutName = MainDoc.LayOuts[0].Name;
                            }
                            break;
                        case 330:
                            LayOutName = aRecord.ValueStr;
                            break;
                        case 1001:
                            do
                            {
                                HasXprops(AddedEnt, new double[3], aRecord);
                            }
                            while (aRecord.CodeStr == 1001);
                            break;


                    }
                }
            }
            while (aRecord.CodeStr != 0);

            // Only LineDef, TextDef and ArDef2 are moved from entity to world coordinates;
            // FirstDef, ThirdDef, FourthDef and ArDef1 are used as read.
            Matrix TransMatrix = new MiviTro.Geometry.Matrix();
            TransMatrix.ApplyECS2WCS(ExtVector);
            LineDef = TransMatrix.Transform(LineDef);
            TextDef = TransMatrix.Transform(TextDef);
            ArDef2 = TransMatrix.Transform(ArDef2);
            // Code 11 becomes the text position for every dimension type.
            AddedEnt.TextPosition = LineDef;
            AddedEnt.ExtrusionVector = ExtVector;
            // 0.017453292519943334 is pi/180, so 90 degrees becomes about 1.5708 radians.
            AddedEnt.HorizontalRotation = horrotation * 0.017453292519943334;

            // Cases group each base type with its flag combinations; for example, rotated 0 comes
            // with 32, 128 and 160 (0+32+128). A value not listed sets no type or definition
            // points here, but the dimension is still added below.
            switch (dimtype)
            {
                case 0:
                case 32:
                case 128:
                case 160:
                    // Rotated and aligned both measure between ThirdDef (13) and FourthDef (14),
                    // with the dimension line through FirstDef (10). Only the rotated form takes
                    // the code 50 angle.
                    AddedEnt.dimType = VdConstDimType.dimRotated;
                    AddedEnt.DefPoint1 = ThirdDef;
                    AddedEnt.DefPoint2 = FourthDef;
                    AddedEnt.LinePosition = FirstDef;
                    AddedEnt.Rotation = RotAngle * 0.017453292519943334;
                    break;
                case 1:
                case 33:
                case 129:
                case 161:
                    AddedEnt.dimType = VdConstDimType.dimAligned;
                    AddedEnt.DefPoint1 = ThirdDef;
                    AddedEnt.DefPoint2 = FourthDef;
                    AddedEnt.LinePosition = FirstDef;
                    break;
                case 2:
                case 34:
                case 130:
                case 162:
                    // Two-line angular: the vertex is where line ThirdDef–FourthDef meets line
                    // FirstDef–ArDef1. ArDef2 (16) sets both the arc radius and which of the four
                    // angles between the lines is measured.
                    AddedEnt.dimType = VdConstDimType.dimAngular3P;
                    double[] angles = new double[4];
                    gPoint intpoint = new gPoint();
                    // When IntersectionLL2D returns 0, no vertex is found; the remaining records
                    // are skipped and the method returns without adding any figure.
                    if (MiviTro.Geometry.Globals.IntersectionLL2D(ThirdDef, FourthDef, FirstDef, ArDef1, intpoint) == 0)
                    {
                        //ERROR
                        while (aRecord.CodeStr != 0)
                        {
                            ReadCurrentRecord();
                        }
                        return;
                    }
                    double end_ang = MiviTro.Geometry.Globals.GetAngle(intpoint, ArDef2);
                    double radius = intpoint.Distance3D(ArDef2);
                    // angles holds each line's direction and its opposite (plus pi, passed through
                    // FixAngle); after sorting, these split the circle into four sectors.
                    angles[0] = MiviTro.Geometry.Globals.GetAngle(FirstDef, ArDef1);
                    angles[1] = MiviTro.Geometry.Globals.FixAngle(angles[0] + 3.1415926535898);
                    angles[2] = MiviTro.Geometry.Globals.GetAngle(ThirdDef, FourthDef);
                    angles[3] = MiviTro.Geometry.Globals.FixAngle(angles[2] + 3.1415926535898);
                    Array.Sort(angles);
                    bool changed = false;
                    // The chosen sector is the one whose start is at or below end_ang and whose
                    // width exceeds end_ang's offset from that start. Example: lines along 0 and
                    // pi/2 give angles 0, pi/2, pi, 3pi/2; end_ang pi/4 matches i=0, so DefPoint3
                    // lies at angle 0 and DefPoint4 at pi/2, each a radius away from the vertex.
                    for (int i = 0; i < 3; i++)
                    {
                        if (end_ang >= angles[i] && (end_ang - angles[i]) < (angles[i + 1] - angles[i]))
                        {
                            AddedEnt.DefPoint3 = gPoint.Polar(intpoint, angles[i], radius);
                            AddedEnt.DefPoint4 = gPoint.Polar(intpoint, angles[i + 1], radius);
                            changed = true;
                            break;
                        }
                    }
                    // No match means end_ang lies past angles[3], in the sector that wraps through
                    // zero; in the example above, end_ang 7pi/4 gives DefPoint3 at 3pi/2 and
                    // DefPoint4 at 0.
                    if (!changed)
                    {
                        AddedEnt.DefPoint3 = gPoint.Polar(intpoint, angles[3], radius);
                        AddedEnt.DefPoint4 = gPoint.Polar(intpoint, angles[0], radius);
                    }
                    AddedEnt.LinePosition = ArDef2;
                    AddedEnt.DefPoint1 = intpoint;
                    break;
                case 3:
                case 35:
                case 131:
                case 163:
                    // Diameter and radial types both take FirstDef (10) as DefPoint1 and ArDef1
                    // (15) as the line position.
                    AddedEnt.dimType = VdConstDimType.dimDiameter;
                    AddedEnt.DefPoint1 = FirstDef;
                    AddedEnt.LinePosition = ArDef1;
                    break;
                case 4:
                case 36:
                case 132:
                case 164:
                    AddedEnt.dimType = VdConstDimType.dimRadial;
                    AddedEnt.DefPoint1 = FirstDef;
                    AddedEnt.LinePosition = ArDef1;
                    break;
                case 5:
                case 37:
                case 133:
                case 165:
                    // Three-point angular: ArDef1 (15) is the vertex, ThirdDef and FourthDef are
                    // the two points, and FirstDef gives the line position.
                    AddedEnt.dimType = VdConstDimType.dimAngular3P;
                    AddedEnt.DefPoint1 = ArDef1;
                    AddedEnt.DefPoint3 = ThirdDef;
                    AddedEnt.DefPoint4 = FourthDef;
                    AddedEnt.LinePosition = FirstDef;
                    break;
                case 6:
                case 38:
                case 70:
                case 102:
                case 134:
                case 166:
                    {
                        // Ordinate types (base 6 with the listed combinations of flags 32 and 64)
                        // build a text of the measurement and a leader polyline from ThirdDef to
                        // FourthDef instead of adding the vdDimension.
                        Saveit = true;
                        MiviTro.Professional.vdPrimaries.vdDimstyle ATempDimStyle = AddedEnt.Style;
                        // ATempDimScale is the style's arrow size, and it sets the leader's jog
                        // offsets below.
                        double ATempDimScale = ATempDimStyle.ArrowSize;
                        short DecimalPrecision = ATempDimStyle.DecimalPrecision;

                        aPolyLine = new vdPolyline();
                        aPolyLine.SetUnRegisterDocument(MainDoc);
                        aPolyLine.setDocumentDefaults();
                        aText = new vdText();
                        aText.SetUnRegisterDocument(MainDoc);
                        aText.setDocumentDefaults();

                        // Text style, height, color and layer are copied from the dimension, and
                        // the text is scaled in X and Y by the dimension's ScaleFactor.
                        aText.Style = MainDoc.TextStyles.FindName(AddedEnt.TextStyle.Name);
                        aText.TextString = ActMeasured.ToString();
                        aText.InsertionPoint = LineDef;
                        aText.Height = AddedEnt.TextHeight;
                        aText.PenColor.OldColorIndex = AddedEnt.TextColor.OldColorIndex;

                        Matrix pm = new Matrix();
                        pm.ScaleMatrix(AddedEnt.ScaleFactor, AddedEnt.ScaleFactor, 1);
                        aText.Transformby(pm);

                        // Explicit dimension text (code 1) replaces the number. Otherwise the
                        // decimal separator becomes a comma and digits past DecimalPrecision are
                        // cut, not rounded: '12.3456' with precision 2 gives apos 2, and 2+1+2=5 <
                        // 7, so the text becomes '12,34'.
                        string dimText = AddedEnt.dimText;
                        if (dimText != "")
                        {
                            aText.TextString = dimText;
                        }
                        else
                        {
                            aText.TextString = aText.TextString.Replace(".", ",");
                            int apos = aText.TextString.IndexOf(',');
                            if (apos != -1 && apos + 1 + DecimalPrecision < aText.TextString.Length)
                                aText.TextString = aText.TextString.Substring(0, apos + 1 + DecimalPrecision);
                        }
                        aText.Layer = MainDoc.Layers.FindName(AddedEnt.Layer.Name);
                        aText.HorJustify = VdConstHorJust.VdTextHCenter;
                        aText.VerJustify = VdConstVerJust.VdTextVBottom;

                        gPoint newpoint = new gPoint();
                        gPoint pnt = new gPoint();


                        // The text box points are taken through the text's ECS matrix, and dist,
                        // the distance between the first two of them, is how far the leader's end
                        // is extended.
                        gPoints points = new gPoints();
                        points.AddRange(aText.TextBox);
                        aText.ECSMatrix.Transform(points);

                        double dist = points[0].Distance2D(points[1]);
                        // Type codes with the 64 flag draw the ordinate along the X axis, so the
                        // text stands vertical and the leader runs along Y; otherwise it runs
                        // along X.
                        if ((dimtype & 64) != 0)
                        {
                            /*****************************/
                            /*Text is vertical*************/
                            /*****************************/
                            aText.Rotation = 1.5707963267949;

                            // When FourthDef lies above ThirdDef, the jog points sit 4 and 2 arrow
                            // sizes below FourthDef and the end moves up by dist; otherwise they
                            // sit above and the end moves down. Example: FourthDef.y 10 with arrow
                            // size 0.18 gives newpoint.y 9.28, pnt.y 9.64 and an end at 10 + dist.
                            if (ThirdDef.y < FourthDef.y)
                            {
                                newpoint.x = ThirdDef.x;
                                newpoint.y = FourthDef.y - ATempDimScale * 4;

                                pnt.x = FourthDef.x;
                                pnt.y = FourthDef.y - ATempDimScale * 2;

                                FourthDef.y += dist;
                            }
                            else
                            {
                                newpoint.x = ThirdDef.x;
                                newpoint.y = FourthDef.y + ATempDimScale * 4;

                                pnt.x = FourthDef.x;
                                pnt.y = FourthDef.y + ATempDimScale * 2;

                                FourthDef.y -= dist;

                            }

                        }
                        else
                        {
                            // The choice is made on the y values, as in the vertical branch, while
                            // the 4- and 2-arrow offsets and the dist extension apply to x.
                            if (ThirdDef.y < FourthDef.y)
                            {
                                newpoint.x = FourthDef.x - ATempDimScale * 4;
                                newpoint.y = ThirdDef.y;

                                pnt.x = FourthDef.x - ATempDimScale * 2;
                                pnt.y = FourthDef.y;

                                FourthDef.x += dist;
                            }
                            else
                            {
                                newpoint.x = FourthDef.x + ATempDimScale * 4;
                                newpoint.y = ThirdDef.y;

                                pnt.x = FourthDef.x + ATempDimScale * 2;
                                pnt.y = FourthDef.y;

                                FourthDef.x -= dist;
                            }

                        }

                        aPolyLine.Layer = MainDoc.Layers.FindName(AddedEnt.Layer.Name);

                        // Vertex order is ThirdDef, the 4-arrow jog point, the 2-arrow point, then
                        // the extended FourthDef; the polyline takes the extension-line color.
                        aPolyLine.VertexList.Add(ThirdDef);
                        aPolyLine.VertexList.Add(newpoint);
                        aPolyLine.VertexList.Add(pnt);
                        aPolyLine.VertexList.Add(FourthDef);
                        aPolyLine.PenColor.OldColorIndex = AddedEnt.ExtLineColor.OldColorIndex;
                        Saveit = true;

                    }
                    break;
            }
            // Type codes above 127 include the 128 flag; such dimensions stop using the default
            // text position and set TextMovement to dimMoveDim.
            if (dimtype > 127)
            {
                AddedEnt.UsingDefaultTextPosition = false;
                AddedEnt.TextMovement = VdConstDimTextMovement.dimMoveDim;
            }

            if (blockname != "")
            {
                // The first character of the code 2 name is dropped and the prefix is added, so a
                // name like "*D5" gives "VD_ANONYM_D5", and a one-character name gives
                // "VD_ANONYM_".
                string anonymname = "VD_ANONYM_" + blockname.Substring(1, blockname.Length - 1);
                // Lookup order: first the name that blockslist maps for this anonymous name, then
                // the anonymous name itself, then the name as read.
                string realblockname = blockslist.SearchList(checkBlocksorLayout.DXFBlock, anonymname, "m_handle", "m_name");
                vdBlock AddBlock = null;
                if (realblockname != null)
                {
                    AddBlock = MainDoc.Blocks.FindName(realblockname);
                }
                if (AddBlock == null)
                    AddBlock = MainDoc.Blocks.FindName(anonymname);
                if (AddBlock == null)
                    AddBlock = MainDoc.Blocks.FindName(blockname);

                if (AddBlock != null)
                {
                    // A block that already has figures is taken out of MainDoc.Blocks, its figures
                    // are translated by TextDef (already in world coordinates), and it becomes the
                    // dimension's UserBlock. Saveit is cleared, so even an ordinate type is then
                    // added as the dimension, and its text and polyline are not added.
                    if (AddBlock.Entities.Count > 0)
                    {
                        MainDoc.Blocks.RemoveItem(AddBlock);
                        Matrix MyMatrix = new Matrix();
                        MyMatrix.ApplyWCS2ECS(ExtVector);
                        MyMatrix.Transform(FirstDef);
                        MyMatrix.IdentityMatrix();
                        MyMatrix.TranslateMatrix(TextDef.x, TextDef.y, TextDef.z);
                        foreach (vdFigure aFigure in AddBlock.Entities)
                        {
                            aFigure.Transformby(MyMatrix);
                        }
                        AddedEnt.UserBlock = AddBlock;
                        Saveit = false;
                    }
                    else
                    {
                        // For an empty block met before the blocks are finished, its figures are
                        // shifted in Z by FirstDef's entity-space height, and a DimensionBlock
                        // entry linking this dimension's handle to the block name is added to
                        // Resolvetypes.
                        if (!FinishedBlocks)
                        {
                            Matrix MyMatrix = new Matrix();
                            MyMatrix.ApplyWCS2ECS(ExtVector);
                            gPoint FirstDefTrans = MyMatrix.Transform(FirstDef);
                            MyMatrix.IdentityMatrix();
                            MyMatrix.TranslateMatrix(0, 0, FirstDefTrans.z);
                            foreach (vdFigure aFigure in AddBlock.Entities)
                            {
                                aFigure.Transformby(MyMatrix);
                            }
                            Resolvetypes.AddItem(new DXFResolve(checkResolve.DimensionBlock, AddedEnt.Handle.ToStringValue(), AddBlock.Name, -1));

                        }
                    }
                }
            }
            // Layout choice mirrors AddCircle: a layout found by LayOutName receives the figures,
            // otherwise addto does.
            if (!Saveit)
            {
                vdLayout MyLayOut1 = MainDoc.LayOuts.FindName(LayOutName);
                if (MyLayOut1 != null)
                {
                    MyLayOut1.Entities.AddItem(AddedEnt);
                }
                else
                    addto.AddItem(AddedEnt);
            }
            else
            {
                // Ordinate output adds the text before the polyline, and AddedEnt itself is not
                // added.
                vdLayout MyLayOut1 = MainDoc.LayOuts.FindName(LayOutName);
                if (MyLayOut1 != null)
                {
                    MyLayOut1.Entities.AddItem(aText);
                    MyLayOut1.Entities.AddItem(aPolyLine);
                }
                else
                {
                    addto.AddItem(aText);
                    addto.AddItem(aPolyLine);
                }
            }
        }
    }
}
