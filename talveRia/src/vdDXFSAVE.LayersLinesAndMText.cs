/*
 * Writes the drawing to DXF as group-code/value pairs through AddRecord: the layer and linetype
 * tables, and LINE, LEADER, MTEXT and OLE2FRAME entities. Methods ending in 12 write the older
 * layout, with fewer handles, no subclass markers, and MTEXT broken into simpler figures. The
 * writers share MainDoc, version, m_plothandle, LeaderMtextHandles and the open file. A leader
 * writes its own MTEXT right after itself, and AddMaxHandle_CloseFile must come last because it
 * closes the file.
 */
namespace talveRia
{

    //vdFigure
    using MiviTro.Professional.vdFigures;
    //vdPrimaryFigure
    using MiviTro.Professional.vdPrimaries;
    using MiviTro.Professional.vdObjects;
    using System;
    using MiviTro.Generics;
    using MiviTro.Geometry;
    using MiviTro.Professional.Constants;

    public partial class vdDXFSAVE
    {
        /// <summary>
        /// Writes the LAYER table with a fresh table handle that each entry names as its owner
        /// (330), skipping deleted layers. The 70 count uses only non-deleted items, so it matches
        /// the number of entries written.
        /// </summary>
        private void AddLayers()
        {

            string hndent = "";
            int penval = 0;
            // One plot-style handle is created per call and written as group 390 on every layer
            // when version is above 1999, so all layers point at the same handle.
            m_plothandle = (new vdHandle(MainDoc.CreateNewHandle())).ToStringValue();
            AddRecord(0, "TABLE");
            AddRecord(2, "LAYER");
            hndent = (new vdHandle(MainDoc.CreateNewHandle())).ToStringValue();
            AddRecord(5, hndent);//symbol entries handle
            AddRecord(330, "0");//symbol reactor
            AddRecord(100, "AcDbSymbolTable");
            AddRecord(70, MainDoc.Layers.GetNotDeletedItems().Length.ToString());//max number of layers in the table
            foreach (vdLayer mylayer in MainDoc.Layers)
            {
                if (mylayer.Deleted)
                    continue;
                AddRecord(0, "LAYER");
                AddRecord(5, mylayer.Handle.ToStringValue());//handle of the layer
                AddRecord(330, hndent);//symbol entries layer entry
                AddRecord(100, "AcDbSymbolTableRecord");
                AddRecord(100, "AcDbLayerTableRecord");
                AddRecord(2, StringToDXF(mylayer.Name));//name of the layer
                // Flags are rebuilt for each layer: frozen adds 1 unless it is the active layer,
                // locked adds 4, and a name containing "|" adds 16. Example: a frozen, locked,
                // non-active layer named "A|B" gives 1+4+16 = 21.
                penval = 0;
                if ((mylayer.Frozen) && (mylayer.Name != MainDoc.ActiveLayer.Name)) penval++;//frozen
                if (mylayer.Lock) penval += 4;//locked
                if (mylayer.Name.Contains("|"))
                    AddRecord(70, (penval + 16).ToString());//layer based on external ref. setting to independ.
                else
                    AddRecord(70, penval.ToString());//layer flags
                // The indexed color is always written; the true-color 420 value is added only for
                // true colors and only when version is above 2003.
                AddRecord(62, mylayer.PenColor.OldColorIndex.ToString());
                if ((mylayer.PenColor.ColorFlag == vdColor.ColorType.TrueColor)&&(version > 2003))
                {
                    AddRecord(420, GetRGB(mylayer.PenColor));
                }
                AddRecord(6, GetLineTypeName(mylayer.LineType));
                // The name test ignores case, so "defpoints" and "DefPoints" also get the 290
                // record with value 0.
                if (mylayer.Name.ToUpper() == "DEFPOINTS") AddRecord(290, "0");
                AddRecord(370, mylayer.LineWeight.GetHashCode().ToString());//lineweigth
                if (version > 1999)
                    AddRecord(390, m_plothandle);//plot style
                if (mylayer.XProperties.Count > 0)
                    Addxproperties(mylayer);
            }
            AddRecord(0, "ENDTAB");
        }


