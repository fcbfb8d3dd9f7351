/*
 * Writes the ENTITIES section of a DXF export, plus the records for viewport entities and hatch
 * boundaries. addentities12 walks a figure collection and classifies each undeleted figure with
 * GetFigureType. It hands each one to a per-type writer, then appends the paper-space layout's
 * viewport and entities before closing the section. The viewport writers get the view direction,
 * world X axis and twist from the viewport's world-to-view matrix through MatrixViewProperties.
 * All output goes through AddRecord as group-code/value pairs in call order, so the order of calls
 * inside each method is the layout of the written record.
 */
using System;
using MiviTro.Render;
using MiviTro.Geometry;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdObjects;


namespace talveRia
{
    public partial class vdDXFSAVE
    {
     
        /// <summary>
        /// Writes a complete ENTITIES section, passing owner and add67 unchanged to every per-type
        /// writer. Figures classified as polyhatch or image produce no records here, and unknown
        /// figures go through the same proxy writer as Proxy figures.
        /// </summary>
        private void addentities12(vdEntities FromWhere, string owner,bool add67)
        {
            // id is the running viewport number passed to the viewport and proxy writers. It
            // starts at 1 and advances only after a viewport, so two viewports get 1 and 2, and a
            // proxy written after them gets 3.
            int id=1;
            AddRecord(0, "SECTION"); //entities section

            AddRecord(2, "ENTITIES");
            foreach (vdFigure entity in FromWhere)
            {
                // Progress ticks for every item in the collection, deleted figures included,
                // because it runs before the Deleted check.
                MainDoc.MeterProgress.Progress();
                if (entity.Deleted) continue;
                // The switch dispatches on the classified figure type, not on the .NET type; a
                // figure type with no case here writes nothing.
                figuretype figType= GetFigureType(entity);
                switch (figType)
                {
                    case figuretype.line:
                        AddLine12(entity, owner, add67);
                        break;
                    case figuretype.circle:
                        AddCircle12(entity, owner, add67);
                        break;
                    case figuretype.arc:
                        AddArc12(entity, owner, add67);
                        break;
                    case figuretype.ellipse:
                        AddEllipse12(entity, owner, add67);
                        break;
                    case figuretype.polyline:

                        AddPolyline12(entity, owner, add67);

                        break;
                    case figuretype.text:
                        AddText12(entity, owner, add67);
                        break;
                    case figuretype.Mtext:
                        AddMtext12(entity, owner, add67);
                        break;
                    case figuretype.dimension:
                        AddDimension12(entity, owner, add67);
                        break;
                    case figuretype.insert:
                        AddInsert12(entity, owner, add67);
                        break;
                    case figuretype.attrib:
                    case figuretype.attdef:
                        AddAttrib12(entity, owner, add67);

                        break;
                    // Hatch and image figures are left out of this section entirely.
                    case figuretype.polyhatch:
                    
                        break;
                    case figuretype.image:
                        break;
                    case figuretype.rect:
                        AddRect12(entity, owner, add67);
                        break;
                    case figuretype.point:
                        AddPoint12(entity, owner, add67);
                        break;
                    case figuretype.vd3dface:

                        Add3DFace12(entity, owner, add67);


                        break;
                    case figuretype.polyface:
                        AddPolyface12(entity, owner, add67);
                        break;
                    case figuretype.viewport:
                        AddEntityViewport12(entity, owner, id, add67);
                        id++;
                        break;
                    case figuretype.Proxy:
                        AddProxyEntity12(entity, owner,id, add67);
                        break;
                    case figuretype.unknown:
                        AddProxyEntity12(entity, owner,id, add67);
                        break;

                }
            }
            //saveviewport
            vdLayout actLayOut = MainDoc.ActiveLayOut;
            // When the active layout is named model (compared case-insensitively), LayOuts[0] is
            // used instead, so the paper-space records come from that layout.
            if (actLayOut.Name.ToLower () =="model")actLayOut = MainDoc.LayOuts[0];


            {
                // The paper-space block handle is looked up by name in the block table and is the
                // owner of both the layout viewport and the layout's entities.
                string blkName = "*Paper_Space";
                string btr = this.BlockHandles.FindHandleFromBlockTable(blkName);

                // The layout's own viewport is written before its entities, numbered 0, and
                // addblkentities receives true for the layout's entities.
                AddViewport12(actLayOut, blkName, 0, btr);
                addblkentities(actLayOut.Entities, btr, true);

            }
            // ENDSEC follows the paper-space entities, so they sit inside the same ENTITIES
            // section as the figures from FromWhere.
            AddRecord(0, "ENDSEC");
        }

