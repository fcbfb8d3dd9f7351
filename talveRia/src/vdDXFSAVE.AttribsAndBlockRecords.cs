/*
 * Writes attribute definitions, block entity lists and the block record table as DXF
 * group-code/value pairs through AddRecord. AddAttrib and AddAttrib12 each emit one ATTDEF entity.
 * addblkentities and addblkentities12 walk a block's entities and hand each non-deleted figure to
 * the matching writer, and the 12 variant calls the 12 writers. AddBlockRecords emits the
 * BLOCK_RECORD table for model space, layouts, named blocks and one generated block per dimension.
 * Each name and its fresh handle from MainDoc.CreateNewHandle is recorded in BlockHandles, and the
 * generated dimension blocks are kept in dimsDict.
 */
namespace talveRia;

using System;
using System.IO.Compression;
using System.Windows.Forms;
using MiviTro.Actions;
using MiviTro.Generics;
using MiviTro.Geometry;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.ActionUtilities;
using MiviTro.Professional.Constants;
using MiviTro.Professional.Components;
using MiviTro.Professional.Dialogs;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdObjects;
using MiviTro.Render;
using MiviTro.Serialize;

using talveRia;

public partial class vdDXFSAVE
{
    /// <summary>
    /// Writes one ATTDEF entity; entity is expected to be a vdAttribDef, since every property is
    /// read through the cast result. Codes 10, 11, 40, 1, 3, 2, 70 and 74 are always written. Codes
    /// 39, 50, 41, 71, 72, 7 and 210-230 appear only when they differ from their defaults.
    /// </summary>
    void AddAttrib(vdFigure entity, string owner, bool add67)
    {
        var attdef = entity as vdAttribDef;

        AddRecord(0, "ATTDEF");

        // Common entity properties go first, with AcDbText as the subclass marker, so the text
        // codes that follow fall under that subclass.
        addcommonproperties(attdef, owner, "AcDbText", add67, "");

        double thickness = attdef.Thickness;
        if (!thickness.Equals(0))
        {
            AddRecord(39, attdef.Thickness);
        }

        var extrusion = attdef.ExtrusionVector;
        var pos = attdef.InsertionPoint;
        var ali = attdef.AlignmentPoint;

        int hori = 0, ver = 0;

        // Both points are moved out of world coordinates through the matrix built from the
        // extrusion vector by ApplyWCS2ECS. The points written below are these transformed values,
        // not the stored ones.
        var mat = new Matrix();
        mat.ApplyWCS2ECS(extrusion);
        pos = mat.Transform(pos);
        ali = mat.Transform(ali);

        bool matter = true;

        // matter is true unless the text is baseline-left or horizontally Center or Aligned. For
        // example, baseline-left gives false, Right-Top gives true and Center-Top gives false. It
        // decides which point goes to code 10 and which to code 11.
        if (!((attdef.VerJustify != VdConstVerJust.verBaseline || attdef.HorJustify != VdConstHorJust.HoriLeft) && attdef.HorJustify != VdConstHorJust.HoriCenter && attdef.HorJustify != VdConstHorJust.HoriAligned))
        {
            matter = false;
        }
        else
        {
            matter = true;
        }
        // Horizontal justification maps to the code 72 value: Left 0, Mid 1, Right 2, Center 3,
        // Aligned 5, and Fix and Fit leave 0. Mid combined with vertical Middle becomes 4, so
        // Mid-Middle text writes 72 = 4 and 74 = 2.
        switch (attdef.HorJustify)
        {
            case VdConstHorJust.HoriLeft:
                hori = 0;
                break;
            case VdConstHorJust.HoriRight:
                hori = 2;
                break;
            case VdConstHorJust.HoriMid:
                hori = 1;
                if (attdef.VerJustify == VdConstVerJust.verMiddle)
                {
                    hori = 4;
                }
                break;
            case VdConstHorJust.HoriCenter:
                hori = 3;
                break;
            case VdConstHorJust.HoriAligned:
                hori = 5;
                break;
            case VdConstHorJust.HoriFix:
            case VdConstHorJust.HoriFit:
                break;
        }

        // Vertical justification maps to the code 74 value: Baseline 0, Top 1, Middle 2, Bottom 3.
        switch (attdef.VerJustify)
        {
            case VdConstVerJust.verBottom:
                ver = 3;
                break;
            case VdConstVerJust.verTop:
                ver = 1;
                break;
            case VdConstVerJust.verBaseline:
                ver = 0;
                if (hori == 4)
                {
                    ver = 2;
                }
                break;
            case VdConstVerJust.verMiddle:
                ver = 2;
                break;
        }

        // When matter is set, code 10 takes the alignment point and codes 11/21/31 further down
        // take the insertion point. Otherwise the two are reversed, so the points always move as a
        // pair.
        if (matter)
        {
            AddRecord(10, ali.x); AddRecord(20, ali.y); AddRecord(30 , ali.z);
        }
        else
        {
            AddRecord(10, pos.x); AddRecord(20, pos.y); AddRecord(30, pos.z);
        }

        AddRecord(40, attdef.Height);

        // The value string goes through StringToDXF before it is written; AddAttrib12 writes it
        // unconverted.
        AddRecord(1, StringToDXF(attdef.ValueString));

        // Rotation is stored in radians and written in degrees, so Math.PI / 2 becomes 90. Any
        // value within equality of zero is left out.
        double rotation = attdef.Rotation * 180 / Math.PI;
        if (!Globals.AreEqual(rotation, 0, equality))
        {
            AddRecord(50, rotation);
        }

        // Width factor is written only when it is not 1 within the equality tolerance.
        if (!Globals.AreEqual(attdef.WidthFactor, 1, equality))
        {
            AddRecord(41, attdef.WidthFactor);
        }

        // The text style flag is written with code 71 only when it is not the standard flag, as
        // the text of its GetHashCode result.
        if (attdef.Flag != VdConstTextstyleFlag.tfFlagStandard)
        {
            AddRecord(71, attdef.Flag.GetHashCode().ToString());
        }

        // Code 72 is omitted when hori is 0, which covers Left, Fix and Fit justification.
        if (hori != 0)
        {
            AddRecord(72, hori.ToString());
        }

        // The style name is compared after ToUpper, so a style named Standard or standard is also
        // left out.
        if (!attdef.Style.Name.ToUpper().Equals("STANDARD"))
        {
            AddRecord(7, attdef.Style.Name);
        }

        if (matter)
        {
            AddRecord(11, pos.x); AddRecord(21, pos.y); AddRecord(31, pos.z);
        }
        else
        {
            AddRecord(11, ali.x); AddRecord(21, ali.y); AddRecord(31, ali.z);
        }

        // Normal
        if (!(extrusion.x.Equals(0) && extrusion.y.Equals(0) && extrusion.z.Equals(1)))
        {
            // The extrusion is compared exactly, without the equality tolerance, so a normal that
            // is only nearly (0,0,1) is still written.
            AddRecord(210, extrusion.x); AddRecord(220, extrusion.y); AddRecord(230, extrusion.z);
        }

        // This subclass marker introduces the attribute-specific codes that follow; AddAttrib12
        // writes none.
        AddRecord(100, "AcDbAttributeDefinition");
        // Code 3 carries TextString and code 2 carries TagString, both converted by StringToDXF.
        AddRecord(3, StringToDXF(attdef.TextString));
        AddRecord(2, StringToDXF(attdef.TagString));

        // Code 70 is a bit set: invisible adds 1 and constant adds 2, so an invisible constant
        // attribute writes 3.
        int flag = 0;
        if (attdef.InVisibleMode)
        {
            flag++;
        }
        if (attdef.IsConstant)
        {
            flag += 2;
        }
        AddRecord(70, flag.ToString());

        // Code 74 is written even when ver is 0, unlike code 72.
        AddRecord(74, ver.ToString());

        // Trailing data is added only when present. Xproperties are written when any exist, URL
        // and tooltip when either is non-empty, and the extra parameter record when a label exists
        // or the pen width is non-zero.
        if (entity.XProperties.Count != 0)
        {
            Addxproperties(entity);
        }
        if (entity.URL != "" || entity.ToolTip != "")
        {
            AddURLTool(entity);
        }
        if (entity.Label != "" || !entity.PenWidth.Equals(0))
        {
            AddVDEXTRAPARAM(entity, owner, add67);
        }
    }

