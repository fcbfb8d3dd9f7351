/*
 * Writes the DXF BLOCKS and CLASSES sections and CIRCLE entities by appending group-code/value
 * pairs through AddRecord, so the order of the calls is the order of the output. AddBlocks writes
 * the model space block, one block per layout that is not deleted, then the document's blocks,
 * then the blocks that dimsDict maps to dimensions. AddBlocks12 writes the older layout with
 * "$"-prefixed space names and without owner handles or subclass markers. The circle writers and
 * the block writers depend on addcommonproperties or addcommonproperties12 for the handle, owner,
 * layer and display groups that start every entity.
 */
using System;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.Constants;
using MiviTro.Serialize;
using MiviTro.Geometry;
using MiviTro.Professional.vdFigures;
using MiviTro.Generics;

namespace talveRia
{
    public partial class vdDXFSAVE
    {
        /// <summary>
        /// Each block is framed by BLOCK and ENDBLK records with its entities in between. BLOCK and
        /// ENDBLK take the same owner handle (group 330), looked up by block name, but the ENDBLK
        /// always gets a freshly created handle in group 5.
        /// </summary>
        private void AddBlocks()
        {
            AddRecord(0, "SECTION");
            AddRecord(2, "BLOCKS");
            AddRecord(0, "BLOCK");
            AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
            // The block record handle is found by name, and the same value goes to both the BLOCK
            // and the ENDBLK owner group so that the two records point at the same table entry.
            string bhandle = BlockHandles.FindHandleFromBlockTable("*Model_Space");
            AddRecord(0x14A, bhandle);
            AddRecord(100, "AcDbEntity");
            AddRecord(8, MainDoc.ActiveLayer.Name);
            AddRecord(100, "AcDbBlockBegin");
            AddRecord(2, "*Model_Space");
            AddRecord(70, "0");
            AddRecord(71, "0");
            AddRecord(10, 0.0);
            AddRecord(20, 0.0);
            AddRecord(30, 0.0);
            AddRecord(3, "*Model_Space");
            AddRecord(1, "");
            AddRecord(0, "ENDBLK");
            AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
            AddRecord(0x14A, bhandle);
            AddRecord(100, "AcDbEntity");
            AddRecord(67, "1");
            AddRecord(8, MainDoc.ActiveLayer.Name);
            AddRecord(100, "AcDbBlockEnd");
            // paperSpaceNumber numbers the extra paper space blocks (*Paper_Space0, *Paper_Space1,
            // ...), while layoutvpcounter counts every layout written so far, including the first.
            int paperSpaceNumber = 0;
            int layoutvpcounter = 0;
            string blockname = "";
            // Worked example: with "Model" active and layouts A, B, C, A becomes *Paper_Space and
            // stays empty, B becomes *Paper_Space0 and C becomes *Paper_Space1. With B active
            // instead, A becomes *Paper_Space0, B becomes *Paper_Space and C becomes
            // *Paper_Space1.
            foreach (vdLayout layout in MainDoc.LayOuts)
            {
                if (layout.Deleted)
                {
                    continue;
                }
                // For version 14 only the first layout that is not deleted is written. Deleted
                // layouts are skipped before the counter rises, so they never use up that single
                // slot.
                if (version == 14 && layoutvpcounter == 1)
                {
                    break;
                }
                bool add = false;
                // The comparison uses lower case, so an active layout named "Model", "MODEL" or
                // "model" counts as model space.
                if (MainDoc.ActiveLayOut.Name.ToLower() == "model")
                {
                    if (layoutvpcounter == 0)
                    {
                        blockname = "*Paper_Space";
                    }
                    else
                    {
                        blockname = "*Paper_Space" + paperSpaceNumber.ToString();
                        add = true;
                    }
                }
                else
                {
                    // For version 14 the loop stops after one layout, so that layout always takes
                    // the plain *Paper_Space name.
                    if (version == 14)
                    {
                        blockname = "*Paper_Space";
                    }
                    else
                    {
                        if (layout.Name == MainDoc.ActiveLayOut.Name)
                        {
                            blockname = "*Paper_Space";
                        }
                        else
                        {
                            blockname = "*Paper_Space" + paperSpaceNumber.ToString();
                            add = true;
                        }
                    }
                }
                layoutvpcounter++;
                AddRecord(0, "BLOCK");
                AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                bhandle = BlockHandles.FindHandleFromBlockTable(blockname);
                AddRecord(0x14A, bhandle);
                AddRecord(100, "AcDbEntity");
                AddRecord(8, MainDoc.ActiveLayer.Name);
                AddRecord(100, "AcDbBlockBegin");
                AddRecord(2, blockname);
                AddRecord(70, "0");
                AddRecord(71, "0");
                AddRecord(10, 0.0);
                AddRecord(20, 0.0);
                AddRecord(30, 0.0);
                AddRecord(3, blockname);
                AddRecord(1, "");
                // Only the numbered paper space blocks get a viewport and the layout's entities.
                // The plain *Paper_Space block is written with no content.
                if (add)
                {
                    // The viewport is given paperSpaceNumber + 1, so it is numbered from 1 while the
                    // block suffix starts at 0.
                    AddViewport(layout, blockname, paperSpaceNumber + 1, bhandle);
                    addblkentities(layout.Entities, bhandle, true);
                    // The suffix advances only when a numbered block was written, so the names
                    // stay consecutive even though the plain *Paper_Space block falls between
                    // them.
                    paperSpaceNumber++;
                }
                AddRecord(0, "ENDBLK");
                AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                AddRecord(0x14A, bhandle);
                AddRecord(100, "AcDbEntity");
                AddRecord(67, "1");
                AddRecord(8, MainDoc.ActiveLayer.Name);
                AddRecord(100, "AcDbBlockEnd");
            }
            // Document blocks keep their own handle in group 5 and are put on layer "0", unlike
            // the layout blocks, which use the active layer and new handles.
            foreach (vdBlock block in MainDoc.Blocks)
            {
                if (block.Deleted)
                {
                    continue;
                }
                AddRecord(0, "BLOCK");
                AddRecord(5, block.Handle.ToStringValue());
                bhandle = BlockHandles.FindHandleFromBlockTable(block.Name);
                AddRecord(0x14A, bhandle);
                AddRecord(100, "AcDbEntity");
                AddRecord(8, "0");
                AddRecord(100, "AcDbBlockBegin");
                AddRecord(2, block.Name);
                // In DXF, group 70 value 4 flags the block as an external reference. Such a block
                // gets its path in group 1 and none of its entities are written.
                if (block.IsXref)
                {
                    AddRecord(70, "4");
                }
                else
                {
                    AddRecord(70, "0");
                }
                AddRecord(71, "0");
                gPoint pt = block.Origin;
                AddRecord(10, pt.x);
                AddRecord(20, pt.y);
                AddRecord(30, pt.z);
                AddRecord(3, block.Name);
                if (block.IsXref)
                {
                    AddRecord(1, block.ExternalReferencePath);
                }
                else
                {
                    AddRecord(1, "");
                    addblkentities(block.Entities, bhandle, false);
                }
                AddRecord(0, "ENDBLK");
                AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                AddRecord(0x14A, bhandle);
                AddRecord(100, "AcDbEntity");
                AddRecord(8, "0");
                AddRecord(100, "AcDbBlockEnd");
            }
            // A dimension gets a block only when dimsDict holds a non-null block for it.
            // Dimensions with no entry are passed over without output. The base point is always
            // written as the origin, whatever the block's own origin is.
            foreach (vdDimension d in dims)
            {
                if (d.Deleted)
                {
                    continue;
                }
                vdBlock block = null;
                if (dimsDict.TryGetValue(d, out block) && block != null)
                {
                    AddRecord(0, "BLOCK");
                    AddRecord(5, block.Handle.ToStringValue());
                    bhandle = BlockHandles.FindHandleFromBlockTable(block.Name);
                    AddRecord(0x14A, bhandle);
                    AddRecord(100, "AcDbEntity");
                    AddRecord(8, "0");
                    AddRecord(100, "AcDbBlockBegin");
                    AddRecord(2, block.Name);
                    AddRecord(70, "0");
                    AddRecord(71, "0");
                    AddRecord(10, "0.0");
                    AddRecord(20, "0.0");
                    AddRecord(30, "0.0");
                    AddRecord(3, block.Name);
                    AddRecord(1, "");
                    addblkentities(block.Entities, bhandle, false);
                    AddRecord(0, "ENDBLK");
                    AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                    AddRecord(0x14A, bhandle);
                    AddRecord(100, "AcDbEntity");
                    AddRecord(8, "0");
                    AddRecord(100, "AcDbBlockEnd");
                }
            }
            AddRecord(0, "ENDSEC");
        }