        /// <summary>
        /// Writes a VIEWPORT entity in the AcDbViewport layout and writes nothing when the figure
        /// is not a vdViewport. count is the viewport number: 69 receives it and 68 receives count
        /// + 1, so count 1 gives 68 = 2 and 69 = 1.
        /// </summary>
        private void AddEntityViewport(MiviTro.Professional.vdPrimaries.vdFigure entity, string owner, int count, bool add67)
        {
            vdViewport viewport = entity as vdViewport;
            if (viewport != null)
            {
                int icount = count + 1;
                gPoint WorldX;
                Vector vZ; double angle;
                // MatrixViewProperties splits the world-to-view matrix into the world X direction,
                // the view direction vZ and a twist angle in radians. vZ goes to 16/26/36 and
                // WorldX goes to 17/27/37.
                MatrixViewProperties(viewport.World2ViewMatrix, out WorldX, out vZ, out angle);
                

                AddRecord(0, "VIEWPORT"); 
                addcommonproperties(viewport, owner, "AcDbViewport", add67,"");
                gPoint center = viewport.Center;
                AddRecord(10, center.x);
                AddRecord(20, center.y);
                AddRecord(30, center.z);
                AddRecord(40, viewport.Width);
                AddRecord(41, viewport.Height);
                AddRecord(68, icount.ToString());
                AddRecord(69, count.ToString());
                gPoint pt = viewport.ViewCenter;
                AddRecord(12, pt.x);
                AddRecord(22, pt.y);
                // The pairs 13/23 to 15/25 and codes 42 to 44 are fixed constants. Only center,
                // size, view center, direction, view height (45) and twist vary with the viewport.
                AddRecord(13, 0);
                AddRecord(23, 0);
                AddRecord(14, 1);
                AddRecord(24, 1);
                AddRecord(15, 0);
                AddRecord(25, 0);
                AddRecord(16, vZ.x);
                AddRecord(26, vZ.y);
                AddRecord(36, vZ.z);
                AddRecord(17, WorldX.x);
                AddRecord(27, WorldX.y);
                AddRecord(37, WorldX.z);
                AddRecord(42, 0);
                AddRecord(43, 0);
                AddRecord(44, 0);
                AddRecord(45, viewport.ViewSize);
                AddRecord(50, 0);
                // The twist is converted from radians to degrees, so a twist of π/2 is written as
                // 90.
                AddRecord(51, Globals.RadiansToDegrees(angle));
                AddRecord(72, "100");

                // Each frozen layer name is resolved against the document layers and written as a
                // 331 handle; names with no matching layer are skipped.
                foreach (string lrName in viewport.FrozenLayerList)
                {
                    vdLayer lay=MainDoc.Layers.FindName (lrName);
                    if (lay != null) AddRecord(331, lay.Handle.ToStringValue());
                }
                // The 340 clip-object handle is written only when ClipObj is set, and the 90 value
                // differs between the clipped and unclipped cases.
                if (viewport.ClipObj != null)
                {
                    AddRecord(90, "98336");
                    AddRecord(340, viewport.ClipObj.Handle.ToStringValue());
                }
                else AddRecord(90, "32800");
                AddRecord(1, "");
                // Render modes map to 281 as Wire2d 0, Wire3d 1, Hide 2, Shade 3 and ShadeOn 5;
                // any other mode keeps the default 0.
                int rm = 0;
                if (viewport.RenderMode == vdRender.Mode.Wire2d)
                    rm = 0;
                else if (viewport.RenderMode == vdRender.Mode.Wire3d)
                    rm = 1;
                else if (viewport.RenderMode == vdRender.Mode.Hide)
                    rm = 2;
                else if (viewport.RenderMode == vdRender.Mode.Shade)
                    rm = 3;
                else if (viewport.RenderMode == vdRender.Mode.ShadeOn)
                    rm = 5;
                AddRecord(281, rm.ToString());
                AddRecord(71, "0");
                AddRecord(74, "0");


                // The UCS is written as origin (0,0,0), X axis (1,0,0) and Y axis (0,1,0) through
                // codes 110 to 132, which is the world coordinate system.
                AddRecord(110, 0);
                AddRecord(120, 0);
                AddRecord(130, 0);

                AddRecord(111, 1);
                AddRecord(121, 0);
                AddRecord(131, 0);

                AddRecord(112, 0);
                AddRecord(122, 1);
                AddRecord(132, 0);

                AddRecord(79, "0");
                AddRecord(146, 0);

                
            

            }
        }
    /// <summary>
    /// Older-format variant of the viewport writer. It writes the common properties, center, size
    /// and the 68/69 numbers (count + 1 and count). The view settings then go out as ACAD extended
    /// data inside an MVIEW brace group rather than as entity group codes.
    /// </summary>
    private void AddEntityViewport12(MiviTro.Professional.vdPrimaries.vdFigure entity, string owner, int count, bool add67)
        {
            vdViewport viewport = entity as vdViewport;
            if (viewport != null)
            {
                int icount=count+1;
                gPoint WorldX;
                Vector vZ; double angle;
                MatrixViewProperties(viewport.World2ViewMatrix, out WorldX, out vZ, out angle);

                AddRecord(0, "VIEWPORT"); //VIEWPORT section
                addcommonproperties12(viewport, owner,add67);
                gPoint center = viewport.Center;
                AddRecord(10, center.x);
                AddRecord(20, center.y);
                AddRecord(30, center.z);
                AddRecord(40, viewport.Width);
                AddRecord(41, viewport.Height);
                AddRecord(68, icount.ToString());
                AddRecord(69, count.ToString());

                // The extended data opens with the application name ACAD and the 1000 string
                // MVIEW. Each 1002 { must be matched by a 1002 } for the groups to nest.
                AddRecord(1001, "ACAD");
                AddRecord(1000, "MVIEW");
                AddRecord(1002, "{");
                AddRecord(1070, "16");
                AddRecord(1010, WorldX.x);
                AddRecord(1020, WorldX.y);
                AddRecord(1030, WorldX.z);
                // Here the twist goes out in radians, as MatrixViewProperties returns it, followed
                // by the view height and the view center x and y.
                AddRecord(1040, angle);
                AddRecord(1040, viewport.ViewSize);
                AddRecord(1040, viewport.ViewCenter.x);
                AddRecord(1040, viewport.ViewCenter.y);
                AddRecord(1040, 0);
                AddRecord(1040, 0);
                AddRecord(1040, 0);

                AddRecord(1070, "0");
                AddRecord(1070, "1000");
                AddRecord(1070, "0");
                AddRecord(1070, "1");
                AddRecord(1070, "0");
                AddRecord(1070, "0");
                AddRecord(1070, "0");
                AddRecord(1070, "0");



                AddRecord(1040, 0);
                AddRecord(1040, 0);
                AddRecord(1040, 0);
                AddRecord(1040, 1);
                AddRecord(1040, 1);
                AddRecord(1040, 1);
                AddRecord(1040, 1);
                AddRecord(1070, "0");
                // An empty inner brace pair is opened and closed before the outer group is closed,
                // so the data ends with two closing braces in a row.
                AddRecord(1002, "{");

                AddRecord(1002, "}");

                AddRecord(1002, "}");
            }
        }
        /// <summary>
        /// Writes the gradient-fill group codes of a hatch: a method name chosen from the gradient
        /// type, the angle, and two color stops. Horizontal and Invalid both give LINEAR with the
        /// angle unchanged.
        /// </summary>
        private void addGradientData(vdHatchProperties vdHatchProperties)
        {
            double gradientAngle = vdHatchProperties.gradientAngle;
            string Method = "LINEAR";
            switch (vdHatchProperties.gradientTypeProp)
            {
                case vdGdiPenStyle.GradientType.Invalid:
                    break;
                case vdGdiPenStyle.GradientType.Horizontal:
                    Method = "LINEAR";
                    break;
                case vdGdiPenStyle.GradientType.Spherical:
                    Method = "SPHERICAL";
                    break;
                case vdGdiPenStyle.GradientType.Vertical:
                    Method = "LINEAR";
                    // Vertical is written as LINEAR turned by π radians; for example, an angle of
                    // 0.5 becomes about 3.6416.
                    gradientAngle += Math.PI;
                    break;
                case vdGdiPenStyle.GradientType.InvSpherical:
                    Method = "INVSPHERICAL";
                    break;
                case vdGdiPenStyle.GradientType.Hemispherical:
                    Method = "HEMISPHERICAL";
                    break;
                case vdGdiPenStyle.GradientType.InvHemispherical:
                    Method = "INVHEMISPHERICAL";
                    break;

     
            }

            // The angle is written in radians as stored. Each color stop is a 463 position (0.0,
            // then 1.0), a 63 color index and a 421 RGB value.
            AddRecord(450, "1");
            AddRecord(451, "0");
            AddRecord(460, gradientAngle);
            AddRecord(461, "0.0");
            AddRecord(452, "0");
            AddRecord(462, "0.0");
            AddRecord(453, "2");
            AddRecord(463, "0.0");
            AddRecord(63, fixColor(vdHatchProperties.FillColor));
            AddRecord(421, GetRGB(vdHatchProperties.FillColor));
            AddRecord(463, "1.0");
            // A ByBlock or ByLayer second color is replaced by the active render's background
            // color, so 63 and 421 get concrete values. Its Palette is assigned before fixColor
            // and GetRGB read it.
            if (vdHatchProperties.gradientColor2.ByBlock || vdHatchProperties.gradientColor2.ByLayer)
            {
               MiviTro.Professional.vdObjects.vdColor clr = new MiviTro.Professional.vdObjects.vdColor(MainDoc.ActiveRender.BkColor);
                clr.Palette = MainDoc.Palette;
                AddRecord(63, fixColor(clr));
                AddRecord(421, GetRGB(clr));
            }
            else
            {
                AddRecord(63, fixColor(vdHatchProperties.gradientColor2));
                AddRecord(421, GetRGB(vdHatchProperties.gradientColor2));
            }
            // The method name is written last, after both color stops.
            AddRecord(470, Method);
        }

