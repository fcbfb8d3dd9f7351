/*
 * Writes the dimension-style table, per-dimension style overrides, ellipses and the entity section
 * through the shared AddRecord writer, one group code and value at a time. Output order is the
 * file order, so each method must run at its slot in the save sequence. The table writers read
 * MainDoc.DimStyles and skip deleted entries. addentities walks a collection and hands each entity
 * to a type-specific writer, AddEllipse or AddEllipse12 among them. Handles come from
 * MainDoc.CreateNewHandle, and block handles come from BlockHandles lookups.
 */
using System;

using System.Linq;
using MiviTro;
using MiviTro.Geometry;
using MiviTro.Generics;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;
using MiviTro.Serialize;
using vdxFcnv;

namespace talveRia
{
    public partial class vdDXFSAVE
    {
        #region overwrite functions

        /// <summary>
        /// Emits one dimension's overridden style values as extended-data pairs. Each override
        /// present writes a 1070 record holding the override's code as text, then its value. Reals
        /// use 1040, integers and enums 1070, strings 1000 and block handles 1005. The pairs come
        /// in the fixed order of the checks below. With no override present, nothing at all is
        /// written.
        /// </summary>
        private void addDimOvewriteValues(vdDimension mydim)
        {
            // Tracks whether adddimovewriteheader has already run, so the header precedes the
            // first pair exactly once and the closing brace is written only when a header exists.
            bool headgeradded = false;
            string myblkhandle;

            // The first check can write the header unconditionally, because headgeradded is still
            // false here; every later check tests the flag before writing it.
            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.DIMSCALE))
            {
                adddimovewriteheader();
                headgeradded = true;
                AddRecord(1070, "40");
                AddRecord(1040, mydim.ScaleFactor);
            }
            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.DIMASZ))
            {
                // Same lazy-header pattern as each following branch: whichever override happens to
                // be found first opens the block.
                if (!headgeradded)
                {
                    adddimovewriteheader();
                    headgeradded = true;
                }

                AddRecord(1070, "41");
                AddRecord(1040, mydim.ArrowSize);
            }

            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.DIMTXT))
            {
                if (!headgeradded)
                {
                    adddimovewriteheader();
                    headgeradded = true;
                }

                AddRecord(1070, "140");
                AddRecord(1040, mydim.TextHeight);
            }

            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.DIMGAP))
            {
                if (!headgeradded)
                {
                    adddimovewriteheader();
                    headgeradded = true;
                }

                AddRecord(1070, "147");
                AddRecord(1040, mydim.TextDist);
            }

            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.TEXTHORANGLE))
            {
                if (!headgeradded)
                {
                    adddimovewriteheader();
                    headgeradded = true;
                }

                AddRecord(1070, "280");
                // GetHashCode().ToString() is how this code turns an enum or bool property into
                // integer text for a 1070 value.
                AddRecord(1070, mydim.TextHorRotation.GetHashCode().ToString());
            }

            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.TEXTVERANGLE))
            {
                if (!headgeradded)
                {
                    adddimovewriteheader();
                    headgeradded = true;
                }

                AddRecord(1070, "77");
                AddRecord(1070, mydim.TextVerJust.GetHashCode().ToString());
            }

            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.PLACEMENTTYPE))
            {
                if (!headgeradded)
                {
                    adddimovewriteheader();
                    headgeradded = true;
                }

                AddRecord(1070, "73");
                AddRecord(1070, mydim.TextHorRotation.GetHashCode().ToString());
            }

            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.TEXTCOLOR))
            {
                if (!headgeradded)
                {
                    adddimovewriteheader();
                    headgeradded = true;
                }

                AddRecord(1070, "178");
                // Colors pass through fixColor before being written, as in the style table below.
                AddRecord(1070, fixColor(mydim.TextColor));
            }

            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.DIMDLICOLOR))
            {
                if (!headgeradded)
                {
                    adddimovewriteheader();
                    headgeradded = true;
                }

                AddRecord(1070, "177");
                AddRecord(1070, fixColor(mydim.ExtLineColor));
            }

            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.DIMEXO))
            {
                if (!headgeradded)
                {
                    adddimovewriteheader();
                    headgeradded = true;
                }

                AddRecord(1070, "44");
                AddRecord(1040, mydim.ExtLineDist1);
            }

            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.DIMEXE))
            {
                if (!headgeradded)
                {
                    adddimovewriteheader();
                    headgeradded = true;
                }

                AddRecord(1070, "42");
                AddRecord(1040, mydim.ExtLineDist2);
            }

            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.EXTLINEVISIBLE))
            {
                if (!headgeradded)
                {
                    adddimovewriteheader();
                    headgeradded = true;
                }

                // One visibility flag feeds both codes 75 and 76. GetHashCode on a bool gives 1
                // for true and 0 for false, so a visible setting writes "1" twice here.
                AddRecord(1070, "75");
                AddRecord(1070, mydim.ExtLineVisible.GetHashCode().ToString());
                AddRecord(1070, "76");
                AddRecord(1070, mydim.ExtLineVisible.GetHashCode().ToString());
            }

            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.DIMADEC))
            {
                if (!headgeradded)
                {
                    adddimovewriteheader();
                    headgeradded = true;
                }

                // The same DecimalPrecision value is written under two codes, 271 and 272.
                AddRecord(1070, "271");
                AddRecord(1070, mydim.DecimalPrecision.ToString());
                AddRecord(1070, "272");
                AddRecord(1070, mydim.DecimalPrecision.ToString());
            }

            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.DIMLFAC))
            {
                if (!headgeradded)
                {
                    adddimovewriteheader();
                    headgeradded = true;
                }

                AddRecord(1070, "144");
                AddRecord(1040, mydim.LinearScaleFactor);
            }


            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.DIMTOH))
            {
                if (!headgeradded)
                {
                    adddimovewriteheader();
                    headgeradded = true;
                }

                AddRecord(1070, "282");
                AddRecord(1070, mydim.LineIsInvisible.GetHashCode().ToString());
            }

            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.LUNIT))
            {
                if (!headgeradded)
                {
                    adddimovewriteheader();
                    headgeradded = true;
                }

                AddRecord(1070, "277");
                AddRecord(1070, mydim.DimLunit.GetHashCode().ToString());
            }

            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.AUNIT))
            {
                if (!headgeradded)
                {
                    adddimovewriteheader();
                    headgeradded = true;
                }

                AddRecord(1070, "275");
                AddRecord(1070, mydim.DimAunit.GetHashCode().ToString());
            }

            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.DIMADEC))
            {
                if (!headgeradded)
                {
                    adddimovewriteheader();
                    headgeradded = true;
                }

                AddRecord(1070, "179");
                AddRecord(1070, mydim.DimAdec.ToString());
                AddRecord(1070, "272");
                AddRecord(1070, mydim.DimAdec.ToString());
            }

            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.DIMTOL))
            {
                if (!headgeradded)
                {
                    adddimovewriteheader();
                    headgeradded = true;
                }

                AddRecord(1070, "71");
                AddRecord(1070, mydim.DimTol.GetHashCode().ToString());
            }

            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.DIMTP))
            {
                if (!headgeradded)
                {
                    adddimovewriteheader();
                    headgeradded = true;
                }

                AddRecord(1070, "47");
                AddRecord(1040, mydim.DimTp);
            }

            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.DIMTM))
            {
                if (!headgeradded)
                {
                    adddimovewriteheader();
                    headgeradded = true;
                }

                AddRecord(1070, "48");
                AddRecord(1040, mydim.DimTm);
            }

            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.DIMZIN))
            {
                if (!headgeradded)
                {
                    adddimovewriteheader();
                    headgeradded = true;
                }

                // DimZin is likewise written twice, once under code 78 and once under code 284.
                AddRecord(1070, "78");
                AddRecord(1070, mydim.DimZin.GetHashCode().ToString());

                AddRecord(1070, "284");
                AddRecord(1070, mydim.DimZin.GetHashCode().ToString());
            }

            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.DIMAZIN))
            {
                if (!headgeradded)
                {
                    adddimovewriteheader();
                    headgeradded = true;
                }

                AddRecord(1070, "79");
                AddRecord(1070, mydim.DimaZin.GetHashCode().ToString());
            }

            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.POSTSTRING))
            {
                if (!headgeradded)
                {
                    adddimovewriteheader();
                    headgeradded = true;
                }

                // PostString is the only override written as a 1000 string value.
                AddRecord(1070, "3");
                AddRecord(1000, mydim.PostString);
            }

            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.DIMLICOLOR))
            {
                if (!headgeradded)
                {
                    adddimovewriteheader();
                    headgeradded = true;
                }

                AddRecord(1070, "176");
                AddRecord(1070, fixColor(mydim.PenColor));
            }

            // The arrow override is skipped when ArrowBlock is null, even if the flag is set,
            // because its block name is needed for the handle lookup.
            if (mydim.HasOverwritevalue(vdDimension.DimOverWrite.DIMARROW) && mydim.ArrowBlock != null)
            {
                if (!headgeradded)
                {
                    adddimovewriteheader();
                    headgeradded = true;
                }

                AddRecord(1070, "342");
                myblkhandle = BlockHandles.FindHandleFromBlockTable(mydim.ArrowBlock.Name);
                // An empty string from the block-table lookup means no handle was found. The
                // handle of the block named VDDIM_NONE is used instead. If that lookup is also
                // empty, an empty 1005 value is written.
                if (myblkhandle == "")
                {
                    myblkhandle = BlockHandles.FindHandleFromBlockTable("VDDIM_NONE");
                }
                AddRecord(1005, myblkhandle);

            }

            // Closes the brace block opened by adddimovewriteheader. It is gated by the same flag
            // so braces stay balanced.
            if (headgeradded)
            {
                AddRecord(1002, "}");
            }
        }

        #endregion

        #region DIMSTYLE functions

        /// <summary>
        /// Writes the DIMSTYLE table in the handle-based format. It emits the table header, then
        /// one 340 reference per live style, then a full record for each live style, then ENDTAB.
        /// Many values are written only when they differ from a default or are not ByLayer, so the
        /// record length varies per style.
        /// </summary>
        private void AddDimStyles()
        {

            AddRecord(0, "TABLE");
            AddRecord(2, "DIMSTYLE");
            // The table handle string is kept because every style record below writes it as its
            // 330 owner.
            MiviTro.Professional.vdObjects.vdHandle myhandle = new MiviTro.Professional.vdObjects.vdHandle(MainDoc.CreateNewHandle());
            string handlerString = myhandle.ToStringValue();
            AddRecord(5, handlerString);
            AddRecord(330, "0");
            AddRecord(100, "AcDbSymbolTable");
            int countgrpcode = 70;
            // Code 70 counts only styles that are not deleted. For example, three styles with one
            // deleted give 2 here.
            int actualcount = MainDoc.DimStyles.GetNotDeletedItems().Length;
            AddRecord(countgrpcode, actualcount.ToString());
            // Only for versions above 1999: code 71 uses DimStyles.Count, which includes deleted
            // entries. With the same three styles it gives 3.
            if (version > 1999)
            {
                AddRecord(100, "AcDbDimStyleTable");
                int myactualcount = 71;
                actualcount = MainDoc.DimStyles.Count;
                AddRecord(myactualcount, actualcount.ToString());
            } //if
              // : scan  DIMSTYLE entries
            foreach (vdDimstyle entry in MainDoc.DimStyles)
            {
                // These 340 references list the same live styles, in the same order, as the
                // records written by the next loop.
                if (!entry.Deleted)
                {
                    AddRecord(340, (entry).Handle.ToStringValue());
                }
            } //foreach
              // scan  DIMSTYLE entries
            foreach (vdDimstyle entry in MainDoc.DimStyles)
            {
                vdTextstyle myntextstyle;
                // Deleted styles produce no record, matching their omission from the 340 list and
                // from the code 70 count.
                if (entry.Deleted)
                {
                    continue;
                }
                else
                {
                    AddRecord(0, "DIMSTYLE");
                    // The style handle goes under code 105 rather than 5, and the owner is the
                    // table handle created above.
                    AddRecord(105, entry.Handle.ToStringValue());
                    AddRecord(330, handlerString);
                    AddRecord(100, "AcDbSymbolTableRecord");
                    AddRecord(100, "AcDbDimStyleTableRecord");
                    AddRecord(2, StringToDXF(entry.Name));
                    // A name containing "|" gets flag 16; every other name gets 0.
                    if (entry.Name.Contains("|")) //xref name
                        AddRecord(70, "16");
                    else
                        AddRecord(70, "0");
                    AddRecord(41, entry.ArrowSize);
                    // The postfix is written only when it is not the empty string.
                    if (entry.PostString != "") //postfix for dim vaule
                    {
                        AddRecord(3, entry.PostString);
                    }
                    // Extension-line color is omitted when ByLayer. Dimension-line and text colors
                    // below follow the same rule.
                    if (!entry.ExtLineColor.ByLayer)   //Dimension extension lines color
                    {
                        AddRecord(177, fixColor(entry.ExtLineColor));
                    }
                    AddRecord(42, entry.ExtLineDist2);
                    AddRecord(44, entry.ExtLineDist1);
                    // Visible extension lines write 0 to both 75 and 76, and hidden ones write 1
                    // to both. There is no separate control for each line.
                    if (entry.ExtLineVisible)
                    {
                        AddRecord(75, "0");
                        AddRecord(76, "0");
                    }
                    else
                    {
                        AddRecord(75, "1");
                        AddRecord(76, "1");
                    }
                    AddRecord(40, entry.ScaleFactor); // dim scale factor
                    AddRecord(281, entry.LineIsInvisible.GetHashCode().ToString());
                    AddRecord(282, entry.LineIsInvisible.GetHashCode().ToString());
                    AddRecord(275, entry.DimAunit.GetHashCode().ToString());
                    AddRecord(277, entry.DimLunit.GetHashCode().ToString());
                    AddRecord(179, entry.DimAdec.ToString());
                    AddRecord(71, entry.DimTol.GetHashCode().ToString()); //Dimension tolerances
                    AddRecord(47, entry.DimTp);                        // dimension plus tolerance
                    AddRecord(48, entry.DimTm);                        // dimension minus tolerance
                    // Zero suppression codes 78 and 79 are written only when the value differs
                    // from the enum's default.
                    if (entry.DimZin != default(MiviTro.Geometry.LUnits.LZeroSuppression)) // default value
                    {
                        AddRecord(78, entry.DimZin.GetHashCode().ToString());// zero suppression
                    }
                    if (entry.DimaZin != default(MiviTro.Geometry.AUnits.AZeroSuppression)) //default is 0
                    {
                        AddRecord(79, entry.DimaZin.GetHashCode().ToString());// zero suppression
                    }
                    //Dimension line color
                    if (!entry.DimLineColor.ByLayer)
                    {
                        AddRecord(176, fixColor(entry.DimLineColor));
                    }
                    // dimension text color
                    if (!entry.TextColor.ByLayer)
                    {

                        AddRecord(178, fixColor(entry.TextColor));
                    }

                    // dimension text height
                    if (!(Globals.AreEqual(entry.TextHeight, 0.0, equality)))
                    {
                        // Text height is skipped when it equals 0 within the equality tolerance. A
                        // height of 0.0000001 may therefore be omitted, depending on that
                        // tolerance.
                        AddRecord(140, entry.TextHeight);
                    }
                    // dimension text gap
                    AddRecord(147, entry.TextDist);
                    // Code 280 is always written as "0", whatever the style holds.
                    AddRecord(280, "0");
                    // text vertical justification
                    AddRecord(77, entry.TextVerJust.GetHashCode().ToString());
                    // text horizontal rotation angle
                    AddRecord(73, entry.TextHorRotation.GetHashCode().ToString());
                    // dimension linear scale factor
                    if (!(Globals.AreEqual(entry.LinearScaleFactor, 1.0, equality)))
                    {
                        // The linear scale factor is omitted when it is 1 within tolerance. A
                        // factor of 2.5 is written.
                        AddRecord(144, entry.LinearScaleFactor);
                    }
                    AddRecord(271, entry.DecimalPrecision.ToString());


                    // add dim text style
                    myntextstyle = MainDoc.TextStyles.FindName(StringToDXF(entry.TextStyle.Name));
                    // The text style is looked up by its DXF-converted name. Code 340 is omitted
                    // when no text style with that name exists.
                    if (myntextstyle != null)
                    {
                        AddRecord(340, myntextstyle.Handle.ToStringValue());
                    }


                    //arrow block
                    if (entry.ArrowBlock != null && entry.ArrowBlock.Name != "VDDIM_DEFAULT")
                    {
                        // Arrow references need all three steps to succeed. ArrowBlock must be set
                        // and not named VDDIM_DEFAULT, the block must exist in MainDoc.Blocks, and
                        // BlockHandles must return a non-empty handle. One handle then fills 342,
                        // 343 and 344.
                        if (MainDoc.Blocks.FindName(entry.ArrowBlock.Name) != null)
                        {
                            string myblockhandle = BlockHandles.FindHandleFromBlockTable(entry.ArrowBlock.Name);
                            if (myblockhandle != "")
                            {
                                AddRecord(342, myblockhandle); // arrows
                                AddRecord(343, myblockhandle); // 1st arrow
                                AddRecord(344, myblockhandle); // 2nd arrow
                            }
                        }
                    }


                    // Extended properties come last in the record, after all style values.
                    if (entry.XProperties.Count > 0)        // add 1001 xproperties key
                    {
                        Addxproperties(entry);
                    }
                }
            }  //scan dimstyles
            AddRecord(0, "ENDTAB");
        } //func AddDimStyles

        /// <summary>
        /// Writes the DIMSTYLE table in the older, handle-free layout. Entries are written by name.
        /// Arrow blocks are named directly instead of referenced by handle, and most codes are
        /// written unconditionally, including several fixed constants.
        /// </summary>
        private void AddDimStyles12()
        {

            AddRecord(0, "TABLE");
            AddRecord(2, "DIMSTYLE");
            // This count is DimStyles.Count, so deleted styles are included even though the loop
            // writes no record for them.
            AddRecord(70, MainDoc.DimStyles.Count.ToString());
            // : scan dimstyles
            foreach (vdDimstyle entry in MainDoc.DimStyles)
            {
                if (entry.Deleted)
                {
                    continue;
                }
                else
                {
                    AddRecord(0, "DIMSTYLE");

                    AddRecord(2, StringToDXF(entry.Name));
                    if (entry.Name.Contains("|")) //xref name
                        AddRecord(70, "16");
                    else
                        AddRecord(70, "0");
                    // postfix for dim vaule
                    AddRecord(3, entry.PostString);
                    AddRecord(4, entry.PostString);
                    // arrow blocks names
                    if (entry.ArrowBlock != null)
                    {
                        // Codes 5, 6 and 7 each receive the same arrow block name, or the empty
                        // string when no arrow block is set.
                        AddRecord(5, entry.ArrowBlock.Name);
                    }
                    else
                    {
                        AddRecord(5, "");
                    }
                    if (entry.ArrowBlock != null)
                    {
                        AddRecord(6, entry.ArrowBlock.Name);
                    }
                    else
                    {
                        AddRecord(6, "");
                    }
                    if (entry.ArrowBlock != null)
                    {
                        AddRecord(7, entry.ArrowBlock.Name);
                    }
                    else
                    {
                        AddRecord(7, "");
                    }

                    AddRecord(40, entry.ScaleFactor);
                    AddRecord(41, entry.ArrowSize);
                    AddRecord(42, entry.ExtLineDist2);
                    // Codes 43, 45, 46, 141, 142, 143, 145 and 146 are fixed values here and do
                    // not come from the style.
                    AddRecord(43, 3.75);
                    AddRecord(44, entry.ExtLineDist1);
                    AddRecord(45, 0.0);
                    AddRecord(46, 0.0);
                    AddRecord(47, entry.DimTp);
                    AddRecord(48, entry.DimTm);
                    AddRecord(140, entry.TextHeight);
                    AddRecord(141, 0.09);
                    AddRecord(142, 0.0);
                    AddRecord(143, 25.4);
                    AddRecord(144, entry.LinearScaleFactor);
                    AddRecord(145, 0.0);
                    AddRecord(146, 1.0);
                    AddRecord(147, entry.TextDist);
                    AddRecord(71, entry.DimTol.GetHashCode().ToString());
                    AddRecord(72, "0"); //Dimension limits generation
                    AddRecord(73, entry.TextHorRotation.GetHashCode().ToString());
                    AddRecord(74, "1");
                    if (entry.ExtLineVisible)
                    {
                        AddRecord(75, "0");
                        AddRecord(76, "0");
                    }
                    else
                    {
                        AddRecord(75, "1");
                        AddRecord(76, "1");
                    }
                    AddRecord(77, entry.TextVerJust.GetHashCode().ToString());
                    AddRecord(78, entry.DimZin.GetHashCode().ToString());		// zero suppression

                    //dim line color
                    AddRecord(176, fixColor(entry.DimLineColor));
                    // dim extesion lines color
                    AddRecord(177, fixColor(entry.ExtLineColor));
                    // Dimension text color
                    AddRecord(178, fixColor(entry.TextColor));

                    // Codes 170 to 175 are also constants. The comment on 171 marks "2" as the
                    // default precision.
                    AddRecord(170, "0");
                    AddRecord(171, "2"); // default precision
                    AddRecord(172, "0");
                    AddRecord(173, "0");
                    AddRecord(174, "0");
                    AddRecord(175, "0");

                    if (entry.XProperties.Count > 0)
                    {        // add 1001 xproperties key
                        Addxproperties(entry);
                    }
                }
            }  //scan dimstyles
            AddRecord(0, "ENDTAB");
        } //func AddDimStyles12

        #endregion

        #region ENTITES functions

        /// <summary>
        /// Builds a two-point list from the first vertex and a copy of it shifted by 1E-07 in x.
        /// For example, (5,2,0) yields (5,2,0) and (5.0000001,2,0). Any further vertices are
        /// ignored, and at least one vertex is required.
        /// </summary>
        private MiviTro.Geometry.Vertexes AddDumpPoint(MiviTro.Geometry.Vertexes vertexlist)
        {
            gPoint np = new gPoint(vertexlist[0].x + 1E-07, vertexlist[0].y, vertexlist[0].z);
            Vertexes returnpoints = new Vertexes();
            returnpoints.Add(vertexlist[0]);
            returnpoints.Add(np);

            return returnpoints;
        }

        /// <summary>
        /// Writes an ELLIPSE entity. It derives start and end parameters from the entity's angles
        /// and computes the major-axis endpoint in extrusion space. If either derived angle is NaN,
        /// nothing is written for this entity, not even the leading 0 record.
        /// </summary>
        private void AddEllipse(vdFigure entity, string owner, bool add67)
        {
            vdEllipse ent = entity as vdEllipse;
            // This call runs before MajorLength and MinorLength are read, so the ratio and
            // endpoint use the values left after it.
            ent.fixMajorMinorLength();
            gPoint centerpoint = ent.Center;
            MiviTro.Geometry.Vector extrusion = ent.ExtrusionVector;
            double majoraxisangle = ent.MajorAngle;
            double majoraxislength = ent.MajorLength;
            double minoraxislength = ent.MinorLength;
            double startangle = ent.StartAngle;
            double endangle = ent.EndAngle;

            gPoint StartEllipse = new gPoint();
            gPoint EndEllipse = new gPoint();

            // Only the axis lengths and the two angles vary here. The center passed is a fresh
            // gPoint and the next argument is 0, so the returned points do not depend on the
            // entity's center or major angle.
            getEllipseStarts(new gPoint(), 0, majoraxislength, minoraxislength,
                          startangle, endangle, ref StartEllipse, ref EndEllipse);

            // The start point's y is multiplied by the major length and its x by the minor length.
            // Those products, not the raw coordinates, go to GetEllipseAngle to form code 41. The
            // end point is treated the same way for code 42.
            double startY = StartEllipse.y * majoraxislength;
            double startX = StartEllipse.x * minoraxislength;
            double start_angle = GetEllipseAngle(startX, startY);

            double endY = EndEllipse.y * majoraxislength;
            double endX = EndEllipse.x * minoraxislength;
            double end_angle = GetEllipseAngle(endX, endY);

            // Equal angles within tolerance are read as a full ellipse. For example, start 1.0 and
            // end 1.0 become 1.0 and about 7.2832, so a zero-length arc is never written.
            if (Globals.AreEqual(start_angle, end_angle, equality))
            {
                end_angle = 2 * Math.PI + start_angle;
            }
            // GetEllipseAngle may return NaN. This check then drops the entity entirely rather
            // than writing an invalid record.
            if (!double.IsNaN(start_angle) && !double.IsNaN(end_angle))
            {

                AddRecord(0, "ELLIPSE");
                addcommonproperties(ent, owner, "AcDbEllipse", add67, "");
                // Thickness is written only when it is not exactly 0.0.
                if (!ent.Thickness.Equals(0.0))
                {
                    AddRecord(39, ent.Thickness);
                }
                AddRecord(10, centerpoint.x);
                AddRecord(20, centerpoint.y);
                AddRecord(30, centerpoint.z);
                gPoint endpoint = new gPoint(0.0, 0.0, 0.0);
                // The endpoint is built from the origin, not the center, so codes 11, 21 and 31
                // are relative to the center. An angle of 0 and length 5 give (5,0,0) before the
                // ApplyECS2WCS transform from the extrusion vector.
                endpoint = endpoint.Polar(majoraxisangle, majoraxislength);
                MiviTro.Geometry.Matrix WCS2ECS = new MiviTro.Geometry.Matrix();
                WCS2ECS.ApplyECS2WCS(extrusion);
                endpoint = WCS2ECS.Transform(endpoint);
                AddRecord(11, endpoint.x);
                AddRecord(21, endpoint.y);
                AddRecord(31, endpoint.z);
                AddRecord(210, extrusion.x);
                AddRecord(220, extrusion.y);
                AddRecord(230, extrusion.z);
                // Code 40 is minor over major. Axes of 4 and 1 give 0.25.
                double ratio = minoraxislength / majoraxislength;
                AddRecord(40, ratio);
                AddRecord(41, start_angle);
                AddRecord(42, end_angle);
                if (entity.XProperties.Count != 0)
                {// add 1001 xproperties key
                    Addxproperties(entity);
                }

                if (entity.URL != "" || entity.ToolTip != "")
                {
                    AddURLTool(entity);
                }

                // The extra-parameter record is written only when HatchProperties exists and one
                // more condition holds: a non-default fill mode, a non-empty label or a non-zero
                // pen width.
                if (ent.HatchProperties != null)
                    if (ent.HatchProperties.FillMode != default(VdConstFill) || entity.Label != "" || !entity.PenWidth.Equals(0.0))
                    {
                        AddVDEXTRAPARAM(entity, owner, add67);
                    }
            }
        } //end addentits      


        /// <summary>
        /// Writes an ellipse as a POLYLINE of sampled points. The header, extrusion, extended data
        /// and extra parameters come first. Each sample follows as a VERTEX with its own new handle
        /// and the entity's layer, and a handled SEQEND closes the sequence.
        /// </summary>
        private void AddEllipse12(vdFigure entity, string owner, bool add67)
        {
            vdEllipse ent = entity as vdEllipse;
            // 128 samples are requested. The count actually returned decides how many VERTEX
            // records follow.
            gPoints samples = ent.GetSamplePoints(128, 0.0);
            double Thickness;
            // An empty sample list writes nothing, not even the POLYLINE header.
            if (samples.Count != 0)
            {
                Thickness = samples[0].z;
                AddRecord(0, "POLYLINE");
                addcommonproperties12(ent, owner, add67);
                AddRecord(66, "1");
                //polyline
                AddRecord(70, "1");
                AddRecord(10, 0.0);
                AddRecord(20, 0.0);
                // The polyline's elevation (code 30) is taken from the first sample's z, while
                // codes 10 and 20 are fixed at 0.
                AddRecord(30, Thickness);
                Vector extrusionvector = ent.ExtrusionVector;
                // Extrusion is omitted only when it is exactly (0,0,1). A tiny deviation such as z
                // of 0.9999999 still writes all three codes.
                if (!((extrusionvector.x == 0.0) && (extrusionvector.y == 0.0) && (extrusionvector.z == 1)))
                {
                    AddRecord(210, extrusionvector.x);
                    AddRecord(220, extrusionvector.y);
                    AddRecord(230, extrusionvector.z);
                }
                if (entity.XProperties.Count != 0)
                {// add 1001 xproperties key
                    Addxproperties(entity);
                }

                if (entity.URL != "" || entity.ToolTip != "")
                {
                    AddURLTool(entity);
                }

                if (ent.HatchProperties != null)
                    if (ent.HatchProperties.FillMode != default(VdConstFill) || entity.Label != "" || !entity.PenWidth.Equals(0.0))
                    {
                        AddVDEXTRAPARAM(entity, owner, add67);
                    }
                //vertex
                foreach (gPoint point in samples)
                {
                    //vertex
                    AddRecord(0, "VERTEX");
                    //handle
                    AddRecord(5, new MiviTro.Professional.vdObjects.vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                    //layerName
                    AddRecord(8, ent.Layer.Name);
                    // Each vertex writes the sampled coordinates as returned, with no ECS
                    // transform applied here.
                    AddRecord(10, point.x);
                    AddRecord(20, point.y);
                    AddRecord(30, point.z);
                }
                //----end of sub entities---- seqend
                AddRecord(0, "SEQEND");
                // SEQEND also takes a fresh handle, so every call consumes one handle per sample
                // plus one.
                AddRecord(5, new MiviTro.Professional.vdObjects.vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                //layerName
                AddRecord(8, ent.Layer.Name);

            }
        } //end addentits

        /// <summary>
        /// Emits every non-deleted entity of FromWhere by dispatching on GetFigureType, passing
        /// owner and add67 through unchanged. With AddInitial it also wraps the output in an
        /// ENTITIES section. It then appends a paper-space viewport and that layout's entities
        /// before ENDSEC.
        /// </summary>
        private void addentities(MiviTro.Professional.vdCollections.vdEntities FromWhere, string owner, bool add67, bool AddInitial)
        {
            int n = 1;
            int totalcount = FromWhere.Count;
            int procent_count = 0;
            if (AddInitial)
            {
                AddRecord(0, "SECTION");
                AddRecord(2, "ENTITIES");
            }

            foreach (vdFigure entry in FromWhere)
            {
                if (entry.Deleted)
                {
                    continue;
                }
                else
                {
                    // Progress is advanced once per non-deleted entity, whatever its type and even
                    // when no case matches.
                    MainDoc.MeterProgress.Progress();
                    vdDXFSAVE.figuretype type;

                    type = GetFigureType(entry);


                    // Types not listed fall to the default case and write nothing.
                    switch (type)
                    {
                        case figuretype.Leader:
                            AddLeader(entry, owner, add67);
                            break;
                        case figuretype.Infinity:
                            AddInfinity(entry, owner, add67);
                            break;
                        case figuretype.line:
                            AddLine(entry, owner, add67);
                            break;
                        case figuretype.circle:
                            AddCircle(entry, owner, add67);
                            break;
                        case figuretype.arc:
                            AddArc(entry, owner, add67);
                            break;
                        case figuretype.ellipse:
                            AddEllipse(entry, owner, add67);
                            break;
                        case figuretype.polyline:
                            AddPolyline(entry, owner, add67);
                            break;
                        case figuretype.text:
                            AddText(entry, owner, add67);
                            break;
                        case figuretype.Mtext:
                            AddMText(entry, owner, add67, "");
                            break;
                        case figuretype.dimension:
                            AddDimension(entry, owner, add67);
                            break;
                        case figuretype.insert:
                            AddInsert(entry, owner, add67);
                            break;
                        case figuretype.attrib:
                        case figuretype.attdef:
                            AddAttrib(entry, owner, add67);
                            break;
                        case figuretype.polyhatch:
                            AddPolyhatch(entry, owner, add67);
                            break;
                        case figuretype.image:
                            AddImage(entry, owner, add67);
                            break;
                        case figuretype.rect:
                            AddRect(entry, owner, add67);
                            break;
                        case figuretype.point:
                            AddPoint(entry, owner, add67);
                            break;
                        case figuretype.vd3dface:
                            Add3DFace(entry, owner, add67);
                            break;
                        case figuretype.polyface:
                            AddPolyface(entry, owner, add67);
                            break;
                        case figuretype.viewport:
                            // n starts at 1 and advances only after a viewport, so two viewports
                            // get 1 and 2. Proxy and unknown entities receive the current n
                            // without advancing it.
                            AddEntityViewport(entry, owner, n, add67);
                            n++;
                            break;
                        case figuretype.Proxy:
                            AddProxyEntity(entry, owner, n, add67);
                            break;
                        // Unknown types are written the same way as proxies.
                        case figuretype.unknown:
                            AddProxyEntity(entry, owner, n, add67);
                            break;
                        default:
                            break;
                    }
                    // This counter also increases for entities that fall to the default case.
                    procent_count++;
                }
            }

            // This trailing part belongs to the AddInitial path only. Nested calls without it
            // write just the entities.
            if (AddInitial)
            {    // add last viewport
                vdLayout mylayout = MainDoc.ActiveLayOut;
                // When the active layout is named model, in any letter case, LayOuts[0] is used
                // instead.
                if (mylayout.Name.ToLower() == "model")
                {
                    mylayout = MainDoc.LayOuts[0];
                }

                string prefspaceentity = "*Paper_Space";
                string hndlentity = BlockHandles.FindHandleFromBlockTable(prefspaceentity);

                // The viewport uses index 0 and the handle of the *Paper_Space block, and that
                // handle is passed on as owner of the layout entities.
                AddViewport(mylayout, prefspaceentity, 0, hndlentity);
                addblkentities(
                    mylayout.Entities, hndlentity, true);

                // Closes the ENTITIES section opened at the start of the method.
                AddRecord(0, "ENDSEC");
            }
        }

        #endregion
    }




}