        /// <summary>
        /// The group order here differs from AddBlocks. No owner (330) or subclass (100) groups are
        /// written, the space blocks use "$" names, and only one paper space block is written,
        /// whatever the number of layouts.
        /// </summary>
        private void AddBlocks12()
        {
            AddRecord(0, "SECTION");
            AddRecord(2, "BLOCKS");
            AddRecord(0, "BLOCK");
            AddRecord(8, MainDoc.ActiveLayer.Name);
            AddRecord(2, "$Model_Space");
            AddRecord(70, "0");
            AddRecord(10, 0.0);
            AddRecord(20, 0.0);
            AddRecord(30, 0.0);
            AddRecord(3, "$Model_Space");
            AddRecord(1, "");
            AddRecord(0, "ENDBLK");
            AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
            AddRecord(8, MainDoc.ActiveLayer.Name);
            string blockname = "$Paper_Space";
            AddRecord(0, "BLOCK");
            // Group 67 with value 1 marks the paper space block, and its ENDBLK record gets the
            // same mark.
            AddRecord(67, "1");
            AddRecord(8, MainDoc.ActiveLayer.Name);
            AddRecord(2, blockname);
            AddRecord(70, "0");
            AddRecord(10, "0.0");
            AddRecord(20, "0.0");
            AddRecord(30, "0.0");
            AddRecord(3, blockname);
            AddRecord(1, "");
            AddRecord(0, "ENDBLK");
            AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
            AddRecord(67, "1");
            AddRecord(8, MainDoc.ActiveLayer.Name);
            foreach (vdBlock block in MainDoc.Blocks)
            {
                // The name test ignores case, so any document block already named $MODEL_SPACE or
                // $PAPER_SPACE is skipped instead of being written a second time after the fixed
                // space blocks above.
                if (block.Deleted || block.Name.ToUpper() == "$MODEL_SPACE" || block.Name.ToUpper() == "$PAPER_SPACE")
                {
                    continue;
                }
                AddRecord(0, "BLOCK");
                AddRecord(8, "0");
                AddRecord(2, block.Name);
                if (block.IsXref)
                {
                    AddRecord(70, "4");
                }
                else
                {
                    AddRecord(70, "0");
                }
                gPoint pt = block.Origin;
                AddRecord(10, pt.x);
                AddRecord(20, pt.y);
                AddRecord(30, pt.z);
                AddRecord(3, block.Name);
                if (block.IsXref)
                {
                    AddRecord(1, block.ExternalReferencePath);
                }
                else
                {
                    AddRecord(1, "");
                    // In this format an empty string is passed as the owner, since no owner
                    // handles are written.
                    string bhandle = "";
                    addblkentities12(block.Entities, bhandle, false);
                }
                AddRecord(0, "ENDBLK");
                AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                AddRecord(8, "0");
            }
            AddRecord(0, "ENDSEC");
        }