        /// <summary>
        /// Older-layout LAYER table: no table or entry handles, no owner links and no subclass
        /// markers. Flags are built as in AddLayers, and the linetype goes out under its raw Name
        /// rather than through GetLineTypeName.
        /// </summary>
        private void AddLayers12()
        {
            int penval = 0;
            // m_plothandle is still replaced here even though no layer record in this method
            // writes it.
            m_plothandle = (new vdHandle(MainDoc.CreateNewHandle())).ToStringValue();
            AddRecord(0, "TABLE");
            AddRecord(2, "LAYER");
            // This count comes from Layers.Count, so deleted layers are included in it even though
            // the loop skips them.
            AddRecord(70, MainDoc.Layers.Count.ToString());//max number of layers in the table
            foreach (vdLayer mylayer in MainDoc.Layers)
            {
                if (mylayer.Deleted)
                    continue;
                AddRecord(0, "LAYER");
                AddRecord(2, StringToDXF(mylayer.Name));//name of the layer
                penval = 0;
                if ((mylayer.Frozen)&&(mylayer.Name != MainDoc.ActiveLayer.Name)) penval++;//frozen
                if (mylayer.Lock) penval += 4;//locked
                if (mylayer.Name.Contains("|"))
                    AddRecord(70, (penval + 16).ToString());//layer based on external ref. setting to independ.
                else
                    AddRecord(70, penval.ToString());//layer flags
                AddRecord(62, mylayer.PenColor.OldColorIndex.ToString());
                if ((mylayer.PenColor.ColorFlag == vdColor.ColorType.TrueColor) && (version > 2003))
                {
                    AddRecord(420, GetRGB(mylayer.PenColor));
                }
                AddRecord(6, mylayer.LineType.Name);
                if (mylayer.XProperties.Count > 0)
                    Addxproperties(mylayer);
            }
            AddRecord(0, "ENDTAB");
        }
        /// <summary>
        /// Writes a LEADER only when the entity really is a vdLeader; any other figure produces no
        /// output.
        /// </summary>
        private void AddLeader (vdFigure entity, string owner,bool add67)
        {
            vdLeader  myleader= entity as vdLeader;
            if (myleader != null)
            {
                AddRecord(0, "LEADER");
                addcommonproperties(myleader, owner, "AcDbLeader", add67, "");
                AddRecord(3, myleader.Style.Name);
                // Straight and Spline leaders are written with an arrowhead (71 = 1); NoArrow and
                // SplineNoArrow get 0.
                if ((myleader.LeaderType == vdLeader.DimLeaderType.Straight) || (myleader.LeaderType == vdLeader.DimLeaderType.Spline))
                    AddRecord(71, "1");// has arrowwhead
                else
                    AddRecord(71, "0");// no arrowwhead
                // Spline kinds are written as spline-fit paths; every other kind is a straight
                // path and also gets the extra 75 record.
                if ((myleader.LeaderType == vdLeader.DimLeaderType.Spline) || (myleader.LeaderType == vdLeader.DimLeaderType.SplineNoArrow))
                {
                    AddRecord(72, "1");//spline fit
                    AddRecord(73, "0");//auto-generated
                    AddRecord(74, "0");//no hookline
                }
                else
                {
                    AddRecord(72, "0");//straight-line
                    AddRecord(73, "0");//auto-generated
                    AddRecord(74, "0");//no hookline
                    AddRecord(75, "1");//hookline
                }
                // Text height and box width come from the attached MText; without one, both go out
                // as "0.0".
                if (myleader.LeaderMText != null)
                {
                    AddRecord(40, myleader.LeaderMText.Height);//text height
                    AddRecord(41, myleader.LeaderMText.BoxWidth);//text width
                }
                else
                {
                    AddRecord(40, "0.0");//text height
                    AddRecord(41, "0.0");//text width
                }
                // The vertices come from a new Vertexes built from VertexList. The end is then
                // shifted back by TextOffset in x, and also in y when the text sits above the
                // line.
                Vertexes myvertexes = new Vertexes(myleader.VertexList);
                Vertex currertex = myvertexes.Last();
                currertex.x -= myleader.TextOffset;
                if (myleader.TextIsAbove == VdConstDimTextVerJust.Up)
                {
                    currertex = myvertexes.Last();
                    currertex.y -= myleader.TextOffset;
                }

                // Straight and NoArrow leaders get an extra vertex at angle 0 and distance
                // ArrowSize × ScaleOverall from the last one. Example: ArrowSize 0.2 and
                // ScaleOverall 2 put it 0.4 further along. Spline kinds instead move the last
                // vertex by that amount in x.
                if ((myleader.LeaderType == vdLeader.DimLeaderType.Straight) || (myleader.LeaderType == vdLeader.DimLeaderType.NoArrow))
                {
                    myvertexes.Add(new MiviTro.Geometry.Vertex(myvertexes.Last().Polar(0, myleader.ArrowSize * myleader.ScaleOverall)));
                }
                else
                {
                    currertex = myvertexes.Last();
                    currertex.x += myleader.ArrowSize * myleader.ScaleOverall;
                }
                // The count is taken after the extra vertex may have been added, so it matches the
                // 10/20/30 triples written below.
                AddRecord(76, myvertexes.Count.ToString());//number of vertexes          
                foreach (Vertex myvertex in myvertexes)
                {
                    AddRecord(10, (myvertex.x));
                    AddRecord(20, (myvertex.y));
                    AddRecord(30, (myvertex.z));
                }
                MiviTro.Geometry.gPoint mypoint = myleader.ExtrusionVector;
                
                // The extrusion is written only when it differs from (0,0,1), and the horizontal
                // direction only when it differs from (1,0,0).
                if ((mypoint.x.Equals(0) && mypoint.y.Equals(0) && mypoint.z.Equals(1)) == false)
                {
                    AddRecord(210, (mypoint.x));
                    AddRecord(220, (mypoint.y));
                    AddRecord(230, (mypoint.z));
                }
                mypoint = myleader.HorizontalDirection;
                if (!mypoint.AreEqual(new Vector(1, 0, 0)))
                {
                    AddRecord(211, (mypoint.x));
                    AddRecord(221, (mypoint.y));
                    AddRecord(231, (mypoint.z));
                }
                // With attached text, the leader first writes a 340 link to the text's handle.
                // Next come its own extra data, URL and tooltip, dimension overrides and extra
                // parameters, so the leader record is finished before the MTEXT record starts.
                if (myleader.LeaderMText!=null)
                {
                    AddRecord(340, myleader.LeaderMText.Handle.ToStringValue());
                    if (entity.XProperties.Count > 0)
                        Addxproperties(entity);
                    if ((entity.URL != "") || (entity.ToolTip != ""))
                        AddURLTool(entity);
                    AddOvewriteLeaderValues(myleader);
                    if ((entity.Label != "") || (entity.PenWidth != 0))
                        AddVDEXTRAPARAM(entity, owner,add67);
                    // The leader's handle is passed on to addcommonproperties for the text, and
                    // the text's handle is recorded in LeaderMtextHandles only after the MTEXT has
                    // been written.
                    AddMText(myleader.LeaderMText, owner,add67, myleader.Handle.ToStringValue());
                    LeaderMtextHandles.AddItem(myleader.LeaderMText.Handle.ToStringValue());
                }
                else
                {
                    if (entity.XProperties.Count > 0)
                        Addxproperties(entity);
                    if ((entity.URL != "") || (entity.ToolTip != ""))
                        AddURLTool(entity);
                    AddOvewriteLeaderValues(myleader);
                    if ((entity.Label != "") || (entity.PenWidth != 0))
                        AddVDEXTRAPARAM(entity, owner, add67);
                }
           }
        }
        /// <summary>
        /// Writes a LINE with its subclass marker, start point as 10/20/30 and end point as
        /// 11/21/31. Thickness, extra data, URL/tooltip and extra parameters are written only when
        /// set.
        /// </summary>
        private void AddLine(vdFigure entity, string owner,bool add67)
        {
            vdLine myline = entity as vdLine;
            AddRecord(0, "LINE");
            addcommonproperties(myline, owner, "AcDbLine",add67,"");

            if (myline.Thickness != 0)
                AddRecord(39, myline.Thickness);//thickness
            gPoint mypoint = myline.StartPoint;
            AddRecord(10, (mypoint.x));
            AddRecord(20, (mypoint.y));
            AddRecord(30, (mypoint.z));
            mypoint = myline.EndPoint;
            AddRecord(11, (mypoint.x));
            AddRecord(21, (mypoint.y));
            AddRecord(31, (mypoint.z));
            if (entity.XProperties.Count > 0)
                Addxproperties(entity);
            if ((entity.URL != "") || (entity.ToolTip != ""))
                AddURLTool(entity);
            if ((entity.Label != "") || (entity.PenWidth != 0))
                AddVDEXTRAPARAM(entity, owner,add67);

        }
        /// <summary>
        /// Same output as AddLine, except that common properties come from addcommonproperties12,
        /// which takes no subclass name or leader handle.
        /// </summary>
        private void AddLine12(vdFigure entity, string owner, bool add67)
        {
            vdLine myline = entity as vdLine;
            AddRecord(0, "LINE");
            addcommonproperties12(myline, owner,add67);

            if (myline.Thickness != 0)
                AddRecord(39, myline.Thickness);//thickness
            gPoint mypoint = myline.StartPoint;
            AddRecord(10, (mypoint.x));
            AddRecord(20, (mypoint.y));
            AddRecord(30, (mypoint.z));
            mypoint = myline.EndPoint;
            AddRecord(11, (mypoint.x));
            AddRecord(21, (mypoint.y));
            AddRecord(31, (mypoint.z));
            if (entity.XProperties.Count > 0)
                Addxproperties(entity);
            if ((entity.URL != "") || (entity.ToolTip != ""))
                AddURLTool(entity);
            if ((entity.Label != "") || (entity.PenWidth != 0))
                AddVDEXTRAPARAM(entity, owner, add67);

        }

