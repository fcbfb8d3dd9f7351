/*
 * Loads a binary VDF stream into a drawing document object by reading every field in a fixed order
 * from one shared vdfReader. ReadDocument is the entry point: it checks the version header, reads
 * the optional file prefix, then the palette, images, document settings and tables, the model
 * layout, the lights and the layouts. Each table and entity reader pulls its fields in sequence,
 * and no record carries a length prefix, so one wrong field size shifts every later read. Most
 * readers need stream.Document to be set already, because they use its Openflags, tables and
 * progress meter. Layer, style and block references are often stored by name through
 * AddResolveProperty instead of being linked at once.
 */
using System;




using System.IO;

using System.Drawing;

using System.Threading;

using MiviTro.Serialize;

namespace OpenVDF
{
    /// <summary>
    /// Holds only static members and keeps no state of its own; all state lives in the vdfReader
    /// and its Document. Inside namespace OpenVDF this class name is found before
    /// System.IO.StreamReader from the using directive, so the StreamReader.ReadX calls here bind
    /// to this class.
    /// </summary>
    public class StreamReader
    {
        #region ConvertFromVDF

        /// <summary>
        /// Maps a stored pen-style code to a line type in the given collection. Codes -2 and -1
        /// give ByBlock and ByLayer, 0 to 5 give the built-in entries, and 100 or more index the
        /// collection at code minus 100. Any other value gives Solid.
        /// </summary>
        public static MiviTro.Professional.vdPrimaries.vdLineType ConvertFromVDF(int penstyle, MiviTro.Professional.vdCollections.vdLineTypes linetypes) 
        {
            // Starts with Solid, so any code that no branch handles returns Solid.
            MiviTro.Professional.vdPrimaries.vdLineType ret = linetypes.Solid;
            
            switch (penstyle) 
            {
                case -2:
                  ret = linetypes.ByBlock;//ByBlock
                    break;
                case -1:
                  ret = linetypes.ByLayer; //ByLayer
                    break;
                case 0:
                  ret = ret;//solid
                    break;
                case 1:
                  ret = linetypes.DPIDash; //Dash
                    break;
                case 2:
                  ret = linetypes.DPIDot; //dot
                    break;
                case 3:
                  ret = linetypes.DPIDashDot; //DashDot
                    break;
                case 4:
                  ret = linetypes.DPIDashDotDot; //DashDotDot
                    break;
                case 5:
                  ret = linetypes.Invisible; //Invisible
                    break;
                default:
                    // Codes 6 to 99 and anything below -2 reach this default and stay Solid.
                    if (penstyle < 100)
                        break;
                    // Removes the offset of 100, so code 103 becomes index 3.
                    penstyle -= 100;
                    // An index past the end keeps Solid. For example, code 150 with 20 loaded line
                    // types gives index 50, which is out of range, so Solid is returned.
                    if (penstyle >= linetypes.Count)
                        break;
                  ret = linetypes[penstyle];
                    break;
            }
            return ret;
        }
        #endregion

        #region ConvertToVDF
        /// <summary>
        /// Inverse of ConvertFromVDF. It matches the well-known entries by reference, so a distinct
        /// line type object with equal content does not count as that entry. A null line type, or
        /// one not found in the collection, returns 0.
        /// </summary>
        public static int ConvertToVDF(MiviTro.Professional.vdPrimaries.vdLineType linetype, MiviTro.Professional.vdCollections.vdLineTypes linetypes) 
      {
            
            if (linetype != null)
            {
                // Uses ReferenceEquals, not equality, so only the collection's own Solid instance
                // returns 0 here.
                if (object.ReferenceEquals(linetype, (object)linetypes.Solid))
                    return 0;
                if (object.ReferenceEquals(linetype, (object)linetypes.ByLayer))
                    return -1;
                if (object.ReferenceEquals(linetype, (object)linetypes.ByBlock))
                    return -2;
                if (object.ReferenceEquals(linetype, (object)linetypes.DPIDash))
                    return 1;
                if (object.ReferenceEquals(linetype, (object)linetypes.DPIDot))
                    return 2;
                if (object.ReferenceEquals(linetype, (object)linetypes.DPIDashDot))
                    return 3;
                if (object.ReferenceEquals(linetype, (object)linetypes.DPIDashDotDot))
                    return 4;
                if (object.ReferenceEquals(linetype, (object)linetypes.Invisible))
                    return 5;
                // Any other line type whose geometry reports itself as solid is also written as 0,
                // even if it is a custom entry.
                if (linetype.GetgrLineType().IsSolid())
                    return 0;
                // Custom entries are numbered by their position during enumeration plus 100,
                // matching the code minus 100 lookup in ConvertFromVDF. For example, the third
                // item (position 2) gives 102.
                int num = 100;
                foreach (MiviTro.Professional.vdPrimaries.vdLineType referenceEqualsTo in linetypes)
                {
                    if (object.ReferenceEquals(referenceEqualsTo, (object)linetype))
                        return num;
                    ++num;
                }
            }
            // Reached for null, or for a line type that is not in this collection; both give the
            // Solid code.
            return 0;
        }
        #endregion

        #region HasDimOverrideValue
        /// <summary>
        /// True only when every bit of overridevalue is also set in TestValue. For example,
        /// TestValue 6 with flag 4 gives (6 &amp; 4) == 4, so true; a flag value of 0 would always
        /// give true.
        /// </summary>
        internal static bool HasDimOverrideValue(int TestValue, MiviTro.Professional.vdFigures.vdDimension.DimOverWrite overridevalue) 
        {
            return (TestValue & (int)overridevalue) == (int)overridevalue;
        }
        #endregion

        #region IsVdfValid
        /// <summary>
        /// Checks the stream header: two Int32 values must be 5 and 1, followed by a VDF string.
        /// For memory streams the string is read but not compared. Any exception during the reads
        /// gives false instead of propagating.
        /// </summary>
        public static bool IsVdfValid(MiviTro.Professional.Serialize.vdfReader stream, bool ismemorystream)
        {
            // Rewinds first so the check works whatever the current position is, which needs a
            // seekable base stream. The stream is left just past the header, and ReadDocument
            // rewinds again on its own.
            stream.BaseStream.Seek(0L, SeekOrigin.Begin);

            int num1 = 0,num2 =0;
            string str = "";
            try
            {
              num1 = stream.ReadInt32();
              num2 = stream.ReadInt32();
              str = stream.ReadVDFString();
              if (ismemorystream)
                 return num1 == 5 && num2 == 1;
            // For file streams the string must equal "VectroDrawFormat", compared
            // case-insensitively.
            return num1 == 5 && num2 == 1 && string.Compare(str, "VectroDrawFormat", true) == 0;
            }
            catch
         {
           return false;
        }
        }
        #endregion

        #region Read3DFace
        /// <summary>
        /// Reads the shared figure header through ReadVdFigure, which applies the layer at once,
        /// then an Int16 edge-visibility value and exactly four points. The points go into
        /// VertexList slots 0 to 3, so the face's vertex list must already have four slots.
        /// </summary>
        public static MiviTro.Professional.vdPrimaries.vdFigure Read3DFace(MiviTro.Professional.Serialize.vdfReader stream) {
          MiviTro.Professional.vdFigures.vd3DFace face = new MiviTro.Professional.vdFigures.vd3DFace();
            // The returned layer name is not needed here, because ReadVdFigure has already
            // registered the layer.
            ReadVdFigure(face, stream);
            face.EdgeVisibility = (int)stream.ReadInt16();
            face.VertexList[0] = stream.ReadPoint();
            face.VertexList[1] = stream.ReadPoint();
            face.VertexList[2] = stream.ReadPoint();
            face.VertexList[3] = stream.ReadPoint();

            return face;
        }
        #endregion

        #region ReadArc
        /// <summary>
        /// Reads the curve header, then the center, radius and start and end angles, then a
        /// hatch-property block. The layer name comes out of ReadCurve but is registered only after
        /// the whole record has been consumed.
        /// </summary>
        public static MiviTro.Professional.vdPrimaries.vdFigure ReadArc(MiviTro.Professional.Serialize.vdfReader stream)
         {
            string layername;
            MiviTro.Professional.vdFigures.vdArc arc = new MiviTro.Professional.vdFigures.vdArc();
            ReadCurve(arc, stream, out layername);
            arc.Center = stream.ReadPoint();
            arc.Radius = stream.ReadDouble();
            arc.StartAngle = stream.ReadDouble();
            arc.EndAngle = stream.ReadDouble();
            // Always consumes the hatch block; the returned figure is the same arc object.
            MiviTro.Professional.vdPrimaries.vdFigure props = ReadCurveHatchProperties(arc, stream);
            stream.Document.Layers.AddResolveProperty((object)props, "Layer", layername);
            return props;
        }
        #endregion

        #region ReadAttrib
        /// <summary>
        /// Reads a full text record through ReadText, then the invisible flag (any nonzero Int32
        /// means invisible), the tag, one string that is discarded, and the value.
        /// </summary>
        public static MiviTro.Professional.vdFigures.vdAttrib ReadAttrib(MiviTro.Professional.Serialize.vdfReader stream)
         {
            MiviTro.Professional.vdFigures.vdAttrib attr = new MiviTro.Professional.vdFigures.vdAttrib();
            ReadText(attr, stream);
            attr.InVisibleMode = stream.ReadInt32() == 0 ? false : true;
            attr.TagString = stream.ReadVDFString();
            // This string sits where ReadAttribDef reads the prompt; it is consumed only to keep
            // the two layouts aligned.
            stream.ReadVDFString();
            attr.ValueString = stream.ReadVDFString();
            return attr;
        }
        #endregion

        #region ReadAttribDef
        /// <summary>
        /// Same layout as ReadAttrib, but the third string is kept as the prompt.
        /// </summary>
        public static MiviTro.Professional.vdFigures.vdAttribDef ReadAttribDef(MiviTro.Professional.Serialize.vdfReader stream)
         {
            MiviTro.Professional.vdFigures.vdAttribDef attr = new MiviTro.Professional.vdFigures.vdAttribDef();
            ReadText(attr, stream);
            attr.InVisibleMode = stream.ReadInt32() == 0 ? false : true;
            attr.TagString = stream.ReadVDFString();
            attr.PromptString = stream.ReadVDFString();
            attr.ValueString = stream.ReadVDFString();
            return attr;
        }
        #endregion

        #region ReadAttribs
        /// <summary>
        /// Clears the collection, then reads a count followed by that many records, each preceded
        /// by the tag 2. ReadEntities maps that same code to attribute definitions, but here the
        /// body is read as an attribute. A wrong tag throws and leaves the collection partly
        /// filled.
        /// </summary>
        public static void ReadAttribs(MiviTro.Professional.vdCollections.vdAttribs attribs, MiviTro.Professional.Serialize.vdfReader stream)
         {
            attribs.RemoveAll();
            int num = stream.ReadInt32();
            for (int index = 0; index < num; ++index) {
                if (stream.ReadInt32() != 2)
                    throw new Exception("Stream ReadAttribs Reader error.");
                attribs.AddItem(StreamReader.ReadAttrib(stream));
            }
        }
        #endregion

        #region ReadBlock
        /// <summary>
        /// The label comes first, before the handle, and the handle is read into a freshly made
        /// vdHandle. A nonzero Int32 flag means no entity list follows. The external-reference path
        /// is read whatever the flag is.
        /// </summary>
        public static MiviTro.Professional.vdPrimaries.vdBlock ReadBlock(MiviTro.Professional.Serialize.vdfReader stream)
        {
            MiviTro.Professional.vdPrimaries.vdBlock vdBlock = new MiviTro.Professional.vdPrimaries.vdBlock();
            string str = stream.ReadVDFString();
            MiviTro.Professional.vdObjects.vdHandle handle = new MiviTro.Professional.vdObjects.vdHandle();
            StreamReader.ReadHandle((MiviTro.Professional.vdObjects.vdObject)vdBlock, handle, stream);
            StreamReader.ReadXproperties(vdBlock.XProperties, stream);
            string name = stream.ReadVDFString();
            // When bit 2 of the document's Openflags is set, an invalid name is replaced by a
            // unique name generated from "Recover". Without that bit the name is used as it is.
            // Layers, styles, line types, layouts, patterns and images all repeat this rule.
            if (((int)stream.Document.Openflags & 2) == 2 && !MiviTro.Professional.Exceptions.InvalidTableNameException.IsTableNameValid(name))
                name = stream.Document.Blocks.getUniqueTableName("Recover");
            vdBlock.Name = name;
            vdBlock.Label = str;
            vdBlock.Origin = stream.ReadPoint();
            // This Int32 is consumed and not used.
            stream.ReadInt32();
            // Reduces the flag to 0 or 1; any nonzero stored value, such as 7, counts as 1 and
            // skips the entity list.
            int num = stream.ReadInt32() == 0 ? 0 : 1;
            vdBlock.ExternalReferencePath = stream.ReadVDFString();
            if (num == 0)
                StreamReader.ReadEntities(vdBlock.Entities, stream);
            return vdBlock;
        }
        #endregion

        #region ReadBlocks
        /// <summary>
        /// Each block record must be preceded by the tag 3, or reading throws. EnsureDefaults runs
        /// only after every block has been added.
        /// </summary>
        public static void ReadBlocks(MiviTro.Professional.vdCollections.vdBlocks blocks, MiviTro.Professional.Serialize.vdfReader stream)
        {
            blocks.RemoveAll();
            int num = stream.ReadInt32();
            for (int index = 0; index < num; ++index) {
                if (stream.ReadInt32() != 3)
                    throw new Exception("Stream Reader error.");
                blocks.AddItem(StreamReader.ReadBlock(stream));
            }
            blocks.EnsureDefaults();
        }
        #endregion

        #region ReadCircle
        /// <summary>
        /// Same pattern as ReadArc, with only a center and a radius before the hatch block.
        /// </summary>
        public static MiviTro.Professional.vdPrimaries.vdFigure ReadCircle(MiviTro.Professional.Serialize.vdfReader stream)
        {
           string layername;
            MiviTro.Professional.vdFigures.vdCircle circle = new MiviTro.Professional.vdFigures.vdCircle();
            StreamReader.ReadCurve(circle, stream, out layername);
            circle.Center = stream.ReadPoint();
            circle.Radius = stream.ReadDouble();
            MiviTro.Professional.vdPrimaries.vdFigure props = StreamReader.ReadCurveHatchProperties(circle, stream);
            stream.Document.Layers.AddResolveProperty(props, "Layer", layername);
            return props;
        }
        #endregion

        #region ReadColor
        /// <summary>
        /// Fills incolor in place when it is given, so callers can pass an existing property such
        /// as PenColor and ignore the return value. A null argument makes a new color, which
        /// ReadLayout and ReadViewport use for background colors. Exactly one Int32 is consumed and
        /// decoded through FromInt32.
        /// </summary>
        public static MiviTro.Professional.vdObjects.vdColor ReadColor(MiviTro.Professional.vdObjects.vdColor incolor, MiviTro.Professional.Serialize.vdfReader stream)
        {
          
            MiviTro.Professional.vdObjects.vdColor color = (MiviTro.Professional.vdObjects.vdColor)null;
            if (incolor != null)
                color = incolor;
            else
                color = new MiviTro.Professional.vdObjects.vdColor();
            int num = stream.ReadInt32();
            color.FromInt32(num);
            return color;
        }
        #endregion

