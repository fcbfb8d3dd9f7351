/*
 * Imports DXF drawings into a vdDocument and parses the per-entity extended data that follows the
 * standard group codes. The public LoadDXF overloads turn a byte array or a file into a
 * StreamReader held in `file`. They then call the private LoadDXF, which walks the sections and
 * sends each one to its reader. Every reader advances through the shared CurrentRecord by way of
 * ReadCurrentRecord. HasXprops and IsCommonProperty are called per record while entities are read.
 * The freeze and undo state set at the start of a load is restored at the end, or by the file
 * overload's catch block if parsing throws.
 */
namespace talveRia
{
	using System;
	using System.IO;
	using System.Text;

	using MiviTro.Professional.Constants;
	using MiviTro.Professional.vdCollections;
	using MiviTro.Professional.vdFigures;
	using MiviTro.Professional.vdObjects;
	using MiviTro.Professional.vdPrimaries;

	using MiviTro.Geometry;
	using MiviTro.Serialize;
	using Activator = MiviTro.Serialize.Activator;

	public partial class vdDXFopen
	{
        /// <summary>
        /// Consumes one extended-data group whose application name is in rec.ValueStr and applies
        /// what it understands to the entity. It returns true on every path. Most paths stop with
        /// CurrentRecord on the next code 0 (entity start) or 1001 (next application name), so the
        /// caller can carry on from there. exportvalue is an output buffer: the MVIEW path writes
        /// indexes 0 to 2, so it must hold at least three elements there.
        /// </summary>
        private bool HasXprops(vdPrimary entity, double[] exportvalue, Record rec)
        {
            vdFigure fig = entity as vdFigure;
            string str = "";
            // The application name is taken before rec is rebound, because rec is then pointed at
            // CurrentRecord. From there on, every loop condition below sees the record most
            // recently read by ReadCurrentRecord.
            str = rec.ValueStr;
            rec = this.CurrentRecord;
            switch (str)
            {
                case "VD_INVISIBLE_NOT_FOR_READ":
                case "VD_EXTRASTYLE":
                case "VD_HANDLE":
                case "VD_TEMPHATCH":
                    // These application groups are skipped whole: records are read until an entity
                    // start (0) or another application name (1001, written 0x3e9) appears.
                    do
                    {
                        this.ReadCurrentRecord();
                    }
                    while ((rec.CodeStr != 0L) && (rec.CodeStr != 0x3e9L));
                    // -1001 is written into the caller's buffer as the result for these skipped
                    // groups. Nothing else is stored.
                    exportvalue[0] = -1001;
                    return true;
            }
            if (str == "ACAD")
            {
                string str4;
                this.ReadCurrentRecord();
                // An ACAD group holding a 1000 record of "DSTYLE" carries dimension-style
                // overrides. After the opening record, they come as pairs: a 1070 record naming
                // the override code, then a record holding its value.
                if ((rec.CodeStr == 0x3e8L) && (rec.ValueStr == "DSTYLE"))
                {
                    vdDimension e_dim = entity as vdDimension;
                    vdLeader Leader = entity as vdLeader;
                    int intparam = 0;
                    // Steps past the record that follows "DSTYLE", so the loop starts on the first
                    // override pair.
                    this.ReadCurrentRecord();
                    // Set by override 173 and read by the arrow-block cases. It starts false, so
                    // 173 only affects arrow handles that come after it. For example, if 341 comes
                    // before 173=1, the 341 block is still applied.
                    bool separateArrows = false;
                    do
                    {
                        if (rec.CodeStr == 1070)
                        {
                            // The 1070 value is the override code, and the value itself is the
                            // next record. For example, the pair 1070 "41" then 1040 "0.18" sets
                            // ArrowSize to 0.18.
                            intparam = int.Parse(rec.ValueStr);
                            this.ReadCurrentRecord();
                            // For a polyline, only the value of override 176 is returned to the
                            // caller, through exportvalue[0]. No dimension or leader is involved.
                            if ((intparam == 176) && (entity is vdPolyline))
                            {
                                exportvalue[0] = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
                            }
                            // Values are applied only when the value record has one of these typed
                            // codes. Any other code leaves the entity untouched for this pair.
                            bool isValueCode = (rec.CodeStr == 1070) || (rec.CodeStr == 1040) || (rec.CodeStr == 1000) || (rec.CodeStr == 1005);
                            if ((e_dim != null) && isValueCode)
                            {
                                switch (intparam)
                                {
                                    case 3:
                                        e_dim.PostString = rec.ValueStr;
                                        break;

                                    case 40:
                                        e_dim.ScaleFactor = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
                                        break;

                                    case 41:
                                        e_dim.ArrowSize = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
                                        break;

                                    case 42:
                                        e_dim.ExtLineDist2 = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
                                        break;

                                    case 44:
                                        e_dim.ExtLineDist1 = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
                                        break;

                                    case 47:
                                        e_dim.DimTp = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
                                        break;

                                    case 48:
                                        e_dim.DimTm = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
                                        break;

                                    case 71:
                                        e_dim.DimTol = int.Parse(rec.ValueStr) == 1;
                                        break;

                                    case 73:
                                        e_dim.TextHorRotation = (VdConstDimTextHorRot)int.Parse(rec.ValueStr);
                                        break;

                                    case 75:
                                        e_dim.ExtLineVisible = int.Parse(rec.ValueStr) == 1;
                                        break;

                                    case 78:
                                        e_dim.DimZin = (MiviTro.Geometry.LUnits.LZeroSuppression)int.Parse(rec.ValueStr);
                                        break;

                                    case 79:
                                        e_dim.DimaZin = (MiviTro.Geometry.AUnits.AZeroSuppression)int.Parse(rec.ValueStr);
                                        break;

                                    case 140:
                                        e_dim.TextHeight = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
                                        break;

                                    case 144:
                                        e_dim.LinearScaleFactor = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
                                        break;

                                    case 147:
                                        e_dim.TextDist = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
                                        break;

                                    case 173:
                                        // Decides which handle pair below supplies the arrow
                                        // block: 341/342 when false, and 343/344 when true.
                                        separateArrows = int.Parse(rec.ValueStr) == 1;
                                        break;

                                    case 176:
                                        e_dim.DimLineColor.OldColorIndex = short.Parse(rec.ValueStr);
                                        break;

                                    case 177:
                                        e_dim.ExtLineColor.OldColorIndex = short.Parse(rec.ValueStr);
                                        break;

                                    case 178:
                                        e_dim.TextColor.OldColorIndex = short.Parse(rec.ValueStr);
                                        break;

                                    case 179:
                                        e_dim.DimAdec = short.Parse(rec.ValueStr);
                                        break;

                                    case 271:
                                    case 272:
                                        e_dim.DecimalPrecision = short.Parse(rec.ValueStr);
                                        break;

                                    case 275:
                                        e_dim.DimAunit = (MiviTro.Geometry.AUnits.AUnitType)int.Parse(rec.ValueStr);
                                        break;

                                    case 277:
                                        e_dim.DimLunit = (MiviTro.Geometry.LUnits.LUnitType)int.Parse(rec.ValueStr);
                                        break;

                                    case 282:
                                        e_dim.LineIsInvisible = int.Parse(rec.ValueStr) == 1;
                                        break;

                                    case 341:
                                    case 342:
                                        if (!separateArrows)
                                        {
                                            // The value is a block handle. blockslist maps it to a
                                            // block name, and the name is then looked up in the
                                            // document's blocks. If either lookup fails,
                                            // ArrowBlock keeps its current value.
                                            str4 = this.blockslist.SearchList(checkBlocksorLayout.DXFBlock, rec.ValueStr, "m_handle1", "m_name");
                                            if (str4 != null)
                                            {
                                                vdBlock block2 = this.MainDoc.Blocks.FindName(str4);
                                                if (block2 != null)
                                                {
                                                    e_dim.ArrowBlock = block2;
                                                }
                                            }
                                        }
                                        break;

                                    case 343:
                                    case 344:
                                        if (separateArrows)
                                        {
                                            str4 = this.blockslist.SearchList(checkBlocksorLayout.DXFBlock, rec.ValueStr, "m_handle1", "m_name");
                                            if (str4 != null)
                                            {
                                                vdBlock block3 = this.MainDoc.Blocks.FindName(str4);
                                                if (block3 != null)
                                                {
                                                    e_dim.ArrowBlock = block3;
                                                }
                                            }
                                        }
                                        break;
                                }
                            }
                            else if ((Leader != null) && isValueCode)
                            {
                                // Leaders take a smaller set of overrides. Any of the four arrow
                                // handles sets the single ArrowBlock, so the last one in the group
                                // wins.
                                switch (intparam)
                                {
                                    case 40:
                                        Leader.ScaleOverall = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
                                        break;

                                    case 41:
                                        Leader.ArrowSize = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
                                        break;

                                    case 77:
                                        // Any nonzero value puts the text above the line, and zero
                                        // centres it.
                                        if (int.Parse(rec.ValueStr) != 0)
                                        {
                                            Leader.TextIsAbove = VdConstDimTextVerJust.AboveDimline;
                                        }
                                        else
                                        {
                                            Leader.TextIsAbove = VdConstDimTextVerJust.Centered;
                                        }
                                        break;

                                    case 147:
                                        Leader.TextOffset = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
                                        break;

                                    case 341:
                                    case 342:
                                    case 343:
                                    case 344:
                                        str4 = this.blockslist.SearchList(checkBlocksorLayout.DXFBlock, rec.ValueStr, "m_handle1", "m_name");
                                        if (str4 != null)
                                        {
                                            vdBlock block = this.MainDoc.Blocks.FindName(str4);
                                            if (block != null)
                                            {
                                                Leader.ArrowBlock = block;
                                            }
                                        }
                                        break;

                                    case 176:
                                        // Unlike the dimension colour cases, the leader line
                                        // colour index goes through fixcolor before it is stored.
                                        Leader.LineColor.OldColorIndex = this.fixcolor(short.Parse(rec.ValueStr));
                                        break;
                                }
                            }
                        }
                        // Advances to the next pair. The loop ends at the closing "}" record, or
                        // at an entity start if the group has no closing brace.
                        this.ReadCurrentRecord();
                    }
                    while ((rec.ValueStr != "}") && (rec.CodeStr != 0));
                }
                // An ACAD group holding a 1000 record of "MVIEW" carries view data for a layout or
                // viewport.
                if ((rec.CodeStr == 0x3e8L) && (rec.ValueStr == "MVIEW"))
                {
                    do
                    {
                        this.ReadCurrentRecord();
                        // If an entity start is reached before any 1030 record, the group is
                        // abandoned and the reader skips on to a 0 or 1001 record.
                        if (rec.CodeStr == 0)
                        {
                            do
                            {
                                this.ReadCurrentRecord();
                            }
                            while ((rec.CodeStr != 0L) && (rec.CodeStr != 0x3e9L));
                            return true;
                        }
                    }
                    while (rec.CodeStr != 1030);
                    // The three records after the 1030 record are parsed as numbers into
                    // exportvalue[0], [1] and [2] for the caller.
                    this.ReadCurrentRecord();
                    exportvalue[0] = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
                    this.ReadCurrentRecord();
                    exportvalue[1] = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
                    this.ReadCurrentRecord();
                    exportvalue[2] = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
                    do
                    {
                        this.ReadCurrentRecord();
                    }
                    while (rec.CodeStr != 1040);
                    // The record after the first later 1040 is the view size, and the next two are
                    // the view centre's x and y. Z is forced to 0.
                    this.ReadCurrentRecord();
                    gPoint point = new gPoint();
                    vdLayout layout = entity as vdLayout;
                    if (layout != null)
                    {
                        layout.ViewSize = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
                        this.ReadCurrentRecord();
                        point.x = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
                        this.ReadCurrentRecord();
                        point.y = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
                        point.z = 0.0;
                        layout.ViewCenter = point;
                        do
                        {
                            this.ReadCurrentRecord();
                        }
                        while ((rec.CodeStr != 0L) && (rec.CodeStr != 0x3e9L));
                    }
                    else
                    {
                        vdViewport viewport2 = entity as vdViewport;
                        if (viewport2 != null)
                        {
                            viewport2.ViewSize = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
                            this.ReadCurrentRecord();
                            point.x = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
                            this.ReadCurrentRecord();
                            point.y = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
                            point.z = 0.0;
                            viewport2.ViewCenter = point;
                        }
                        // For a viewport, each 1003 record (0x3eb) that follows is added to
                        // FrozenLayerList by name, until the group ends at 0 or 1001.
                        do
                        {
                            this.ReadCurrentRecord();
                            if (rec.CodeStr == 0x3eb)
                            {
                                viewport2.FrozenLayerList.AddItem(rec.ValueStr);
                            }
                        }
                        while ((rec.CodeStr != 0L) && (rec.CodeStr != 0x3e9L));
                    }
                }
                // An "OLEBEGIN" group is parsed only for images. For any other entity, the method
                // returns at once without reading further.
                if ((rec.CodeStr == 0x3e8L) && (rec.ValueStr == "OLEBEGIN"))
                {
                    if (!(entity is vdImage))
                    {
                        return true;
                    }
                    int num = 0;
                    do
                    {
                        // Records come in pairs: a 1070 record naming a code, then its value.
                        // Codes 41 (0x29) and 42 (0x2a) go to exportvalue[0] and [1]. Other values
                        // are read and dropped. A 1000 "OLEEND" record ends the loop.
                        this.ReadCurrentRecord();
                        if (rec.CodeStr == 1070)
                        {
                            num = int.Parse(rec.ValueStr);
                        }
                        if ((rec.CodeStr == 0x3e8L) && (rec.ValueStr == "OLEEND"))
                        {
                            break;
                        }
                        this.ReadCurrentRecord();
                        switch (num)
                        {
                            case 0x29:
                                exportvalue[0] = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
                                break;

                            case 0x2a:
                                exportvalue[1] = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
                                break;
                        }
                    }
                    while (rec.ValueStr != "OLEEND");
                }
                return true;
            }
            else
            {
                switch (str)
                {
                    // A 1071 record here holds a line type name for ConvertLineType. When it is
                    // present on a figure, the method returns right after it is applied, without
                    // skipping ahead.
                    case "VDEXTRALINETYPE":
                        this.ReadCurrentRecord();
                        if ((rec.CodeStr == 1071) && (fig != null))
                        {
                            fig.LineType = this.ConvertLineType(rec.ValueStr, this.MainDoc.LineTypes);
                            return true;
                        }
                        do
                        {
                            this.ReadCurrentRecord();
                        }
                        while ((rec.CodeStr != 0L) && (rec.CodeStr != 0x3e9L));
                        return true;

                    case "VDEXTRAPARAM":
                        do
                        {
                            this.ReadCurrentRecord();
                        }
                        while ((rec.CodeStr != 0L) && (rec.CodeStr != 0x3e9L));
                        return true;
                }
                // Any other application name, except PE_URL, is stored generically as XProperties
                // named after the application. There is one Add call for each value record.
                if (str != "PE_URL")
                {
                    bool finished = false;
                    this.ReadCurrentRecord();
                    // A single point is built up across records: 101x sets x, 102x sets y, and the
                    // 103x record sets z and adds the property. So x and y must come before z. For
                    // example, 1010 "1", 1020 "2", 1030 "3" yields a property with value (1,2,3).
                    gPoint p = new gPoint();
                    while (true)
                    {
                        vdXProperty xproperty;
                        switch (rec.CodeStr)
                        {
                            // Code 0 ends the group. The flag lets the switch finish, and the loop
                            // then exits with the entity-start record still current for the
                            // caller.
                            case 0:
                                finished = true;
                                break;

                            case 1000:
                                entity.XProperties.Add(str).PropValue = rec.ValueStr;
                                break;

                            case 1004:
                            {
                                string str2 = rec.ValueStr;
                                // Code 1004 holds binary data as hex text, which is stored as a
                                // ByteArray.
                                ByteArray array = new ByteArray();
                                array.AddHexString(str2);
                                entity.XProperties.Add(str).PropValue = array;
                                break;
                            }
                            case 1005:
                                xproperty = entity.XProperties.Add(str);
                                vdHandle handle = new vdHandle(rec.ValueStr);
                                xproperty.PropValue = handle;
                                break;

                            case 1010:
                            case 1011:
                            case 1012:
                            case 1013:
                                p.x = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
                                break;

                            case 1020:
                            case 1021:
                            case 1022:
                            case 1023:
                                p.y = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
                                break;

                            case 1030:
                                p.z = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
                                entity.XProperties.Add(str).PropValue = p;
                                break;

                            case 1031:
                                p.z = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
                                xproperty = entity.XProperties.Add(str);
                                xproperty.PropValue = p;
                                // 1031, 1032 and 1033 are stored like 1030, but each sets a
                                // TransformID so the point is treated as a 3D point or as one of
                                // two vector kinds.
                                xproperty.TransformID = vdXProperty.TransformationType.tr3DPoint;
                                break;

                            case 1032:
                                p.z = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
                                xproperty = entity.XProperties.Add(str);
                                xproperty.PropValue = p;
                                xproperty.TransformID = vdXProperty.TransformationType.tr3DVector1;
                                break;

                            case 1033:
                                p.z = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
                                xproperty = entity.XProperties.Add(str);
                                xproperty.PropValue = p;
                                xproperty.TransformID = vdXProperty.TransformationType.tr3DVector2;
                                break;

                            case 1040:
                                entity.XProperties.Add(str).PropValue = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
                                break;

                            case 1041:
                                xproperty = entity.XProperties.Add(str);
                                xproperty.PropValue = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
                                // 1041 and 1042 are reals like 1040, but they are tagged with a
                                // dimension or non-uniform TransformID.
                                xproperty.TransformID = vdXProperty.TransformationType.trDimension;
                                break;

                            case 1042:
                                xproperty = entity.XProperties.Add(str);
                                xproperty.PropValue = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
                                xproperty.TransformID = vdXProperty.TransformationType.trNonUniform;
                                break;

                            case 1070:
                                entity.XProperties.Add(str).PropValue = int.Parse(rec.ValueStr);
                                break;

                            case 1071:
                                xproperty = entity.XProperties.Add(str);
                                // A 1071 value that long.Parse rejects, such as one out of range,
                                // is stored as 0 and does not abort the import.
                                try
                                {
                                    xproperty.PropValue = long.Parse(rec.ValueStr);
                                }
                                catch
                                {
                                    xproperty.PropValue = 0;
                                }
                                break;
                        }
                        if (finished)
                        {
                            break;
                        }
                        this.ReadCurrentRecord();
                        // A following 1001 record starts another application's group, so the loop
                        // stops and leaves that record current for the caller.
                        if (rec.CodeStr == 1001)
                        {
                            break;
                        }
                    }
                    return true;
                }
                // PE_URL groups store 1000 strings: those before any 1002 record go to URL, and
                // those after one go to ToolTip. With several strings in the same place, the last
                // one wins.
                bool isToolTip = false;
                this.ReadCurrentRecord();
                do
                {
                    switch (rec.CodeStr)
                    {
                        case 1000:
                            if (!isToolTip)
                            {
                                fig.URL = rec.ValueStr;
                                break;
                            }
                            fig.ToolTip = rec.ValueStr;
                            break;

                        case 1002:
                            isToolTip = true;
                            break;
                    }
                    this.ReadCurrentRecord();
                    // Reaching an entity start means the group had no closing "}". The reader then
                    // skips ahead to a 0 or 1001 record before returning.
                    if (rec.CodeStr == 0L)
                    {
                        do
                        {
                            this.ReadCurrentRecord();
                        }
                        while ((rec.CodeStr != 0L) && (rec.CodeStr != 0x3e9L));
                        return true;
                    }
                }
                while (rec.ValueStr != "}");
                return true;
            }
        }