    /// <summary>
    /// Produces the same ATTDEF output as AddAttrib, with three differences. Common properties come
    /// from addcommonproperties12 with no subclass argument. Value, prompt and tag are written
    /// without StringToDXF. No AcDbAttributeDefinition marker precedes codes 3 and 2. Justification
    /// and point logic is duplicated, so a change to one method must be repeated in the other.
    /// </summary>
    void AddAttrib12(vdFigure entity, string owner, bool add67)
    {
        var attdef = entity as vdAttribDef;

        AddRecord(0, "ATTDEF");
        addcommonproperties12(attdef, owner, add67);

        double thickness = attdef.Thickness;
        if (!thickness.Equals(0))
        {
            AddRecord(39, attdef.Thickness);
        }

        var extrusion = attdef.ExtrusionVector;
        var pos = attdef.InsertionPoint;
        var ali = attdef.AlignmentPoint;

        int hori = 0, ver = 0;

        var mat = new Matrix();
        mat.ApplyWCS2ECS(extrusion);
        pos = mat.Transform(pos);
        ali = mat.Transform(ali);

        bool matter = true;

        // Same rule as in AddAttrib: matter is false for baseline-left, Center and Aligned text,
        // which puts the insertion point in code 10.
        if (!((attdef.VerJustify != VdConstVerJust.verBaseline || attdef.HorJustify != VdConstHorJust.HoriLeft) && attdef.HorJustify != VdConstHorJust.HoriCenter && attdef.HorJustify != VdConstHorJust.HoriAligned))
        {
            matter = false;
        }
        else
        {
            matter = true;
        }
        switch (attdef.HorJustify)
        {
            case VdConstHorJust.HoriLeft:
                hori = 0;
                break;
            case VdConstHorJust.HoriRight:
                hori = 2;
                break;
            case VdConstHorJust.HoriMid:
                hori = 1;
                if (attdef.VerJustify == VdConstVerJust.verMiddle)
                {
                    hori = 4;
                }
                break;
            case VdConstHorJust.HoriCenter:
                hori = 3;
                break;
            case VdConstHorJust.HoriAligned:
                hori = 5;
                break;
            case VdConstHorJust.HoriFix:
            case VdConstHorJust.HoriFit:
                break;
        }

        switch (attdef.VerJustify)
        {
            case VdConstVerJust.verBottom:
                ver = 3;
                break;
            case VdConstVerJust.verTop:
                ver = 1;
                break;
            case VdConstVerJust.verBaseline:
                ver = 0;
                if (hori == 4)
                {
                    ver = 2;
                }
                break;
            case VdConstVerJust.verMiddle:
                ver = 2;
                break;
        }

        if (matter)
        {
            AddRecord(10, ali.x); AddRecord(20, ali.y); AddRecord(30, ali.z);
        }
        else
        {
            AddRecord(10, pos.x); AddRecord(20, pos.y); AddRecord(30, pos.z);
        }

        AddRecord(40, attdef.Height);

        // The value is written raw, with no StringToDXF conversion.
        AddRecord(1, attdef.ValueString);

        double rotation = attdef.Rotation * 180 / Math.PI;
        if (!Globals.AreEqual(rotation, 0, equality))
        {
            AddRecord(50, rotation);
        }

        if (!Globals.AreEqual(attdef.WidthFactor, 1, equality))
        {
            AddRecord(41, attdef.WidthFactor);
        }

        if (attdef.Flag != VdConstTextstyleFlag.tfFlagStandard)
        {
            AddRecord(71, attdef.Flag.GetHashCode().ToString());
        }

        if (hori != 0)
        {
            AddRecord(72, hori.ToString());
        }

        if (!attdef.Style.Name.ToUpper().Equals("STANDARD"))
        {
            AddRecord(7, attdef.Style.Name);
        }

        if (matter)
        {
            AddRecord(11, pos.x); AddRecord(21, pos.y); AddRecord(31, pos.z);
        }
        else
        {
            AddRecord(11, ali.x); AddRecord(21, ali.y); AddRecord(31, ali.z);
        }

        // Normal
        if (!(extrusion.x.Equals(0) && extrusion.y.Equals(0) && extrusion.z.Equals(1)))
        {
            AddRecord(210, extrusion.x); AddRecord(220, extrusion.y); AddRecord(230, extrusion.z);
        }

        // Prompt and tag follow the normal directly, with no subclass marker between them.
        AddRecord(3, attdef.TextString);
        AddRecord(2, attdef.TagString);

        int flag = 0;
        if (attdef.InVisibleMode)
        {
            flag++;
        }
        if (attdef.IsConstant)
        {
            flag += 2;
        }
        AddRecord(70, flag.ToString());

        AddRecord(74, ver.ToString());

        if (entity.XProperties.Count != 0)
        {
            Addxproperties(entity);
        }
        if (entity.URL != "" || entity.ToolTip != "")
        {
            AddURLTool(entity);
        }
        if (entity.Label != "" || !entity.PenWidth.Equals(0))
        {
            AddVDEXTRAPARAM(entity, owner, add67);
        }
    }