        /// <summary>
        /// Writes the LTYPE table. A fresh table handle is the owner (330) of each entry, and
        /// deleted linetypes are skipped and are left out of the 70 count.
        /// </summary>
        private void AddLinetypes()
        {
            AddRecord(0, "TABLE");
            AddRecord(2, "LTYPE");
            string hndent = (new vdHandle(MainDoc.CreateNewHandle())).ToStringValue();
            AddRecord(5, hndent);//table handle
            AddRecord(330, "0");//soft owner, zero
            AddRecord(100, "AcDbSymbolTable");//set class
            AddRecord(70, MainDoc.LineTypes.GetNotDeletedItems().Length.ToString());//max values
            foreach (vdLineType myline in MainDoc.LineTypes)
            {

                if (myline.Deleted)
                    continue;
                AddRecord(0, "LTYPE");
                AddRecord(5, myline.Handle.ToStringValue());//handle                
                AddRecord(330, hndent);
                AddRecord(100, "AcDbSymbolTableRecord");//subclass
                AddRecord(100, "AcDbLinetypeTableRecord");
                // The written name goes through GetLineTypeName, while the xref test below checks
                // the raw Name for "|".
                AddRecord(2, GetLineTypeName(myline));//name                
                if (myline.Name.Contains("|"))
                    AddRecord(70, "16");//xref dependent value
                else
                    AddRecord(70, "0");
                AddRecord(3, myline.Comment);//descriptive text
                AddRecord(72, "65");//alignment code
                // Group 73 gives the number of segments, and the loop then writes exactly that
                // many 49 dash lengths. Each is followed by a 74 value of 0, meaning no embedded
                // shape or text.
                AddRecord(73, myline.Segments.Count.ToString());//number of lindetype elements
                AddRecord(40, myline.Segments.OverAllLength);//total pattern length
                for (int i = 0; i < myline.Segments.Count; i++)
                {
                    AddRecord(49, myline.Segments[i].DashLen);
                    AddRecord(74, "0");//complex linetype element type no embedded shape/text
                }
                if (myline.XProperties.Count > 0)
                {
                    Addxproperties(myline);
                }

            }
            AddRecord(0, "ENDTAB");
        }