        #region ReadCurve
        /// <summary>
        /// Reads the header shared by curve figures and hands the layer name back through layername
        /// without applying it; the caller must register it. Unlike ReadVdFigure, this keeps the
        /// extrusion vector and stores the double after the line type as Thickness.
        /// </summary>
        public static void ReadCurve(MiviTro.Professional.vdFigures.vdCurve curve, MiviTro.Professional.Serialize.vdfReader stream, out string layername)
        {
            curve.LineWeight = (MiviTro.Professional.Constants.VdConstLineWeight)(int)stream.ReadInt16();
            curve.LineTypeScale = stream.ReadDouble();
            curve.ExtrusionVector = stream.ReadVector();
            short num = stream.ReadInt16();
            // Only the stored value 1 means visible; 0, 2 or any other value makes the curve
            // invisible.
            curve.visibility = num == (short)1 ? MiviTro.Professional.vdPrimaries.vdFigure.VisibilityEnum.Visible : MiviTro.Professional.vdPrimaries.vdFigure.VisibilityEnum.Invisible;
            curve.URL = stream.ReadVDFString();
            curve.ToolTip = stream.ReadVDFString();
            curve.Label = stream.ReadVDFString();
            // ReadHandle also registers the handle with the document and advances the progress
            // meter.
            StreamReader.ReadHandle((MiviTro.Professional.vdObjects.vdObject)curve, curve.Handle, stream);
            curve.PenWidth = stream.ReadDouble();
            StreamReader.ReadColor(curve.PenColor, stream);
            // Codes of 100 or more depend on the LineTypes table. ReadDocument fills that table
            // before layers, blocks and layouts, so entity codes resolve against the loaded
            // entries.
            curve.LineType = StreamReader.ConvertFromVDF((int)stream.ReadInt16(), stream.Document.LineTypes);
            curve.Thickness = stream.ReadDouble();
            layername = stream.ReadVDFString();
            // Extended properties come last. ReadCurveHatchProperties later looks up
            // VD_SOLID_FILL_TRANSP among them, so they must be read first.
            StreamReader.ReadXproperties(curve.XProperties, stream);

        }
        #endregion

        #region ReadCurveHatchProperties
        /// <summary>
        /// Always consumes a hatch-property block from the stream, even for curves that cannot hold
        /// one. The block is attached only when its fill mode is not None and the curve implements
        /// IvdHatchFigure. Returns the same curve, typed as vdFigure.
        /// </summary>
        public static MiviTro.Professional.vdPrimaries.vdFigure ReadCurveHatchProperties(MiviTro.Professional.vdFigures.vdCurve curve, MiviTro.Professional.Serialize.vdfReader stream)
        {
            MiviTro.Professional.vdObjects.vdHatchProperties hp = StreamReader.ReadHatchProperties(stream);
            MiviTro.Professional.vdObjects.vdXProperty xp = curve.XProperties.FindName("VD_SOLID_FILL_TRANSP");
            // The transparency comes from an integer extended property and is cast to byte. In the
            // default unchecked context a value of 300 becomes 44.
            if (xp != null && xp.PropValue is int)
                hp.Solid2dTransparency = (byte)(int)xp.PropValue;
            if (hp.FillMode != MiviTro.Professional.Constants.VdConstFill.vdFillModeNone && curve is MiviTro.Professional.vdObjects.IvdHatchFigure)
                ((MiviTro.Professional.vdObjects.IvdHatchFigure)curve).HatchProperties = hp;
            return (MiviTro.Professional.vdPrimaries.vdFigure)curve;
        }
        #endregion

        #region ReadDimension
        /// <summary>
        /// Reads a dimension record. The header matches the figure header, but the layer is
        /// registered at once. Then come the type, geometry and text, then a mask of override flags
        /// followed by a fixed block of values. Every value in that block is read whatever the mask
        /// says; the mask only decides which values are assigned.
        /// </summary>
        public static MiviTro.Professional.vdFigures.vdDimension ReadDimension(MiviTro.Professional.Serialize.vdfReader stream)
        {
            MiviTro.Professional.vdFigures.vdDimension dimen = new MiviTro.Professional.vdFigures.vdDimension();
            dimen.LineWeight = (MiviTro.Professional.Constants.VdConstLineWeight)(int)stream.ReadInt16();
            dimen.LineTypeScale = stream.ReadDouble();
            dimen.ExtrusionVector = stream.ReadVector();
            short num1 = stream.ReadInt16();
            dimen.visibility = num1 == (short)1 ? MiviTro.Professional.vdPrimaries.vdFigure.VisibilityEnum.Visible : MiviTro.Professional.vdPrimaries.vdFigure.VisibilityEnum.Invisible;
            dimen.URL = stream.ReadVDFString();
            dimen.ToolTip = stream.ReadVDFString();
            dimen.Label = stream.ReadVDFString();
            StreamReader.ReadHandle((MiviTro.Professional.vdObjects.vdObject)dimen, dimen.Handle, stream);
            dimen.PenWidth = stream.ReadDouble();
            StreamReader.ReadColor(dimen.PenColor, stream);
            dimen.LineType = StreamReader.ConvertFromVDF((int)stream.ReadInt16(), stream.Document.LineTypes);
            // At the figure-header thickness position the double is read and cast to int but never
            // used.
            int num2 = (int)stream.ReadDouble();
            string name = stream.ReadVDFString();
            stream.Document.Layers.AddResolveProperty((MiviTro.Professional.vdObjects.vdObject)dimen, "Layer", name);
            StreamReader.ReadXproperties(dimen.XProperties, stream);
            int num3 = stream.ReadInt32();
            // Bit 128 of the type field marks a text position that is not the default. For
            // example, 130 clears UsingDefaultTextPosition and leaves dimension type 2.
            if ((num3 & 128) > 0)
            {
                dimen.UsingDefaultTextPosition = false;
                num3 -= 128;
            }
            dimen.dimType = (MiviTro.Professional.Constants.VdConstDimType)num3;
            dimen.Rotation = stream.ReadDouble();
            dimen.DefPoint1 = stream.ReadPoint();
            dimen.DefPoint2 = stream.ReadPoint();
            dimen.DefPoint3 = stream.ReadPoint();
            dimen.DefPoint4 = stream.ReadPoint();
            dimen.TextPosition = stream.ReadPoint();
            dimen.LinePosition = stream.ReadPoint();
            dimen.dimText = stream.ReadVDFString();
            // The style name is registered against DimStyles rather than looked up, in the same
            // way layers are handled.
            stream.Document.DimStyles.AddResolveProperty((MiviTro.Professional.vdObjects.vdObject)dimen, "Style", stream.ReadVDFString());
            // Holds the override mask that every following HasDimOverrideValue test reads.
            int TestValue = stream.ReadInt32();
            // Four bytes are skipped unused; this count must not change, or every following double
            // is misread.
            stream.ReadBytes(4);
            double num5 = stream.ReadDouble();
            if (StreamReader.HasDimOverrideValue(TestValue, MiviTro.Professional.vdFigures.vdDimension.DimOverWrite.ScaleFactor))
                dimen.ScaleFactor = num5;
            double num6 = stream.ReadDouble();
            if (StreamReader.HasDimOverrideValue(TestValue, MiviTro.Professional.vdFigures.vdDimension.DimOverWrite.ArrowSize))
                dimen.ArrowSize = num6;
            double num7 = stream.ReadDouble();
            if (StreamReader.HasDimOverrideValue(TestValue, MiviTro.Professional.vdFigures.vdDimension.DimOverWrite.TextHeight))
                dimen.TextHeight = num7;
            double num8 = stream.ReadDouble();
            if (StreamReader.HasDimOverrideValue(TestValue, MiviTro.Professional.vdFigures.vdDimension.DimOverWrite.TextDist))
                dimen.TextDist = num8;
            // This Int16 is consumed but not applied.
            int num9 = (int)stream.ReadInt16();
            MiviTro.Professional.Constants.VdConstDimTextVerJust textVerJust = (MiviTro.Professional.Constants.VdConstDimTextVerJust)(int)stream.ReadInt16();
            if (StreamReader.HasDimOverrideValue(TestValue, MiviTro.Professional.vdFigures.vdDimension.DimOverWrite.TextVerJust))
                dimen.TextVerJust = textVerJust;
            MiviTro.Professional.Constants.VdConstDimTextHorRot textHorRotation = (MiviTro.Professional.Constants.VdConstDimTextHorRot)(int)stream.ReadInt16();
            if (StreamReader.HasDimOverrideValue(TestValue, MiviTro.Professional.vdFigures.vdDimension.DimOverWrite.TextHorRotation))
                dimen.TextHorRotation = textHorRotation;
            short num10 = stream.ReadInt16();
            if (StreamReader.HasDimOverrideValue(TestValue, MiviTro.Professional.vdFigures.vdDimension.DimOverWrite.TextColor))
                dimen.TextColor.OldColorIndex = num10;
            short num11 = stream.ReadInt16();
            if (StreamReader.HasDimOverrideValue(TestValue, MiviTro.Professional.vdFigures.vdDimension.DimOverWrite.ExtLineColor))
                dimen.ExtLineColor.OldColorIndex = num11;
            // Skips six unused bytes between the extension-line color and the first extension-line
            // distance.
            stream.ReadBytes(6);
            double num13 = stream.ReadDouble();
            if (StreamReader.HasDimOverrideValue(TestValue, MiviTro.Professional.vdFigures.vdDimension.DimOverWrite.ExtLineDist1))
                dimen.ExtLineDist1 = num13;
            double num14 = stream.ReadDouble();
            if (StreamReader.HasDimOverrideValue(TestValue, MiviTro.Professional.vdFigures.vdDimension.DimOverWrite.ExtLineDist2))
                dimen.ExtLineDist2 = num14;
            bool flag1 = stream.ReadInt16() == (short)0 ? false : true;
            if (StreamReader.HasDimOverrideValue(TestValue, MiviTro.Professional.vdFigures.vdDimension.DimOverWrite.ExtLineVisible))
                dimen.ExtLineVisible = flag1;
            short num15 = stream.ReadInt16();
            if (StreamReader.HasDimOverrideValue(TestValue, MiviTro.Professional.vdFigures.vdDimension.DimOverWrite.DecimalPrecision))
                dimen.DecimalPrecision = num15;
            // Skips four more unused bytes before the linear scale factor.
            stream.ReadBytes(4);
            double num17 = stream.ReadDouble();
            if (StreamReader.HasDimOverrideValue(TestValue, MiviTro.Professional.vdFigures.vdDimension.DimOverWrite.LinearScaleFactor))
                dimen.LinearScaleFactor = num17;
            bool flag2 = stream.ReadInt16() == (short)0 ? false : true;
            if (StreamReader.HasDimOverrideValue(TestValue, MiviTro.Professional.vdFigures.vdDimension.DimOverWrite.LineIsInvisible))
                dimen.LineIsInvisible = flag2;
            MiviTro.Geometry.LUnits.LUnitType lunittype = (MiviTro.Geometry.LUnits.LUnitType)(int)stream.ReadInt16();
            if (StreamReader.HasDimOverrideValue(TestValue, MiviTro.Professional.vdFigures.vdDimension.DimOverWrite.DimLunit))
                dimen.DimLunit = lunittype;
            MiviTro.Geometry.AUnits.AUnitType auttype = (MiviTro.Geometry.AUnits.AUnitType)(int)stream.ReadInt16();
            if (StreamReader.HasDimOverrideValue(TestValue, MiviTro.Professional.vdFigures.vdDimension.DimOverWrite.DimAunit))
                dimen.DimAunit = auttype;
            short num18 = stream.ReadInt16();
            if (StreamReader.HasDimOverrideValue(TestValue, MiviTro.Professional.vdFigures.vdDimension.DimOverWrite.DimAdec))
                dimen.DimAdec = num18;
            // DimTol is stored as a single byte, followed by seven skipped bytes before the next
            // double.
            bool flag3 = stream.ReadByte() == (byte)0 ? false : true;
            if (StreamReader.HasDimOverrideValue(TestValue, MiviTro.Professional.vdFigures.vdDimension.DimOverWrite.DimTol))
                dimen.DimTol = flag3;
            stream.ReadBytes(7);
            double num20 = stream.ReadDouble();
            if (StreamReader.HasDimOverrideValue(TestValue, MiviTro.Professional.vdFigures.vdDimension.DimOverWrite.DimTp))
                dimen.DimTp = num20;
            // Reads a fixed 512-character field whatever the length of its content.
            string name1 = stream.ReadASCIIChars(512);
            // When the DimTextUser flag is set, this string is registered as the "ArrowBlock"
            // property, to be resolved against Blocks.
            if (StreamReader.HasDimOverrideValue(TestValue, MiviTro.Professional.vdFigures.vdDimension.DimOverWrite.DimTextUser))
                stream.Document.Blocks.AddResolveProperty((MiviTro.Professional.vdObjects.vdObject)dimen, "ArrowBlock", name1);
            MiviTro.Geometry.LUnits.LZeroSuppression lzeroSuppression = (MiviTro.Geometry.LUnits.LZeroSuppression)stream.ReadInt32();
            if (StreamReader.HasDimOverrideValue(TestValue, MiviTro.Professional.vdFigures.vdDimension.DimOverWrite.DimZin))
                dimen.DimZin = lzeroSuppression;
            MiviTro.Geometry.AUnits.AZeroSuppression azeroSuppression = (MiviTro.Geometry.AUnits.AZeroSuppression)stream.ReadInt32();
            if (StreamReader.HasDimOverrideValue(TestValue, MiviTro.Professional.vdFigures.vdDimension.DimOverWrite.DimaZin))
                dimen.DimaZin = azeroSuppression;
            double num21 = stream.ReadDouble();
            if (StreamReader.HasDimOverrideValue(TestValue, MiviTro.Professional.vdFigures.vdDimension.DimOverWrite.DimTm))
                dimen.DimTm = num21;
            short num22 = stream.ReadInt16();
            if (StreamReader.HasDimOverrideValue(TestValue, MiviTro.Professional.vdFigures.vdDimension.DimOverWrite.DimLineColor))
                dimen.DimLineColor.OldColorIndex = num22;
            // Another six unused bytes come before the fixed 255-character suffix field.
            stream.ReadBytes(6);
            string postString = stream.ReadASCIIChars(255);
            if (StreamReader.HasDimOverrideValue(TestValue, MiviTro.Professional.vdFigures.vdDimension.DimOverWrite.DimPost))
                dimen.PostString = postString;
            // A single trailing byte ends the record. The fixed block always has the same length
            // whatever the mask, so the next entity starts right after it.
            stream.ReadBytes(1);
            return dimen;
        }
        #endregion