        /// <summary>
        /// Writes the entity header of a hatch, using a handle supplied by the caller. The subclass
        /// marker acdb is written last, so the hatch-specific records the caller adds follow it.
        /// </summary>
        private void addhatchcommonproperties(vdFigure entity, string owner, string acdb, string handle,bool add67)
        {
            IvdHatchFigure hatch = entity as IvdHatchFigure;
            AddRecord(5, handle);
            AddRecord(330, owner);
            AddRecord(100, "AcDbEntity");
            // The 67 record is written only when add67 is true and owner differs from
            // generalhandle.
            if (generalhandle != owner && add67)
            {
                AddRecord(67, "1");
            }
            // The layer name passes through StringToDXF, and a 6 linetype record appears only when
            // the linetype is not ByLayer.
            AddRecord(8, StringToDXF(entity.Layer.Name)); //Layer  

            if (!entity.LineType.IsByLayer())
            {
                AddRecord(6, GetLineTypeName(entity.LineType));
            }
            if (hatch != null)
            {
                // A ByBlock fill color is replaced by the entity's pen color in 62; any other fill
                // color is written as it is.
                if (hatch.HatchProperties.FillColor.ByBlock == true)
                {
                    AddRecord(62, fixColor(entity.PenColor));
                }
                else
                {
                    AddRecord(62, fixColor(hatch.HatchProperties.FillColor));
                }
            }
            // The 420 true-color record is added only for ARGB fill colors, and only when version
            // is above 2003.
            if ((int)hatch.HatchProperties.FillColor.ColorFlag == (int)VdConstColor.ByARGB && version > 2003)
            {
                AddRecord(420, GetRGB(hatch.HatchProperties.FillColor));
            }
            // A lineweight that casts to -1 is omitted. Otherwise 370 receives the int's hash
            // code, which for an int is the value itself.
            if (((int)entity.LineWeight) != -1)
                AddRecord(370, ((int)entity.LineWeight).GetHashCode().ToString());
            AddRecord(100, acdb);
        }

