/*
 * Reads group-code/value records and builds dimension styles, ellipses, filled outlines for wide
 * polyline segments, hatch gradient settings and group contents for MainDoc. Each reader shares
 * CurrentRecord with ReadCurrentRecord, reading one record per pass and switching on its numeric
 * code; doubles are parsed with Activator.GetNumberFormat(). AddDimStyle, AddEllipse and AddGroup
 * stop on code 0, while AddGradientData stops after code 470. The text style and arrow block
 * references of a dimension style are queued in Resolvetypes rather than looked up at once.
 * Ellipses and segment outlines go to a layout found by name when one matches, otherwise to the
 * collection passed in.
 */
using System;

using MiviTro.Professional.Constants;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Geometry;
using MiviTro.Serialize;
using MiviTro.Render;
using Activator = MiviTro.Serialize.Activator;

namespace talveRia
{
    public partial class vdDXFopen
    {
         void AddDimStyle()
        {
            // coderecord refers to the same object ReadCurrentRecord refills, so after each call
            // its CodeStr and ValueStr hold the newest record; the loop condition depends on this.
            Record coderecord = CurrentRecord;

            // name2 starts as "VDDIM_DEFAULT", a value the test after the loop treats as having no
            // arrow block name. A style with no code 5, 6 or 7 therefore falls through to the
            // arrow-handle branches.
            string name=(""); string name2 =("VDDIM_DEFAULT"); string namearrow=(""); string namearrow2=("");

            // Defaults are set before any record is read, so codes missing from the input keep
            // these values: decimal units, 0 angular decimals, 2 linear decimals and arrow size
            // 0.18.
            vdDimstyle dimStyle = new vdDimstyle();
            dimStyle.SetUnRegisterDocument(MainDoc);
            dimStyle.setDocumentDefaults();
            dimStyle.DimAunit = AUnits.AUnitType.Decimal;
            dimStyle.DimLunit = LUnits.LUnitType.Decimal;
            dimStyle.DimAdec = 0;
            dimStyle.DecimalPrecision = 2;
            dimStyle.ArrowSize = 0.18;
            bool isblockname = false;
            // Each pass reads a record before dispatching on it. A record with code 0 ends the
            // loop and stays in CurrentRecord for the caller.
            do
            {

                ReadCurrentRecord();
                switch (coderecord.CodeStr)
                {
                    case 2://Style name
                        name = coderecord.ValueStr;
                        dimStyle.Name = name;
                        break;
                    case 3:
                        dimStyle.PostString = coderecord.ValueStr;
                        break;
                    // Codes 5, 6 and 7 all overwrite name2, so the last of them read decides the
                    // candidate arrow block name.
                    case 5:
                    case 6:
                    case 7:
                        name2 = coderecord.ValueStr;
                        break;
                    case 40://Overall scale factor
                        dimStyle.ScaleFactor = Double.Parse(coderecord.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 41:
                        dimStyle.ArrowSize = Double.Parse(coderecord.ValueStr, Activator.GetNumberFormat());
                        // A negative arrow size is replaced by 1 instead of being kept; for
                        // example, -0.5 becomes 1.
                        if (dimStyle.ArrowSize < 0) dimStyle.ArrowSize = 1;
                        break;
                    case 42:
                        dimStyle.ExtLineDist1 = Double.Parse(coderecord.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 44:
                        dimStyle.ExtLineDist2 = Double.Parse(coderecord.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 47:
                        dimStyle.DimTp = Double.Parse(coderecord.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 48:
                        dimStyle.DimTm = Double.Parse(coderecord.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 71://Dimension tolerances generated if nonzero
                        // Integer text is tried first, and text such as "1.0" goes to the double
                        // parse. In both paths only a value equal to 1 turns tolerances on, so 2
                        // gives false.
                        try 
                        {
                            dimStyle.DimTol = (int.Parse(coderecord.ValueStr) == 1);
                        }
                        catch
                        {
                            dimStyle.DimTol =  (Double.Parse(coderecord.ValueStr, Activator.GetNumberFormat()) == 1);
                        }
                        break;
                    case 73://Text horizontal rotation
                        dimStyle.TextHorRotation = (VdConstDimTextHorRot)(int.Parse(coderecord.ValueStr));
                        break;
                    // Codes 75 and 76 write the same flag, true when the value is 0; whichever
                    // comes later in the input decides the result.
                    case 75:
                        dimStyle.ExtLineVisible = (int.Parse(coderecord.ValueStr) == 0);
                        break;
                    case 76:
                        dimStyle.ExtLineVisible = (int.Parse(coderecord.ValueStr) == 0);
                        break;
                    case 77://Text vertical justification
                        dimStyle.TextVerJust = (VdConstDimTextVerJust)(int.Parse(coderecord.ValueStr));
                        break;
                    case 78://Linear zero suppression
                        dimStyle.DimZin = (LUnits.LZeroSuppression)(int.Parse(coderecord.ValueStr));
                        break;
                    case 79://Angular zero suppression
                        dimStyle.DimaZin = (AUnits.AZeroSuppression)(int.Parse(coderecord.ValueStr));
                        break;
                    case 105://Dimension style handle
                        MainDoc.RegisterObjectHandle(dimStyle, new vdHandle(coderecord.ValueStr));
                        break;
                    case 140://Text height
                        dimStyle.TextHeight = Double.Parse(coderecord.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 144://Linear measurements scale factor
                        dimStyle.LinearScaleFactor = Double.Parse(coderecord.ValueStr, Activator.GetNumberFormat());
                        break;
                    // This flag only chooses between namearrow (codes 342/343) and namearrow2
                    // (code 344) in the last arrow branch after the loop.
                    case 173:
                        isblockname = (int.Parse(coderecord.ValueStr ) == 1);
                        break;
                    case 176:
                        dimStyle.DimLineColor.OldColorIndex = fixcolor(short.Parse(coderecord.ValueStr));
                        break;
                    case 177:
                        dimStyle.ExtLineColor.OldColorIndex = fixcolor(short.Parse(coderecord.ValueStr));
                        break;
                    case 178:
                        dimStyle.TextColor.OldColorIndex = fixcolor(short.Parse(coderecord.ValueStr));
                        break;
                    case 179:
                        dimStyle.DimAdec = short.Parse(coderecord.ValueStr);
                        break;
                    case 271:
                        dimStyle.DecimalPrecision = short.Parse(coderecord.ValueStr);
                        break;
                    case 147:
                        dimStyle.TextDist = Double.Parse(coderecord.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 275:
                        dimStyle.DimAunit = (AUnits.AUnitType)int.Parse(coderecord.ValueStr);
                        break;
                    case 277:
                        dimStyle.DimLunit = (LUnits.LUnitType)int.Parse(coderecord.ValueStr);
                        break;
                    case 282:
                        dimStyle.LineIsInvisible = (int.Parse(coderecord.ValueStr) == 1);
                        break;
                    // The text style is queued by handle together with the style name held at this
                    // moment. If code 340 arrives before code 2, the queued name is the one
                    // dimStyle had from its defaults.
                    case 340://Text style handle
                        Resolvetypes.AddItem(new DXFResolve(checkResolve.DimStyleTextStyle, coderecord.ValueStr, dimStyle.Name, -1));
                        break;
                    case 342://1st arrow block handle
                    // Codes 342 and 343 both write namearrow, so the later one wins.
                    case 343:
                        namearrow = coderecord.ValueStr;
                        break;
                    case 344://2nd arrow block handle
                        namearrow2 = coderecord.ValueStr;
                        break;
                    case 1001://Xdata
                        // HasXprops works through an xdata block and leaves a new record in
                        // coderecord. The inner loop repeats while that record starts another 1001
                        // block, and the outer condition then tests the record it stopped on.
                        do
                        {
                            HasXprops(dimStyle, new double[3], coderecord);
                        } while (coderecord.CodeStr  == 1001);
                        break;
                    default:
                        break;
                }

            } while (coderecord.CodeStr != 0);


            // A style that never received code 2 is dropped here, even though code 105 may already
            // have registered its handle.
            if (name != (""))
            {
                // Arrow source priority: a real name2 is resolved through MainDoc.Blocks;
                // otherwise a namearrow2 starting with "*" is queued with the prefix "VD_ANONYM_"
                // (for example "*U5" becomes "VD_ANONYM_*U5"); otherwise flag 173 chooses
                // namearrow2 when false and namearrow when true.
                if ((name2.Trim() != "") && (name2 !=  "VDDIM_DEFAULT") && (name2 != ""))
                    MainDoc.Blocks.AddResolveProperty(dimStyle, "ArrowBlock", name2);
                else if (namearrow2 != "" && namearrow2.StartsWith("*"))
                    Resolvetypes.AddItem(new DXFResolve(checkResolve.DimArrowBlock, "VD_ANONYM_" + namearrow2, name, -1));
                else if (isblockname == false)
                    Resolvetypes.AddItem(new DXFResolve(checkResolve.DimArrowBlock, namearrow2, name, -1));
                else
                    Resolvetypes.AddItem(new DXFResolve(checkResolve.DimArrowBlock, namearrow, name, -1));

                // The style joins DimStyles only after its arrow reference has been queued, and
                // only when it has a name.
                MainDoc.DimStyles.AddItem(dimStyle);
            }
        }
         void AddEllipse(vdEntities addto)
        {
            // Document defaults and InitFigureValues run before reading, so later records override
            // them.
            vdEllipse newEllipse = new vdEllipse();
            newEllipse.SetUnRegisterDocument(MainDoc);
            newEllipse.setDocumentDefaults();

            InitFigureValues(newEllipse);

            // The code 11/21/31 values are used below as a vector from the origin, that is,
            // relative to the center, when length and angle are computed.
            gPoint majorAxis = new gPoint();
            double basestartparam = 0;
            double baseendparam = 0;
            // Despite its name, this holds the minor-to-major ratio from code 40 until it is
            // multiplied by the major length.
            double minorAxis = 0;
            double tempMajorLenght = 0;
            string layoutname = "";
            Record coderecord = CurrentRecord;
            bool wtest;
            Matrix WCS2ECS;
            do
            {
                ReadCurrentRecord();
                // IsCommonProperty gets the first chance at each record; records it takes are not
                // passed to the switch.
                wtest = IsCommonProperty(newEllipse, coderecord, false);
                if (!wtest)
                {
                    switch (coderecord.CodeStr)
                    {
                        case 10://X of the center
                            newEllipse.Center.x = Double.Parse(coderecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 11://X of the end of the major axis
                            majorAxis.x = Double.Parse(coderecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 20://Y of the center
                            newEllipse.Center.y = Double.Parse(coderecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 21://Y of the end of the major axis
                            majorAxis.y = Double.Parse(coderecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 30://Z of the center
                            newEllipse.Center.z = Double.Parse(coderecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 31://Z of the end of the major axis
                            majorAxis.z = Double.Parse(coderecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 39://Thickness
                            newEllipse.Thickness = Double.Parse(coderecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 40://Ratio of the minor axis to the major axis
                            minorAxis = Double.Parse(coderecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 41://Start parameter (this value is 0.0 for a full ellipse)
                            basestartparam = Double.Parse(coderecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 42://End parameter (this value is 2pi for a full ellipse)
                            baseendparam = Double.Parse(coderecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 67:
                            // Value "1" places the ellipse on the first layout, but only if no
                            // code 330 has set a name yet; a later 330 still replaces it.
                            if ((coderecord.ValueStr == "1") && (layoutname == ""))
                                layoutname = MainDoc.LayOuts[0].Name;
                            break;
                        case 210://Extrusion direction (optional)
                            newEllipse.ExtrusionVector.x = Double.Parse(coderecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 220:
                            newEllipse.ExtrusionVector.y = Double.Parse(coderecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 230:
                            newEllipse.ExtrusionVector.z = Double.Parse(coderecord.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 330:
                            // The value is used as-is as a layout name for FindName after the
                            // loop.
                            layoutname = coderecord.ValueStr;
                            break;
                        case 1001://Xdata
                            do
                            {
                                HasXprops(newEllipse, new double[3], coderecord);
                            } while (coderecord.CodeStr == 1001);
                            break;

                        default:
                            break;
                    }
                }
            } while (coderecord.CodeStr != 0);

            // The matrix is built as the ECS-to-WCS transform of the extrusion vector and then
            // inverted, so the major axis is expressed in the ellipse's own plane, where
            // MajorAngle is measured from the origin.
            WCS2ECS = new Matrix();

            WCS2ECS.ApplyECS2WCS(newEllipse.ExtrusionVector);

            WCS2ECS.Invert();

            majorAxis = WCS2ECS.Transform(majorAxis);
            // Major length is the length of the transformed axis vector; for example, a vector
            // (3,4,0) gives 5.
            tempMajorLenght = majorAxis.Distance3D(new gPoint(0, 0, 0));

            newEllipse.MinorLength = 0;
            newEllipse.MajorLength = tempMajorLenght;
            newEllipse.MajorAngle = Globals.GetAngle(new gPoint(0, 0, 0), majorAxis);

            // The ratio becomes an absolute length, so ratio 0.5 on a major length of 4 gives a
            // minor length of 2.
            newEllipse.MinorLength = minorAxis * newEllipse.MajorLength;

            gPoint endp = new gPoint(0, 0, 0);
            gPoint startp = new gPoint(0, 0, 0);

            // Parameters are turned into angles through the point (a·cos t, b·sin t). With a=4,
            // b=2 and t=π/4 the point is (2.828,1.414), whose angle is about 0.4636 rather than
            // π/4. A missing code 42 leaves the end parameter at 0.
            endp.x = Math.Cos(baseendparam) * newEllipse.MajorLength;
            endp.y = Math.Sin(baseendparam) * newEllipse.MinorLength;

            startp.x = Math.Cos(basestartparam) * newEllipse.MajorLength;
            startp.y = Math.Sin(basestartparam) * newEllipse.MinorLength;

            newEllipse.StartAngle = Globals.FixAngle(Globals.GetAngle(new gPoint(0, 0, 0), startp));
            newEllipse.EndAngle = Globals.FixAngle(Globals.GetAngle(new gPoint(0, 0, 0), endp));

            // When no layout matches the collected name, including when none was read, the ellipse
            // goes into addto.
            vdLayout onLayout = MainDoc.LayOuts.FindName(layoutname);
            if (onLayout != null)
                onLayout.Entities.AddItem(newEllipse);
            else
                addto.AddItem(newEllipse);
        }
        /// <summary>
        /// Builds one solid-filled outline covering a segment from vertex1 to vertex2 whose width
        /// changes from startwidth to endwidth, placed on the layout named by hand or else in
        /// addto.
        /// </summary>
        void addextrapol(double startwidth, double endwidth, Vertex vertex1, Vertex vertex2, vdPolyline poly, string hand, vdEntities addto)
        {
            double angl = 0;
            vdPolyline tempPol = new vdPolyline();
            tempPol.SetUnRegisterDocument(MainDoc);
            tempPol.setDocumentDefaults();

            // The outline takes its properties from the source polyline before the fill is set.
            tempPol.MatchProperties(poly, null);

            angl = Globals.GetAngle(vertex1, vertex2);

            // Each end is offset perpendicular to the segment by half its width; point1 and point3
            // lie on the left, point2 and point4 on the right.
            gPoint point1 = gPoint.Polar(vertex1, angl + (Math.PI / 2), startwidth / 2);
            gPoint point2 = gPoint.Polar(vertex1, angl - (Math.PI / 2), startwidth / 2);

            gPoint point3 = gPoint.Polar(vertex2, angl + (Math.PI / 2), endwidth / 2);
            gPoint point4 = gPoint.Polar(vertex2, angl - (Math.PI / 2), endwidth / 2);

            // Vertices go around the outline (start-left, start-right, end-right, end-left) so the
            // edges do not cross. A zero width at one end collapses it to one point, which makes a
            // triangle. For example, (0,0) to (10,0) with widths 2 and 0 gives (0,1), (0,-1),
            // (10,0).
            if (!Globals.AreEqual(startwidth, 0, equality))
            {
                tempPol.VertexList.Add(point1);
                tempPol.VertexList.Add(point2);
            }
            else
            {
                tempPol.VertexList.Add(point1);
            }
            if (!Globals.AreEqual(endwidth, 0, equality))
            {
                tempPol.VertexList.Add(point4);
                tempPol.VertexList.Add(point3);
            }
            else
                tempPol.VertexList.Add(point3);


            tempPol.HatchProperties = new vdHatchProperties();
            tempPol.HatchProperties.FillMode = VdConstFill.VdFillModeSolid;
            // The fill color index comes from the source polyline's pen color.
            tempPol.HatchProperties.FillColor.OldColorIndex = poly.PenColor.OldColorIndex;

            vdLayout onLayout = MainDoc.LayOuts.FindName(hand);
            if (onLayout != null)
                onLayout.Entities.AddItem(tempPol);
            else
                addto.AddItem(tempPol);

        }

        void AddGradientData(vdPolyhatch myhatch)
        {
            Record coderecord = CurrentRecord;
            // num comes from the record current when the method is entered; a value of 0 later
            // forces the gradient type to none.
            int num = int.Parse(coderecord.ValueStr);

            // A missing hatch property set is created as solid fill, and the boundary is switched
            // off in every case.
            if (myhatch.HatchProperties == null) myhatch.HatchProperties = new vdHatchProperties(VdConstFill.VdFillModeSolid);
            myhatch.HatchProperties.DrawBoundary = false;
            // These flags route the first code 63 and the first code 421 to FillColor and any
            // later ones to gradientColor2. The two flags are tracked separately for index and
            // true colors.
            bool col1befor = true;
            bool col1befor2 = true;
            string gradtype = "";
            do
            {
                ReadCurrentRecord();
                
                switch (coderecord.CodeStr)
                {
                    case 452:
                        // The tint is parsed but not stored; the parse still throws on text that
                        // is not an integer.
                        int.Parse(coderecord.ValueStr);//Color tint value
                        break;
                    case 460:
                        myhatch.HatchProperties.gradientAngle = Double.Parse(coderecord.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 470:
                        gradtype = coderecord.ValueStr.ToUpper();
                        // Names are compared upper-cased. CYLINDER falls back to linear, CURVED to
                        // hemispherical, INVCURVED to invhemispherical, and any unknown name to
                        // linear.
                        if(gradtype== "LINEAR")
                            myhatch.HatchProperties.gradientTypeProp = vdGdiPenStyle.GradientType.linear;
                        else if(gradtype == "SPHERICAL")
                            myhatch.HatchProperties.gradientTypeProp =  vdGdiPenStyle.GradientType.spherical;
                        else if(gradtype == "INVSPHERICAL")
                            myhatch.HatchProperties.gradientTypeProp =   vdGdiPenStyle.GradientType.invspherical;
                        else if(gradtype == "HEMISPHERICAL")
                            myhatch.HatchProperties.gradientTypeProp =   vdGdiPenStyle.GradientType.hemispherical;
                        else if(gradtype == "INVHEMISPHERICAL")
                            myhatch.HatchProperties.gradientTypeProp =   vdGdiPenStyle.GradientType.invhemispherical;
                        else if(gradtype == "CYLINDER")
                            myhatch.HatchProperties.gradientTypeProp =   vdGdiPenStyle.GradientType.linear;
                        else if(gradtype == "INVCYLINDER")
                            myhatch.HatchProperties.gradientTypeProp =   vdGdiPenStyle.GradientType.invlinear;
                        else if(gradtype == "CURVED")
                            myhatch.HatchProperties.gradientTypeProp = vdGdiPenStyle.GradientType.hemispherical;
                        else if(gradtype == "INVCURVED")
                            myhatch.HatchProperties.gradientTypeProp =   vdGdiPenStyle.GradientType.invhemispherical;
                        else
                            myhatch.HatchProperties.gradientTypeProp =   vdGdiPenStyle.GradientType.linear;

                        // This runs after the type is parsed, so num == 0 overrides whatever type
                        // code 470 named.
                        if (num == 0) myhatch.HatchProperties.gradientTypeProp =    vdGdiPenStyle.GradientType.none;
                        break;
                    case 63://Color value (version R13 or later) or zero
                        if(col1befor)
                        {
                            myhatch.HatchProperties.FillColor.OldColorIndex = fixcolor(short.Parse(coderecord.ValueStr));
                            col1befor = false;
                        }
                        else
                            myhatch.HatchProperties.gradientColor2.OldColorIndex = fixcolor(short.Parse(coderecord.ValueStr));

                        break;
                    case 421://True color value
                        // The true color is packed as 0xRRGGBB; for example, 16711935 (0xFF00FF)
                        // gives red 255, green 0 and blue 255.
                        int num2 = int.Parse(coderecord.ValueStr);
                        if(col1befor2)
                        {
                            myhatch.HatchProperties.FillColor.ColorFlag = vdColor.ColorType.TrueColor;
                            myhatch.HatchProperties.FillColor.Red = (byte)(num2 >> 16 & (255));
                            myhatch.HatchProperties.FillColor.Green = (byte)(num2 >> 8 & (255));
                            myhatch.HatchProperties.FillColor.Blue = (byte)(num2 & (255));
                            col1befor2 = false;
                        }
                        else
                        {
                            myhatch.HatchProperties.gradientColor2.ColorFlag = vdColor.ColorType.TrueColor;
                            myhatch.HatchProperties.gradientColor2.Red = (byte)(num2 >> 16 & (255));
                            myhatch.HatchProperties.gradientColor2.Green = (byte)(num2 >> 8 & (255));
                            myhatch.HatchProperties.gradientColor2.Blue = (byte)(num2 & (255));
                        }
                        break;
                    default:
                        break;
                }

            } while (coderecord.CodeStr != 470);
        }
        /// <summary>
        /// Updates an existing group in MainDoc.Groups, found by the handle in code 5; no new group
        /// is created here.
        /// </summary>
        void AddGroup()
        {
            vdGroup tempgroup=null ;
            Record coderecord = CurrentRecord;

            do
            {
                ReadCurrentRecord();

                switch (coderecord.CodeStr)
                {
                    case 5:
                        string handlestr = coderecord.ValueStr;
                        foreach(vdGroup mygr in MainDoc.Groups )
                        {
                            if (mygr.Handle.ToStringValue() == handlestr)
                            {
                                tempgroup = mygr;
                                // This break leaves only the foreach; the switch case continues
                                // with the null check below.
                                break;
                            }
                        }
                        // When no group matches the handle the method returns at once, and the
                        // rest of this object's records stay unread here.
                        if (tempgroup == null) return;
                        break;

                    case 70:
                       if(coderecord.ValueStr.Trim()=="1")
                            tempgroup.Deleted=true;
                        break;
                    case 71:
                        if (tempgroup != null)
                            tempgroup.Selectable = (coderecord.ValueStr.Trim() == "1");
                        break;
                    case 300:
                        if(tempgroup!=null)
                            tempgroup.Description = ConvertString(coderecord.ValueStr);

                        break;
                    case 340:
                        if (tempgroup != null)
                        {
                            // Handles that cannot be found, or that point to objects other than
                            // figures, give null through the as-cast and are skipped.
                            vdFigure tempfig = MainDoc.FindFromHandle(new vdHandle(coderecord.ValueStr), typeof(vdFigure)) as vdFigure;
                            if(tempfig!=null)
                                tempgroup.AddItem(tempfig);
                        }
                        break;
                    default:
                        break;
                }


            } while (coderecord.CodeStr != 0);
       
        }
    }
}