        #region ReadDimstyle
        /// <summary>
        /// Reads a dimension style. The arrow block and text style are stored by name and
        /// registered for later resolution against Blocks and TextStyles. Colors are full Int32
        /// values read with ReadColor, and the suffix is a VDF string rather than the fixed field
        /// that ReadDimension uses.
        /// </summary>
        public static MiviTro.Professional.vdPrimaries.vdDimstyle ReadDimstyle(MiviTro.Professional.Serialize.vdfReader stream)
        {
            MiviTro.Professional.vdPrimaries.vdDimstyle style = new MiviTro.Professional.vdPrimaries.vdDimstyle();
            style.Label = stream.ReadVDFString();
            StreamReader.ReadHandle((MiviTro.Professional.vdObjects.vdObject)style, style.Handle, stream);
            StreamReader.ReadXproperties(style.XProperties, stream);
            string name1 = stream.ReadVDFString();
            if (((int)stream.Document.Openflags & 2) == 2 && !MiviTro.Professional.Exceptions.InvalidTableNameException.IsTableNameValid(name1))
                name1 = stream.Document.DimStyles.getUniqueTableName("Recover");
            style.Name = name1;
            style.ScaleFactor = stream.ReadDouble();
            string name2 = stream.ReadVDFString();
            stream.Document.Blocks.AddResolveProperty((MiviTro.Professional.vdObjects.vdObject)style, "ArrowBlock", name2);
            style.ArrowSize = stream.ReadDouble();
            string name3 = stream.ReadVDFString();
            stream.Document.TextStyles.AddResolveProperty((MiviTro.Professional.vdObjects.vdObject)style, "TextStyle", name3);
            style.TextHeight = stream.ReadDouble();
            style.TextDist = stream.ReadDouble();
            // This Int16 is consumed and not used, as at the same position in ReadDimension.
            int num = (int)stream.ReadInt16();
            style.TextVerJust = (MiviTro.Professional.Constants.VdConstDimTextVerJust)(int)stream.ReadInt16();
            style.TextHorRotation = (MiviTro.Professional.Constants.VdConstDimTextHorRot)(int)stream.ReadInt16();
            StreamReader.ReadColor(style.TextColor, stream);
            // A stored color that is neither an index color nor a true color becomes ByBlock. The
            // same rule applies to the extension-line and dimension-line colors below.
            if (!style.TextColor.IsColorIndexOrTrueColor)
                style.TextColor.ByBlock = true;
            StreamReader.ReadColor(style.ExtLineColor, stream);
            if (!style.ExtLineColor.IsColorIndexOrTrueColor)
                style.ExtLineColor.ByBlock = true;
            style.ExtLineDist1 = stream.ReadDouble();
            style.ExtLineDist2 = stream.ReadDouble();
            style.ExtLineVisible = stream.ReadInt16() == (short)0 ? false : true;
            style.DecimalPrecision = stream.ReadInt16();
            style.LinearScaleFactor = stream.ReadDouble();
            style.LineIsInvisible = stream.ReadInt16() == (short)0 ? false : true;
            style.DimLunit = (MiviTro.Geometry.LUnits.LUnitType)(int)stream.ReadInt16();
            style.DimAunit = (MiviTro.Geometry.AUnits.AUnitType)(int)stream.ReadInt16();
            style.DimAdec = stream.ReadInt16();
            style.DimTol = stream.ReadByte() == (byte)0 ? false : true;
            style.DimTp = stream.ReadDouble();
            style.DimTm = stream.ReadDouble();
            style.DimZin = (MiviTro.Geometry.LUnits.LZeroSuppression)stream.ReadInt32();
            style.DimaZin = (MiviTro.Geometry.AUnits.AZeroSuppression)stream.ReadInt32();
            StreamReader.ReadColor(style.DimLineColor, stream);
            if (!style.DimLineColor.IsColorIndexOrTrueColor)
                style.DimLineColor.ByBlock = true;
            style.PostString = stream.ReadVDFString();
            return style;
        }
        #endregion

        #region ReadDimstyles
        /// <summary>
        /// Each dimension-style record must be preceded by the tag 14. EnsureDefaults runs after
        /// all of them have been added.
        /// </summary>
        public static void ReadDimstyles(MiviTro.Professional.vdCollections.vdDimstyles styles, MiviTro.Professional.Serialize.vdfReader stream)
        {
            styles.RemoveAll();
            int num = stream.ReadInt32();
            for (int index = 0; index < num; ++index) {
                if (stream.ReadInt32() != 14)
                    throw new Exception("Stream Reader error.");
                styles.AddItem(StreamReader.ReadDimstyle(stream));
            }
            styles.EnsureDefaults();
        }
        #endregion

        #region ReadDocument
        /// <summary>
        /// Fills ObjectToFill from the stream and returns true when done. It returns false for a
        /// null document or a wrong version pair. Errors inside the table and entity readers throw
        /// instead of returning false.
        /// </summary>
        public static bool ReadDocument(MiviTro.Professional.Serialize.vdfReader stream, MiviTro.Professional.vdObjects.vdDocument ObjectToFill, bool ismemorystream)
        {
            // Rewinds so that the header is read from the first byte.
            stream.BaseStream.Seek(0L, SeekOrigin.Begin);

            MiviTro.Professional.vdObjects.vdDocument Document;
            if (ObjectToFill == null)
              return false;
        
            // Sets stream.Document before any other read, because nested readers use it for
            // Openflags, tables, images and the progress meter.
            stream.Document = (MiviTro.Professional.vdObjects.vdDocument)(Document = ObjectToFill);
            // Clears the earlier content first, and FreezeActions is held true until the end of
            // loading.
            Document.ClearAll();
            Document.FreezeActions = true;
            int num1 = 0;
            int num2 = 0;
            // Streams that are not memory streams carry a file prefix: a version pair, a string, a
            // byte array, three Int32 values and a list of custom-property strings. Memory streams
            // start directly at the second version pair.
            if (!ismemorystream)
            {
              num1 = stream.ReadInt32();
              num2 = stream.ReadInt32();
              if (num1 != 5 || num2 != 1)
                {
                 ObjectToFill.RaiseGenericError("vdDocument.Open", "Usupported file version");
                return false;
                }
                stream.ReadVDFString();
                stream.ReadByteArray();
                stream.ReadInt32();
                stream.ReadInt32();
                stream.ReadInt32();
                Document.FileProperties.Reset();
                // Reads a count of length-prefixed ASCII strings that are treated as alternating
                // names and values.
                int num3 = stream.ReadInt32();
                MiviTro.Professional.vdCollections.StringArray stringArray1 = new MiviTro.Professional.vdCollections.StringArray();
                for (int index = 0; index < num3; ++index)
                {
                int num4 = stream.ReadInt32();
                string itemstr = stream.ReadASCIIChars(num4);
                stringArray1.AddItem(itemstr);
                }
                int num5;
                // An odd count gets an empty string added so that the last name has a value. For
                // example, "a", "b", "c" give "a=b" and "c=".
                Math.DivRem(stringArray1.Count, 2, out num5);
                if (num5 != 0)
                    stringArray1.AddItem("");
                // Steps two at a time through the loop increment plus the ++index inside the body,
                // and joins each pair as name=value.
                for (int index = 0; index < stringArray1.Count - 1; ++index)
                {
                Document.FileProperties.CustomProperties.AddItem(stringArray1[index] + "=" + stringArray1[index + 1]);
                  ++index;
                }
            }
            // The main body must again start with the version pair 5 and 1, whether or not a
            // prefix came before it.
            num1 = stream.ReadInt32();
            num2 = stream.ReadInt32();
            if (num1 != 5 || num2 != 1)
            {
             ObjectToFill.RaiseGenericError("vdDocument.Open", "Usupported file version");
             return false;
            }
            // Turns off undo recording for the load; the PopEnable at the end restores it.
            Document.UndoHistory.PushEnable(false);
            Document.FileProperties.ExternalFileVersion = "VDF";
            stream.ReadVDFString();
            // The code page read here goes to SetEncoding, so all later VDF strings, including the
            // material image names that follow, are decoded with it.
            short num6 = stream.ReadInt16();
            stream.ReadInt32();
            stream.ReadInt32();
            stream.SetEncoding((int)num6);

            Document.FileProperties.DefaultDrawingCodePage = (MiviTro.Render.grTextStyle.VdConstCodePage)(int)num6;
            // Reads the material count and bounds it by the remaining bytes divided by 16, because
            // each entry has at least two doubles. For example, 1600 bytes left allow at most 100
            // entries; a negative or larger count throws.
            long num7 = (long)stream.ReadInt32();
            if (num7 < 0L || num7 > (stream.BaseStream.Length - stream.BaseStream.Position) / 16L)
                throw new Exception("Stream Reader error.");
            MiviTro.Geometry.DoubleArray doubleArray = new MiviTro.Geometry.DoubleArray();
            MiviTro.Professional.vdCollections.StringArray stringArray2 = new MiviTro.Professional.vdCollections.StringArray();



            // Three parallel arrays hold each material's scale, image name and alpha until the
            // palette has been read.
            byte[] numArray = new byte[num7];
            for (int index = 0; (long)index < num7; ++index)
            {
              doubleArray.Add(stream.ReadDouble());
              stringArray2.AddItem(stream.ReadVDFString());
              // Alpha is stored as a fraction scaled by 255 and truncated. For example, 0.5
              // becomes 127.
              numArray[index] = (byte)(stream.ReadDouble() * 255.0);
            }
            // The palette and images must be read before the materials are applied, because each
            // material looks up its image by name in Document.Images.
            StreamReader.ReadPalette(Document.Palette, stream);
            StreamReader.ReadImages(Document.Images, stream);
            // Only the first min(material count, palette size) palette entries receive material
            // data.
            for (int index = 0; index < (int)Math.Min(num7, (long)Document.Palette.Count); ++index)
            {
              MiviTro.Professional.vdObjects.vdColor paletteColor = Document.Palette[index];
              paletteColor.MaterialImage = Document.Images.Add(stringArray2[index]);
              double num8 = doubleArray[index];
              // A material matrix is made only when there is an image and the scale is not exactly
              // 1.0; otherwise the matrix is cleared.
              if (paletteColor.MaterialImage != null && num8 != 1.0)
              {
                paletteColor.MaterialMatrix = new MiviTro.Geometry.Matrix();
                paletteColor.SetMaterialScale(num8);
              }
              else
                paletteColor.MaterialMatrix = (MiviTro.Geometry.Matrix)null;
              paletteColor.AlphaBlending = numArray[index];
            }
            Document.LineWeight = (MiviTro.Professional.Constants.VdConstLineWeight)(int)stream.ReadInt16();
            Document.LineWeightDisplay = stream.ReadInt16() == (short)0 ? false : true;
            Document.AngBase =stream.ReadDouble();
            Document.Angdir = (MiviTro.Professional.Constants.VdConstAngDir)(int)stream.ReadInt16();
            Document.aunits.UType = (MiviTro.Geometry.AUnits.AUnitType)(int)stream.ReadInt16();
            Document.aunits.Precision = stream.ReadInt16();
            Document.lunits.UType = (MiviTro.Geometry.LUnits.LUnitType)(int)stream.ReadInt16();
            Document.lunits.Precision = stream.ReadInt16();
            // Restores the document's handle counter from eight raw bytes.
            Document.SetCurrentHandle(MiviTro.Professional.vdObjects.vdHandle.ValueFrom8Bytes((byte[])stream.ReadBytes(8)));
            Document.PointStyleMode = stream.ReadInt32();
            Document.PointStyleSize = stream.ReadDouble();
            // A stored point size of zero is replaced by 1.
            if (Document.PointStyleSize == 0.0)
                Document.PointStyleSize = 1.0;
            Document.BasePoint = new MiviTro.Geometry.gPoint(stream.ReadDouble(), stream.ReadDouble(), stream.ReadDouble());
            // These doubles, the point and the following values up to the array of six are read
            // only to advance the stream; none of them is applied.
            double num9 = stream.ReadDouble();
            double num10 = stream.ReadDouble();
            double num11 = stream.ReadDouble();
            double num12 = stream.ReadDouble();
            MiviTro.Geometry.gPoint gPoint1 = stream.ReadPoint();
            int num13 = stream.ReadInt32();
            double num14 = stream.ReadDouble();
            double num15 = stream.ReadDouble();
            double num16 = stream.ReadDouble();
            int num17 = stream.ReadInt32();
            double[] numArray1 = new double[6] { stream.ReadDouble(), stream.ReadDouble(), stream.ReadDouble(), stream.ReadDouble(), stream.ReadDouble(), stream.ReadDouble() };

            // Grid and snap settings are kept in locals here and assigned only after all tables
            // and layouts have been read.
            bool boolean1 = stream.ReadInt32() == 0 ? false : true;
            double num18 = stream.ReadDouble();
            double num19 = stream.ReadDouble();
            bool boolean2 = stream.ReadInt32() == 0 ? false : true;
            double num20 = stream.ReadDouble();
            double num21 = stream.ReadDouble();
            double num22 = stream.ReadDouble();
            MiviTro.Render.vdRender.VdConstSnapStyle vdConstSnapStyle = (MiviTro.Render.vdRender.VdConstSnapStyle)stream.ReadInt16();
            MiviTro.Render.vdRender.VdConstSnapIso vdConstSnapIso = (MiviTro.Render.vdRender.VdConstSnapIso)stream.ReadInt16();
            double num23 = stream.ReadDouble();
            double num24 = stream.ReadDouble();
            MiviTro.Geometry.gPoint gPoint2 = new MiviTro.Geometry.gPoint();
            MiviTro.Geometry.gPoint gPoint3 = new MiviTro.Geometry.gPoint();
            gPoint2.x = stream.ReadDouble();
            gPoint2.y = stream.ReadDouble();
            gPoint3.x = stream.ReadDouble();
            gPoint3.y = stream.ReadDouble();
            // The limits are rebuilt from exactly two 2D corners, with z left at its default.
            Document.Limits.Empty();
            Document.Limits.AddPoint(gPoint2);
            Document.Limits.AddPoint(gPoint3);
            Document.OrthoMode = stream.ReadInt32() == 0 ? false : true;
            Document.LineTypeScale = stream.ReadDouble();
            StreamReader.ReadColor(Document.ActivePenColor, stream);
            // The active line-type code is converted only after ReadLinetypes; converting it now
            // would turn a custom code of 100 or more into Solid.
            short num25 = stream.ReadInt16();
            // The active layer, text style and dimension style names wait here until their tables
            // have been loaded.
            string str1 = stream.ReadVDFString();
            string str2 = stream.ReadVDFString();
            string str3 = stream.ReadVDFString();
            // This count is only the total for the progress meter, which ReadHandle advances once
            // per handle.
            long num26 = (long)stream.ReadInt32();
            Document.MeterProgress.start("Importing Drawing", num26);
            // Six more doubles are consumed and not used.
            double num27 = stream.ReadDouble();
            double num28 = stream.ReadDouble();
            double num29 = stream.ReadDouble();
            double num30 = stream.ReadDouble();
            double num31 = stream.ReadDouble();
            double num32 = stream.ReadDouble();
            // The table order is fixed: hatch patterns, then line types, which the layers and
            // entities need for their codes, then layers, text styles, dimension styles, blocks,
            // the model layout, lights and layouts.
            StreamReader.ReadHatchPatterns(Document.HatchPatterns, stream);
            StreamReader.ReadLinetypes(Document.LineTypes, stream);
            // Each record in this list has three strings and an Int32, all read and discarded.
            long num33 = (long)stream.ReadInt32();
            for (long index = 0L; index < num33; ++index)
            {
                stream.ReadVDFString();
                stream.ReadVDFString();
                stream.ReadInt32();
                stream.ReadVDFString();
            }
            StreamReader.ReadLayers(Document.Layers, stream);
            StreamReader.ReadTextStyles(Document.TextStyles, stream);
            StreamReader.ReadDimstyles(Document.DimStyles, stream);
            StreamReader.ReadBlocks(Document.Blocks, stream);
            // Fills the existing Model layout in place and ignores the returned reference.
            StreamReader.ReadLayout(Document.Model, stream);
            // Registers the model layout's handle after ReadLayout has set it.
            Document.AddObjectHandleToTable((MiviTro.Professional.vdObjects.vdObject)Document.Model);
            StreamReader.ReadLights(Document.Lights, stream);
            StreamReader.ReadLayouts(Document.LayOuts, stream);
            Document.ActiveLineType = StreamReader.ConvertFromVDF((int)num25, Document.LineTypes);
            // An exception from the active-layer lookup is swallowed, and ActiveLayer keeps its
            // value from before.
            try
            {
                Document.ActiveLayer = Document.Layers.FindName(str1);
            }
            catch
            {
            }
            Document.ActiveTextStyle = Document.TextStyles.FindName(str2);
            Document.ActiveDimStyle = Document.DimStyles.FindName(str3);
            // The active layout name is read after the layouts so that the lookup can find it.
            string name = stream.ReadVDFString();
            Document.ActiveLayOut = Document.LayOuts.FindName(name);
            // Eight bytes are decoded as a handle value and discarded, only to advance the stream.
            MiviTro.Professional.vdObjects.vdHandle.ValueFrom8Bytes((byte[])stream.ReadBytes(8));
            Document.GridMode = boolean1;
            Document.GridSpaceX = num18;
            Document.GridSpaceY = num19;
            Document.SnapMode = boolean2;
            Document.SnapSpaceX = num20;
            Document.SnapSpaceY = num21;
            Document.SnapAngle = num22;
            Document.SnapStyle = vdConstSnapStyle;
            Document.SnapIso = vdConstSnapIso;
            Document.SnapBase.x = num23;
            Document.SnapBase.y = num24;
            // Stops the progress meter, fills in missing defaults, then lifts the freeze and
            // restores undo recording, in that order.
            Document.MeterProgress.stop();
            Document.EnsureDefaults();
            Document.FreezeActions = false;
            Document.UndoHistory.PopEnable();
            return true;
        }
        #endregion