        /// <summary>
        /// Older-format hatch header: the handle comes from the entity, and the layer name is
        /// written without StringToDXF. No 330 owner or 100 subclass records are written.
        /// </summary>
        private void addhatchcommonproperties12(vdFigure entity, string owner,bool add67)
        {
            IvdHatchFigure hatch = entity as IvdHatchFigure;
            AddRecord(5, entity.Handle.ToStringValue());
            if (generalhandle != owner && add67)
            {
                AddRecord(67, "1");
            }
            AddRecord(8, entity.Layer.Name); //Layer
            if (!entity.LineType.IsByLayer())
                AddRecord(6, entity.LineType.Name);
            // The 62 color record is written only for hatch figures, with the same
            // ByBlock-to-pen-color substitution as addhatchcommonproperties.
            if (hatch != null)
                if (hatch.HatchProperties.FillColor.ByBlock == true)
                {
                    AddRecord(62, fixColor(entity.PenColor));
                }
                else
                {
                    AddRecord(62, fixColor(hatch.HatchProperties.FillColor));
                }

        }
        /// <summary>
        /// Writes one hatch boundary loop for a single figure, using the normal ev. Circles, arcs
        /// and ellipses become edge loops (92 = 0), and polylines and rectangles become polyline
        /// loops (92 = 2). Any other figure type writes only the trailing 97 record.
        /// </summary>
        private void AddHatchCurves(vdFigure entity, Vector ev)
        {
            Vertexes vertexes;
            vdEllipse ellipse;
            int loadedge;
            gPoint pt, pt2;

            figuretype entityType = GetFigureType(entity);
            gPoint vertex = new gPoint();
            Matrix ecs = new Matrix();
            // ecs maps world points into the entity coordinate system of ev; it transforms the
            // circle, arc and ellipse centers.
            ecs.ApplyWCS2ECS(ev);

            vdCircle circle;
            vdArc arc;
            gPoint arcend;
            double angle;
            vdPolyline pline;
            bool hasBulges;
            Vertexes tmpVertices;
            vdRect rect;
            gPoints vt;
            Vertexes vts;
            gPoint pttemp;
            double m;
            double a2, a3;
            switch (entityType)
            {
                case figuretype.circle:
                    circle = entity as vdCircle;
                    // A circle becomes two arc edges, 0° to 180° and 180° to 360°, that share the
                    // transformed center and radius, so 93 is 2.
                    AddRecord(92, "0");
                    AddRecord(93, "2");
                    AddRecord(72, "2");
                    vertex = ecs.Transform(circle.Center);
                    AddRecord(10, vertex.x);
                    AddRecord(20, vertex.y);
                    AddRecord(40, circle.Radius);
                    AddRecord(50, 0d);
                    AddRecord(51, 180d);
                    AddRecord(73, "1");
                    AddRecord(72, "2");
                    AddRecord(10, vertex.x);
                    AddRecord(20, vertex.y);
                    AddRecord(40, circle.Radius);
                    AddRecord(50, 180d);
                    AddRecord(51, 360d);
                    AddRecord(73, "1");

                    break;
                case figuretype.arc:
                    // An arc becomes a closed sector of three edges: a line from the center to the
                    // start point, the arc, and a line from the end point back to the center. For
                    // center (0,0), radius 2, start 0 and end π/2 this gives (0,0)-(2,0), an arc
                    // from 0° to 90°, then (0,2)-(0,0).
                    arc = entity as vdArc;
                    AddRecord(92, "0");
                    AddRecord(93, "3");
                  
                        vertex = ecs.Transform(arc.Center);
                        AddRecord(72, "1");
                        // The line end points come from Polar on the transformed center with the
                        // arc's radian angles, while 50 and 51 carry those angles converted to
                        // degrees.
                        arcend = vertex.Polar(arc.StartAngle, arc.Radius);
                        AddRecord(10, vertex.x);
                        AddRecord(20, vertex.y);
                        AddRecord(11, arcend.x);
                        AddRecord(21, arcend.y);
                        AddRecord(72, "2");
                        AddRecord(10, vertex.x);
                        AddRecord(20, vertex.y);
                        AddRecord(40, arc.Radius);

                        angle = arc.StartAngle * 180 / Math.PI;
                        AddRecord(50, angle);
                        angle = arc.EndAngle * 180 / Math.PI;
                        AddRecord(51, angle);
                        AddRecord(73, "1");
                        AddRecord(72, "1");
                        arcend = vertex.Polar(arc.EndAngle, arc.Radius);
                        AddRecord(10, arcend.x);
                        AddRecord(20, arcend.y);
                        AddRecord(11, vertex.x);
                        AddRecord(21, vertex.y);
                    
                        break;
                case figuretype.ellipse:
                         ellipse = entity as vdEllipse;
                         // fixMajorMinorLength runs before MajorLength and MinorLength are read
                         // for the axis vector and ratio below.
                         ellipse.fixMajorMinorLength();
                         loadedge = 1;
                         vertex = ellipse.Center;
                        pt=new gPoint ();
                        pt2 = new gPoint();
                        // getEllipseStarts fills pt and pt2 with the start and end points used by
                        // the two line edges of a partial ellipse.
                        this.getEllipseStarts(ellipse.Center, ellipse.MajorAngle, ellipse.MajorLength, ellipse.MinorLength, ellipse.StartAngle, ellipse.EndAngle, ref pt,ref pt2);
                        AddRecord(92, "0");
                        // Equal start and end angles mean a full ellipse, written as one elliptic
                        // edge. Otherwise three edges form a sector, as in the arc case.
                        if (ellipse.StartAngle.Equals (ellipse.EndAngle))
                        {
                            AddRecord(93, "1");
                        }
                        else
                        {
                            AddRecord(93, "3");
                        }
                        if (!ellipse.StartAngle.Equals(ellipse.EndAngle))
                        {
                            AddRecord(72, "1");
                            AddRecord(10, vertex.x);
                            AddRecord(20, vertex.y);
                            AddRecord(11, pt.x);
                            AddRecord(21, pt.y);
                        }

                        AddRecord(72, "3");
                        vertex = ecs.Transform (ellipse.Center);
                        AddRecord(10, vertex.x);
                        AddRecord(20, vertex.y);
                        // 11/21 is the major axis as a vector from the center, built by Polar from
                        // the origin: MajorAngle 0 and MajorLength 5 give (5,0).
                        pttemp = new gPoint (0,0,0).Polar (ellipse.MajorAngle, ellipse.MajorLength);
                        AddRecord(11, pttemp.x);
                        AddRecord(21, pttemp.y);

                        // 40 is the minor-to-major ratio, so lengths 2 and 5 give 0.4.
                        m = ellipse.MinorLength / ellipse.MajorLength;
                        AddRecord(40, m);

                        a2 = Globals.RadiansToDegrees (ellipse.StartAngle);
                        AddRecord(50, a2);

                        a3 = Globals.RadiansToDegrees(ellipse.EndAngle);
                        // For a full ellipse the end is one full turn past the start, so a start
                        // of 0 gives 50 = 0 and 51 = 360.
                        if (ellipse.StartAngle.Equals(ellipse.EndAngle))
                        {
                            a3 = a2 + 360;
                        }
                        AddRecord(51, a3);
                        AddRecord(73, loadedge.ToString ());
                        if (!ellipse.StartAngle.Equals(ellipse.EndAngle))
                        {
                            AddRecord(72, "1");
                            AddRecord(10, pt2.x);
                            AddRecord(20, pt2.y);
                            AddRecord(11, vertex.x);
                            AddRecord(21, vertex.y);

                        }
                    
                    break;
                case figuretype.polyline:

                    pline = entity as vdPolyline;
                    vertexes = pline.VertexList;
                    AddRecord(92, "2");
                    // 72 is 1 only when the polyline has bulges and is not splined; 73 is written
                    // as 1 either way.
                    hasBulges = pline.HasBulges() && pline.SPlineFlag == VdConstSplineFlag.NoSpline;
                    if (hasBulges)
                        AddRecord(72, "1");
                    else AddRecord(72, "0");

                    AddRecord(73, "1");
                    // A splined polyline is replaced by 64 sample points moved into world space by
                    // its ECS. The loop then carries no bulges, which the 72 written above
                    // already reflects.
                    if (pline.SPlineFlag != VdConstSplineFlag.NoSpline)
                    {
                        vertexes = new Vertexes ();
                        vertexes.AddRange(pline.GetSamplePoints(64));
                        pline.ECSMatrix.Transform(vertexes);

                        hasBulges = false;

                    }
                    // The vertices are mapped by the inverse of the polyline's ECS matrix and then
                    // through fixpoints with ev. The 93 count comes from that result, so it
                    // matches the vertex records that follow.
                    tmpVertices = new Vertexes(vertexes);
                    pline.ECSMatrix.GetInvertion().Transform(tmpVertices);
                    tmpVertices = fixpoints(tmpVertices, ev);
                    AddRecord(93, tmpVertices.Count.ToString());
                    foreach (Vertex vtmp in tmpVertices)
                    {

                        AddRecord(10, vtmp.x);
                        AddRecord(20, vtmp.y);
                        // A 42 bulge record follows each vertex only in the bulged case.
                        if (hasBulges)
                            AddRecord(42, vtmp.Bulge);
                    }
                    
                    break;
                case figuretype.rect:
                    rect = entity as vdRect;
                    // A rectangle is sampled at four points, transformed by its ECS matrix and
                    // passed through fixpoints. It is written as a polyline loop with 72 = 0, so
                    // no bulges follow.
                    vt = rect.GetSamplePoints(4);
                    vertexes = new Vertexes();
                    vertexes.AddRange(vt);
                    rect.ECSMatrix.Transform(vertexes);
                    AddRecord(92, "2");
                    AddRecord(72, "0");
                    AddRecord(73, "1");
                    vts = new Vertexes(vt);
                    rect.ECSMatrix.Transform(vts);
                    vts = fixpoints(vts, ev);
                    AddRecord(93, vts.Count.ToString());
                    foreach (gPoint pttmp in vts)
                    {
                        AddRecord(10, pttmp.x);
                        AddRecord(20, pttmp.y);
                    }
                    break;
            }
            
            // Every call ends with 97 = 0, including figure types that wrote no loop.
            AddRecord(97, "0");
        }
       
    }
   
}