        /// <summary>
        /// Older-layout LTYPE table: no table handle, owner links or subclass markers, the raw
        /// name, and no 74 after each dash. Its 70 count includes deleted linetypes.
        /// </summary>
        private void AddLinetypes12()
        {
            AddRecord(0, "TABLE");
            AddRecord(2, "LTYPE");
            AddRecord(70, MainDoc.LineTypes.Count.ToString());//max values
            foreach (vdLineType myline in MainDoc.LineTypes)
            {
                if (myline.Deleted)
                    continue;
                AddRecord(0, "LTYPE");
                AddRecord(5, myline.Handle.ToStringValue());//handle            
                AddRecord(2, myline.Name);//name                
                if (myline.Name.Contains("|"))
                    AddRecord(70, "16");//xref dependent value
                else
                    AddRecord(70, "0");
                AddRecord(3, myline.Comment);//descriptive text
                AddRecord(72, "65");//alignment code
                AddRecord(73, myline.Segments.Count.ToString());//number of lindetype elements
                AddRecord(40, myline.Segments.OverAllLength);//total pattern length
                for (int i = 0; i < myline.Segments.Count; i++)
                {
                    AddRecord(49, myline.Segments[i].DashLen);
                }
                if (myline.XProperties.Count > 0)
                {
                    Addxproperties(myline);
                }
            }
            AddRecord(0, "ENDTAB");
        }