        #region ReadEllipse
        /// <summary>
        /// Same pattern as ReadArc, with a center, major angle, major and minor lengths and start
        /// and end angles.
        /// </summary>
        public static MiviTro.Professional.vdPrimaries.vdFigure ReadEllipse(MiviTro.Professional.Serialize.vdfReader stream)
        {
            string layername;
            MiviTro.Professional.vdFigures.vdEllipse ellipse = new MiviTro.Professional.vdFigures.vdEllipse();
            ReadCurve(ellipse, stream, out layername);
            ellipse.Center = stream.ReadPoint();
            ellipse.MajorAngle = stream.ReadDouble();
            ellipse.MajorLength = stream.ReadDouble();
            ellipse.MinorLength = stream.ReadDouble();
            ellipse.StartAngle = stream.ReadDouble();
            ellipse.EndAngle = stream.ReadDouble();
            MiviTro.Professional.vdPrimaries.vdFigure props = ReadCurveHatchProperties(ellipse, stream);
            stream.Document.Layers.AddResolveProperty(props, "Layer", layername);
            return props;
        }
        #endregion

        #region ReadEntities
        /// <summary>
        /// Reads a count and then, for each entity, an Int32 type code that selects the reader.
        /// Records have no length prefix, so an unknown code such as 3, 6 or 22 cannot be skipped
        /// and throws instead. Each figure is added in stream order.
        /// </summary>
        public static void ReadEntities(MiviTro.Professional.vdCollections.vdEntities ents, MiviTro.Professional.Serialize.vdfReader stream)
        {
            // Every case assigns fig before AddItem, so no value carries over from the previous
            // entity.
            MiviTro.Professional.vdPrimaries.vdFigure fig = (MiviTro.Professional.vdPrimaries.vdFigure)null;
            int num = stream.ReadInt32();
            for (int index = 0; index < num; ++index) {
                int itemType = stream.ReadInt32();
                switch (itemType) {
                    case 1:
                      fig = ReadArc(stream);
                        break;
                    case 2:
                      fig = ReadAttribDef(stream);
                        break;
                    case 4:
                      fig = ReadCircle(stream);
                        break;
                    case 5:
                      fig = ReadInsert(stream);
                        break;
                    case 7:
                      fig = ReadLine(stream);
                        break;
                    case 8:
                      fig = ReadPolyline(stream);
                        break;
                    case 9:
                      fig = ReadText(stream);
                        break;
                    case 11:
                      fig = ReadEllipse(stream);
                        break;
                    case 12:
                      fig = ReadRect(stream);
                        break;
                    case 13:
                      fig = ReadImage(stream);
                        break;
                    case 15:
                      fig = ReadDimension(stream);
                        break;
                    case 17:
                      fig = ReadPoint(stream);
                        break;
                    case 18:
                      fig = Read3DFace(stream);
                        break;
                    case 19:
                      fig = ReadPolyface(stream);
                        break;
                    case 20:
                      fig = ReadPolyhatch(stream);
                        break;
                    case 21:
                      fig = ReadViewport(stream);
                        break;
                    default:
                      throw new Exception("Stream Reader error.");
                }
                ents.AddItem(fig);
            }

        }
        #endregion

        #region ReadHandle
        /// <summary>
        /// Advances the progress meter once per call, reads the handle as a string and sets it on
        /// the given handle object. The object is re-handled in the document only when obj is not
        /// null; ReadViewport passes null to read a clip handle without registering anything.
        /// </summary>
        public static void ReadHandle(MiviTro.Professional.vdObjects.vdObject obj, MiviTro.Professional.vdObjects.vdHandle
          handle, MiviTro.Professional.Serialize.vdfReader stream)
        {
            stream.Document.MeterProgress.Progress();
            string h = stream.ReadVDFString();
            handle.SetValueFromString(h);
            if (obj == null)
                return;
            obj.ModifyHandle(handle, stream.Document);
        }
        #endregion

        #region ReadHatchPattern
        /// <summary>
        /// Reads one pattern as a size-bounded block. An Int16 gives the maximum number of lines to
        /// keep, and an Int32 gives the block's byte length. Each line is five 8-byte doubles, a
        /// 2-byte dash count and 8 bytes per dash. The running total num3 is checked before every
        /// read, so nothing is read past the declared length. Returns null when no lines were kept.
        /// </summary>
        public static MiviTro.Professional.vdPrimaries.vdHatchPattern ReadHatchPattern(MiviTro.Professional.vdPrimaries.vdHatchPattern inpattern, MiviTro.Professional.Serialize.vdfReader stream)
        {
            MiviTro.Professional.vdPrimaries.vdHatchPattern pattern = (MiviTro.Professional.vdPrimaries.vdHatchPattern)null;
            if (inpattern != null)
                pattern = inpattern;
            else {
                pattern = new MiviTro.Professional.vdPrimaries.vdHatchPattern();
                // A new pattern is named "Unknown"; a pattern passed in keeps its name.
                pattern.Name = "Unknown";
            }
            pattern.PatternLines.RemoveAll();
            short num1 = stream.ReadInt16();
            int num2 = stream.ReadInt32();
            int num3 = 0;
            int num4 = 0;
            // For example, a length of 58 holds one line with two dashes: 40 bytes for the
            // doubles, 2 for the count and 16 for the dashes, ending with num3 equal to 58.
            while (num3 < num2) {
              num4 = 8;
              num3 += num4;
              // If the next field would go past the length, the loop stops before reading it; num4
              // keeps that field's size for the skip below.
              if (num3 > num2)
                    break;
              double d1 = stream.ReadDouble();
              num4 = 8;
              num3 += num4;
              if (num3 > num2)
                    break;
              double d2 = stream.ReadDouble();
              num4 = 8;
              num3 += num4;
              if (num3 > num2)
                    break;
              double d3 = stream.ReadDouble();
              num4 = 8;
              num3 += num4;
              if (num3 > num2)
                    break;
              double d4 = stream.ReadDouble();
              num4 = 8;
              num3 += num4;
              if (num3 > num2)
                    break;
              double d5 = stream.ReadDouble();
              num4 = 2;
              num3 += num4;
              if (num3 > num2)
                    break;
              int num5 = (int)stream.ReadInt16();
              double[] numArray = (double[])null;
              // A zero or negative dash count leaves the dash array null.
              if (num5 > 0)
              {
                numArray = new double[num5];
                for (int index = 0; index < num5; ++index)
                {
                num4 = 8;
                num3 += num4;
                // This break leaves only the dash loop; the line is still added with the dashes
                // that were read.
                if (num3 > num2)
                    break;
                    numArray[index] = stream.ReadDouble();
                }
              }
              pattern.PatternLines.AddItem(new MiviTro.DrawElements.grPatternLine(d1, d2, d3, d4, d5, numArray, false));
            }
          // Skips the unread bytes of the last partial field. For example, with length 20, two
          // doubles bring num3 to 16, the third would reach 24, the loop breaks, and 20 - 16 = 4
          // bytes are skipped.
          if (num3 != num2 && num4 > 0 && num3 - num4 < num2)
          {
                stream.ReadBytes(num2 - (num3 - num4));
          }
            // Drops lines beyond the stored line limit. For example, five lines read with a limit
            // of 3 removes the last two.
            int count = pattern.PatternLines.Count;
            if (count > (int)num1)
            {
                for (int count2 = count; count2 > (int)num1; --count2)
                    pattern.PatternLines.RemoveAt(pattern.PatternLines.Count - 1);
            }
            return pattern.PatternLines.Count > 0 ? pattern : (MiviTro.Professional.vdPrimaries.vdHatchPattern)null;
        }
        #endregion

        #region ReadHatchPatterns
        /// <summary>
        /// Each pattern starts with a fixed 32-character name and has no tag code. The pattern is
        /// added even when ReadHatchPattern finds no lines, because its return value is ignored.
        /// AddStandards runs after the stored patterns are in.
        /// </summary>
        public static void ReadHatchPatterns(MiviTro.Professional.vdCollections.vdHatchPatterns patterns, MiviTro.Professional.Serialize.vdfReader stream)
        {
            patterns.RemoveAll();
            int num = stream.ReadInt32();
            for (int index = 0; index < num; ++index) {
              MiviTro.Professional.vdPrimaries.vdHatchPattern pattern = new MiviTro.Professional.vdPrimaries.vdHatchPattern();
              string name = stream.ReadASCIIChars(32);
                if (((int)stream.Document.Openflags & 2) == 2 && !MiviTro.Professional.Exceptions.InvalidTableNameException.IsTableNameValid(name))
                    name = patterns.getUniqueTableName("Recover");
                pattern.Name = name;
                StreamReader.ReadHatchPattern(pattern, stream);
                patterns.AddItem(pattern);
            }
            patterns.AddStandards();
        }
        #endregion

        #region ReadHatchProperties
        /// <summary>
        /// Reads a hatch-property block. An Int16 holds the fill mode with flag bits: 64 turns the
        /// boundary off and 1024 is removed without effect. For example, 1090 gives DrawBoundary
        /// false and mode 2. Next come two colors, a name, scale, angle and pattern; what the name
        /// means depends on the mode.
        /// </summary>
        public static MiviTro.Professional.vdObjects.vdHatchProperties ReadHatchProperties(MiviTro.Professional.Serialize.vdfReader stream)
        {
            MiviTro.Professional.vdObjects.vdHatchProperties props = new MiviTro.Professional.vdObjects.vdHatchProperties();
            // Ties the properties to the document being read, which is available through
            // stream.Document.
            props.SetUnRegisterDocument(stream.Document);
            int num1 = (int)stream.ReadInt16();
            if ((num1 & 64) > 0)
            {
                props.DrawBoundary = false;
                num1 -= 64;
            }
            if ((num1 & 1024) > 0)
                num1 -= 1024;
            StreamReader.ReadColor(props.FillColor, stream);
            StreamReader.ReadColor(props.FillBkColor, stream);
            string name1 = stream.ReadVDFString();
            props.HatchScale = stream.ReadDouble();
            props.HatchAngle = stream.ReadDouble();
            props.HatchPattern.CopyFrom(StreamReader.ReadHatchPattern((MiviTro.Professional.vdPrimaries.vdHatchPattern)null, stream));
            props.FillMode = (MiviTro.Professional.Constants.VdConstFill)num1;
            // The name becomes the pattern name only for the user-defined mode with a non-empty
            // name.
            if (props.FillMode == MiviTro.Professional.Constants.VdConstFill.vdFillModeHatchUserDefined && name1 != "")
                props.HatchPattern.Name = name1;
            // In raster mode the name selects an image through Images.Add, and the method returns
            // before the block-fill check.
            if (props.FillMode == MiviTro.Professional.Constants.VdConstFill.vdFillModeRasterFill)
            {
                props.HatchImage = stream.Document.Images.Add(name1);
                return props;
            }
            // In block-fill mode the name selects a block through Blocks.Add; blocks are read
            // before the layouts, so names from the layouts can match loaded blocks.
            if (props.FillMode == MiviTro.Professional.Constants.VdConstFill.vdFillModeBlockFill)
                props.HatchBlock = stream.Document.Blocks.Add(name1);
            return props;
        }
        #endregion

        #region ReadImage
        /// <summary>
        /// Reads an image entity with its own copy of the figure header. The layer is registered at
        /// once, and the thickness position is discarded. A hatch block is consumed from the
        /// stream; the image definition is then found by name in Document.Images, which
        /// ReadDocument fills earlier.
        /// </summary>
        public static MiviTro.Professional.vdFigures.vdImage ReadImage(MiviTro.Professional.Serialize.vdfReader stream)
        {
            MiviTro.Professional.vdFigures.vdImage image = new MiviTro.Professional.vdFigures.vdImage();
            image.LineWeight = (MiviTro.Professional.Constants.VdConstLineWeight)(int)stream.ReadInt16();
            image.LineTypeScale = stream.ReadDouble();
            image.ExtrusionVector = stream.ReadVector();
            short num1 = stream.ReadInt16();
            image.visibility = num1 == (short)1 ? MiviTro.Professional.vdPrimaries.vdFigure.VisibilityEnum.Visible : MiviTro.Professional.vdPrimaries.vdFigure.VisibilityEnum.Invisible;
            image.URL = stream.ReadVDFString();
            image.ToolTip = stream.ReadVDFString();
            image.Label = stream.ReadVDFString();
            StreamReader.ReadHandle((MiviTro.Professional.vdObjects.vdObject)image, image.Handle, stream);
            image.PenWidth = stream.ReadDouble();
            StreamReader.ReadColor(image.PenColor, stream);
            image.LineType = StreamReader.ConvertFromVDF((int)stream.ReadInt16(), stream.Document.LineTypes);
            int num2 = (int)stream.ReadDouble();
            string name = stream.ReadVDFString();
            stream.Document.Layers.AddResolveProperty((MiviTro.Professional.vdObjects.vdObject)image, "Layer", name);
            StreamReader.ReadXproperties(image.XProperties, stream);
            image.InsertionPoint = stream.ReadPoint();
            image.Rotation = stream.ReadDouble();
            image.Width = stream.ReadDouble();
            image.Height = stream.ReadDouble();
            // The hatch properties and their transparency are read into a local only; nothing from
            // them is attached to the image.
            MiviTro.Professional.vdObjects.vdHatchProperties hp = StreamReader.ReadHatchProperties(stream);
            MiviTro.Professional.vdObjects.vdXProperty xp = image.XProperties.FindName("VD_SOLID_FILL_TRANSP");
            if (xp != null && xp.PropValue is int)
                hp.Solid2dTransparency = (byte)(int)xp.PropValue;
            string iname = stream.ReadVDFString();
            image.Display = (MiviTro.Professional.Constants.VdConstImg)(int)stream.ReadInt16();
            image.ImageScale = stream.ReadDouble();
            // These two doubles are consumed and not used.
            double num3 = stream.ReadDouble();
            double num4 = stream.ReadDouble();
            // The clip boundary is a point list with an Int32 count.
            image.ClipBoundary = stream.ReadPointsInt32();
            image.ImageDefinition = stream.Document.Images.Add(iname);
            return image;
        }
        #endregion