    /// <summary>
    /// Writes every non-deleted figure of FromWhere under the owner handle by switching on
    /// GetFigureType. Attributes and proxies are skipped. A figure of unknown type stops the whole
    /// write with an exception. A figure type with no case here produces no output.
    /// </summary>
    void addblkentities(vdEntities FromWhere, string owner, bool add67)
    {
        // Viewport numbers start at 1 and advance only when a viewport is written. Three viewports
        // mixed among other figures are numbered 1, 2 and 3 in list order.
        int viewport = 1;

        foreach (vdFigure fig in FromWhere)
        {
            if (!fig.Deleted)
            {
                switch (GetFigureType(fig))
                {
                    case figuretype.Leader:
                        AddLeader(fig, owner, add67);
                        break;
                    case figuretype.Infinity:
                        AddInfinity(fig, owner, add67);
                        break;
                    case figuretype.line:
                        AddLine(fig, owner, add67);
                        break;
                    case figuretype.circle:
                        AddCircle(fig, owner, add67);
                        break;
                    case figuretype.arc:
                        AddArc(fig, owner, add67);
                        break;
                    case figuretype.ellipse:
                        AddEllipse(fig, owner, add67);
                        break;
                    case figuretype.polyline:
                        AddPolyline(fig, owner, add67);
                        break;
                    case figuretype.text:
                        AddText(fig, owner, add67);
                        break;
                    case figuretype.Mtext:
                        AddMText(fig, owner, add67, "");
                        break;
                    case figuretype.dimension:
                        AddDimension(fig, owner, add67);
                        break;
                    case figuretype.insert:
                        AddInsert(fig, owner, add67);
                        break;
                    // Attribute instances are not written, while attribute definitions are handled
                    // by the attdef case through AddAttrib.
                    case figuretype.attrib:
                    case figuretype.Proxy:
                        break;
                    case figuretype.attdef:
                        AddAttrib(fig, owner, add67);
                        break;
                    case figuretype.polyhatch:
                        AddPolyhatch(fig, owner, add67);
                        break;
                    case figuretype.image:
                        AddImage(fig, owner, add67);
                        break;
                    case figuretype.rect:
                        AddRect(fig, owner, add67);
                        break;
                    case figuretype.point:
                        AddPoint(fig, owner, add67);
                        break;
                    case figuretype.vd3dface:
                        Add3DFace(fig, owner, add67);
                        break;
                    case figuretype.polyface:
                        AddPolyface(fig, owner, add67);
                        break;
                    case figuretype.viewport:
                        // The current viewport number is passed before the counter advances.
                        AddEntityViewport(fig, owner, viewport, add67);
                        viewport++;
                        break;
                    case figuretype.unknown:
                        throw new Exception("uknown entity in read blocks entities");
                }
            }
        }
    }