        /// <summary>
        /// The caller must pass a vdCircle. The "as" cast gives null for any other figure, and
        /// reading Thickness would then throw.
        /// </summary>
        private void AddCircle(vdFigure entity, string owner, bool add67)
        {
            vdCircle circ = entity as vdCircle;
            AddRecord(0, "CIRCLE");
            addcommonproperties(entity, owner, "AcDbCircle", add67, "");
            // Thickness (group 39) is written only when it is not exactly zero, which matches the
            // DXF default for the field when it is missing.
            if (!circ.Thickness.Equals(0.0))
            {
                AddRecord(39, circ.Thickness);
            }
            gPoint center = circ.Center;
            Vector normal = circ.ExtrusionVector;
            // DXF stores a circle's center in the entity coordinate system defined by its
            // extrusion vector, so the world center goes through a world-to-entity matrix built
            // from that normal. The radius is written as it is.
            Matrix parent = new Matrix();
            parent.ApplyWCS2ECS(normal);
            center = parent.Transform(center);
            AddRecord(10, center.x);
            AddRecord(20, center.y);
            AddRecord(30, center.z);
            AddRecord(40, circ.Radius);
            // The normal (210/220/230) is written only when it is not exactly (0, 0, 1), the
            // default Z axis. Any tiny deviation, such as z = 0.9999999, still writes it.
            if (!(normal.x.Equals(0.0) && normal.y.Equals(0.0) && normal.z.Equals(1.0)))
            {
                AddRecord(210, normal.x);
                AddRecord(220, normal.y);
                AddRecord(230, normal.z);
            }
            if (entity.XProperties.Count != 0)
            {
                Addxproperties(entity);
            }
            if (entity.URL != "" || entity.ToolTip != "")
            {
                AddURLTool(entity);
            }
            // Extra parameters are written only when hatch properties exist and at least one of
            // these holds: a fill mode other than none, a non-empty label, or a nonzero pen width.
            // For example, a circle with no fill and no label but a pen width of 0.5 still gets
            // them.
            if (circ.HatchProperties == null || (circ.HatchProperties.FillMode == VdConstFill.VdFillModeNone && entity.Label == "" && entity.PenWidth.Equals(0.0)))
            {
                return;
            }
            AddVDEXTRAPARAM(entity, owner, add67);
        }