        #region ReadImageDef
        /// <summary>
        /// Reads one image definition. Its name is derived from the file name through GetFileName,
        /// with the same recovery renaming as the tables. A negative transparency value means none;
        /// otherwise the low three bytes give red, green and blue, so 0x00FF8000 gives R 0, G 128,
        /// B 255.
        /// </summary>
        public static MiviTro.Professional.vdPrimaries.vdImageDef ReadImageDef(MiviTro.Professional.Serialize.vdfReader stream)
        {
          MiviTro.Professional.vdPrimaries.vdImageDef img = new MiviTro.Professional.vdPrimaries.vdImageDef();
          img.FileName = stream.ReadVDFString();
          string fileName = MiviTro.Professional.Utilities.vdGlobals.GetFileName(img.FileName);
            if (((int)stream.Document.Openflags & 2) == 2 && !MiviTro.Professional.Exceptions.InvalidTableNameException.IsTableNameValid(fileName))
                fileName = stream.Document.Images.getUniqueTableName("Recover");
            img.Name = fileName;
            // This Int32 is consumed and not used.
            stream.ReadInt32();
            int num = stream.ReadInt32();
            if (num >= 0)
                img.Transparency = Color.FromArgb((int)(byte)num, (int)(byte)(num >> 8), (int)(byte)(num >> 16));
            // The raw image bytes are stored as they are; ReadImages then checks the image with
            // IsValid.
            img.InternalSetBytes(stream.ReadByteArray());
            return img;
        }
        #endregion

        #region ReadImages
        /// <summary>
        /// Reads image definitions and resolves duplicate names. A valid new image replaces an
        /// existing invalid one of the same name, and is disposed if the existing one is valid, so
        /// the first valid image wins. An invalid new image is always added, even when its name is
        /// already taken.
        /// </summary>
        public static void ReadImages(MiviTro.Professional.vdCollections.vdImages images, MiviTro.Professional.Serialize.vdfReader stream)
        {
            images.RemoveAll();
            int num = stream.ReadInt32();
            for (int index = 0; index < num; ++index) {
                MiviTro.Professional.vdPrimaries.vdImageDef imgnew = ReadImageDef(stream);
                if (imgnew.Image.IsValid())
                {
                    MiviTro.Professional.vdPrimaries.vdImageDef item = images.FindName(imgnew.Name);
                    if (item != null)
                    {
                      if (!item.Image.IsValid())
                      {
                        images.RemoveItem(item);
                            item.Dispose();
                            images.AddItem(imgnew);
                        }
                      else
                        imgnew.Dispose();
                    }
                  else
                      images.AddItem(imgnew);
                }
              else
                    images.AddItem(imgnew);
            }
        }
        #endregion

        #region ReadInsert
        /// <summary>
        /// Reads an insert with its own figure header, then the block by name, insertion point,
        /// rotation, three scales, Int16 row and column counts, their spacings and its attributes.
        /// </summary>
        public static MiviTro.Professional.vdFigures.vdInsert ReadInsert(MiviTro.Professional.Serialize.vdfReader stream)
        {
            MiviTro.Professional.vdFigures.vdInsert insert = new MiviTro.Professional.vdFigures.vdInsert();
            insert.LineWeight = (MiviTro.Professional.Constants.VdConstLineWeight)(int)stream.ReadInt16();
            insert.LineTypeScale = stream.ReadDouble();
            insert.ExtrusionVector = stream.ReadVector();
            short num1 = stream.ReadInt16();
            insert.visibility = num1 == (short)1 ? MiviTro.Professional.vdPrimaries.vdFigure.VisibilityEnum.Visible : MiviTro.Professional.vdPrimaries.vdFigure.VisibilityEnum.Invisible;
            insert.URL = stream.ReadVDFString();
            insert.ToolTip = stream.ReadVDFString();
            insert.Label = stream.ReadVDFString();
            StreamReader.ReadHandle((MiviTro.Professional.vdObjects.vdObject)insert, insert.Handle, stream);
            insert.PenWidth = stream.ReadDouble();
            StreamReader.ReadColor(insert.PenColor, stream);
            insert.LineType = StreamReader.ConvertFromVDF((int)stream.ReadInt16(), stream.Document.LineTypes);
            // The double at the thickness position is read and cast but never used.
            int num2 = (int)stream.ReadDouble();
            string name = stream.ReadVDFString();
            stream.Document.Layers.AddResolveProperty((MiviTro.Professional.vdObjects.vdObject)insert, "Layer", name);
            StreamReader.ReadXproperties(insert.XProperties, stream);
            // The block is chosen through Blocks.Add by name; ReadDocument reads blocks before the
            // layouts, so inserts in layouts can find loaded blocks.
            insert.Block = stream.Document.Blocks.Add(stream.ReadVDFString());
            insert.InsertionPoint = stream.ReadPoint();
            insert.Rotation = stream.ReadDouble();
            insert.Xscale = stream.ReadDouble();
            insert.Yscale = stream.ReadDouble();
            insert.Zscale = stream.ReadDouble();
            insert.Rows = (int)stream.ReadInt16();
            insert.Columns = (int)stream.ReadInt16();
            insert.RowDist = stream.ReadDouble();
            insert.ColumnDist = stream.ReadDouble();
            // Clears the insert's attributes and reads them as tagged attribute records.
            StreamReader.ReadAttribs(insert.Attributes, stream);
            return insert;
        }
        #endregion

        #region ReadLayer
        /// <summary>
        /// Reads a layer: line weight first, then label, handle, color, line-type code, name with
        /// recovery renaming, extended properties and an Int16 of state bits.
        /// </summary>
        public static MiviTro.Professional.vdPrimaries.vdLayer ReadLayer(MiviTro.Professional.Serialize.vdfReader stream)
        {
            MiviTro.Professional.vdPrimaries.vdLayer layer = new MiviTro.Professional.vdPrimaries.vdLayer();
            layer.LineWeight = (MiviTro.Professional.Constants.VdConstLineWeight)(int)stream.ReadInt16();
            layer.Label = stream.ReadVDFString();
            StreamReader.ReadHandle((MiviTro.Professional.vdObjects.vdObject)layer, layer.Handle, stream);
            StreamReader.ReadColor(layer.PenColor, stream);
            layer.LineType = StreamReader.ConvertFromVDF((int)stream.ReadInt16(), stream.Document.LineTypes);
            string name = stream.ReadVDFString();
            if (((int)stream.Document.Openflags & 2) == 2 && !MiviTro.Professional.Exceptions.InvalidTableNameException.IsTableNameValid(name))
                name = stream.Document.Layers.getUniqueTableName("Recover");
            layer.Name = name;
            StreamReader.ReadXproperties(layer.XProperties, stream);
            short num = stream.ReadInt16();
            // Bit 1 means frozen and bit 4 means locked. For example, 5 sets both, 2 sets neither,
            // and other bits are ignored.
            layer.Frozen = ((int)num & 1) == 1;
            layer.Lock = ((int)num & 4) == 4;
            return layer;
        }
        #endregion

        #region ReadLayers
        /// <summary>
        /// Each layer record must be preceded by the tag 6. EnsureDefaults runs after all layers
        /// have been added.
        /// </summary>
        public static void ReadLayers(MiviTro.Professional.vdCollections.vdLayers layers, MiviTro.Professional.Serialize.vdfReader stream)
        {
            layers.RemoveAll();
            int num = stream.ReadInt32();
            for (int index = 0; index < num; ++index) {
                if (stream.ReadInt32() != 6)
                    throw new Exception("Stream Reader error.");
                layers.AddItem(StreamReader.ReadLayer(stream));
            }
            layers.EnsureDefaults();
        }
        #endregion

        #region ReadLayout
        /// <summary>
        /// Fills the given layout or a new one. The view matrix is built from a target point and
        /// three angles, the stored render code is mapped, and then the printer settings, section
        /// clips, background color and entities follow. At the end the layout is always set to
        /// paper space with no active viewport.
        /// </summary>
        public static MiviTro.Professional.vdPrimaries.vdLayout ReadLayout(MiviTro.Professional.vdPrimaries.vdLayout inlayout, MiviTro.Professional.Serialize.vdfReader stream)
        {
            MiviTro.Professional.vdPrimaries.vdLayout layout = (MiviTro.Professional.vdPrimaries.vdLayout)null;
            if (inlayout != null)
                layout = inlayout;
            else
              layout = new MiviTro.Professional.vdPrimaries.vdLayout();
            layout.Label = stream.ReadVDFString();
            StreamReader.ReadHandle((MiviTro.Professional.vdObjects.vdObject)layout, layout.Handle, stream);
          
            StreamReader.ReadXproperties(layout.XProperties, stream);
            string name = stream.ReadVDFString();
            if (((int)stream.Document.Openflags & 2) == 2 && !MiviTro.Professional.Exceptions.InvalidTableNameException.IsTableNameValid(name))
                name = stream.Document.LayOuts.getUniqueTableName("Recover");
            layout.Name = name;
            layout.ViewCenter = stream.ReadPoint();
            layout.ViewSize = stream.ReadDouble();
            MiviTro.Geometry.gPoint Target = stream.ReadPoint();
            double Attitude = stream.ReadDouble();
            double Bank = stream.ReadDouble();
            double Heading = stream.ReadDouble();
            // The angles are stored in degrees and converted to radians before use.
            double degrees1 = MiviTro.Geometry.Globals.DegreesToRadians(Bank);
            double degrees2 = MiviTro.Geometry.Globals.DegreesToRadians(Heading);
            double degrees3 = MiviTro.Geometry.Globals.DegreesToRadians(Attitude);
            MiviTro.Geometry.Matrix Matrix = new MiviTro.Geometry.Matrix();
            // Builds the world-to-view matrix: translate by minus the target, then rotate about Z
            // by minus attitude, Y by minus heading and X by minus bank. The steps run in
            // sequence, so changing their order changes the matrix.
            Matrix.TranslateMatrix(-Target.x, -Target.y, -Target.z);
            Matrix.RotateZMatrix(-degrees3);
            Matrix.RotateYMatrix(-degrees2);
            Matrix.RotateXMatrix(-degrees1);
            layout.World2ViewMatrix = Matrix;
            int num = stream.ReadInt32();
            // Codes not listed, including 0, keep the Wire2d default; 2 and 4 also give Wire2d.
            layout.RenderMode = MiviTro.Render.vdRender.Mode.Wire2d;
            switch (num)
            {
                case 2:
                case 4:
                    layout.RenderMode = MiviTro.Render.vdRender.Mode.Wire2d;
                    break;
                case 8:
                    layout.RenderMode = MiviTro.Render.vdRender.Mode.Wire3d;
                    break;
                case 16:
                    layout.RenderMode = MiviTro.Render.vdRender.Mode.Hide;
                    break;
                case 32:
                    layout.RenderMode = MiviTro.Render.vdRender.Mode.Shade;
                    break;
                case 40:
                    layout.RenderMode = MiviTro.Render.vdRender.Mode.ShadeOn;
                    break;
                case 64:
                    layout.RenderMode = MiviTro.Render.vdRender.Mode.Render;
                    break;
            }
            // Only exactly 1 turns on hidden edges here; ReadViewport accepts any nonzero value.
            layout.ShowHidenEdges = stream.ReadInt32() == 1;
            layout.PerspectiveMod = (MiviTro.Render.vdRender.VdConstPerspectiveMod)stream.ReadInt32();
            layout.FocalLength = stream.ReadDouble();
            layout.LensAngle = stream.ReadDouble();
            MiviTro.Geometry.gPoint gPoint1 = new MiviTro.Geometry.gPoint();
            MiviTro.Geometry.gPoint gPoint2 = new MiviTro.Geometry.gPoint();
            gPoint1.x = stream.ReadDouble();
            gPoint1.y = stream.ReadDouble();
            gPoint2.x = stream.ReadDouble();
            gPoint2.y = stream.ReadDouble();
            layout.Limits.Empty();
            layout.Limits.AddPoint(gPoint1);
            layout.Limits.AddPoint(gPoint2);
            // The layout's extended properties are read above, before the printer, because
            // ReadPrinter reads orientation and paper values from them.
            StreamReader.ReadPrinter(layout.Printer, stream);
            StreamReader.ReadSectionClips(layout.Sections, stream);
            MiviTro.Professional.vdObjects.vdColor color1 = StreamReader.ReadColor((MiviTro.Professional.vdObjects.vdColor)null, stream);
            // A background that is neither an index color nor a true color becomes Color.Empty.
            if (!color1.IsColorIndexOrTrueColor)
                layout.BkColorEx = Color.Empty;
            else
                layout.BkColorEx = color1.AsSystemColor();
            StreamReader.ReadEntities(layout.Entities, stream);
            layout.SpaceMode = MiviTro.Professional.Constants.VdConstSpaceMode.vdPaperSpace;
            layout.ActiveViewPort = (MiviTro.Professional.vdFigures.vdViewport)null;
            return layout;
        }
        #endregion

        #region ReadLayouts
        /// <summary>
        /// Each layout record must be preceded by the tag 22, and each is read into a new layout
        /// object.
        /// </summary>
        public static void ReadLayouts(MiviTro.Professional.vdCollections.vdLayouts layouts, MiviTro.Professional.Serialize.vdfReader stream)
        {
            layouts.RemoveAll();
            int num = stream.ReadInt32();
            for (int index = 0; index < num; ++index) {
                if (stream.ReadInt32() != 22)
                    throw new Exception("Stream Reader error.");
                layouts.AddItem(ReadLayout((MiviTro.Professional.vdPrimaries.vdLayout)null, stream));
            }
        }
        #endregion