        /// <summary>
        /// Resets a figure to by-layer colour, line type and line weight, with a line type scale of
        /// 1. A null figure is ignored.
        /// </summary>
        private void InitFigureValues(vdFigure fig)
        {
            if (fig != null)
            {
                fig.PenColor.ByLayer = true;
                fig.LineType = this.MainDoc.LineTypes.ByLayer;
                fig.LineTypeScale = 1.0;
                fig.LineWeight = VdConstLineWeight.LW_BYLAYER;
            }
        }

        /// <summary>
        /// Applies one record to a figure if its group code is one of the properties shared by all
        /// figures, and returns true when it did. It returns false for non-figure entities and for
        /// any other code, so the caller handles the record itself. When Ishatch is true the figure
        /// must be a vdPolyhatch, because the colour cases cast it and write its fill colour.
        /// </summary>
        private bool IsCommonProperty(vdPrimary entity, Record rec, bool Ishatch)
        {
            vdFigure fig = entity as vdFigure;
            if (fig != null)
            {
                switch (rec.CodeStr)
                {
                    case 5:
                        // Group 5 is the object's handle, which is registered with the document so
                        // other records can later refer to the entity.
                        this.MainDoc.RegisterObjectHandle(entity, new vdHandle(rec.ValueStr));
                        return true;

                    case 6:
                        fig.LineType = this.ConvertLineType(rec.ValueStr, this.MainDoc.LineTypes);
                        return true;

                    case 8:
                        fig.Layer = this.MainDoc.Layers.Add(this.ConvertString(rec.ValueStr));
                        return true;

                    case 48:
                        fig.LineTypeScale = double.Parse(rec.ValueStr, Activator.GetNumberFormat());
                        return true;

                    case 0x3c:
                        // Group 60 (0x3c) sets visibility: 1 hides the figure, while 0 and any
                        // other value leave it visible.
                        switch (int.Parse(rec.ValueStr))
                        {
                            case 0:
                                fig.visibility = vdFigure.VisibilityEnum.Visible;
                                break;

                            case 1:
                                fig.visibility = vdFigure.VisibilityEnum.Invisible;
                                break;

                            default:
                                fig.visibility = vdFigure.VisibilityEnum.Visible;
                                break;
                        }
                        return true;

                    case 0x3e:
                    {
                        // Group 62 (0x3e) is a colour index, passed through fixcolor. For hatches
                        // it is copied to the fill colour as well.
                        short index = this.fixcolor(short.Parse(rec.ValueStr));
                        fig.PenColor.OldColorIndex = index;
                        if (Ishatch)
                        {
                            vdPolyhatch hatch = fig as vdPolyhatch;
                            hatch.HatchProperties.FillColor.OldColorIndex = index;
                        }
                        return true;
                    }
                    case 370:
                        fig.LineWeight = (VdConstLineWeight)int.Parse(rec.ValueStr);
                        return true;

                    case 420:
                    {
                        // Group 420 is a packed 24-bit RGB value. For example, 16744448 (0xFF8000)
                        // gives red 255, green 128 and blue 0. The hatch fill gets the same
                        // colour.
                        int num2 = int.Parse(rec.ValueStr);
                        fig.PenColor.ColorFlag = vdColor.ColorType.cfCopy_Flag;
                        fig.PenColor.Red = (byte)((num2 >> 0x10) & 0xff);
                        fig.PenColor.Green = (byte)((num2 >> 8) & 0xff);
                        fig.PenColor.Blue = (byte)(num2 & 0xff);
                        if (Ishatch)
                        {
                            vdPolyhatch hatch2 = fig as vdPolyhatch;
                            hatch2.HatchProperties.FillColor.ColorFlag = vdColor.ColorType.cfCopy_Flag;
                            hatch2.HatchProperties.FillColor.Red = (byte)((num2 >> 0x10) & 0xff);
                            hatch2.HatchProperties.FillColor.Green = (byte)((num2 >> 8) & 0xff);
                            hatch2.HatchProperties.FillColor.Blue = (byte)(num2 & 0xff);
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Loads the whole drawing from the reader already set in `file` into input_MainDoc,
        /// replacing its contents. The caller must set `file` first. This method closes it and sets
        /// it to null when done.
        /// </summary>
        private bool LoadDXF(vdDocument input_MainDoc)
        {
            this.MainDoc = input_MainDoc;
            this.MainDoc.FileProperties.Reset();
            this.MainDoc.MeterProgress.start("Importing Drawing", this.file.BaseStream.Length);
            double x = 0.0;
            // Actions and undo recording are turned off for the whole import. The matching
            // PopEnable and unfreeze at the end, or the file overload's catch, must run, or the
            // document is left frozen.
            this.MainDoc.FreezeActions = true;
            this.MainDoc.UndoHistory.PushEnable(false);
            this.MainDoc.ClearAll();
            this.tilemode = "1";
            double length = this.file.BaseStream.Length;
            this.ttffonts = this.MainDoc.GetTTFFonts();
            this.ttfFonts = MiviTro.Professional.vdObjects.vdDocument.GetTTFFileNames();
            // Record.FindNextSection advances the stream to each section in turn. The loop ends
            // only when it reports the end of the file.
            for (Section section = Record.FindNextSection(this.file); section != Section.EndOfFile; section = Record.FindNextSection(this.file))
            {
                // Progress is the underlying stream's position over its length, and that position
                // includes data the reader has already buffered. For example, 250000 of 1000000
                // bytes shows 0.25.
                x = this.file.BaseStream.Position / length;
                this.MainDoc.MeterProgress.SetProgressBarPercent(x);
                switch (section)
                {
                    case Section.Header:
                        this.ReadHeader();
                        break;

                    case Section.Tables:
                        this.FindNextTableType();
                        break;

                    case Section.Blocks:
                    {
                        bool flag = true;
                        // Reads records until the section's ENDSEC. Each BLOCK record hands
                        // control to Addblock, which reads that block before this loop resumes.
                        while (flag)
                        {
                            this.ReadCurrentRecord();
                            if (this.CurrentRecord.CodeStr == 0L)
                            {
                                if (this.CurrentRecord.ValueStr == "BLOCK")
                                {
                                    this.Addblock();
                                    continue;
                                }
                                if (this.CurrentRecord.ValueStr == "ENDSEC")
                                {
                                    flag = false;
                                }
                            }
                        }
                        this.FinishedBlocks = true;
                        break;
                    }
                    case Section.Entities:
                        // Types recorded while reading tables and blocks are resolved against the
                        // document and blockslist first, so entities can refer to them.
                        this.Resolvetypes.Resolve(this.MainDoc, this.blockslist);
                        this.ReadCurrentRecord();
                        // Entities need a layer to refer to, so layer "0" is created when the
                        // drawing declared none.
                        if (this.MainDoc.Layers.Count == 0)
                        {
                            this.MainDoc.Layers.Add("0").InitializeProperties();
                        }
                        this.ReadEntities(this.MainDoc.Model.Entities);
                        break;

                    case Section.Objects:
                        this.ReadCurrentRecord();
                        this.ReadObjects();
                        // For version 14 and older files, the first layout is renamed
                        // "PaperSpace".
                        if ((this.version <= 14) && (this.MainDoc.LayOuts.Count > 0))
                        {
                            this.MainDoc.LayOuts[0].Name = "PaperSpace";
                        }
                        break;

                    default:
                        // Sections with no reader here are skipped record by record up to their
                        // ENDSEC.
                        this.ReadCurrentRecord();
                        while (this.CurrentRecord.ValueStr != "ENDSEC")
                        {
                            this.ReadCurrentRecord();
                        }
                        break;
                }
            }
            // Clean-up runs in the reverse order of set-up: first erased items and defaults, then
            // the freeze and undo state set at the start, then the progress meter.
            this.MainDoc.ClearEraseItems();
            this.MainDoc.EnsureDefaults();
            this.MainDoc.FreezeActions = false;
            this.MainDoc.UndoHistory.PopEnable();
            this.MainDoc.MeterProgress.stop();
            this.file.Close();
            this.file = null;
            return true;
        }

        /// <summary>
        /// Loads a DXF held in memory. The StreamReader uses its default encoding and detection.
        /// There is no catch, so a parsing exception reaches the caller with `file` still set.
        /// </summary>
        public bool LoadDXF(vdDocument input_MainDoc, byte[] bytes)
        {
            bool flag = false;
            MemoryStream stream = new MemoryStream(bytes);
            this.file = new StreamReader(stream);
            flag = this.LoadDXF(input_MainDoc);
            if (this.file != null)
            {
                this.file.Close();
            }
            this.file = null;
            return flag;
        }

        /// <summary>
        /// Loads a DXF file and returns false if the file is empty or any exception occurs. The
        /// first line decides the format: binary DXF is turned into a reader by
        /// Records.LoadRecords, and anything else is read as text.
        /// </summary>
        public bool LoadDXF(MiviTro.Professional.vdObjects.vdDocument input_MainDoc, string cFilename)
        {
            bool flag = false;
            bool loading = false;
            try
            {
                this.file = new StreamReader(File.Open(cFilename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
                this.file.BaseStream.Flush();
                if (this.file.ReadLine().Trim().Equals("AutoCAD Binary DXF"))
                {
                    this.file = new Records().LoadRecords(cFilename);
                }
                else
                {
                    this.file.Close();
                    // The text reader is reopened from the start with code page 1252 (0x4e4). This
                    // puts the first line back into the stream and decodes bytes with that code
                    // page instead of the default encoding.
                    this.file = new StreamReader(File.Open(cFilename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), System.Text.Encoding.GetEncoding(0x4e4));
                }
                if (this.file.EndOfStream)
                {
                    flag = false;
                }
                else
                {
                    // Set just before the private LoadDXF runs, so the catch only restores the
                    // freeze and undo state once that method may have changed it.
                    loading = true;
                    flag = this.LoadDXF(input_MainDoc);
                }
            }
            catch
            {
                // After an exception the private LoadDXF's clean-up never ran. Its freeze and undo
                // changes are undone here, but only if the document is still frozen.
                if (loading && input_MainDoc.FreezeActions)
                {
                    input_MainDoc.FreezeActions = false;
                    input_MainDoc.UndoHistory.PopEnable();
                }
                input_MainDoc.MeterProgress.stop();
                flag = false;
            }
            if (this.file != null)
            {
                this.file.Close();
            }
            this.file = null;
            return flag;
        }

        /// <summary>
        /// Reads the next record into CurrentRecord. When the record has code 100, the next record
        /// replaces it, so callers do not see a code 100 record followed by a non-100 record. Only
        /// one is skipped: of two code 100 records in a row, the second stays current.
        /// </summary>
        private void ReadCurrentRecord()
        {
            Record.ReadRecord(this.file, this.CurrentRecord);
            if (this.CurrentRecord.CodeStr == 100)
            {
                Record.ReadRecord(this.file, this.CurrentRecord);
            }
        }
    }
}