        /// <summary>
        /// Goes back to maxhandlepos and overwrites the text there with a newly created handle,
        /// then closes the file. No further records can be written after this call.
        /// </summary>
        private void AddMaxHandle_CloseFile()
        {
            // Flushing first makes sure all buffered text reaches the stream before the base
            // stream is moved. Otherwise pending output would be written at the new position.
            file.Flush();
             file.BaseStream.Seek(maxhandlepos, System.IO.SeekOrigin.Begin);
            string handle = (new vdHandle(MainDoc.CreateNewHandle())).ToStringValue();
            int currlegth = handle.Length;
            // The handle is left-padded with spaces to ten characters. Example: "1A3" gets seven
            // leading spaces. A handle already ten or more characters long is written unchanged.
            for (int i = 0; i < 10 - currlegth; i++)
            {
                handle = " " + handle;
            }
            file.Write(handle);
            file.Close();
        }

        /// <summary>
        /// Writes an MTEXT unless IsLeaderMtext reports its handle, which keeps a leader's text
        /// from being written a second time. AddLeader calls this method before it records the
        /// handle in LeaderMtextHandles.
        /// </summary>
        private void AddMText(vdFigure entity, string owner,bool add67,string LeaderHandle)
        {
            vdMText mymtext = entity as vdMText;
            if (IsLeaderMtext(mymtext.Handle.ToStringValue()) == false)
            {
                AddRecord(0, "MTEXT");
                addcommonproperties(mymtext, owner, "AcDbMText",add67,LeaderHandle);
                if (mymtext.Thickness != 0)
                    AddRecord(39, mymtext.Thickness);//thickness
                MiviTro.Geometry.gPoint ext = mymtext.ExtrusionVector;
                MiviTro.Geometry.gPoint point = new gPoint(mymtext.InsertionPoint);
                AddRecord(10, (point.x));
                AddRecord(20, (point.y));
                AddRecord(30, (point.z));
                AddRecord(40, mymtext.Height);
                AddRecord(41, mymtext.BoxWidth);
                // Justification is a 1–9 grid read row by row: top row 1–3, middle row 4–6, bottom
                // row 7–9, each row going left, center, right. Example: centered and bottom gives
                // 8. Base is treated as bottom, and Aligned, Fit and Middle fall back to 1, as
                // does any VerJustify not listed.
                int iHJ = 1;
                switch (mymtext.HorJustify)
                {
                    case VdConstHorJust.hjLeft:
                        switch (mymtext.VerJustify)
                        {
                            case VdConstVerJust.Base:
                            case VdConstVerJust.Bottom:
                                iHJ = 7;//bottom left
                                break;
                            case VdConstVerJust.Center:
                                iHJ = 4;//middle left
                                break;
                            case VdConstVerJust.Top:
                                iHJ = 1;//top left
                                break;
                        }
                        break;
                    case VdConstHorJust.hjRight:
                        switch (mymtext.VerJustify)
                        {
                            case VdConstVerJust.Base:
                            case VdConstVerJust.Bottom:
                                iHJ = 9;//bottom right
                                break;
                            case VdConstVerJust.Center:
                                iHJ = 6;//middle right
                                break;
                            case VdConstVerJust.Top:
                                iHJ = 3;//top right
                                break;
                        }
                        break;
                    case VdConstHorJust.hjCenter:
                        switch (mymtext.VerJustify)
                        {
                            case VdConstVerJust.Base:
                            case VdConstVerJust.Bottom:
                                iHJ = 8;//bottom center
                                break;
                            case VdConstVerJust.Center:
                                iHJ = 5;//middle center
                                break;
                            case VdConstVerJust.Top:
                                iHJ = 2;//top center
                                break;
                        }
                        break;
                    case VdConstHorJust.hjAligned:
                    case VdConstHorJust.hjFit:
                    case VdConstHorJust.hjMiddle:
                        iHJ = 1;
                        break;
                }
                AddRecord(71, iHJ.ToString());
                AddRecord(72, "1");//drawing direction left to right
                // Line breaks, whether a newline character or a "\N" sequence, are turned into
                // "\P" after StringToDXF conversion. The length checks below are made on the
                // converted text.
                String storedata = StringToDXF(mymtext.TextString).Replace("\n", "\\P").Replace("\\N", "\\P");
                // Text under 256 characters goes in a single group 1; longer text is split into
                // 255-character chunks in group 3, with the remainder last in group 1.
                if (storedata.Length < 256)
                {
                    AddRecord(1, storedata);//string value
                }
                else
                {
                    // Example: 600 characters give group 3 chunks of 255 and 255, then one
                    // group 1 of 90.
                    int totallength = storedata.Length;
                    // passedlength moves in steps of 255, so the loop stops once 255 or fewer
                    // characters remain, and that remainder always becomes the final group 1.
                    int passedlength = 0;
                    string sData;
                    while (totallength - passedlength > 255)
                    {
                        sData = storedata.Substring(passedlength, 255);
                        AddRecord(3, sData);//string value
                        passedlength += sData.Length;
                    }
                    sData = storedata.Substring(passedlength);
                    AddRecord(1, sData); //string value
                }

                AddRecord(7, StringToDXF(mymtext.Style.Name));//textstyle name
                if ((ext.x.Equals(0) && ext.y.Equals(0) && ext.z.Equals(1)) == false)
                {
                    AddRecord(210, (ext.x));
                    AddRecord(220, (ext.y));
                    AddRecord(230, (ext.z));
                }
                // Rotation is stored in radians and written in degrees. Example: π/2 becomes 90.
                AddRecord(50, mymtext.Rotation * 180.0 / Math.PI);

                // BoxWidth is written a second time here under 42, after the 41 written with the
                // height.
                AddRecord(42, mymtext.BoxWidth);
                //linespace style
                AddRecord(73, mymtext.LineSpaceStyle.GetHashCode().ToString());
                AddRecord(44, mymtext.LineSpacingFactor);
                if (entity.XProperties.Count > 0)
                    Addxproperties(entity);
                if ((entity.URL != "") || (entity.ToolTip != ""))
                    AddURLTool(entity);
                if ((entity.Label != "") || (entity.PenWidth != 0))
                    AddVDEXTRAPARAM(entity, owner, add67);
            }
        }