        #region ReadLight
        /// <summary>
        /// Reads one light: a fixed 32-character name, an enable byte, then four arrays of four
        /// doubles, which are position, intensity source, color and one unused array. Then come a
        /// vector and five doubles, of which only the second is kept as the spot angle. The light's
        /// kind is chosen from the position's fourth value and that angle.
        /// </summary>
        public static MiviTro.Professional.vdFigures.vdLight ReadLight(MiviTro.Professional.vdFigures.vdLight inlight, MiviTro.Professional.Serialize.vdfReader stream)
        {
            MiviTro.Professional.vdFigures.vdLight light = (MiviTro.Professional.vdFigures.vdLight)null;
            if (inlight != null)
                light = inlight;
            else
                light = new MiviTro.Professional.vdFigures.vdLight();
            light.Name = stream.ReadASCIIChars(32);
            light.Enable = stream.ReadByte() == (byte)0 ? false : true;
            MiviTro.Geometry.DoubleArray dblpos = stream.ReadDoubleArray(4);
            MiviTro.Geometry.DoubleArray doubleArray = stream.ReadDoubleArray(4);
            MiviTro.Geometry.DoubleArray dblcol = stream.ReadDoubleArray(4);
            // Color parts are made non-negative and capped at 1, so -0.4 becomes 0.4 and 1.7
            // becomes 1.
            dblcol[0] = Math.Min(Math.Abs(dblcol[0]), 1.0);
            dblcol[1] = Math.Min(Math.Abs(dblcol[1]), 1.0);
            dblcol[2] = Math.Min(Math.Abs(dblcol[2]), 1.0);
            dblcol[3] = Math.Min(Math.Abs(dblcol[3]), 1.0);
            stream.ReadDoubleArray(4);
            MiviTro.Geometry.Vector vector = stream.ReadVector();
            stream.ReadDouble();
            double d = stream.ReadDouble();
            stream.ReadDouble();
            stream.ReadDouble();
            stream.ReadDouble();
            MiviTro.Professional.vdFigures.vdLight.LightIntensity intensity = MiviTro.Professional.vdFigures.vdLight.LightIntensity.int100Percent;
            // Intensity is the mean of the first three values, rounded to the nearest 25 percent
            // band. For example, (0.5, 0.5, 0.2) averages 0.4, which gives 50 percent; above 0.875
            // gives 100 percent.
            double num = (doubleArray[0] + doubleArray[1] + doubleArray[2]) / 3.0;
            if (num <= 0.125)
                intensity = MiviTro.Professional.vdFigures.vdLight.LightIntensity.int0Percent;
            else if (num <= 0.375)
                intensity = MiviTro.Professional.vdFigures.vdLight.LightIntensity.int25Percent;
            else if (num <= 0.625)
                intensity = MiviTro.Professional.vdFigures.vdLight.LightIntensity.int50Percent;
            else if (num <= 0.875)
                intensity = MiviTro.Professional.vdFigures.vdLight.LightIntensity.int75Percent;
            // Each color part is scaled by 255 and truncated, so 0.5 gives 127.
            Color color = Color.FromArgb((int)Math.Abs(dblcol[0] * 255.0), (int)Math.Abs(dblcol[1] * 255.0), (int)Math.Abs(dblcol[2] * 255.0));
            // A fourth position value of exactly 0 makes a directional light whose direction is
            // the normalized position.
            if (dblpos[3] == 0.0) {
                MiviTro.Geometry.Vector v = new MiviTro.Geometry.Vector(dblpos[0], dblpos[1], dblpos[2]);
                v.Normalize();
                light.SetDirectionalLight(v, intensity, color);
                return light;
            }
            // A spot angle of exactly 180 makes a positional light; any other value makes a spot
            // light aimed along the vector built from the position and the read point.
            if (d == 180.0) {
                light.SetPositionlLight(new MiviTro.Geometry.gPoint(dblpos[0], dblpos[1], dblpos[2]), intensity, color);
                return light;
            }
            MiviTro.Geometry.Vector vector1 = new MiviTro.Geometry.Vector(new MiviTro.Geometry.gPoint(dblpos[0], dblpos[1], dblpos[2]), new MiviTro.Geometry.gPoint(vector.x, vector.y, vector.z));
            vector1.Normalize();
            light.SetSpotLight(new MiviTro.Geometry.gPoint(dblpos[0], dblpos[1], dblpos[2]), vector1, d, intensity, color);
            return light;
        }
        #endregion

        #region ReadLights
        /// <summary>
        /// The default light is read first and has no count; then an Int32 count of further lights
        /// follows. Neither kind has a tag code.
        /// </summary>
        public static void ReadLights(MiviTro.Professional.vdCollections.vdLights lights, MiviTro.Professional.Serialize.vdfReader stream)
        {
            lights.RemoveAll();
            StreamReader.ReadLight(lights.Default, stream);
            int num = stream.ReadInt32();
            for (int index = 0; index < num; ++index)
                lights.AddItem(StreamReader.ReadLight((MiviTro.Professional.vdFigures.vdLight)null, stream));
        }
        #endregion

        #region ReadLine
        /// <summary>
        /// Reads the curve header, then the start and end points, and registers the layer last.
        /// </summary>
        public static MiviTro.Professional.vdFigures.vdLine ReadLine(MiviTro.Professional.Serialize.vdfReader stream)
        {
            string layername;
            MiviTro.Professional.vdFigures.vdLine line = new MiviTro.Professional.vdFigures.vdLine();
            ReadCurve(line, stream, out layername);
            line.StartPoint = stream.ReadPoint();
            line.EndPoint = stream.ReadPoint();
            stream.Document.Layers.AddResolveProperty(line, "Layer", layername);
            return line;
        }
        #endregion

        #region ReadLinetypes
        /// <summary>
        /// Reads line types as fixed-size records: an Int32 segment count, a 512-character name, a
        /// 512-character comment, skipped bytes, always 30 segment slots, and a trailing double.
        /// The byte counts to skip come from vdfReader.GetStructAddMemSize, applied to a struct
        /// size of 174 and to the 30-slot array, and must match the stored layout.
        /// </summary>
        public static void ReadLinetypes(MiviTro.Professional.vdCollections.vdLineTypes linetypes, MiviTro.Professional.Serialize.vdfReader stream)
        {
            linetypes.RemoveAll();
            int num1 = stream.ReadInt32();

            int structSize = 174;
            int structAddMemSize = 0;
            int totalAddMemSize = 0;
            // The inner call fills structAddMemSize for one segment; its result, times 30, plus
            // the fixed fields, then sets totalAddMemSize for the whole record.
            MiviTro.Professional.Serialize.vdfReader.GetStructAddMemSize(MiviTro.Professional.Serialize.vdfReader.GetStructAddMemSize(structSize, ref structAddMemSize) * 30 + 4 + 512 * 2 + 8, ref totalAddMemSize);
            for (int index1 = 0; index1 < num1; ++index1) {
              int num2 = stream.ReadInt32();
              MiviTro.Professional.vdPrimaries.vdLineType vdLineType = new MiviTro.Professional.vdPrimaries.vdLineType();
              string name = stream.ReadASCIIChars(512);
                if (((int)stream.Document.Openflags & 2) == 2 && !MiviTro.Professional.Exceptions.InvalidTableNameException.IsTableNameValid(name))
                    name = stream.Document.LineTypes.getUniqueTableName("Recover");
                vdLineType.Name = name;
                vdLineType.Comment = stream.ReadASCIIChars(512);
                // Skips the computed record padding before the segment slots.
                stream.ReadBytes(totalAddMemSize);
                for (int index2 = 0; index2 < 30; ++index2) {
                  MiviTro.Render.LineTypeSegment lineTypeSegment = new MiviTro.Render.LineTypeSegment();
                  lineTypeSegment.DashLen = stream.ReadDouble();
                  // These two bytes are read and not used.
                  int num4 = (int)stream.ReadByte();
                  int num5 = (int)stream.ReadByte();
                  lineTypeSegment.Flag = (MiviTro.Render.LineTypeSegment.LineTypeElementType)(int)stream.ReadInt16();
                  lineTypeSegment.Shapenumber = stream.ReadUInt16();
                    // Skips the per-segment padding between the shape number and the shape
                    // doubles.
                    stream.ReadBytes(structAddMemSize);
                  lineTypeSegment.ShapeScale = stream.ReadDouble();
                  lineTypeSegment.ShapeRotation = stream.ReadDouble();
                  lineTypeSegment.ShapeOffsetX = stream.ReadDouble();
                  lineTypeSegment.ShapeOffsetY = stream.ReadDouble();
                  lineTypeSegment.shapefontfilename = stream.ReadASCIIChars(64);
                  lineTypeSegment.ShapeText = stream.ReadASCIIChars(64);
                    // All 30 slots are read, but only the first count are kept. For example, a
                    // count of 4 keeps slots 0 to 3 and discards 26; a count above 30 keeps all
                    // 30.
                    if (index2 < num2)
                      vdLineType.Segments.AddItem(lineTypeSegment);
                    else
                        lineTypeSegment = (MiviTro.Render.LineTypeSegment)null;
                }
                // This trailing double is consumed and not used.
                int num7 = (int)stream.ReadDouble();
                linetypes.AddItem(vdLineType);
            }
            // EnsureDefaults runs after the stored line types, so ConvertFromVDF and ConvertToVDF
            // work against the combined table.
            linetypes.EnsureDefaults();
        }
        #endregion

        #region ReadPalette
        /// <summary>
        /// Clears the palette and reads the background as an Int32 whose low three bytes are red,
        /// green and blue. Exactly 255 colors follow in the same byte order.
        /// </summary>
        public static MiviTro.Professional.vdObjects.vdPalette ReadPalette(MiviTro.Professional.vdObjects.vdPalette ret, MiviTro.Professional.Serialize.vdfReader stream)
        {
            ret.RemoveAll();
            int num1 = stream.ReadInt32();
            ret.Background = Color.FromArgb((int)(byte)num1, (int)(byte)(num1 >> 8), (int)(byte)(num1 >> 16));
            // Reads byte.MaxValue colors, which is 255, not 256; the printer pen-width table below
            // also keeps 255 values.
            for (int index = 0; index < (int)byte.MaxValue; ++index) {
            int num2 = stream.ReadInt32();
            MiviTro.Professional.vdObjects.vdColor colornew = new MiviTro.Professional.vdObjects.vdColor();
            colornew.FromRGB((byte)num2, (byte)(num2 >> 8), (byte)(num2 >> 16));
              ret.AddItem(colornew);
            }
            // If entry 6 equals the background, it is flipped so that it stays visible: white on a
            // black background, black otherwise. For example, background RGB 0 with a black entry
            // 6 makes entry 6 white.
            if (ret.Background.Equals((object)ret[6].AsSystemColor()))
                if ((ret.Background.ToArgb() & 0x00FFFFFF)==0)
                    ret[6].FromRGB((byte)byte.MaxValue, (byte)byte.MaxValue, (byte)byte.MaxValue);
                else
                    ret[6].FromRGB((byte)0, (byte)0, (byte)0);
            return ret;
        }
        #endregion

        #region ReadPoint
        /// <summary>
        /// Reads a point entity with its own figure header, discarding the thickness position, and
        /// then one insertion point.
        /// </summary>
        public static MiviTro.Professional.vdFigures.vdPoint ReadPoint(MiviTro.Professional.Serialize.vdfReader stream)
        {
            MiviTro.Professional.vdFigures.vdPoint point = new MiviTro.Professional.vdFigures.vdPoint();
            point.LineWeight = (MiviTro.Professional.Constants.VdConstLineWeight)(int)stream.ReadInt16();
            point.LineTypeScale = stream.ReadDouble();
            point.ExtrusionVector = stream.ReadVector();
            short num1 = stream.ReadInt16();
            point.visibility = num1 == (short)1 ? MiviTro.Professional.vdPrimaries.vdFigure.VisibilityEnum.Visible : MiviTro.Professional.vdPrimaries.vdFigure.VisibilityEnum.Invisible;
            point.URL = stream.ReadVDFString();
            point.ToolTip = stream.ReadVDFString();
            point.Label = stream.ReadVDFString();
            StreamReader.ReadHandle((MiviTro.Professional.vdObjects.vdObject)point, point.Handle, stream);
            point.PenWidth = stream.ReadDouble();
            StreamReader.ReadColor(point.PenColor, stream);
            point.LineType = StreamReader.ConvertFromVDF((int)stream.ReadInt16(), stream.Document.LineTypes);
            int num2 = (int)stream.ReadDouble();
            string name = stream.ReadVDFString();
            stream.Document.Layers.AddResolveProperty((MiviTro.Professional.vdObjects.vdObject)point, "Layer", name);
            StreamReader.ReadXproperties(point.XProperties, stream);
            point.InsertionPoint = stream.ReadPoint();
            return point;
        }
        #endregion

        #region ReadPolyface
        /// <summary>
        /// Reads the figure header through ReadVdFigure and keeps the layer name. Then come the
        /// vertices and a face list made of groups of five: four vertex numbers counted from 1,
        /// then a color. The face list is rewritten to fix out-of-range indices and to convert
        /// colors.
        /// </summary>
        public static MiviTro.Professional.vdFigures.vdPolyface ReadPolyface(MiviTro.Professional.Serialize.vdfReader stream)
        {
            MiviTro.Professional.vdFigures.vdPolyface polyFace = new MiviTro.Professional.vdFigures.vdPolyface();
            string layername = ReadVdFigure((MiviTro.Professional.vdPrimaries.vdFigure)polyFace, stream);
            polyFace.VertexList = stream.ReadPointsInt32();
            polyFace.FaceList = stream.ReadInt32Array();
            // The four ++index steps in the body plus the loop increment move five entries per
            // pass, so the list is expected to be a multiple of five long.
            for (int index = 0; index < polyFace.FaceList.Count; ++index) {
                int num = Math.Abs(polyFace.FaceList[index]);
                // A vertex number whose absolute value is 0 or above the vertex count becomes -1.
                // For example, with 3 vertices, 4 and -5 both become -1, while -2 stays as it is.
                if (num == 0 || num > polyFace.VertexList.Count)
                    polyFace.FaceList[index] = -1;
              ++index;
                num = Math.Abs(polyFace.FaceList[index]);
                if (num == 0 || num > polyFace.VertexList.Count)
                    polyFace.FaceList[index] = -1;
              ++index;
                num = Math.Abs(polyFace.FaceList[index]);
                if (num == 0 || num > polyFace.VertexList.Count)
                    polyFace.FaceList[index] = -1;
              ++index;
                num = Math.Abs(polyFace.FaceList[index]);
                if (num == 0 || num > polyFace.VertexList.Count)
                    polyFace.FaceList[index] = -1;
              ++index;
                num = Math.Abs(polyFace.FaceList[index]);
                // A color of 0 becomes -1 when the pen is ByLayer; otherwise it takes the color
                // index of the named layer, or -1 if that layer is not found.
                if (num == 0)
                {
                    if (polyFace.PenColor.ByLayer)
                      polyFace.FaceList[index] = -1;
                    else
                    {
                        MiviTro.Professional.vdPrimaries.vdLayer vdLayer = stream.Document.Layers.FindName(layername);
                        if (vdLayer != null)
                          polyFace.FaceList[index] = (int)vdLayer.PenColor.ColorIndex;
                        else
                        polyFace.FaceList[index] = -1;
                    }
                }
                else if (num == 256)
                    polyFace.FaceList[index] = -1;
                else
                polyFace.FaceList[index] = polyFace.FaceList[index] - 1;
            }
            return polyFace;
        }
        #endregion

