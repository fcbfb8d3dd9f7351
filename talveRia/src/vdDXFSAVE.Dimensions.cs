/*
 * Builds parts of a DXF file through AddRecord, which writes one group code and its value per
 * call. AddDictionary writes the whole OBJECTS section. It takes handles from MainDoc for a root
 * dictionary and its named sub-dictionaries, writes each sub-dictionary with its entries, then
 * writes the group, image definition, layout, multiline style, placeholder and xrecord objects
 * those entries point to, reusing the early handles as reactor and owner (330) links. AddDimension
 * writes one dimension as a DIMENSION entity with its points, a type-specific subclass and
 * trailing extended data. AddDimension12 explodes the dimension and writes the pieces instead, and
 * adddimovewriteheader opens the extended-data group that carries style overrides.
 */
using System;
using MiviTro.Geometry;
using MiviTro.Render;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Serialize;
using MiviTro.Professional.Constants;
using vdLinetype = MiviTro.Professional.vdPrimaries.vdLineType;
using MiviTro.Professional.vdObjects;

namespace talveRia
{
    public partial class vdDXFSAVE
    {
        /// <summary>
        /// Writes the root objects dictionary and every object it names, in one fixed order. Slots
        /// in strings: 0 group, 1 layout, 2 mline style, 3 plot settings, 4 plot style name, 5
        /// MIVITRO_OBJECTS, 6 image, 7 DWGPROPS. Each slot gets its handle here and is written
        /// as its own object further down.
        /// </summary>
        private void AddDictionary()
        {
            // Both stay empty until the sub-dictionary loop reaches slots 2 and 5, where each gets
            // a fresh handle; the MLINESTYLE and XRECORD written after the loop reuse them, so
            // those writes have to stay after it.
            string pdfhandle = "";
            string mlinehandle = "";
            // Slots are filled as names are added to the root dictionary; slot 4 stays null for
            // version 1999 and below, and slot 6 stays null when there are no images.
            string[] strings = new string[8];
            AddRecord(0, "SECTION");
            AddRecord(2, "OBJECTS");
            AddRecord(0, "DICTIONARY");
            // The root handle is kept because every sub-dictionary and the DWGPROPS xrecord name
            // it as both reactor and owner.
            vdHandle dictHandle = new vdHandle(MainDoc.CreateNewHandle());
            string dicthandle = dictHandle.ToStringValue();
            AddRecord(5, dicthandle);
            // Owner handle 0 marks the root dictionary as having no owner.
            AddRecord(330, "0");
            AddRecord(100, "AcDbDictionary");
            AddRecord(281, "1");
            AddRecord(3, "ACAD_GROUP");
            vdHandle Objecth1 = new vdHandle(MainDoc.CreateNewHandle());
            strings[0] = Objecth1.ToStringValue();
            AddRecord(350, strings[0]);
            // The image dictionary is listed only when at least one image definition exists; the
            // same test later decides whether the loop reaches slot 6.
            if (MainDoc.Images.Count > 0)
            {
                AddRecord(3, "ACAD_IMAGE_DICT");
                vdHandle Objecth7 = new vdHandle(MainDoc.CreateNewHandle());
                strings[6] = Objecth7.ToStringValue();
                AddRecord(350, strings[6]);
            }
            AddRecord(3, "ACAD_LAYOUT");
            vdHandle Objecth2 = new vdHandle(MainDoc.CreateNewHandle());
            strings[1] = Objecth2.ToStringValue();
            AddRecord(350, strings[1]);
            AddRecord(3, "ACAD_MLINESTYLE");
            vdHandle Objecth3 = new vdHandle(MainDoc.CreateNewHandle());
            strings[2] = Objecth3.ToStringValue();
            AddRecord(350, strings[2]);
            AddRecord(3, "ACAD_PLOTSETTINGS");
            vdHandle Objecth4 = new vdHandle(MainDoc.CreateNewHandle());
            strings[3] = Objecth4.ToStringValue();
            AddRecord(350, strings[3]);
            // The plot style name dictionary exists only above version 1999; the same version test
            // skips slot 4 in the loop and the ACDBPLACEHOLDER object further down.
            if (version > 1999)
            {
                AddRecord(3, "ACAD_PLOTSTYLENAME");
                vdHandle Objecth5 = new vdHandle(MainDoc.CreateNewHandle());
                strings[4] = Objecth5.ToStringValue();
                AddRecord(350, strings[4]);
            }
            AddRecord(3, "MIVITRO_OBJECTS");
            vdHandle Objecth6 = new vdHandle(MainDoc.CreateNewHandle());
            strings[5] = Objecth6.ToStringValue();
            AddRecord(350, strings[5]);
            AddRecord(3, "DWGPROPS");
            vdHandle Objecth8 = new vdHandle(MainDoc.CreateNewHandle());
            strings[7] = Objecth8.ToStringValue();
            AddRecord(350, strings[7]);
            // top is the last slot the loop writes: 5 without images, 6 with them. Slot 7 is never
            // in the loop and is written as an XRECORD at the end. With no images and version
            // 2000, slots 0 to 5 give six dictionaries.
            int top = 5;
            if (MainDoc.Images.Count > 0)
            {
                top = 6;
            }
            for (int i = 0; i < top + 1; i++)
            {
                MainDoc.MeterProgress.Progress();
                // For version 1999 or lower, slot 4 is skipped because no handle was given to it.
                if (!(version <= 1999 && i == 4))
                {
                    // Slot 4 is a dictionary with a default entry, so it uses its own object type
                    // and gets the extra subclass marker and default handle in case 4.
                    if (i != 4)
                        AddRecord(0, "DICTIONARY");
                    else
                        AddRecord(0, "ACDBDICTIONARYWDFLT");
                    AddRecord(5, strings[i]);
                    AddRecord(102, "{ACAD_REACTORS");
                    AddRecord(330, dicthandle);
                    AddRecord(102, "}");
                    AddRecord(330, dicthandle);
                    AddRecord(100, "AcDbDictionary");
                    AddRecord(281, "1");
                    // Slot 3 has no case, so its dictionary is written with only the header
                    // records and no entries.
                    switch (i)
                    {
                        case 0:
                            {
                                // Deleted groups are skipped both here and in the GROUP objects
                                // below, so the entries and the objects match.
                                foreach (vdGroup group in MainDoc.Groups)
                                {
                                    if (!group.Deleted)
                                    {
                                        AddRecord(3, StringToDXF(group.Name));
                                        AddRecord(350, group.Handle.ToStringValue());
                                    }
                                }
                                break;
                            }
                        case 1:
                            {
                                // Each non-deleted paper layout is listed, then the model layout
                                // is always added last. For version 14 only the first non-deleted
                                // layout is listed, which matches the break in the LAYOUT loop
                                // further down.
                                foreach (vdLayout lo in MainDoc.LayOuts)
                                {
                                    if (lo.Deleted == true)
                                        continue;
                                    AddRecord(3, lo.Name);
                                    AddRecord(350, lo.Handle.ToStringValue());
                                    if (version == 14)
                                    {
                                        break;
                                    }
                                }
                                AddRecord(3, MainDoc.Model.Name);
                                AddRecord(350, MainDoc.Model.Handle.ToStringValue());
                                break;
                            }
                        case 2:
                            {
                                AddRecord(3, "Standard");
                                // The Standard multiline style gets its handle here, and the
                                // MLINESTYLE object below is written under it.
                                vdHandle objHandle = new vdHandle(MainDoc.CreateNewHandle());
                                mlinehandle = objHandle.ToStringValue();
                                AddRecord(350, mlinehandle);
                                break;
                            }
                        case 4:
                            // Both the Normal entry and the default point to m_plothandle, a field
                            // set outside this method, which is also the handle of the
                            // ACDBPLACEHOLDER written later.
                            AddRecord(3, "Normal");

                            AddRecord(350, m_plothandle);

                            AddRecord(100, "AcDbDictionaryWithDefault");
                            AddRecord(340, m_plothandle);
                            break;
                        case 5:
                            {
                                // This fresh handle is the one the XRECORD near the end is written
                                // under.
                                AddRecord(3, "SERIALNO");
                                vdHandle objHandle = new vdHandle(MainDoc.CreateNewHandle());
                                pdfhandle = objHandle.ToStringValue();
                                AddRecord(350, pdfhandle);
                            }
                            break;
                        case 6:
                            foreach (vdImageDef imgdef in MainDoc.Images)
                            {
                                // Dots in the image name become underscores for the key, so
                                // "site.png" is listed as "site_png"; the handle is the image's
                                // own, reused by its IMAGEDEF below.
                                string strname = imgdef.Name.Replace('.', '_');
                                AddRecord(3, strname);
                                AddRecord(350, imgdef.Handle.ToStringValue());
                            }
                            break;
                    }
                }
            }

            // Each GROUP object is owned by the slot 0 dictionary and lists its member figures by
            // handle under code 340.
            foreach (vdGroup group in MainDoc.Groups)
            {
                if (!group.Deleted)
                {
                    AddRecord(0, "GROUP");
                    AddRecord(5, group.Handle.ToStringValue());
                    AddRecord(102, "{ACAD_REACTORS");
                    AddRecord(330, strings[0]);
                    AddRecord(102, "}");
                    AddRecord(330, strings[0]);
                    AddRecord(100, "AcDbGroup");
                    AddRecord(300, StringToDXF(group.Description));
                    AddRecord(70, "0");
                    // Code 71 carries the selectable flag as 1 or 0.
                    if (group.Selectable)
                        AddRecord(71, "1");
                    else
                        AddRecord(71, "0");
                    foreach (vdFigure fig in group)
                    {
                        AddRecord(340, fig.Handle.ToStringValue());
                    }
                }
            }
            // IMAGEDEF objects are owned by the slot 6 dictionary; with no images this loop writes
            // nothing, which is the case where slot 6 has no handle.
            foreach (vdImageDef img in MainDoc.Images)
            {
                if (!img.Deleted)
                {
                    AddRecord(0, "IMAGEDEF");
                    AddRecord(5, img.Handle.ToStringValue());
                    AddRecord(102, "{ACAD_REACTORS");
                    AddRecord(330, strings[6]);
                    AddRecord(102, "}");
                    AddRecord(330, strings[6]);
                    AddRecord(100, "AcDbRasterImageDef");

                    AddRecord(90, "0");
                    AddRecord(1, img.FileName);
                    AddRecord(10, img.Width.ToString());
                    AddRecord(20, img.Height.ToString());
                    AddRecord(280, "1");
                    AddRecord(281, "0");
                }
            }
            // tabvalue gives written paper layouts their tab order (code 71) from 1, the model
            // layout later getting 0; blockcount numbers the *Paper_SpaceN blocks given to layouts
            // that are not the current one.
            int tabvalue = 1;
            int blockcount = 0;
            foreach (vdLayout lay in MainDoc.LayOuts)
            {
                if (lay.Deleted == true)
                    continue;
                MainDoc.MeterProgress.Progress();

                AddRecord(0, "LAYOUT");
                AddRecord(5, lay.Handle.ToStringValue());
                AddRecord(102, "{ACAD_REACTORS");
                AddRecord(330, strings[1]);
                AddRecord(102, "}");
                AddRecord(330, strings[1]);
                AddRecord(100, "AcDbPlotSettings");
                AddRecord(1, "");
                AddRecord(2, lay.Printer.PrinterName);
                AddRecord(4, "");
                AddRecord(6, "");
                // Margins and paper size are multiplied by 0.254 before writing, so a left margin
                // of 100 is written as 25.4.
                AddRecord(40, lay.Printer.margins.Left * 0.254);
                AddRecord(41, lay.Printer.margins.Bottom * 0.254);
                AddRecord(42, lay.Printer.margins.Right * 0.254);
                AddRecord(43, lay.Printer.margins.Top * 0.254);
                AddRecord(44, lay.Printer.paperSize.Width * 0.254);
                AddRecord(45, lay.Printer.paperSize.Height * 0.254);
                AddRecord(46, 0.0);
                AddRecord(47, 0.0);
                AddRecord(48, lay.Printer.PrintWindow.Min.x);
                AddRecord(49, lay.Printer.PrintWindow.Min.y);
                AddRecord(140, lay.Printer.PrintWindow.Max.x);
                AddRecord(141, lay.Printer.PrintWindow.Max.y);
                AddRecord(142, lay.Printer.PrintScale.Numerator);
                AddRecord(143, lay.Printer.PrintScale.Denumerator);
                AddRecord(70, "688");
                AddRecord(72, "1");
                AddRecord(73, (lay.Printer.LandScape ? "1" : "0"));
                AddRecord(74, "4");
                // The style sheet property is looked up on the active layout rather than on lay,
                // so every layout gets the same code 7 value whenever that property exists.
                vdXProperty xp = MainDoc.ActiveLayOut.XProperties.FindName("VD_EX_PRINTER_DWG_STYLE_SHEET");
                if (xp != null)
                {
                    AddRecord(7, xp.PropValue.ToString());
                }
                AddRecord(75, "16");
                AddRecord(147, 1.0);
                // Codes 148 and 149 are the print window's minimum corner negated, so a window
                // starting at (10, 5) writes -10 and -5.
                AddRecord(148, -lay.Printer.PrintWindow.Min.x);
                AddRecord(149, -lay.Printer.PrintWindow.Min.y);
                AddRecord(100, "AcDbLayout");
                AddRecord(1, lay.Name);
                AddRecord(70, "1");
                AddRecord(71, (tabvalue).ToString());
                Box gp = lay.Limits;
                AddRecord(10, gp.Left);
                AddRecord(20, gp.Bottom);
                AddRecord(11, gp.Right);
                AddRecord(21, gp.Top);
                AddRecord(12, 0.0);
                AddRecord(22, 0.0);
                AddRecord(32, 0.0);
                // The extents under codes 14/24/34 and 15/25/35 come from this layout's entity
                // bounding box, with the z values taken from its lower right and upper left
                // corners.
                Box bx = lay.Entities.GetBoundingBox(true, false);
                AddRecord(14, bx.Left);
                AddRecord(24, bx.Bottom);
                AddRecord(34, bx.Right);
                AddRecord(15, bx.Top);
                AddRecord(25, bx.LowerRight.z);
                AddRecord(35, bx.UpperLeft.z);
                AddRecord(146, 0.0);
                AddRecord(13, 0.0);
                AddRecord(23, 0.0);
                AddRecord(33, 0.0);
                AddRecord(16, 1.0);
                AddRecord(26, 0.0);
                AddRecord(36, 0.0);
                AddRecord(17, 0.0);
                AddRecord(27, 1.0);
                AddRecord(37, 0.0);
                AddRecord(76, "0");
                // Picks the block each layout is tied to. When the model is active, the first
                // written layout takes *Paper_Space and later ones *Paper_Space0, *Paper_Space1
                // and so on. Otherwise the layout named like the active one takes *Paper_Space and
                // the rest are numbered in order: with Sheet2 active among Sheet1, Sheet2 and
                // Sheet3, they get *Paper_Space0, *Paper_Space and *Paper_Space1.
                if (MainDoc.ActiveLayOut.Name.ToLowerInvariant() == "model")
                {
                    if (tabvalue == 1)
                    {


                        AddRecord(330, BlockHandles.FindHandleFromBlockTable("*Paper_Space"));
                    }
                    else
                    {
                        AddRecord(330, BlockHandles.FindHandleFromBlockTable("*Paper_Space" + (blockcount).ToString()));
                        // Numbered layouts also get a viewport handle under code 331, looked up in
                        // viewporthandles by the same block name; the *Paper_Space layout gets
                        // none.
                        AddRecord(331, viewporthandles.FindHandleFromBlockTable("*Paper_Space" + (blockcount).ToString()));
                        blockcount++;
                    }
                }
                else
                    if (lay.Name != MainDoc.ActiveLayOut.Name)
                    {
                        AddRecord(330, BlockHandles.FindHandleFromBlockTable("*Paper_Space" + (blockcount).ToString()));
                        AddRecord(331, viewporthandles.FindHandleFromBlockTable("*Paper_Space" + (blockcount).ToString()));
                        blockcount++;
                    }
                    else
                    {
                        AddRecord(330, BlockHandles.FindHandleFromBlockTable("*Paper_Space"));
                    }
                // tabvalue advances for every written layout, whichever branch picked its block.
                tabvalue++;
                if (lay.XProperties.Count != 0)
                {
                    Addxproperties(lay);
                }
                // For version 14 only one paper layout is written.
                if (version == 14)
                {
                    break;
                }
            }

            // The model layout always comes after the paper layouts, with tab order 0 and owner
            // *Model_Space, matching the entry added last to the layout dictionary.
            AddRecord(0, "LAYOUT");
            AddRecord(5, MainDoc.Model.Handle.ToStringValue());
            AddRecord(102, "{ACAD_REACTORS");
            AddRecord(330, strings[1]);
            AddRecord(102, "}");
            AddRecord(330, strings[1]);
            AddRecord(100, "AcDbPlotSettings");
            AddRecord(1, "MiviTro Printer Drawing");
            AddRecord(2, MainDoc.Model.Printer.PrinterName);
            AddRecord(4, "");
            AddRecord(6, "");
            AddRecord(40, MainDoc.Model.Printer.margins.Left * 0.254);
            AddRecord(41, MainDoc.Model.Printer.margins.Bottom * 0.254);
            AddRecord(42, MainDoc.Model.Printer.margins.Right * 0.254);
            AddRecord(43, MainDoc.Model.Printer.margins.Top * 0.254);
            AddRecord(44, MainDoc.Model.Printer.paperSize.Width * 0.254);
            AddRecord(45, MainDoc.Model.Printer.paperSize.Height * 0.254);
            AddRecord(46, 0.0);
            AddRecord(47, 0.0);
            AddRecord(48, MainDoc.Model.Printer.PrintWindow.Min.x);
            AddRecord(49, MainDoc.Model.Printer.PrintWindow.Min.y);
            AddRecord(140, MainDoc.Model.Printer.PrintWindow.Max.x);
            AddRecord(141, MainDoc.Model.Printer.PrintWindow.Max.y);
            AddRecord(142, MainDoc.Model.Printer.PrintScale.Numerator);
            AddRecord(143, MainDoc.Model.Printer.PrintScale.Denumerator);
            AddRecord(72, "1");
            AddRecord(73, (MainDoc.Model.Printer.LandScape ? "1" : "0"));
            AddRecord(74, "4");

            vdXProperty xp2 = MainDoc.ActiveLayOut.XProperties.FindName("VD_EX_PRINTER_DWG_STYLE_SHEET");
            if (xp2 != null)
            {
                AddRecord(7, xp2.PropValue.ToString());
            }

            // Unlike the paper layouts, the model layout writes 0 for code 75 and no code 70 among
            // its plot settings.
            AddRecord(75, "0");
            AddRecord(147, 1.0);

            AddRecord(148, -MainDoc.Model.Printer.PrintWindow.Min.x);
            AddRecord(149, -MainDoc.Model.Printer.PrintWindow.Min.y);

            AddRecord(100, "AcDbLayout");
            AddRecord(1, MainDoc.Model.Name);
            AddRecord(70, "1");
            AddRecord(71, "0");
            Box gp2 = MainDoc.Model.Limits;
            AddRecord(10, gp2.Left);
            AddRecord(20, gp2.Bottom);
            AddRecord(11, gp2.Right);
            AddRecord(21, gp2.Top);
            AddRecord(12, 0.0);
            AddRecord(22, 0.0);
            AddRecord(32, 0.0);
            Box bx2 = MainDoc.Model.Entities.GetBoundingBox(true, false);
            AddRecord(14, bx2.Left);
            AddRecord(24, bx2.Bottom);
            AddRecord(34, bx2.Right);
            AddRecord(15, bx2.Top);
            AddRecord(25, bx2.LowerRight.z);
            AddRecord(35, bx2.UpperLeft.z);
            AddRecord(146, 0.0);
            AddRecord(13, 0.0);
            AddRecord(23, 0.0);
            AddRecord(33, 0.0);
            AddRecord(16, 1.0);
            AddRecord(26, 0.0);
            AddRecord(36, 0.0);
            AddRecord(17, 0.0);
            AddRecord(27, 1.0);
            AddRecord(37, 0.0);
            AddRecord(76, "0");

            AddRecord(330, BlockHandles.FindHandleFromBlockTable("*Model_Space"));
            if (MainDoc.Model.XProperties.Count != 0)
            {
                Addxproperties(MainDoc.Model);
            }



            // The Standard style has two elements at offsets 0.5 and -0.5, each with colour 256
            // and BYLAYER linetype, and start and end angles of 90 degrees.
            AddRecord(0, "MLINESTYLE");
            AddRecord(5, mlinehandle);
            AddRecord(102, "{ACAD_REACTORS");
            AddRecord(330, strings[2]);
            AddRecord(102, "}");
            AddRecord(330, strings[2]);
            AddRecord(100, "AcDbMlineStyle");
            AddRecord(2, "Standard");
            AddRecord(70, "0");
            AddRecord(3, "");
            AddRecord(62, "256");
            AddRecord(51, 90.0);
            AddRecord(52, 90.0);
            AddRecord(71, "2");
            AddRecord(49, 0.5);
            AddRecord(62, "256");
            AddRecord(6, "BYLAYER");
            AddRecord(49, -0.5);
            AddRecord(62, "256");
            AddRecord(6, "BYLAYER");


            // The placeholder is written only above version 1999, under m_plothandle, the handle
            // that slot 4's entries name.
            if (version > 1999)
            {
                AddRecord(0, "ACDBPLACEHOLDER");
                AddRecord(5, m_plothandle);
                AddRecord(102, "{ACAD_REACTORS");
                AddRecord(330, strings[4]);
                AddRecord(102, "}");
                AddRecord(330, strings[4]);
            }


            // This xrecord belongs to the slot 5 dictionary and holds one fixed string and two
            // 1070 integers, under the handle made in case 5.
            AddRecord(0, "XRECORD");
            AddRecord(5, pdfhandle);
            AddRecord(102, "{ACAD_REACTORS");
            AddRecord(330, strings[5]);
            AddRecord(102, "}");
            AddRecord(330, strings[5]);
            AddRecord(100, "AcDbXrecord");
            AddRecord(280, "1");
            AddRecord(1000, "udnjVM6OT3ptXXPNDrqErnGX8");
            AddRecord(1070, "5");
            AddRecord(1070, "1");
            vdFileProperties prop = MainDoc.FileProperties;

            // The DWGPROPS xrecord of slot 7 is owned directly by the root dictionary, and every
            // property field in it is written empty or zero.
            AddRecord(0, "XRECORD");
            AddRecord(5, strings[7]);
            AddRecord(102, "{ACAD_REACTORS");
            AddRecord(330, dicthandle);
            AddRecord(102, "}");
            AddRecord(330, dicthandle);

            AddRecord(100, "AcDbXrecord");
            AddRecord(280, "1");
            AddRecord(1, "DWGPROPS COOKIE");
            AddRecord(2, "");
            AddRecord(3, "");
            AddRecord(4, "");
            AddRecord(6, "");
            AddRecord(7, "");
            AddRecord(8, "");
            AddRecord(9, "");
            AddRecord(40, 0.0);
            AddRecord(41, 0.0);
            AddRecord(42, 0.0);
            AddRecord(1, "");
            AddRecord(90, "0");

            // Closes the section opened at the start of the method.
            AddRecord(0, "ENDSEC");
        }