        /// <summary>
        /// The older layout gets no MTEXT entity: the text is exploded into simpler figures, and
        /// those are written through addblkentities12 with the same owner and add67 flag.
        /// </summary>
        private void AddMtext12(vdFigure entity, string owner, bool add67)
        {
            vdMText mymtext = entity as vdMText;
            var newprimitives = mymtext.Explode();
            addblkentities12(newprimitives, owner, add67);
        }

        /// <summary>
        /// Writes the image as an OLE2FRAME. It returns false and writes nothing when the image
        /// cannot be converted to OLE bytes, so the caller can see that nothing was emitted.
        /// </summary>
        private bool AddOleImage(vdImage myimage,vdImageDef imagedef,string owner,bool add67)
        {
            ByteArray OleBytes = vdxFcnv.ConversionUtilities.OleBytesFromImageBytes(myimage);
            if (OleBytes == null)
                return false;
            AddRecord(0, "OLE2FRAME");
            addcommonproperties(myimage, owner, "AcDbOle2Frame",add67,"");
            AddRecord(70, "2");
            AddRecord(3, "Bitmap Image");
            //make bounding box
            gPoint pinpoint = myimage.InsertionPoint.Polar(Math.PI / 2 + myimage.Rotation, myimage.Height);
            gPoint anyedge = myimage.InsertionPoint.Polar(myimage.Rotation, myimage.Width);
            AddRecord(10, (pinpoint.x));
            AddRecord(20, (pinpoint.y));
            AddRecord(30, (pinpoint.z));
            AddRecord(11, (anyedge.x));
            AddRecord(21, (anyedge.y));
            AddRecord(31, (anyedge.z));
            AddRecord(71, "2");
            
            // Group 72 is 0 only when add67 is set and the owner is not generalhandle; every other
            // case writes 1.
            if ((generalhandle != owner)&& (add67))
            {
                AddRecord(72, "0");
            }
            else
            {
                AddRecord(72, "1");
            }
            // The byte count is written first. The data then follows in 310 records cut from
            // offsets 0, 32, 64 and so on, so 100 bytes give four records.
            AddRecord(90, OleBytes.Count+"");
            int rebase = 0;
            while (rebase < OleBytes.Count)
            {
                AddRecord(310, OleBytes.ToHexString(rebase, 32));
                rebase += 32;
            }
            AddRecord(1, "OLE");//used in R12 verions of the file
            if (myimage.XProperties.Count > 0)
            {
                Addxproperties(myimage);
            }
            if ((myimage.URL != "") || (myimage.ToolTip !=""))
            {
                AddURLTool(myimage);
            }
            return true;
        }