        #region ReadPolyhatch
        /// <summary>
        /// Reads a hatch made of polygon loops. The own figure header keeps Thickness. Next comes a
        /// loop count; each loop is an Int16 vertex count, the vertices and an unused Int32. Each
        /// loop becomes a polyline in its own curve group. Finally a hatch block is read.
        /// </summary>
        public static MiviTro.Professional.vdFigures.vdPolyhatch ReadPolyhatch(MiviTro.Professional.Serialize.vdfReader stream)
        {
            MiviTro.Professional.vdFigures.vdPolyhatch polyhatch = new MiviTro.Professional.vdFigures.vdPolyhatch();
            polyhatch.LineWeight = (MiviTro.Professional.Constants.VdConstLineWeight)(int)stream.ReadInt16();
            polyhatch.LineTypeScale = stream.ReadDouble();
            polyhatch.ExtrusionVector = stream.ReadVector();
            short num1 = stream.ReadInt16();
            polyhatch.visibility = num1 == (short)1 ? MiviTro.Professional.vdPrimaries.vdFigure.VisibilityEnum.Visible : MiviTro.Professional.vdPrimaries.vdFigure.VisibilityEnum.Invisible;
            polyhatch.URL = stream.ReadVDFString();
            polyhatch.ToolTip = stream.ReadVDFString();
            polyhatch.Label = stream.ReadVDFString();
            StreamReader.ReadHandle((MiviTro.Professional.vdObjects.vdObject)polyhatch, polyhatch.Handle, stream);
            polyhatch.PenWidth = stream.ReadDouble();
            StreamReader.ReadColor(polyhatch.PenColor, stream);
            polyhatch.LineType = StreamReader.ConvertFromVDF((int)stream.ReadInt16(), stream.Document.LineTypes);
            polyhatch.Thickness = stream.ReadDouble();
            string name = stream.ReadVDFString();
            stream.Document.Layers.AddResolveProperty((MiviTro.Professional.vdObjects.vdObject)polyhatch, "Layer", name);
            StreamReader.ReadXproperties(polyhatch.XProperties, stream);
            int num2 = stream.ReadInt32();
            for (int index1 = 0; index1 < num2; ++index1) {
                MiviTro.Professional.vdFigures.vdPolyline vdPolyline = new MiviTro.Professional.vdFigures.vdPolyline();
                short num3 = stream.ReadInt16();
                for (int index2 = 0; index2 < (int)num3; ++index2)
                {
                  MiviTro.Geometry.Vertex vertex = stream.ReadVertex();
                    vdPolyline.VertexList.Add(vertex);
                }
                // Each boundary polyline takes the hatch's properties; passing a null document to
                // MatchProperties is part of this call as written.
                vdPolyline.MatchProperties(polyhatch, (MiviTro.Professional.vdObjects.vdDocument)null);
                MiviTro.Professional.vdCollections.vdCurves vdCurves = new MiviTro.Professional.vdCollections.vdCurves();
                polyhatch.PolyCurves.AddItem(vdCurves);
                vdCurves.AddItem(vdPolyline);
                int num4 = stream.ReadInt32();
                // Every loop group gets the same clipping operation whatever the stored Int32
                // holds.
                vdCurves.Operation = MiviTro.Geometry.GpcWrapper.ClippingOperation.vdCoIncludeIfSet;
            }
            MiviTro.Professional.vdObjects.vdHatchProperties hp = StreamReader.ReadHatchProperties(stream);
            MiviTro.Professional.vdObjects.vdXProperty xp = polyhatch.XProperties.FindName("VD_SOLID_FILL_TRANSP");
            if (xp != null && xp.PropValue is int)
                hp.Solid2dTransparency = (byte)(int)xp.PropValue;
            // Hatch properties with fill mode None are read but not attached.
            if (hp.FillMode != MiviTro.Professional.Constants.VdConstFill.vdFillModeNone)
                polyhatch.HatchProperties = hp;
            return polyhatch;
        }
        #endregion

        #region ReadPolyline
        /// <summary>
        /// Reads a polyline whose hatch fields are written in their own order: mode, colors, name
        /// and scale, then the vertex list, then the angle and pattern. Because the vertices sit
        /// between the hatch fields, ReadHatchProperties cannot be reused here.
        /// </summary>
        public static MiviTro.Professional.vdPrimaries.vdFigure ReadPolyline(MiviTro.Professional.Serialize.vdfReader stream)
        {
            string layername;
            MiviTro.Professional.vdFigures.vdPolyline pline = new MiviTro.Professional.vdFigures.vdPolyline();
            ReadCurve(pline, stream, out layername);
            pline.SPlineFlag = (MiviTro.Professional.Constants.VdConstSplineFlag)stream.ReadInt32();
            pline.Flag = (MiviTro.Professional.Constants.VdConstPlineFlag)(int)stream.ReadInt16();
            MiviTro.Professional.vdObjects.vdHatchProperties hp = new MiviTro.Professional.vdObjects.vdHatchProperties();
            int num1 = (int)stream.ReadInt16();
            // The same flag handling as ReadHatchProperties: bit 64 turns the boundary off and bit
            // 1024 is removed.
            if ((num1 & 64) > 0)
            {
                hp.DrawBoundary = false;
                num1 -= 64;
            }
            if ((num1 & 1024) > 0)
                num1 -= 1024;
            StreamReader.ReadColor(hp.FillColor, stream);
            StreamReader.ReadColor(hp.FillBkColor, stream);
            string name = stream.ReadVDFString();
            // The block is looked up with FindName, so an unknown name gives null;
            // ReadHatchProperties uses Blocks.Add instead.
            hp.HatchBlock = stream.Document.Blocks.FindName(name);
            hp.HatchScale = stream.ReadDouble();
            // Vertices use a short count prefix, unlike the Int32 count used for image clip
            // boundaries.
            pline.VertexList = stream.ReadVertexesSHORT();
            hp.HatchAngle = stream.ReadDouble();
            hp.HatchPattern.CopyFrom(StreamReader.ReadHatchPattern((MiviTro.Professional.vdPrimaries.vdHatchPattern)null, stream));
            hp.FillMode = (MiviTro.Professional.Constants.VdConstFill)num1;
            // The name becomes the pattern name only in user-defined mode; raster mode gets no
            // image here.
            if (hp.FillMode == MiviTro.Professional.Constants.VdConstFill.vdFillModeHatchUserDefined && name != "")
                hp.HatchPattern.Name = name;
            MiviTro.Professional.vdObjects.vdXProperty xp = pline.XProperties.FindName("VD_SOLID_FILL_TRANSP");
            if (xp != null && xp.PropValue is int)
                hp.Solid2dTransparency = (byte)(int)xp.PropValue;
            if (hp.FillMode != MiviTro.Professional.Constants.VdConstFill.vdFillModeNone)
                pline.HatchProperties = hp;
            stream.Document.Layers.AddResolveProperty((MiviTro.Professional.vdObjects.vdObject)pline, "Layer", layername);
            return pline;
        }
        #endregion

        #region ReadPrinter
        /// <summary>
        /// Reads printer settings, then, when the printer belongs to a layout, applies overrides
        /// from that layout's extended properties: orientation, paper size and printer name.
        /// Without a layout it returns right after the print scale.
        /// </summary>
        public static void ReadPrinter(MiviTro.Professional.vdObjects.vdPrint printer, MiviTro.Professional.Serialize.vdfReader stream)
        {
            try
            {
                // Enum.Parse accepts the numeric text even for values the enum does not define.
                // Any exception from the read or the parse is swallowed, leaving MaxBitmapSize
                // unchanged.
                printer.MaxBitmapSize = (MiviTro.Professional.vdObjects.vdPrint.StdBitmapSizes)Enum.Parse(typeof(MiviTro.Professional.vdObjects.vdPrint.StdBitmapSizes), stream.ReadInt16().ToString());
            }
            catch
            {
            }
            printer.PrintAsAPIWhenPossible = stream.ReadInt16() == (short)0 ? false : true;
            printer.DocumentName = stream.ReadVDFString();
            // Each margin is capped at int.MaxValue, made non-negative and scaled by 100/25.4, the
            // same factor used for paper size below. For example, 25.4 gives 100 and -10 gives 39.
            double num2 = Math.Abs(Math.Min(2147483647.0, stream.ReadDouble()));
            printer.margins.Left = (int)(num2 * 3.937007874015748);
            double num3 = Math.Abs(Math.Min(2147483647.0, stream.ReadDouble()));
            printer.margins.Top = (int)(num3 * 3.937007874015748);
            double num4 = Math.Abs(Math.Min(2147483647.0, stream.ReadDouble()));
            printer.margins.Right = (int)(num4 * 3.937007874015748);
            double num5 = Math.Abs(Math.Min(2147483647.0, stream.ReadDouble()));
            printer.margins.Bottom = (int)(num5 * 3.937007874015748);
            printer.OutInBlackWhite = stream.ReadInt32() == 0 ? false : true;
            // Reads 256 pen widths and drops index 0, keeping 255 values to match the palette's
            // 255 colors.
            MiviTro.Geometry.DoubleArray doubleArray = stream.ReadDoubleArray(256);
            MiviTro.Geometry.DoubleArray Value = new MiviTro.Geometry.DoubleArray();
            for (int index = 1; index < 256; ++index)
            Value.Add(doubleArray[index]);
            printer.Penwidth = Value;
            MiviTro.Geometry.gPoint pmin = new MiviTro.Geometry.gPoint();
            MiviTro.Geometry.gPoint pmax = new MiviTro.Geometry.gPoint();
            pmin.x = stream.ReadDouble();
            pmin.y = stream.ReadDouble();
            pmax.x = stream.ReadDouble();
            pmax.y = stream.ReadDouble();
            printer.PrintWindow = new MiviTro.Geometry.Box(pmin, pmax);
            printer.PrintScale = new MiviTro.Professional.vdObjects.PrinterScale(stream.ReadDouble(), stream.ReadDouble());
            if (printer.Layout == null)
                return;
            // Works on a copy of the paper rectangle and writes it back only after both size
            // overrides have been applied.
            Rectangle paperSize = new Rectangle(printer.paperSize.Location, printer.paperSize.Size);
            MiviTro.Professional.vdObjects.vdXProperty candidate1 = printer.Layout.XProperties.FindName("VD_EX_PRINTER_ORIENT");
            // Only an integer value of 2 means landscape; any other integer sets portrait, and a
            // missing property leaves LandScape as it was.
            if (candidate1 != null && candidate1.PropValue is int)
                        printer.LandScape = candidate1.PropValue.Equals((object)2);
            MiviTro.Professional.vdObjects.vdXProperty vdXProperty1 = printer.Layout.XProperties.FindName("VD_EX_PRINTER_PAPER_NAME");
            string paperName;
            if (vdXProperty1 != null)
              paperName = vdXProperty1.PropValue as string;
            MiviTro.Professional.vdObjects.vdXProperty vdXProperty2 = printer.Layout.XProperties.FindName("VD_EX_PRINTER_PAPER");
            int paperNumber;
            if (vdXProperty2 != null)
              paperNumber = Convert.ToInt32(vdXProperty2.PropValue);
            MiviTro.Professional.vdObjects.vdXProperty vdXProperty3 = printer.Layout.XProperties.FindName("VD_EX_PRINTER_SIZEX");
            // Converts the stored width with the 100/25.4 factor and truncates it, so 210 gives
            // 826. In landscape the stored X value goes into Height instead of Width.
            if (vdXProperty3 != null && vdXProperty3.PropValue is double)
            {
              int num6 = (int)((double)vdXProperty3.PropValue * 100.0 / 25.4);
                if (printer.LandScape)
                    paperSize.Height = num6;
                else
                    paperSize.Width = num6;
            }
            MiviTro.Professional.vdObjects.vdXProperty vdXProperty4 = printer.Layout.XProperties.FindName("VD_EX_PRINTER_SIZEY");
            if (vdXProperty4 != null && vdXProperty4.PropValue is double)
            {
              // The stored Y value goes into Height in portrait and into Width in landscape, so
              // the two overrides swap together.
              int num6 = (int)((double)vdXProperty4.PropValue * 100.0 / 25.4);
                if (printer.LandScape)
                    paperSize.Width = num6;
                else
                    paperSize.Height = num6;
            }
            printer.paperSize = paperSize;
            MiviTro.Professional.vdObjects.vdXProperty vdXProperty5 = printer.Layout.XProperties.FindName("VD_EX_PRINTER_NAME");
            // The printer name is set only when the property exists and holds a string.
            if (vdXProperty5 == null || !(vdXProperty5.PropValue is string))
                return;
          
            printer.PrinterName = (string)vdXProperty5.PropValue;
        }
        #endregion

        #region ReadRect
        /// <summary>
        /// Same pattern as ReadArc, with an insertion point, rotation, width and height before the
        /// hatch block.
        /// </summary>
        public static MiviTro.Professional.vdPrimaries.vdFigure ReadRect(MiviTro.Professional.Serialize.vdfReader stream)
        {
            string layername;
            MiviTro.Professional.vdFigures.vdRect rect = new MiviTro.Professional.vdFigures.vdRect();
            ReadCurve(rect, stream, out layername);
            rect.InsertionPoint = stream.ReadPoint();
            rect.Rotation = stream.ReadDouble();
            rect.Width = stream.ReadDouble();
            rect.Height = stream.ReadDouble();
            MiviTro.Professional.vdPrimaries.vdFigure props = ReadCurveHatchProperties(rect, stream);
            stream.Document.Layers.AddResolveProperty((MiviTro.Professional.vdObjects.vdObject)props, "Layer", layername);
            return props;
        }
        #endregion

        #region ReadSectionClip
        /// <summary>
        /// Reads one clip: a name, an enable flag where any nonzero Int32 means enabled, an origin
        /// point and a direction.
        /// </summary>
        public static MiviTro.Professional.vdObjects.vdSectionClip ReadSectionClip(MiviTro.Professional.Serialize.vdfReader stream)
        {
            MiviTro.Professional.vdObjects.vdSectionClip sectionclip = new MiviTro.Professional.vdObjects.vdSectionClip();
            sectionclip.Name = stream.ReadVDFString();
            sectionclip.Enable = stream.ReadInt32() == 0 ? false : true;
            sectionclip.OriginPoint = stream.ReadPoint();
            sectionclip.Direction = stream.ReadVector();
            return sectionclip;
        }
        #endregion

        #region ReadSectionClips
        /// <summary>
        /// Clears the collection and reads a count of clips with no tag codes; layouts and
        /// viewports both use this.
        /// </summary>
        public static void ReadSectionClips(MiviTro.Professional.vdCollections.vdSectionClips clips, MiviTro.Professional.Serialize.vdfReader stream)
        {
            clips.RemoveAll();
            int num = stream.ReadInt32();
            for (int index = 0; index < num; ++index)
                clips.AddItem(StreamReader.ReadSectionClip(stream));
        }
        #endregion

        #region ReadText
        /// <summary>
        /// Creates a new text object and fills it through the overload below.
        /// </summary>
        public static MiviTro.Professional.vdFigures.vdText ReadText(MiviTro.Professional.Serialize.vdfReader stream)
        {
            MiviTro.Professional.vdFigures.vdText text = new MiviTro.Professional.vdFigures.vdText();
            ReadText(text, stream);
            return text;
        }