    /// <summary>
    /// Does the same walk as addblkentities but calls the 12 writers. Polyhatch and image are
    /// skipped along with attrib and Proxy. Leader and Infinity have no case, so those figures
    /// produce nothing in this variant.
    /// </summary>
    void addblkentities12(vdEntities FromWhere, string owner, bool add67)
    {
        int viewport = 1;

        foreach (vdFigure fig in FromWhere)
        {
            if (!fig.Deleted)
            {
                switch (GetFigureType(fig))
                {
                    case figuretype.line:
                        AddLine12(fig, owner, add67);
                        break;
                    case figuretype.circle:
                        AddCircle12(fig, owner, add67);
                        break;
                    case figuretype.arc:
                        AddArc12(fig, owner, add67);
                        break;
                    case figuretype.ellipse:
                        AddEllipse12(fig, owner, add67);
                        break;
                    case figuretype.polyline:
                        AddPolyline12(fig, owner, add67);
                        break;
                    case figuretype.text:
                        AddText12(fig, owner, add67);
                        break;
                    case figuretype.Mtext:
                        AddMtext12(fig, owner, add67);
                        break;
                    case figuretype.dimension:
                        AddDimension12(fig, owner, add67);
                        break;
                    case figuretype.insert:
                        AddInsert12(fig, owner, add67);
                        break;
                    case figuretype.attrib:
                    case figuretype.polyhatch:
                    case figuretype.image:
                    case figuretype.Proxy:
                        break;
                    case figuretype.attdef:
                        AddAttrib12(fig, owner, add67);
                        break;
                    case figuretype.rect:
                        AddRect12(fig, owner, add67);
                        break;
                    case figuretype.point:
                        AddPoint12(fig, owner, add67);
                        break;
                    case figuretype.vd3dface:
                        Add3DFace12(fig, owner, add67);
                        break;
                    case figuretype.polyface:
                        AddPolyface12(fig, owner, add67);
                        break;
                    case figuretype.viewport:
                        AddEntityViewport12(fig, owner, viewport, add67);
                        viewport++;
                        break;
                    case figuretype.unknown:
                        throw new Exception("uknown entity in read blocks entities");
                }
            }
        }
    }