        /// <summary>
        /// Writes only the leader values that differ from fixed defaults: ScaleOverall 1, ArrowSize
        /// 0.2, TextOffset 0.09 and TextIsAbove Center. Each goes out as a 1070 code followed by
        /// its value.
        /// </summary>
        private void AddOvewriteLeaderValues(vdLeader mylead)
        {
            // hasvalbegin makes sure the override header is written once, before the first
            // differing value, and that the closing "}" appears only if a header was opened. When
            // every value equals its default, nothing at all is written.
            bool hasvalbegin = false;
            bool mycond = mylead.ScaleOverall == 1;
            if (mycond == false)
            {
                if (hasvalbegin == false)
                {
                    adddimovewriteheader();
                    hasvalbegin = true;
                }
                AddRecord(1070, "40");
                AddRecord(1040, mylead.ScaleOverall);
            }
            // These are exact equality tests, so an arrow size only slightly different from 0.2
            // still counts as an override and is written.
            mycond = mylead.ArrowSize == 0.2;
            if (mycond == false)    
            {
                if (hasvalbegin == false)
                {
                    adddimovewriteheader();
                    hasvalbegin = true;
                }
                AddRecord(1070, "41");
                AddRecord(1040, mylead.ArrowSize );
            }
            mycond = mylead.TextOffset == 0.09;
            if (mycond == false)
            {
                if (hasvalbegin == false)
                {
                    adddimovewriteheader();
                    hasvalbegin = true;
                }
                AddRecord(1070, "147");
                AddRecord(1040, mylead.TextOffset);
            }
            // Any text position other than Center writes override 77, always with the value 0.
            mycond = mylead.TextIsAbove == VdConstDimTextVerJust.Center;
            if (mycond == false)    
            {
                if (hasvalbegin == false)
                {
                    adddimovewriteheader();
                    hasvalbegin = true;
                }
                AddRecord(1070, "77");
                AddRecord(1070, "0");
            }
            mycond = hasvalbegin == false;
            if (mycond == false)
                AddRecord(1002, "}");
        }
    }
}