        /// <summary>
        /// Same output as AddCircle apart from the common header, which comes from the older-format
        /// writer, so no owner or subclass groups appear.
        /// </summary>
        private void AddCircle12(vdFigure entity, string owner, bool add67)
        {
            vdCircle circ = entity as vdCircle;
            AddRecord(0, "CIRCLE");
            addcommonproperties12(entity, owner, add67);
            if (!circ.Thickness.Equals(0.0))
            {
                AddRecord(39, circ.Thickness);
            }
            gPoint center = circ.Center;
            Vector normal = circ.ExtrusionVector;
            Matrix parent = new Matrix();
            parent.ApplyWCS2ECS(normal);
            center = parent.Transform(center);
            AddRecord(10, center.x);
            AddRecord(20, center.y);
            AddRecord(30, center.z);
            AddRecord(40, circ.Radius);
            if (!(normal.x.Equals(0.0) && normal.y.Equals(0.0) && normal.z.Equals(1.0)))
            {
                AddRecord(210, normal.x);
                AddRecord(220, normal.y);
                AddRecord(230, normal.z);
            }
            if (entity.XProperties.Count != 0)
            {
                Addxproperties(entity);
            }
            if (entity.URL != "" || entity.ToolTip != "")
            {
                AddURLTool(entity);
            }
            if (circ.HatchProperties == null || (circ.HatchProperties.FillMode == VdConstFill.VdFillModeNone && entity.Label == "" && entity.PenWidth.Equals(0.0)))
            {
                return;
            }
            AddVDEXTRAPARAM(entity, owner, add67);
        }

        /// <summary>
        /// Writes six fixed CLASS records, and the loop index picks each one. Group 1 is the DXF
        /// record name, group 2 the class name, group 3 the application name and group 90 the proxy
        /// capability flags.
        /// </summary>
        private void AddClasses()
        {
            AddRecord(0, "SECTION");
            AddRecord(2, "CLASSES");
            int cntr = 0;
            while (cntr < 6)
            {
                AddRecord(0, "CLASS");
                switch (cntr)
                {
                    case 0:
                        AddRecord(1, "ACDBDICTIONARYWDFLT");
                        AddRecord(2, "AcDbDictionaryWithDefault");
                        AddRecord(3, "ObjectDBX Classes");
                        AddRecord(90, "0");
                        break;
                    case 1:
                        AddRecord(1, "IMAGEDEF");
                        AddRecord(2, "AcDbRasterImageDef");
                        AddRecord(3, "ISM");
                        AddRecord(90, "0");
                        break;
                    case 2:
                        AddRecord(1, "IMAGE");
                        AddRecord(2, "AcDbRasterImage");
                        AddRecord(3, "ISM");
                        AddRecord(90, "127");
                        break;
                    case 3:
                        AddRecord(1, "IMAGEDEF_REACTOR");
                        AddRecord(2, "AcDbRasterImageDefReactor");
                        AddRecord(3, "ObjectDBX Classes");
                        AddRecord(90, "1");
                        break;
                    case 4:
                        AddRecord(1, "ACDBPLACEHOLDER");
                        AddRecord(2, "AcDbPlaceHolder");
                        AddRecord(3, "ObjectDBX Classes");
                        AddRecord(90, "0");
                        break;
                    case 5:
                        AddRecord(1, "LAYOUT");
                        AddRecord(2, "AcDbLayout");
                        AddRecord(3, "ObjectDBX Classes");
                        AddRecord(90, "0");
                        break;
                }
                // Group 91 (instance count) is added only for version 2004.
                if (version == 2004)
                {
                    AddRecord(91, "1");
                }
                AddRecord(280, "0");
                // Group 281 is the DXF is-an-entity flag. Only index 2, the raster IMAGE class, is
                // an entity, and every other class is written with 0.
                if (cntr == 2)
                {
                    AddRecord(281, "1");
                }
                else
                {
                    AddRecord(281, "0");
                }
                cntr++;
            }
            AddRecord(0, "ENDSEC");
        }