        /// <summary>
        /// Fills an existing text object so that ReadAttrib and ReadAttribDef can reuse the layout
        /// and then read their own fields. It reads the curve-style header, with Thickness and the
        /// layer registered at once, and then the insertion point, height, rotation, string, style,
        /// justifications, flag, width factor and alignment point.
        /// </summary>
        public static void ReadText(MiviTro.Professional.vdFigures.vdText text, MiviTro.Professional.Serialize.vdfReader stream)
        {
            text.LineWeight = (MiviTro.Professional.Constants.VdConstLineWeight)(int)stream.ReadInt16();
         text.LineTypeScale= stream.ReadDouble();
            text.ExtrusionVector = stream.ReadVector();
            short num1 = stream.ReadInt16();
        text.visibility=num1 == (short)1 ? MiviTro.Professional.vdPrimaries.vdFigure.VisibilityEnum.Visible : MiviTro.Professional.vdPrimaries.vdFigure.VisibilityEnum.Invisible;
            text.URL = stream.ReadVDFString();
            text.ToolTip = stream.ReadVDFString();
            text.Label = stream.ReadVDFString();
            StreamReader.ReadHandle((MiviTro.Professional.vdObjects.vdObject)text, text.Handle, stream);
            text.PenWidth = stream.ReadDouble();
            StreamReader.ReadColor(text.PenColor, stream);
            text.LineType = StreamReader.ConvertFromVDF((int)stream.ReadInt16(), stream.Document.LineTypes);
            text.Thickness = stream.ReadDouble();
            string name = stream.ReadVDFString();
            stream.Document.Layers.AddResolveProperty((MiviTro.Professional.vdObjects.vdObject)text, "Layer", name);
            StreamReader.ReadXproperties(text.XProperties, stream);
            text.InsertionPoint = stream.ReadPoint();
            text.Height = stream.ReadDouble();
            text.Rotation = stream.ReadDouble();
            text.TextString = stream.ReadVDFString();
            string name1 = stream.ReadVDFString();
            // The style is chosen through TextStyles.Add by name; text styles are read before
            // blocks and layouts.
            text.Style = stream.Document.TextStyles.Add(name1);
            text.HorJustify = (MiviTro.Professional.Constants.VdConstHorJust)(int)stream.ReadInt16();
            text.VerJustify = (MiviTro.Professional.Constants.VdConstVerJust)(int)stream.ReadInt16();
            text.Flag = (MiviTro.Professional.Constants.VdConstTextstyleFlag)(int)stream.ReadInt16();
            // The width factor comes before the alignment point in the stream but is assigned
            // after it.
            double num2 = stream.ReadDouble();
            text.AlignmentPoint = stream.ReadPoint();
            text.WidthFactor = num2;
        }
        #endregion

        #region ReadTextstyle
        /// <summary>
        /// Reads a text style: label, handle, extended properties, name with recovery renaming,
        /// font file, height, an unused double, then an Int32 of style bits truncated to short, a
        /// big-font file and an Int16 flag.
        /// </summary>
        public static MiviTro.Professional.vdPrimaries.vdTextstyle ReadTextstyle(MiviTro.Professional.Serialize.vdfReader stream)
        {
            MiviTro.Professional.vdPrimaries.vdTextstyle style = new MiviTro.Professional.vdPrimaries.vdTextstyle();
            style.Label = stream.ReadVDFString();
            StreamReader.ReadHandle((MiviTro.Professional.vdObjects.vdObject)style, style.Handle, stream);
            StreamReader.ReadXproperties(style.XProperties, stream);
            string name = stream.ReadVDFString();
            if (((int)stream.Document.Openflags & 2) == 2 && !MiviTro.Professional.Exceptions.InvalidTableNameException.IsTableNameValid(name))
                name = stream.Document.TextStyles.getUniqueTableName("Recover");
            style.Name = name;
            style.FontFile = stream.ReadVDFString();
            style.Height = stream.ReadDouble();
            double num1 = stream.ReadDouble();
            short num2 = (short)stream.ReadInt32();
            // Bit 2 sets bold, 4 sets the default oblique angle, 8 adds overline and 16 adds
            // strikethrough. For example, 10 gives bold with overline.
            if (((int)num2 & 2) == 2)
                style.Extra.Bold = true;
            if (((int)num2 & 4) == 4)
                style.Extra.ObliquingAngle = MiviTro.Render.grTextStyleExtra.DefaultObliquingAngle;
            if (((int)num2 & 8) == 8)
            {
            MiviTro.Render.grTextStyleExtra extra = style.Extra;
                extra.TextLine |= MiviTro.Render.grTextStyleExtra.TextLineFlags.Overline;
            }
            if (((int)num2 & 16) == 16)
            {
            MiviTro.Render.grTextStyleExtra extra = style.Extra;
                extra.TextLine |= MiviTro.Render.grTextStyleExtra.TextLineFlags.StrikeThrough;
            }
            style.BigFontFile = stream.ReadVDFString();
            style.Flag = (MiviTro.Professional.Constants.VdConstTextstyleFlag)(int)stream.ReadInt16();
            return style;
        }
        #endregion

        #region ReadTextStyles
        /// <summary>
        /// Each text-style record must be preceded by the tag 10. EnsureDefaults runs after all of
        /// them have been added.
        /// </summary>
        public static void ReadTextStyles(MiviTro.Professional.vdCollections.vdTextstyles styles, MiviTro.Professional.Serialize.vdfReader stream)
        {
            styles.RemoveAll();
            int num = stream.ReadInt32();
            for (int index = 0; index < num; ++index) {
                if (stream.ReadInt32() != 10)
                    throw new Exception("Stream Reader error.");
                styles.AddItem(StreamReader.ReadTextstyle(stream));
            }
            styles.EnsureDefaults();
        }
        #endregion

        #region ReadVdFigure
        /// <summary>
        /// Reads the header for figures that are not curves and returns the layer name. Unlike
        /// ReadCurve, it discards the extrusion vector and the thickness double, and it registers
        /// the layer at once. ReadPolyface uses the returned name to look up the layer's color.
        /// </summary>
        public static string ReadVdFigure(MiviTro.Professional.vdPrimaries.vdFigure fig, MiviTro.Professional.Serialize.vdfReader stream)
        {
            fig.LineWeight = (MiviTro.Professional.Constants.VdConstLineWeight)(int)stream.ReadInt16();
            fig.LineTypeScale = stream.ReadDouble();
            MiviTro.Geometry.Vector vector = stream.ReadVector();
            short num1 = stream.ReadInt16();
            fig.visibility = num1 == (short)1 ? MiviTro.Professional.vdPrimaries.vdFigure.VisibilityEnum.Visible : MiviTro.Professional.vdPrimaries.vdFigure.VisibilityEnum.Invisible;
            fig.URL = stream.ReadVDFString();
            fig.ToolTip = stream.ReadVDFString();
            fig.Label = stream.ReadVDFString();
            StreamReader.ReadHandle((MiviTro.Professional.vdObjects.vdObject)fig, fig.Handle, stream);
            fig.PenWidth = stream.ReadDouble();
            StreamReader.ReadColor(fig.PenColor, stream);
            fig.LineType = StreamReader.ConvertFromVDF((int)stream.ReadInt16(), stream.Document.LineTypes);
            int num2 = (int)stream.ReadDouble();
            string name = stream.ReadVDFString();
            stream.Document.Layers.AddResolveProperty((MiviTro.Professional.vdObjects.vdObject)fig, "Layer", name);
            StreamReader.ReadXproperties(fig.XProperties, stream);
            return name;
        }
        #endregion

        #region ReadViewport
        /// <summary>
        /// Reads a viewport: the figure header through ReadVdFigure, then the center, size, render
        /// code, hidden-edge flag, view center and size, a target with three angles, a clip handle,
        /// frozen layer names, section clips and the background color.
        /// </summary>
        public static MiviTro.Professional.vdFigures.vdViewport ReadViewport(MiviTro.Professional.Serialize.vdfReader stream)
        {
            MiviTro.Professional.vdFigures.vdViewport viewport = new MiviTro.Professional.vdFigures.vdViewport();
            StreamReader.ReadVdFigure((MiviTro.Professional.vdPrimaries.vdFigure)viewport, stream);
            viewport.Center = stream.ReadPoint();
            viewport.Width = stream.ReadDouble();
            viewport.Height = stream.ReadDouble();
            int num1 = stream.ReadInt32();
            // Unlisted codes keep the Wire2d default, the same mapping as ReadLayout.
            viewport.RenderMode = MiviTro.Render.vdRender.Mode.Wire2d;
            switch (num1)
            {
                case 2:
                case 4:
                    viewport.RenderMode = MiviTro.Render.vdRender.Mode.Wire2d;
                    break;
                case 8:
                    viewport.RenderMode = MiviTro.Render.vdRender.Mode.Wire3d;
                    break;
                case 16:
                    viewport.RenderMode = MiviTro.Render.vdRender.Mode.Hide;
                    break;
                case 32:
                    viewport.RenderMode = MiviTro.Render.vdRender.Mode.Shade;
                    break;
                case 40:
                    viewport.RenderMode = MiviTro.Render.vdRender.Mode.ShadeOn;
                    break;
                case 64:
                    viewport.RenderMode = MiviTro.Render.vdRender.Mode.Render;
                    break;
            }
            viewport.ShowHidenEdges = stream.ReadInt32() != 0;
            viewport.ViewCenter = stream.ReadPoint();
            viewport.ViewSize = stream.ReadDouble();
            MiviTro.Geometry.gPoint Target = stream.ReadPoint();
            double Attitude = stream.ReadDouble();
            double Bank = stream.ReadDouble();
            double Heading = stream.ReadDouble();
            // Builds the view matrix by translating by minus the target and then rotating about Z,
            // Y and X in that order, with heading, bank and attitude in that sequence.
            MiviTro.Geometry.Matrix Matrix = new MiviTro.Geometry.Matrix();
            Matrix.TranslateMatrix(-Target.x, -Target.y, -Target.z);
            Matrix.RotateZMatrix(-MiviTro.Geometry.Globals.DegreesToRadians(Heading));
            Matrix.RotateYMatrix(-MiviTro.Geometry.Globals.DegreesToRadians(Bank));
            Matrix.RotateXMatrix(-MiviTro.Geometry.Globals.DegreesToRadians(Attitude));
            viewport.World2ViewMatrix = Matrix;
            // Wire3d is lowered to Wire2d when the matrix is the identity, for example a zero
            // target with all angles zero.
            if (viewport.RenderMode == MiviTro.Render.vdRender.Mode.Wire3d && viewport.World2ViewMatrix.IsUnitMatrix())
                viewport.RenderMode = MiviTro.Render.vdRender.Mode.Wire2d;
            MiviTro.Professional.vdObjects.vdHandle handle = new MiviTro.Professional.vdObjects.vdHandle();
            // The clip handle is read with a null object, so it is stored through SetClipHandle
            // rather than registered as this viewport's handle.
            StreamReader.ReadHandle((MiviTro.Professional.vdObjects.vdObject)null, handle, stream);
            viewport.SetClipHandle(handle);
            int num2 = stream.ReadInt32();
            for (int index = 0; index < num2; ++index)
            {
            // Keeps only names of existing layers; layers are read before blocks and layouts, so
            // names from either one resolve. Unknown names are dropped silently.
            MiviTro.Professional.vdPrimaries.vdLayer vdLayer = stream.Document.Layers.FindName(stream.ReadVDFString());
                if (vdLayer != null)
                    viewport.FrozenLayerList.AddItem(vdLayer.Name);
            }
            StreamReader.ReadSectionClips(viewport.Sections, stream);
            MiviTro.Professional.vdObjects.vdColor color = StreamReader.ReadColor((MiviTro.Professional.vdObjects.vdColor)null, stream);
            // A background that is neither an index color nor a true color becomes Color.Empty;
            // otherwise it is converted to a system color.
            if (!color.IsColorIndexOrTrueColor)
            {
                
                viewport.BkColorEx = Color.Empty;
                return viewport;
            }
            viewport.BkColorEx = color.AsSystemColor();
            return viewport;
        }
        #endregion

        #region ReadXproperties
        /// <summary>
        /// Clears the collection, then reads a count of records, each preceded by the tag 16; a
        /// wrong tag throws partway through.
        /// </summary>
        public static void ReadXproperties(MiviTro.Professional.vdCollections.vdXProperties props, MiviTro.Professional.Serialize.vdfReader stream)
        {
            props.RemoveAll();
            int num = stream.ReadInt32();
            for (int index = 0; index < num; ++index) {
                if (stream.ReadInt32() != 16)
                    throw new Exception("Stream Reader error.");
                props.AddItem(StreamReader.ReadXproperty(stream));
            }
        }

        /// <summary>
        /// Reads one extended property: a length-prefixed name, an Int32 type code and an Int16
        /// size. The size and type codes together pick the value form: 4 with 1070 or 1071 reads an
        /// Int32, 8 with 1040 to 1042 reads a double, and 24 with 1010 to 1013 reads three doubles.
        /// Any other combination goes to the switch below.
        /// </summary>
        public static MiviTro.Professional.vdObjects.vdXProperty ReadXproperty(MiviTro.Professional.Serialize.vdfReader stream)
        {
            MiviTro.Professional.vdObjects.vdXProperty xprop = new MiviTro.Professional.vdObjects.vdXProperty();
            xprop.Name = stream.ReadASCIIChars(stream.ReadInt32());
            MiviTro.Professional.Constants.VdConstXPropType index1 = (MiviTro.Professional.Constants.VdConstXPropType)stream.ReadInt32();
            short num1 = stream.ReadInt16();
            if (num1 == (short)4 && ((int)index1 == 1070 || (int)index1 == 1071))
                xprop.PropValue = (object)stream.ReadInt32();
            else if (num1 == (short)8 && ((int)index1 == 1041 || (int)index1 == 1040 || (int)index1 == 1042))
                xprop.PropValue = (object)stream.ReadDouble();
            else if (num1 == (short)24 && ((int)index1 == 1010 || (int)index1 == 1013 || ((int)index1 == 1012 || (int)index1 == 1011)))
            {
              MiviTro.Geometry.gPoint gPoint = new MiviTro.Geometry.gPoint();
                gPoint.x = stream.ReadDouble();
                gPoint.y = stream.ReadDouble();
                gPoint.z = stream.ReadDouble();
                xprop.PropValue = (object)gPoint;
            }
            else
            {
              // For the remaining combinations the size is a character or byte count read for a
              // string, a handle or a byte array; any other type throws.
              switch (index1)
              {
                  case MiviTro.Professional.Constants.VdConstXPropType.PropString:
                        xprop.PropValue = (object)stream.ReadASCIIChars((int)num1);
                        break;
                    case MiviTro.Professional.Constants.VdConstXPropType.TypeHandle:
                        xprop.PropValue = (object)new MiviTro.Professional.vdObjects.vdHandle(stream.ReadASCIIChars((int)num1));
                        break;
                    case MiviTro.Professional.Constants.VdConstXPropType.PropByteArray:
                      MiviTro.Geometry.ByteArray byteArray = new MiviTro.Geometry.ByteArray();
                        // Reads the bytes one at a time, exactly as many as the stored size; a
                        // size of zero gives an empty array.
                        for (int index2 = 0; index2 < (int)num1; ++index2)
                        byteArray.AddItem(stream.ReadByte());
                    xprop.PropValue = (object)byteArray;
                        break;
                    default:
                        throw new Exception("Stream Reader error.");
                }
            }
            return xprop;
        }
        #endregion








    }
}
