/*
 * Turns DXF group code and value records into MiviTro document objects: a layout's plot settings,
 * leader and line entities, and linetype table entries. Each method reads records with
 * ReadCurrentRecord until one with group code 0 starts the next item. It switches on the code,
 * parses numbers with Activator.GetNumberFormat, and leaves that code 0 record current for the
 * caller. The methods share class state such as MainDoc, CurrentRecord and version, and hand each
 * 1001 extended-data block to HasXprops. Entities go into the layout whose name equals their group
 * 330 value, else into the collection passed in; leader and linetype data also go to the Leader,
 * LeaderMtextHandle and Resolvetypes fields.
 */
using System;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdObjects;
using Microsoft.VisualBasic;
using MiviTro.Professional.Constants;
using MiviTro.Geometry;
using MiviTro.Serialize;
using talveRia;
using Activator = MiviTro.Serialize.Activator;
namespace talveRia
{
    public partial class vdDXFopen
    {

        /// <summary>
        /// Reads one layout object's records, gathers its plot settings in locals, then applies
        /// them to the existing paper-space layout matched by the group 330 value or to the model
        /// layout. The temporary OLay only collects extended properties, which are copied to that
        /// target at the end; OLay itself is never added to the document.
        /// </summary>
        private void AddLayout()
        {

            MiviTro.Professional.vdPrimaries.vdLayout OLay = new MiviTro.Professional.vdPrimaries.vdLayout();

            string laynam = "";
            string layhandle = "";
            string ownerReference = "";
            string stylesheet = "";
            MiviTro.Geometry.gPoint Limmin = new MiviTro.Geometry.gPoint();
            MiviTro.Geometry.gPoint Limmax = new MiviTro.Geometry.gPoint();
            double MinX = 0;
            double MinY = 0;
            // The plot window defaults to 0..1 on both axes when groups 140 to 143 are absent.
            double MaxX = 1;
            double MaxY = 1;
            double PageWidth = 0;
            double PageHeight = 0;
            double PlotOffsetX = 0;
            double PlotOffsetY = 0;
            double PRMarBot = 0;
            int PaperUnits = 5;
            int PlotOrigin = 0;
            double PRMarTop = 0;
            double PRMarLef = 0;
            double PRMarRig = 0;
            double PlotCenteredX = 0;
            double PlotCenteredY = 0;
            string PaperSizeName = "";
            // DXFKey is never reassigned; each loop test reads the record that ReadCurrentRecord
            // has just refilled through this same reference, so the loop advances only because
            // CurrentRecord is updated in place.
            Record DXFKey = CurrentRecord;

            // The first record read is the one after the current record. Codes not listed in the
            // switch are skipped, and a repeated code keeps its last value.
            do
            {
                ReadCurrentRecord();

                switch (DXFKey.CodeStr)
                {
                    case 1:
                        laynam = (ConvertString(DXFKey.ValueStr)); break;
                    case 2:
                        PaperSizeName = DXFKey.ValueStr; break;
                    case 5:
                        layhandle = (DXFKey.ValueStr); break;
                    case 75:
                        int.Parse(DXFKey.ValueStr); break;
                    case 10:
                        Limmin.x = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat()); break;
                    case 20:
                        Limmin.y = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat()); break;
                    case 11:
                        Limmax.x = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat()); break;
                    case 21:
                        Limmax.y = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat()); break;
                    case 7:
                        stylesheet = (DXFKey.ValueStr); break;
                    case 140:
                        MinX = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat()); break;
                    case 141:
                        MinY = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat()); break;
                    case 142:
                        MaxX = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat()); break;
                    case 143:
                        MaxY = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat()); break;
                    case 44:
                        PageWidth = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat()); break;
                    case 45:
                        PageHeight = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat()); break;
                    case 74:
                        PaperUnits = int.Parse(DXFKey.ValueStr); break;
                    case 42:
                        PRMarRig = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat()); break;
                    case 40:
                        PRMarLef = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat()); break;
                    case 43:
                        PRMarTop = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat()); break;
                    case 41:
                        PRMarBot = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat()); break;
                    case 46:
                        PlotOffsetX = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat()); break;
                    case 47:
                        PlotOffsetY = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat()); break;
                    case 48:
                        PlotCenteredX = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat()); break;
                    case 49:
                        PlotCenteredY = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat()); break;
                    case 73:
                        PlotOrigin = int.Parse(DXFKey.ValueStr); break;
                    case 330:
                        ownerReference = DXFKey.ValueStr; break;
                    // HasXprops gets the current record and is called again as long as a 1001
                    // application name is still current afterwards, so consecutive extended-data
                    // blocks all land on OLay.
                    case 1001:
                        do
                        {
                            HasXprops(OLay, new double[3], DXFKey);

                        } while (DXFKey.CodeStr == 1001); break;
                }
            } while (!(DXFKey.CodeStr == 0));


            // Each printer property uses find-or-add, so a name that HasXprops already created
            // from extended data is overwritten instead of duplicated.
            MiviTro.Professional.vdObjects.vdXProperty curproperty;
            curproperty = OLay.XProperties.FindName("VD_EX_PRINTER_DWG_STYLE_SHEET");

            if (curproperty == null)
                curproperty = OLay.XProperties.Add("VD_EX_PRINTER_DWG_STYLE_SHEET");

            curproperty.PropValue = stylesheet;

            curproperty = OLay.XProperties.FindName("VD_EX_PRINTER_SIZEX");

            if (curproperty == null)
                curproperty = OLay.XProperties.Add("VD_EX_PRINTER_SIZEX");

            curproperty.PropValue = PageWidth;

            // The available width is set to the full page width, the same as SIZEX; the margins
            // are stored separately in Printer.margins.
            curproperty = OLay.XProperties.FindName("VD_EX_PRINTER_AVSIZEX");

            if (curproperty == null)
                curproperty = OLay.XProperties.Add("VD_EX_PRINTER_AVSIZEX");

            curproperty.PropValue = PageWidth;

            curproperty = OLay.XProperties.FindName("VD_EX_PRINTER_SIZEY");

            if (curproperty == null)
                curproperty = OLay.XProperties.Add("VD_EX_PRINTER_SIZEY");

            curproperty.PropValue = PageHeight;


            curproperty = OLay.XProperties.FindName("VD_EX_PRINTER_AVSIZEY");

            if (curproperty == null)
                curproperty = OLay.XProperties.Add("VD_EX_PRINTER_AVSIZEY");

            curproperty.PropValue = PageHeight;


            // Names are compared upper-cased, so any name beginning with model in any letter case,
            // such as Model or MODEL_2, takes the model branch.
            if (!(laynam.ToUpper().StartsWith("MODEL")))
            {
                // The lookup uses the group 330 value as a layout name; when nothing matches, all
                // settings read for this layout are dropped without error.
                MiviTro.Professional.vdPrimaries.vdLayout addlay = MainDoc.LayOuts.FindName(ownerReference);

                if (addlay != null)
                {
                    addlay.Limits.AddPoint(Limmin);
                    addlay.Limits.AddPoint(Limmax);
                    addlay.Name = laynam;
                    // The group 5 handle is registered on the existing layout, so the layout can
                    // be found by that handle.
                    MainDoc.RegisterObjectHandle(addlay, new vdHandle(layhandle));

                    // tilemode holds a handle set elsewhere in this class; the layout becomes
                    // active only when that handle equals this layout's handle.
                    if (tilemode == layhandle)
                    {
                        MainDoc.ActiveLayOut = addlay;

                    }
                    MainDoc.LayOuts.ChangeOrder(addlay, false);
                    CopyXproperties(OLay, addlay);
                    // The factor 100/25.4 turns millimetres into hundredths of an inch, and the
                    // int casts truncate. Example: left margin 7.5 plus offset 2.5 gives 10 ×
                    // 3.937 = 39.37, stored as 39. Plot offsets are added only to the left and top
                    // margins.
                    addlay.Printer.margins = new MARGINS((int)((PRMarLef + PlotOffsetX) * (100.0 / 25.4)), (int)((PRMarTop + PlotOffsetY) * (100.0 / 25.4)), (int)(PRMarRig * (100.0 / 25.4)), (int)(PRMarBot * (100.0 / 25.4)));
                    AddPrinterValues(addlay, PlotOrigin, PaperUnits, PageHeight, PageWidth, Limmin, Limmax, PaperSizeName, PlotCenteredX, PlotCenteredY, MinX, MinY, MaxX, MaxY);
                }
            }
            else
            {
                // When foundvport is set, the layout's properties and limits are not applied to
                // the model; the margins and printer values below are applied either way.
                if (!foundvport)
                {
                    MainDoc.Model.MatchPropertiesWithoutEntities(OLay, MainDoc);
                    MainDoc.Model.Limits.AddPoint(Limmin);
                    MainDoc.Model.Limits.AddPoint(Limmax);
                }
                MainDoc.Model.Printer.margins = new MARGINS((int)((PRMarLef + PlotOffsetX) * (100.0 / 25.4)), (int)((PRMarTop + PlotOffsetY) * (100.0 / 25.4)), (int)(PRMarRig * (100.0 / 25.4)), (int)(PRMarBot * (100.0 / 25.4)));
                AddPrinterValues(MainDoc.Model, PlotOrigin, PaperUnits, PageHeight, PageWidth, Limmin, Limmax, PaperSizeName, PlotCenteredX, PlotCenteredY, MinX, MinY, MaxX, MaxY);
                CopyXproperties(OLay, MainDoc.Model);
            }
        }

        /// <summary>
        /// Reads a leader entity into a new vdLeader, derives its LeaderType from groups 71 and 72,
        /// and adjusts the last vertex. It stores the result in the Leader field and adds it to a
        /// layout or to addto.
        /// </summary>
        private void AddLeader(vdEntities addto)
        {
            double[] vals = new double[3];
            MiviTro.Geometry.Vector ExtrusionVector = new MiviTro.Geometry.Vector();
            // HDir defaults to the +X direction when groups 211 to 231 are absent; ExtrusionVector
            // starts as a default-constructed Vector.
            MiviTro.Geometry.Vector HDir = new MiviTro.Geometry.Vector(1, 0, 0);
            MiviTro.Geometry.Vertexes vertexlist = new MiviTro.Geometry.Vertexes();

            vdLeader addleader = new vdLeader();
            addleader.SetUnRegisterDocument(MainDoc);
            // Defaults and InitFigureValues are applied before any record is read, so a group the
            // file omits keeps the value set here.
            addleader.setDocumentDefaults();

            InitFigureValues(addleader);

            // isarrow starts true, so a leader without group 71 counts as having an arrow; spln
            // starts at 0, so one without group 72 counts as 0.
            bool isarrow = true;
            string layname = "";
            string stylname = "";
            int vertexno = 0;
            int spln = 0;

            Record DXFKey = CurrentRecord;


            do
            {
                ReadCurrentRecord();

                // if a common property continue to enxt key

                if (!(IsCommonProperty(addleader, DXFKey, false)))
                {

                    // Records that IsCommonProperty handles skip this switch entirely.
                    switch (DXFKey.CodeStr)
                    {
                        case 40:
                            double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat());
                            break;

                        case 41:
                            double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 71:
                            isarrow = (int.Parse(DXFKey.ValueStr) == 1); break;
                        case 72:
                            spln = int.Parse(DXFKey.ValueStr);
                            // The dimension style is looked up when group 72 is reached, so it
                            // uses the style name from group 3 only if group 3 came first. If no
                            // style has that name, the leader keeps its default style and text offset.
                            var foundstyle = MainDoc.DimStyles.FindName(stylname);
                            if (foundstyle != null)
                            {
                                addleader.Style = foundstyle;
                                addleader.TextOffset = addleader.Style.TextDist;
                            }
                            break;
                        case 76:
                            // Group 76 is followed directly by vertexno triples of 10, 20 and 30,
                            // and the for loop reads them itself. Example: 76 = 3 reads nine
                            // records and adds three points.
                            vertexno = int.Parse(DXFKey.ValueStr);
                            for (int i = 0; i < vertexno; ++i)
                            {
                                MiviTro.Geometry.gPoint pt = new MiviTro.Geometry.gPoint();

                                ReadCurrentRecord();

                                // A record that breaks the 10, 20, 30 order ends the vertex read
                                // and drops the partial point. If that record is group 0 the
                                // entity ends; otherwise the outer loop reads the next record
                                // without handling it.
                                if (DXFKey.CodeStr != 10)
                                    break;

                                pt.x = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat());

                                ReadCurrentRecord();

                                if (DXFKey.CodeStr != 20)
                                    break;

                                pt.y = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat());

                                ReadCurrentRecord();

                                if (DXFKey.CodeStr != 30)
                                    break;

                                pt.z = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat());

                                vertexlist.Add(pt);
                            }
                            break;
                        case 77:
                            int.Parse(DXFKey.ValueStr); break;
                        case 67:
                            // Group 67 = 1 marks paper space; the first layout's name is used only
                            // if no owner has been read yet, and a later group 330 still replaces
                            // it.
                            if ((DXFKey.ValueStr == "1") && (layname == ""))
                            {
                                layname = MainDoc.LayOuts[0].Name;
                            }
                            break;
                        case 3:
                            stylname = DXFKey.ValueStr; break;
                        case 330:
                            // The owner handle is stored as layname and later looked up as a
                            // layout name.
                            layname = DXFKey.ValueStr; break;
                        case 340:
                            // This handle goes into the class field LeaderMtextHandle, not onto
                            // the leader.
                            LeaderMtextHandle = DXFKey.ValueStr; break;

                        case 210:
                            ExtrusionVector.x = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 220:
                            ExtrusionVector.y = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 230:
                            ExtrusionVector.z = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 211:
                            HDir.x = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 221:
                            HDir.y = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 231:
                            HDir.z = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 1001:
                            do
                            {
                                HasXprops(addleader, vals, DXFKey);

                            } while (DXFKey.CodeStr == 1001); break;

                    }
                }
            } while (!(DXFKey.CodeStr == 0));

            // Groups 71 and 72 pick one of four types: an arrow with 72 = 0 gives
            // vdLeaderNoneArrow and with non-zero 72 gives vdLeaderWithArrow. No arrow gives
            // vdLeaderNoNone for 0 and vdLeaderWithexceedArrow otherwise.
            if (isarrow)
            {
                if (spln == 0)
                {
                    addleader.LeaderType = vdLeader.DimLeaderType.vdLeaderNoneArrow;
                }
                else
                {
                    addleader.LeaderType = vdLeader.DimLeaderType.vdLeaderWithArrow;
                }
            }
            else
            {
                if (spln == 0)
                {
                    addleader.LeaderType = vdLeader.DimLeaderType.vdLeaderNoNone;
                }
                else
                {
                    addleader.LeaderType = vdLeader.DimLeaderType.vdLeaderWithexceedArrow;
                }
            }

            addleader.HorizontalDirection = HDir;
            addleader.ExtrusionVector = ExtrusionVector;

            // Adjustments run only for more than two points. Each one acts on whatever
            // vertexlist.Last() returns at that moment, whatever the local variable is called.
            if (vertexlist.Count > 2)
            {
                if ((addleader.LeaderType == vdLeader.DimLeaderType.vdLeaderNoneArrow) || (addleader.LeaderType == vdLeader.DimLeaderType.vdLeaderNoNone))
                {
                    // For the two types chosen when group 72 is 0, the last vertex is removed, so
                    // the text offset below goes to the vertex before it. Example: three points
                    // become two, and the new last point moves right by TextOffset.
                    vertexlist.RemoveAt(vertexlist.Count - 1);
                }
                else
                {
                    MiviTro.Geometry.Vertex firstvertex = vertexlist.Last();
                    // For the other two types the last vertex moves back along x by the scaled
                    // arrow size. Example: ArrowSize 0.18 and ScaleOverall 2 subtract 0.36, before
                    // TextOffset is added back.
                    firstvertex.x -= addleader.ArrowSize * addleader.ScaleOverall;
                }
                MiviTro.Geometry.Vertex sec_vertex = vertexlist.Last();
                sec_vertex.x += addleader.TextOffset;

                // Only this text placement also raises the last vertex by TextOffset.
                if (addleader.TextIsAbove == VdConstDimTextVerJust.vdTDBasetextBelowThelineAbove)
                {
                    MiviTro.Geometry.Vertex third_vertex = vertexlist.Last();
                    third_vertex.y += addleader.TextOffset;
                }
            }


            addleader.VertexList = vertexlist;
            // The leader is kept in the Leader field as well as being added to a collection below.
            this.Leader = addleader;

            // A layname that matches a layout sends the leader into that layout's entities; an
            // empty or unmatched name falls back to addto.
            MiviTro.Professional.vdPrimaries.vdLayout layout = MainDoc.LayOuts.FindName(layname);

            if (layout != null)
            {

                layout.Entities.AddItem(addleader);
            }
            else
            {
                addto.AddItem(addleader);
            }



        }

        /// <summary>
        /// Reads a line entity into a new vdLine and adds it to the layout named by its owner, or
        /// to addto when no layout matches.
        /// </summary>
        private void AddLine(vdEntities addto)
        {
            vdLine ALine = new vdLine();
            ALine.SetUnRegisterDocument(MainDoc);
            ALine.setDocumentDefaults();

            InitFigureValues(ALine);


            string layname = "";

            Record DXFKey = CurrentRecord;

            do
            {
                ReadCurrentRecord();

                // if a common property continue to enxt key

                if (!(IsCommonProperty(ALine, DXFKey, false)))
                {
                    switch (DXFKey.CodeStr)
                    {

                        // Coordinates are written straight into StartPoint and EndPoint, so any
                        // coordinate group missing from the file keeps the value the point had
                        // before the loop.
                        case 30:
                            ALine.StartPoint.z = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 31:
                            ALine.EndPoint.z = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 39:
                            ALine.Thickness = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat()); break;
                        case 67:
                            // As in AddLeader, paper space picks the first layout's name only when
                            // no group 330 owner has been read, and a later 330 replaces it.
                            if ((DXFKey.ValueStr == "1") && (layname == ""))
                            {
                                layname = MainDoc.LayOuts[0].Name;
                            }
                            break;
                        case 10:
                            ALine.StartPoint.x = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 11:
                            ALine.EndPoint.x = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 20:
                            ALine.StartPoint.y = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 21:
                            ALine.EndPoint.y = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 210:
                            ALine.ExtrusionVector.x = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 220:
                            ALine.ExtrusionVector.y = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 230:
                            ALine.ExtrusionVector.z = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 330:
                            layname = DXFKey.ValueStr; break;
                        case 1001:
                            do
                            {
                                HasXprops(ALine, new double[3], DXFKey);

                            } while (DXFKey.CodeStr == 1001); break;

                    }
                }
            } while (!(DXFKey.CodeStr == 0));

            // An empty or unmatched layname falls back to addto.
            MiviTro.Professional.vdPrimaries.vdLayout layout = MainDoc.LayOuts.FindName(layname);
            if (layout != null)
            {
                layout.Entities.AddItem(ALine);
            }
            else
            {
                addto.AddItem(ALine);
            }

        }


        /// <summary>
        /// Reads one linetype table entry, builds its dash segments and adds it to
        /// MainDoc.LineTypes when it has a name. Group 73 gives the declared segment count, and
        /// shpno indexes the next segment to fill.
        /// </summary>
        private void AddLineType()
        {

            Record DXFKey = CurrentRecord;
            string lineName = "";
            int vertexno = 0;

            // shpno counts finished segments, so groups 9, 44, 45, 46, 75 and 340, which follow a
            // segment's closing record, apply to segment shpno - 1.
            int shpno = 0;
            int segcount = 0;

            int i;
            double PreviousLength = 0.0;

            vdLineType linetype = new vdLineType();
            linetype.SetUnRegisterDocument(MainDoc);

            linetype.setDocumentDefaults();

            do
            {

                ReadCurrentRecord();

                switch (DXFKey.CodeStr)
                {
                    case 2:
                        lineName = ConvertString(DXFKey.ValueStr); linetype.Name = lineName; break;
                    case 3:
                        linetype.Comment = DXFKey.ValueStr; break;
                    case 5:
                        // The handle is registered as soon as group 5 is read, before the name or
                        // segments are known.
                        MainDoc.RegisterObjectHandle(linetype, new vdHandle(DXFKey.ValueStr)); break;
                    case 9:
                        if (HasSegment(linetype, shpno - 1))
                            linetype.Segments[shpno - 1].ShapeText = DXFKey.ValueStr;
                        break;
                    case 44:
                        if (HasSegment(linetype, shpno - 1))
                            linetype.Segments[shpno - 1].ShapeOffsetX = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 45:
                        if (HasSegment(linetype, shpno - 1))
                            linetype.Segments[shpno - 1].ShapeOffsetY = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 46:
                        if (HasSegment(linetype, shpno - 1))
                            linetype.Segments[shpno - 1].ShapeScale = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 49:
                        // Every group 49 stores its length in PreviousLength, which group 74 then
                        // assigns in files of version 13 and later.
                        PreviousLength = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat());
                        // A segment is appended only while shpno is below the group 73 count and
                        // has no segment yet. So a 49 that comes before 73, or beyond the declared
                        // count, adds nothing.
                        if (shpno < segcount && shpno >= linetype.Segments.Count)
                        {
                            linetype.Segments.AddItem(new MiviTro.Render.LineTypeSegment());
                        }
                        // Before version 13 no group 74 is used, so the 49 record itself sets the
                        // dash length and advances shpno.
                        if (version < 13 && HasSegment(linetype, shpno))
                        {
                            linetype.Segments[shpno].DashLen = double.Parse(DXFKey.ValueStr, Activator.GetNumberFormat());
                            shpno++;
                        }
                        break;
                    case 73:
                        vertexno = (int)double.Parse(DXFKey.ValueStr);
                        segcount = vertexno;
                        break;


                    case 74:
                        vertexno = int.Parse(DXFKey.ValueStr);
                        // When no segment exists at shpno, the 74 record is ignored and shpno does
                        // not advance.
                        if (!HasSegment(linetype, shpno))
                            break;
                        linetype.Segments[shpno].DashLen = PreviousLength;

                        // Example with 73 = 2: 49 = 0.5 adds segment 0, and 74 = 0 sets its
                        // DashLen to 0.5 and shpno to 1. Then 49 = -0.25 adds segment 1, and 74 =
                        // 2 marks it vdSHAPE with DashLen -0.25 and shpno 2. Values other than 2
                        // and 4 leave the flag unchanged.
                        if (version >= 13) {
                            if (vertexno == 2)
                            {
                                linetype.Segments[shpno].Flag = MiviTro.Render.LineTypeSegment.LineTypeElementType.vdSHAPE;
                            }
                            else if (vertexno == 4)
                            {
                                linetype.Segments[shpno].Flag = MiviTro.Render.LineTypeSegment.LineTypeElementType.vdTEXT;
                            }
                            shpno++;
                        }
                        break;
                    case 75:
                        if (HasSegment(linetype, shpno - 1))
                            linetype.Segments[shpno - 1].Shapenumber = ushort.Parse(DXFKey.ValueStr);
                        break;

                    case 340:
                        // The text style reference is not resolved here; a DXFResolve carrying the
                        // handle, the linetype name and the segment index is queued in
                        // Resolvetypes.
                        if (HasSegment(linetype, shpno - 1))
                            Resolvetypes.AddItem(new DXFResolve(checkResolve.LineTypeWithText, DXFKey.ValueStr, lineName, shpno - 1));
                        break;

                }

            } while (!(DXFKey.CodeStr == 0));

            // Lengths are updated once, after every segment has been filled.
            linetype.Segments.UpdateLength();

            // A linetype without a group 2 name is not added to LineTypes, even though its handle
            // may already be registered.
            if (lineName != "")
            {
                MainDoc.LineTypes.AddItem(linetype);
            }

        }

        /// <summary>
        /// Bounds check done before each Segments access; it is false for shpno - 1 when shpno is 0
        /// and for any index past the segments added so far.
        /// </summary>
        private static bool HasSegment(vdLineType linetype, int index)
        {
            return index >= 0 && index < linetype.Segments.Count;
        }

    }
}