        /// <summary>
        /// Writes the header shared by every entity: handle, optional reactors, owner, the
        /// AcDbEntity marker, layer and any non-default display groups, then the subclass marker
        /// given in acdb. That marker comes last so that the type-specific groups the caller writes
        /// next fall under it.
        /// </summary>
        private void addcommonproperties(vdFigure entity, string owner, string acdb, bool add67, string leaderhandle = "")
        {
            // An entity with an empty handle string gets a newly created handle, so every entity
            // written has a group 5 value.
            if (entity.Handle.ToStringValue() == "")
            {
                AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
            }
            else
            {
                AddRecord(5, entity.Handle.ToStringValue());
            }
            // When a leader handle is given, it is wrapped in a {ACAD_REACTORS ... } group so that
            // the entity lists that leader as a reactor.
            if (leaderhandle != "")
            {
                AddRecord(0x66, "{ACAD_REACTORS");
                AddRecord(330, leaderhandle);
                AddRecord(0x66, "}");
            }
            AddRecord(0x14A, owner);
            AddRecord(100, "AcDbEntity");
            // Group 67 (paper space) is written only when the owner is not generalhandle and the
            // caller asks for it through add67.
            if (generalhandle != owner && add67)
            {
                AddRecord(0x43, "1");
            }
            AddRecord(0x08, StringToDXF(entity.Layer.Name));
            if (!entity.LineType.IsByLayer())
            {
                AddRecord(6, GetLineTypeName(entity.LineType));
            }
            // Color 62 is written only when the color is not by layer. True color 420 is added
            // only for an explicit RGB color and only when the version is above 2003.
            if (!entity.PenColor.ByLayer)
            {
                AddRecord(62, fixColor(entity.PenColor));
            }
            if (entity.PenColor.ColorFlag == vdColor.ColorType.ByColor && version > 2003)
            {
                AddRecord(420, GetRGB(entity.PenColor));
            }
            // Lineweight, linetype scale and invisibility are each written only when they differ
            // from by-layer, 1.0 and visible, so entities at the defaults get no extra groups.
            if (entity.LineWeight != VdConstLineWeight.LW_BYLAYER)
            {
                AddRecord(370, entity.LineWeight.GetHashCode().ToString());
            }
            if (entity.LineTypeScale != 1.0)
            {
                AddRecord(48, entity.LineTypeScale);
            }
            if (entity.visibility == vdFigure.VisibilityEnum.Invisible)
            {
                AddRecord(0x3C, "1");
            }
            AddRecord(100, acdb);
        }

        /// <summary>
        /// Older-format header. It writes no owner group, no AcDbEntity or subclass marker, no true
        /// color and no lineweight. The owner is used only to decide on group 67, and the layer and
        /// linetype names are written without StringToDXF or GetLineTypeName.
        /// </summary>
        private void addcommonproperties12(vdFigure entity, string owner, bool add67)
        {
            if (entity.Handle.ToStringValue() == "")
            {
                AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
            }
            else
            {
                AddRecord(5, entity.Handle.ToStringValue());
            }
            if (generalhandle != owner && add67)
            {
                AddRecord(0x43, "1");
            }
            AddRecord(0x08, entity.Layer.Name);
            if (!entity.LineType.IsByLayer())
            {
                AddRecord(6, entity.LineType.Name);
            }
            if (!entity.PenColor.ByLayer)
            {
                AddRecord(62, fixColor(entity.PenColor));
            }
            if (entity.LineTypeScale != 1.0)
            {
                AddRecord(48, entity.LineTypeScale);
            }
            if (entity.visibility == vdFigure.VisibilityEnum.Invisible)
            {
                AddRecord(0x3C, "1");
            }
        }
    }
}