    /// <summary>
    /// Writes the BLOCK_RECORD table in a fixed order: header, *Model_Space, one record per
    /// non-deleted layout, one per non-deleted block, then one *D record per non-deleted dimension.
    /// Every record name and its new handle is added to BlockHandles. generalhandle keeps the model
    /// space record's handle.
    /// </summary>
    void AddBlockRecords()
    {
        // DXF data section - BLOCK DEFINITIONS ----------------------
        AddRecord(0, "TABLE");
        AddRecord(2, "BLOCK_RECORD");
        // The table's own handle becomes the owner (code 330) of every record written below, while
        // the table itself is owned by 0.
        string parentHandle = new vdHandle(MainDoc.CreateNewHandle()).ToStringValue();
        AddRecord(5, parentHandle);
        AddRecord(330, "0");
        AddRecord(100, "AcDbSymbolTable");

        // The entry count is non-deleted blocks plus non-deleted layouts plus one for model space,
        // so 4 blocks and 2 layouts give 7.
        AddRecord(70, (MainDoc.Blocks.GetNotDeletedItems().Length + MainDoc.LayOuts.GetNotDeletedItems().Length + 1).ToString());

        AddRecord(0, "BLOCK_RECORD");
        string blknamehandle = new vdHandle(MainDoc.CreateNewHandle()).ToStringValue();
        // generalhandle is set here, so it holds the model space record handle once this method
        // has run.
        generalhandle = blknamehandle;
        AddRecord(5, blknamehandle);
        AddRecord(330, parentHandle);
        AddRecord(100, "AcDbSymbolTableRecord");
        AddRecord(100, "AcDbBlockTableRecord");
        AddRecord(2, "*Model_Space");
        // Code 340 links the record to the model layout object through that object's handle.
        AddRecord(340, MainDoc.Model.Handle.ToStringValue());
        BlockHandles.AddItem(new BlkRecord("*Model_Space", blknamehandle));

        // cnt starts at -1, so the first non-deleted layout is named *Paper_Space and later ones
        // *Paper_Space0, *Paper_Space1 and so on. Three layouts give *Paper_Space, *Paper_Space0
        // and *Paper_Space1.
        int cnt = -1;
        string layoutname = "";
        foreach (vdLayout layout in MainDoc.LayOuts)
        {
            if (!layout.Deleted)
            {
                // With version 14 the loop stops once cnt reaches 0, which is right after the
                // first layout, so only *Paper_Space is written.
                if (version == 14 && cnt == 0)
                {
                    break;
                }

                AddRecord(0, "BLOCK_RECORD");
                blknamehandle = new vdHandle(MainDoc.CreateNewHandle()).ToStringValue();
                AddRecord(5, blknamehandle);
                AddRecord(330, parentHandle);
                AddRecord(100, "AcDbSymbolTableRecord");
                AddRecord(100, "AcDbBlockTableRecord");
                // Naming depends on cnt before it is incremented at the end of this branch;
                // deleted layouts do not advance it.
                if (cnt >= 0)
                {
                    layoutname = "*Paper_Space" + cnt.ToString();
                }
                else
                {
                    layoutname = "*Paper_Space";
                }
                AddRecord(2, layoutname);
                AddRecord(340, layout.Handle.ToStringValue());
                BlockHandles.AddItem(new BlkRecord(layoutname, blknamehandle));
                cnt++;
            }
        }

        foreach (vdBlock blk in MainDoc.Blocks)
        {
            if (!blk.Deleted)
            {
                AddRecord(0, "BLOCK_RECORD");
                blknamehandle = new vdHandle(MainDoc.CreateNewHandle()).ToStringValue();
                AddRecord(5, blknamehandle);
                AddRecord(330, parentHandle);
                AddRecord(100, "AcDbSymbolTableRecord");
                AddRecord(100, "AcDbBlockTableRecord");
                AddRecord(2, blk.Name);
                // Named blocks write 0 for code 340, so no layout object is linked.
                AddRecord(340, "0");
                BlockHandles.AddItem(new BlkRecord(blk.Name, blknamehandle));
            }
        }

        // dimesnions are blocks too
        dims = GetDimensions();
        int dimsCount = 0;
        string name = "";
        vdBlock nblock = null;
        vdBlock currRec;
        foreach (vdDimension dim in dims)
        {
            if (!dim.Deleted)
            {
                dimsCount++;
                // add the special *D block for this dimension
                AddRecord(0, "BLOCK_RECORD");
                blknamehandle = new vdHandle(MainDoc.CreateNewHandle()).ToStringValue();
                AddRecord(5, blknamehandle);
                AddRecord(330, parentHandle);
                AddRecord(100, "AcDbSymbolTableRecord");
                AddRecord(100, "AcDbBlockTableRecord");
                // The record name is *D followed by the dimension's handle, so each distinct
                // dimension handle gives a distinct name.
                name = "*D" + dim.Handle.ToStringValue();
                AddRecord(2, name);
                // An in-memory block receives the dimension's exploded geometry. It is tied to
                // MainDoc through SetUnRegisterDocument, given document defaults and a new handle,
                // and named like the record.
                nblock = new vdBlock();
                nblock.SetUnRegisterDocument(MainDoc);
                nblock.setDocumentDefaults();
                nblock.Handle.InternalSetValue(MainDoc.CreateNewHandle());
                nblock.Name = name;
                var matnew = new Matrix();
                // norm is LinePosition expressed through the inverse of the dimension's ECS
                // matrix, and only its z elevation is used. The ECS matrix combined with a
                // translation by that z and then inverted becomes matnew, which places the
                // exploded figures relative to the dimension's plane at that elevation.
                var norm = dim.ECSMatrix.GetInvertion().Transform(dim.LinePosition);
                matnew.Multiply(dim.ECSMatrix);
                matnew.TranslateMatrix(0, 0, norm.z);
                matnew.Invert();
                // Each exploded figure is transformed by matnew and gets a new handle from MainDoc
                // before it joins the block.
                foreach (vdFigure fig in dim.Explode())
                {
                    fig.Transformby(matnew);

                    fig.Handle.InternalSetValue(MainDoc.CreateNewHandle());

                    nblock.Entities.AddItem(fig);
                }
                // The *D name and its record handle are registered in BlockHandles like any other
                // block.
                BlockHandles.AddItem(new BlkRecord(name, blknamehandle));

                currRec = null;
                // The block is stored in dimsDict, and code 340 is written, only when the
                // dimension has no non-null entry yet. A dimension that is already mapped keeps
                // its earlier block, and its record gets no 340 code.
                if (!(dimsDict.TryGetValue(dim, out currRec) && currRec != null))
                {
                    dimsDict.Add(dim, nblock);
                    AddRecord(340, "0");
                }
            }
        }

        // ENDTAB closes the table and must follow every record, including the dimension records
        // above.
        AddRecord(0, "ENDTAB");
    }
}