        /// <summary>
        /// Writes dim as a DIMENSION entity: common properties first through addcommonproperties,
        /// then the AcDbDimension fields, the subclass fields for its type, and the extended data;
        /// owner and add67 are passed on to addcommonproperties and AddVDEXTRAPARAM.
        /// </summary>
        private void AddDimension(vdFigure entity, string owner, bool add67)
        {
            vdDimension dim = (vdDimension)entity;
            gPoint pt;
            // The matrix maps world coordinates into the entity's own system from its extrusion
            // vector; only the text position goes through it, while the line position is written
            // untransformed.
            Matrix mtr = new Matrix();
            var normal = dim.ExtrusionVector;
            mtr.ApplyWCS2ECS(normal);

            AddRecord(0, "DIMENSION");
            addcommonproperties(dim, owner, "AcDbDimension", add67, "");
            vdBlock block = null;
            // Code 2 is written only when dimsDict holds a non-null block for this dimension;
            // otherwise the entity has no block name.
            if (dimsDict.TryGetValue(dim, out block) && block != null)
                AddRecord(2, block.Name);
            pt = new gPoint(dim.LinePosition);
            AddRecord(10, pt.x);
            AddRecord(20, pt.y);
            AddRecord(30, pt.z);
            pt = new gPoint(dim.TextPosition);
            pt = mtr.Transform(pt);
            AddRecord(11, pt.x);
            AddRecord(21, pt.y);
            AddRecord(31, pt.z);
            int A70;
            // Code 70 is the dimension type's value plus 32, plus another 128 when the text is not
            // at its default position; a type value of 1 gives 33, or 161 with moved text.
            if (!dim.UsingDefaultTextPosition)
                A70 = (int)dim.dimType + 32 + 128;
            else
                A70 = (int)dim.dimType + 32;
            AddRecord(70, A70.ToString());
            // Code 42 from Measurement is only written when it is nonzero.
            if (dim.Measurement != 0)
                AddRecord(42, dim.Measurement);
            AddRecord(71, "0");

            // The extrusion is written only when it differs from (0, 0, 1); the tests are exact,
            // so a tiny deviation still writes all three values.
            if (!normal.x.Equals(0.0) || !normal.y.Equals(0.0) || !normal.z.Equals(1.0))
            {
                AddRecord(210, normal.x);
                AddRecord(220, normal.y);
                AddRecord(230, normal.z);
            }
            // With empty dimText no code 1 is written.
            if (dim.dimText != "")
            {
                AddRecord(1, StringToDXF(dim.dimText));
            }
            AddRecord(42, (double)dim.DimLength);
            AddRecord(3, StringToDXF(dim.Style.Name));
            // HorizontalRotation, like Rotation below, is in radians and is turned into degrees by
            // 180/π, so 1.5707963 is written as about 90.
            AddRecord(51, dim.HorizontalRotation * 180.0 / 3.1415926535898);
            // Dimension types without a case here write no subclass data at all.
            switch (dim.dimType)
            {
                case VdConstDimType.Aligned:
                    {
                        AddRecord(100, "AcDbAlignedDimension");
                        pt = dim.DefPoint1;
                        AddRecord(13, pt.x);
                        AddRecord(23, pt.y);
                        AddRecord(33, pt.z);
                        pt = dim.DefPoint2;
                        AddRecord(14, pt.x);
                        AddRecord(24, pt.y);
                        AddRecord(34, pt.z);
                    }
                    break;
                // The rotated case writes the aligned subclass and its two points first, then the
                // angle under code 50, then the rotated subclass marker.
                case VdConstDimType.Rotated:
                    {
                        AddRecord(100, "AcDbAlignedDimension");
                        pt = dim.DefPoint1;
                        AddRecord(13, pt.x);
                        AddRecord(23, pt.y);
                        AddRecord(33, pt.z);
                        pt = dim.DefPoint2;
                        AddRecord(14, pt.x);
                        AddRecord(24, pt.y);
                        AddRecord(34, pt.z);
                        double angle = dim.Rotation * 180.0 / 3.1415926535898;
                        AddRecord(50, angle);
                        AddRecord(100, "AcDbRotatedDimension");
                    }
                    break;
                // Diametric and radial dimensions write DefPoint1 under code 15 and a leader
                // length of 0 under code 40.
                case VdConstDimType.Diametric:
                    AddRecord(100, "AcDbDiametricDimension");
                    pt = dim.DefPoint1;
                    AddRecord(15, pt.x);
                    AddRecord(25, pt.y);
                    AddRecord(35, pt.z);
                    AddRecord(40, 0.0);
                    break;
                case VdConstDimType.Radial:
                    AddRecord(100, "AcDbRadialDimension");
                    pt = dim.DefPoint1;
                    AddRecord(15, pt.x);
                    AddRecord(25, pt.y);
                    AddRecord(35, pt.z);
                    AddRecord(40, 0.0);
                    break;
                // The three-point angular case writes DefPoint3 under 13, DefPoint4 under 14 and
                // DefPoint1 under 15.
                case VdConstDimType.ThreePointAngular:
                    {
                        AddRecord(100, "AcDb3PointAngularDimension");
                        pt = dim.DefPoint3;
                        AddRecord(13, pt.x);
                        AddRecord(23, pt.y);
                        AddRecord(33, pt.z);
                        pt = dim.DefPoint4;
                        AddRecord(14, pt.x);
                        AddRecord(24, pt.y);
                        AddRecord(34, pt.z);
                        pt = dim.DefPoint1;
                        AddRecord(15, pt.x);
                        AddRecord(25, pt.y);
                        AddRecord(35, pt.z);
                    }
                    break;
            }
            //	xproperties
            if (entity.XProperties.Count != 0)
            {
                // The extended data follows in a set order: xproperties, then URL and tooltip,
                // then the style overrides, then the extra parameters.
                Addxproperties(entity);
            }
            //	URL,ToolTip
            if (entity.URL != "" || entity.ToolTip != "")
            {
                AddURLTool(entity);
            }

            //only to preserve the original overwrite values
            addDimOvewriteValues(dim);
            //end preserve the original overwrite values

            if (entity.Label != "" || entity.PenWidth != 0)
            {
                // Extra parameters are written only when the figure has a label or a nonzero pen
                // width.
                AddVDEXTRAPARAM(entity, owner, add67);
            }
        }

        /// <summary>
        /// Writes no DIMENSION entity; the dimension is exploded into figures, which go with owner
        /// and add67 to addblkentities12.
        /// </summary>
        private void AddDimension12(vdFigure entity, string owner, bool add67)
        {
            vdDimension dim = (vdDimension)entity;

            var array = dim.Explode();
            addblkentities12(array, owner, add67);
        }

        /// <summary>
        /// Opens the ACAD DSTYLE extended-data group with a "{" record; nothing here closes it, so
        /// the caller has to follow with the override pairs and a closing "}" record.
        /// </summary>
        private void adddimovewriteheader()
        {
            AddRecord(1001, "ACAD");
            AddRecord(1000, "DSTYLE");
            AddRecord(1002, "{");
        }
    }
}
