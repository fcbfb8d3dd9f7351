/*
 * Serializes a drawing document and its tables, entities and settings into a binary stream through
 * a vdfWriter, with one overloaded static Write per object type. Write(vdfWriter, vdDocument,
 * bool) drives the whole save. It binds the document to the stream, writes an optional file header
 * and sets the string encoding from the drawing code page. It then writes palette, images, units,
 * table records, blocks, model entities, lights and layouts in a fixed order that the byte layout
 * depends on. Table writers count the undeleted items, write that count, then write each item,
 * usually behind an ObjectCode; entity types with no code are exploded into simpler figures until
 * every figure has one.
 */
using System;
using System.Collections.Generic;

using System.IO;
using System.Drawing;

using MiviTro.Professional.Constants;

using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.Serialize;
using MiviTro.Geometry;
using MiviTro.Render;
using MiviTro.DrawElements;

namespace OpenVDF
{
    /// <summary>
    /// Holds only static methods; the stream argument carries all state between calls, including
    /// the document bound by the vdDocument overload, which later handle and line-type writes read
    /// from.
    /// </summary>
    public class StreamWriter
    {
        /// <summary>
        /// Maps a figure to the ObjectCode written before its body. The first matching test wins,
        /// so attribute definitions and attributes are tested before vdText. Anything unmatched
        /// returns COD_UNKNOWN, which the entity writer treats as a request to explode the figure.
        /// Dimensions get their own code only while the stream's ExplodeDimensions flag is off;
        /// with it on they fall through to COD_UNKNOWN and are exploded.
        /// </summary>
        public static ObjectCode FigureCode(vdfWriter stream, vdFigure fig)
        {
            if (fig is vd3DFace) return ObjectCode.COD_3DFACE;
            if (fig is vdArc) return ObjectCode.COD_ARC;
            if (fig is vdAttribDef) return ObjectCode.COD_ATTRIB;
            if (fig is vdAttrib) return ObjectCode.COD_ATTRIB;
            if (fig is vdCircle) return ObjectCode.COD_CIRCLE;
            if (fig is vdEllipse) return ObjectCode.COD_ELLIPSE;
            if (fig is vdImage) return ObjectCode.COD_IMAGE;
            if (fig is vdInsert) return ObjectCode.COD_INSERT;
            if (fig is vdLine) return ObjectCode.COD_LINE;
            if (fig is vdPoint) return ObjectCode.COD_POINT;
            if (fig is vdPolyface) return ObjectCode.COD_POLYFACE;
            if (fig is vdPolyhatch) return ObjectCode.COD_POLYHATCH;
            if (fig is vdPolyline) return ObjectCode.COD_POLYLINE;
            if (fig is vdRect) return ObjectCode.COD_RECT;
            if (fig is vdText) return ObjectCode.COD_TEXT;
            if (fig is vdViewport) return ObjectCode.COD_VIEWPORT;
            if (fig is vdDimension && !stream.ExplodeDimensions) return ObjectCode.COD_DIMENSION;
            return ObjectCode.COD_UNKNOWN;
        }

        // if there are entities that can not re saved due incomppatibility between 7.0 and 6.0 replace them 
        // with exploded ones which are supported
        private static void getSupportedEntities(vdfWriter stream, vdEntities inentities, ref vdEntities outentities)
        {
            // try to explode again the exploded entities can't be exploded due to compatibility.
            while (getSupportedEntities1(stream, inentities, ref outentities) > 0)
            {
                // Each pass that exploded at least one figure feeds its output back in as the next
                // input, so exploded pieces that still have no code are exploded again. Example: a
                // figure that explodes into three lines returns 3; the next pass copies the three
                // lines, returns 0 and ends the loop with them in outentities.
                inentities = outentities;
                // Cleared so the next pass allocates a fresh collection instead of appending to
                // the one it is now reading from.
                outentities = null;
            }
        }

        /// <summary>
        /// Performs one remapping pass. It skips deleted figures, copies figures with a known code
        /// into outentities, and replaces each unknown figure with the figures its Explode returns;
        /// an unknown figure whose Explode returns null is left out entirely. The return value
        /// counts only figures added by exploding, and that count decides whether the caller runs
        /// another pass.
        /// </summary>
        private static int getSupportedEntities1(vdfWriter stream, vdEntities inentities, ref vdEntities outentities)
        {
            int cnt = 0;

            // Each pass is entered with null because the caller resets the reference, so every
            // pass fills a new collection.
            if (outentities == null)
                outentities = new vdEntities();

            foreach (vdFigure f in inentities)
            {
                // Deleted figures are dropped here, so neither the written count nor the body loop
                // in the entity writer sees them.
                if (f.Deleted)
                    continue;

                if (FigureCode(stream, f) == ObjectCode.COD_UNKNOWN)
                {
                    // The exploded pieces are added and counted without checking their own codes;
                    // a later pass handles any piece that is still unknown.
                    vdEntities ent = f.Explode();
                    if (ent != null)
                    {
                        foreach (vdFigure f2 in ent)
                        {
                            outentities.AddItem(f2);
                            cnt++;
                        }
                    }
                }
                else
                    outentities.AddItem(f);
            }

            return cnt;
        }

        // called only for custom properties
        internal static VdConstXPropType getXpropType(vdXProperty prop)
        {
            // Chooses the stored type tag from the runtime type of the value, and for doubles and
            // points also from TransformID; the tag decides the payload layout in
            // Write(vdXProperty).
            if (prop.PropValue is string) return VdConstXPropType.vdConstXPropString;
            // All three integer widths share the Int32 tag; the writer later converts the value
            // through int.Parse on its text form.
            if (prop.PropValue is int || prop.PropValue is short || prop.PropValue is long) return VdConstXPropType.vdConstXPropInt32;
            if (prop.PropValue is vdHandle) return VdConstXPropType.vdConstXPropBinary;
            if (prop.PropValue is ByteArray) return VdConstXPropType.vdConstXPropOpaque; // should never get here.
            else
                if (prop.PropValue is double)
            {
                // A double is tagged as a direction for ID_WCS_OCSDVECTOR, a coordinate for
                // ID_POINT, and a distance for any other TransformID.
                if (prop.TransformID == vdXProperty.TransformationType.ID_WCS_OCSDVECTOR) return VdConstXPropType.vdConstXPropDirection;
                else
                    if (prop.TransformID == vdXProperty.TransformationType.ID_POINT) return VdConstXPropType.vdConstXPropCoordinate;

                return VdConstXPropType.vdConstXPropDistance;
            }

            if (prop.PropValue is gPoint)
            {
                // Points map to U, V or S vectors for the three vector transform IDs and to a
                // world point for every other TransformID.
                if (prop.TransformID == vdXProperty.TransformationType.ID_VECTOR) return VdConstXPropType.vdConstXPropUVector;
                else
                    if (prop.TransformID == vdXProperty.TransformationType.ID_WCS3DVECTOR) return VdConstXPropType.vdConstXPropVVector;
                else
                    if (prop.TransformID == vdXProperty.TransformationType.ID_OCS3DVECTOR) return VdConstXPropType.vdConstXPropSVector;
                else return VdConstXPropType.vdConstXPropWPoint;
            }

            // Any other value type, including a null value, reaches this throw, which aborts the
            // save of the owning object.
            throw new Exception("Incorect property value in Xproperty object.");
        }

        /// <summary>
        /// Packs red into the low byte, green into the next byte and blue into the third, dropping
        /// alpha; for R=0x12, G=0x34, B=0x56 the result is 0x563412.
        /// </summary>
        private static uint RGBFromSystem(System.Drawing.Color color)
        {
            uint result = (uint)(
                color.R
                | (color.G << 8)
                | (color.B << 16));
            return result;
        }

        #region Saving funtions

        /// <summary>
        /// Writes the number of undeleted attributes, then each one behind COD_ATTRIB; both loops
        /// apply the same Deleted filter, so the count matches the records that follow.
        /// </summary>
        public static void Write(vdfWriter stream, vdAttribs obj)
        {
            int cnt = 0;
            foreach (vdAttrib entity in obj)
                if (!entity.Deleted) cnt++;

            stream.Write(cnt);
            foreach (vdAttrib entity in obj)
            {
                if (!entity.Deleted)
                {
                    stream.Write((int)ObjectCode.COD_ATTRIB);
                    Write(stream, entity);
                }
            }
        }
        /// <summary>
        /// Uses the same count-then-records layout. A failure inside a block is rethrown with the
        /// block name appended, and the original exception is kept as the inner one.
        /// </summary>
        public static void Write(vdfWriter stream, vdBlocks obj)
        {
            int cnt = 0;
            foreach (vdBlock entity in obj)
                if (!entity.Deleted) cnt++;

            stream.Write(cnt);
            foreach (vdBlock entity in obj)
                if (!entity.Deleted)
                {
                    stream.Write((int)ObjectCode.COD_BLOCK);
                    try
                    {
                        Write(stream, entity);
                    }
                    catch (Exception exc)
                    {
                        throw new Exception(exc.Message + "\nError saving Bolck with name:" + entity.Name, exc);
                    }
                }
        }

        /// <summary>
        /// Dimension styles follow the same layout, each record behind COD_DIMSTYLE.
        /// </summary>
        public static void Write(vdfWriter stream, vdDimstyles obj)
        {
            int cnt = 0;
            foreach (vdDimstyle entity in obj)
                if (!entity.Deleted) cnt++;

            stream.Write(cnt);

            foreach (vdDimstyle entity in obj)
                if (!entity.Deleted)
                {
                    stream.Write((int)ObjectCode.COD_DIMSTYLE);
                    Write(stream, entity);
                }
        }

        /// <summary>
        /// Remaps the collection first so every figure written has a code, then writes the remapped
        /// count followed by a code and a body per figure. The count therefore reflects exploded
        /// pieces, not the caller's original item count.
        /// </summary>
        public static void Write(vdfWriter stream, vdEntities obj)
        {
            vdEntities remaped = null;
            getSupportedEntities(stream, obj, ref remaped);

            stream.Write(remaped.Count);

            foreach (vdFigure entity in remaped)
            {
                // The code is computed again on the remapped figure, and the switch below casts
                // the figure to the type matching that code.
                ObjectCode oCode = FigureCode(stream, entity);
                stream.Write((int)oCode);
                try
                {
                    switch (oCode)
                    {
                        case (ObjectCode.COD_ARC): Write(stream, entity as vdArc); break;
                        case (ObjectCode.COD_ATTRIB): Write(stream, entity as vdAttribDef); break;
                        case (ObjectCode.COD_CIRCLE): Write(stream, entity as vdCircle); break;
                        case (ObjectCode.COD_INSERT): Write(stream, entity as vdInsert); break;
                        case (ObjectCode.COD_LINE): Write(stream, entity as vdLine); break;
                        case (ObjectCode.COD_POLYLINE): Write(stream, entity as vdPolyline); break;
                        case (ObjectCode.COD_TEXT): Write(stream, entity as vdText); break;
                        case (ObjectCode.COD_ELLIPSE): Write(stream, entity as vdEllipse); break;
                        case (ObjectCode.COD_RECT): Write(stream, entity as vdRect); break;
                        case (ObjectCode.COD_IMAGE): Write(stream, entity as vdImage); break;
                        case (ObjectCode.COD_DIMENSION): Write(stream, entity as vdDimension); break;
                        case (ObjectCode.COD_POINT): Write(stream, entity as vdPoint); break;
                        case (ObjectCode.COD_3DFACE): Write(stream, entity as vd3DFace); break;
                        case (ObjectCode.COD_POLYFACE): Write(stream, entity as vdPolyface); break;
                        case (ObjectCode.COD_POLYHATCH): Write(stream, entity as vdPolyhatch); break;
                        case (ObjectCode.COD_VIEWPORT): Write(stream, entity as vdViewport); break;
                        case (ObjectCode.COD_UNKNOWN): break;
                        default: throw new Exception("Stream vdEntities Writer error.");
                    }
                }
                catch (Exception exc)
                {
                    // The rethrown message names the figure's handle and runtime type so the
                    // failing entity can be found in the drawing.
                    throw new Exception(exc.Message + "\nError saving entity with handle:" + entity.Handle + " - typeof(" + entity.GetType().ToString() + ")");
                }
            }
        }
        /// <summary>
        /// Hatch patterns are keyed by a 32-wide ANSI name instead of an object code, and the name
        /// comes before the pattern body.
        /// </summary>
        public static void Write(vdfWriter stream, vdHatchPatterns obj)
        {
            int cnt = 0;
            foreach (vdHatchPattern entity in obj)
                if (!entity.Deleted) cnt++;

            stream.Write(cnt);
            foreach (vdHatchPattern entity in obj)
                if (!entity.Deleted)
                {
                    stream.WriteAnsiString(entity.Name, 32);
                    Write(stream, entity);
                }
        }
        /// <summary>
        /// Image definitions carry neither an object code nor a name prefix; each record starts
        /// with its file name.
        /// </summary>
        public static void Write(vdfWriter stream, vdImages obj)
        {
            int cnt = 0;
            foreach (vdImageDef entity in obj)
                if (!entity.Deleted) cnt++;

            stream.Write(cnt); foreach (vdImageDef entity in obj)
                if (!entity.Deleted)
                    Write(stream, entity);
        }

        /// <summary>
        /// Layers use the count-then-records layout, each record behind COD_LAYER.
        /// </summary>
        public static void Write(vdfWriter stream, vdLayers obj)
        {
            int cnt = 0;
            foreach (vdLayer entity in obj)
                if (!entity.Deleted) cnt++;

            stream.Write(cnt);
            foreach (vdLayer entity in obj)
                if (!entity.Deleted)
                {
                    stream.Write((int)ObjectCode.COD_LAYER);
                    Write(stream, entity);
                }
        }

        /// <summary>
        /// Layouts use the same layout behind COD_LAYOUT; each layout record also carries its own
        /// entities.
        /// </summary>
        public static void Write(vdfWriter stream, vdLayouts obj)
        {
            int cnt = 0;
            foreach (vdLayout entity in obj)
                if (!entity.Deleted) cnt++;

            stream.Write(cnt);
            foreach (vdLayout entity in obj)
                if (!entity.Deleted)
                {
                    stream.Write((int)ObjectCode.COD_LAYOUT);
                    Write(stream, entity);
                }
        }

        /// <summary>
        /// The default light is always written first, outside the count. The count and records of
        /// the remaining undeleted lights follow, and ReferenceEquals keeps the default out of both
        /// loops so it is never written twice.
        /// </summary>
        public static void Write(vdfWriter stream, vdLights obj)
        {
            Write(stream, obj.Default);

            int cnt = 0;
            foreach (vdLight entity in obj)
                if (!ReferenceEquals(entity,obj.Default) && !entity.Deleted) cnt++;

            stream.Write(cnt);
            foreach (vdLight entity in obj)
                if (!ReferenceEquals(entity, obj.Default) && !entity.Deleted)
                    Write(stream, entity);
        }
        /// <summary>
        /// Writes every undeleted line type as a fixed-size record: segment count, a 512-wide name
        /// and comment, padding, exactly 30 segment slots and the overall length.
        /// </summary>
        public static void Write(vdfWriter stream, vdLineTypes obj)
        {
            int cnt = 0;
            foreach (vdLineType entity in obj)
                if (!entity.Deleted) cnt++;

            stream.Write(cnt);
            int shapeNames = 0;
            int spash2 = 0;

            // The returned value is multiplied by 30 below, once per segment slot. The ref
            // argument receives the number of zero pad bytes written inside each slot.
            int segtypesize = vdfReader.GetStructAddMemSize(174, ref shapeNames);
            // The 512 * 2 term matches the two 512-wide strings written per record, and the 30
            // matches the slot count; the second call turns this total into spash2, the pad
            // written after the comment.
            int totalsegments = segtypesize * 30 + 4 + 512 * 2 + 8;
            vdfReader.GetStructAddMemSize(totalsegments, ref spash2);

            foreach (vdLineType entity in obj)
            {
                if (entity.Deleted) continue;

                stream.Write(entity.Segments.Count);
                stream.WriteAnsiString(entity.Name, 512);
                stream.WriteAnsiString(entity.Comment, 512);

                // Zero padding after the two strings, sized by the second helper call.
                for (int i2 = 0; i2 < spash2; i2++)stream.Write((byte)0);

                int cntt = 0;
                foreach (LineTypeSegment segment in entity.Segments)
                {
                    stream.Write(segment.DashLen);
                    // Two zero bytes between the dash length and the flag take space that this
                    // writer does not fill.
                    stream.Write((byte)0);
                    stream.Write((byte)0);
                    stream.Write((short)segment.Flag);
                    stream.Write((short)segment.Shapenumber);

                    // Each slot reserves shapeNames zero bytes here, so every slot has the same
                    // size whatever the shape data.
                    for (int i2 = 0; i2 < shapeNames; i2++) stream.Write((byte)0);
                    stream.Write(segment.ShapeScale);
                    stream.Write(segment.ShapeRotation);
                    stream.Write(segment.ShapeOffsetX);
                    stream.Write(segment.ShapeOffsetY);
                    stream.WriteAnsiString(segment.shapefontfilename, 64);
                    stream.WriteAnsiString(segment.ShapeText, 64);

                    cntt++;
                    // Stops after the 30th segment: a line type with 32 segments stores its first
                    // 30, and the filler loop then runs zero times.
                    if (cntt == 30) break;
                }

                // Fills the unused slots with zeros in the same field widths as a real segment; a
                // line type with 5 segments gets 25 filler slots.
                for (int i = cntt; i < 30; i++)
                {
                    stream.Write((double)0);
                    stream.Write((byte)0);
                    stream.Write((byte)0);
                    stream.Write((short)0);
                    stream.Write((short)0);
                    for (int i2 = 0; i2 < shapeNames; i2++) stream.Write((byte)0);

                    stream.Write((double)0);
                    stream.Write((double)0);
                    stream.Write((double)0);
                    stream.Write((double)0);
                    stream.WriteAnsiString("", 64);
                    stream.WriteAnsiString("", 64);
                }

                // The overall length closes the record after the 30 slots.
                stream.Write(entity.Segments.OverAllLength);
            }
        }

        /// <summary>
        /// Section clips use the count-then-records layout with no object code per record.
        /// </summary>
        public static void Write(vdfWriter stream, vdSectionClips obj)
        {
            int cnt = 0;
            foreach (vdSectionClip entity in obj)
                if (!entity.Deleted) cnt++;

            stream.Write(cnt);
            foreach (vdSectionClip entity in obj)
                if (!entity.Deleted)
                    Write(stream, entity);
        }

        /// <summary>
        /// Text styles use the same layout, each record behind COD_TEXTSTYLE.
        /// </summary>
        public static void Write(vdfWriter stream, vdTextstyles obj)
        {
            int cnt = 0;
            foreach (vdTextstyle entity in obj)
                if (!entity.Deleted) cnt++;

            stream.Write(cnt);
            foreach (vdTextstyle entity in obj)
                if (!entity.Deleted)
                {
                    stream.Write((int)ObjectCode.COD_TEXTSTYLE);
                    Write(stream, entity);
                }
        }
        /// <summary>
        /// Writes extended properties after a count, each behind COD_XPROPERTY. Figure writers call
        /// this after setting derived properties such as the fill transparency, so those values are
        /// included.
        /// </summary>
        public static void Write(vdfWriter stream, vdXProperties obj)
        {
            int cnt = 0;
            foreach (vdXProperty entity in obj)
                if (!entity.Deleted) cnt++;

            stream.Write(cnt);
            foreach (vdXProperty entity in obj)
                if (!entity.Deleted)
                {
                    stream.Write((int)ObjectCode.COD_XPROPERTY);
                    Write(stream, entity);
                }
        }

        /// <summary>
        /// WriteFigure supplies the shared header; then the edge visibility mask and exactly four
        /// vertices follow, so VertexList must hold at least four points.
        /// </summary>
        public static void Write(vdfWriter stream, vd3DFace obj)
        {
            WriteFigure(stream, obj);

            stream.Write((short)obj.EdgeVisibility);
            stream.Write(obj.VertexList[0]);
            stream.Write(obj.VertexList[1]);
            stream.Write(obj.VertexList[2]);
            stream.Write(obj.VertexList[3]);
        }

        public static void Write(vdfWriter stream, vdArc obj)
        {
            // A fill transparency other than 255 is copied into the VD_SOLID_FILL_TRANSP extended
            // property, reusing that property when it exists. This must come before WriteCurve
            // because the header ends with the extended properties. The figure's own XProperties
            // collection is changed as a side effect.
            if (obj.HatchProperties != null && obj.HatchProperties.Solid2dTransparency != 255)
            {
                vdXProperty prop = obj.XProperties.FindName("VD_SOLID_FILL_TRANSP");
                if (prop == null) prop = obj.XProperties.Add("VD_SOLID_FILL_TRANSP");
                prop.PropValue = obj.HatchProperties.Solid2dTransparency;
            }

            // Center, radius and the two angles follow the curve header, then the hatch block,
            // which falls back to defaults when HatchProperties is null.
            WriteCurve(stream, obj);
            stream.Write(obj.Center);
            stream.Write(obj.Radius);
            stream.Write(obj.StartAngle);
            stream.Write(obj.EndAngle);
            Write(stream, obj.HatchProperties);
        }
        /// <summary>
        /// Attribute records reuse the text layout and append the visibility flag as an int, the
        /// tag, an empty string in the slot where attribute definitions store their prompt, and the
        /// value, so both attribute kinds share one layout.
        /// </summary>
        public static void Write(vdfWriter stream, vdAttrib obj)
        {
            Write(stream, (vdText)obj);
            stream.Write((obj.InVisibleMode ? 1 : 0));
            stream.WriteUNICODEString(obj.TagString);
            stream.WriteUNICODEString("");
            stream.WriteUNICODEString(obj.ValueString);
        }

        public static void Write(vdfWriter stream, vdAttribDef obj)
        {
            Write(stream, (vdText)obj);
            // A value of 1 means invisible; the prompt string written next fills the slot that
            // attribute records leave empty.
            stream.Write((obj.InVisibleMode ? 1 : 0));
            stream.WriteUNICODEString(obj.TagString);
            stream.WriteUNICODEString(obj.PromptString);
            stream.WriteUNICODEString(obj.ValueString);
        }

        public static void Write(vdfWriter stream, vdCircle obj)
        {
            // The transparency step repeats the arc's, so the value lands in the extended
            // properties that WriteCurve writes.
            if (obj.HatchProperties != null && obj.HatchProperties.Solid2dTransparency != 255)
            {
                vdXProperty prop = obj.XProperties.FindName("VD_SOLID_FILL_TRANSP");
                if (prop == null) prop = obj.XProperties.Add("VD_SOLID_FILL_TRANSP");
                prop.PropValue = obj.HatchProperties.Solid2dTransparency;
            }

            WriteCurve(stream, obj);
            stream.Write(obj.Center);
            stream.Write(obj.Radius);
            Write(stream, obj.HatchProperties);
        }

        /// <summary>
        /// Dimensions write the common header inline instead of calling WriteCurve or WriteFigure,
        /// with a zero double in the slot WriteCurve uses for thickness. A packed mix of values,
        /// zero gaps and fixed-width strings follows, and its order and widths must not change.
        /// </summary>
        public static void Write(vdfWriter stream, vdDimension obj)
        {
            stream.Write((short)obj.LineWeight);
            stream.Write(obj.LineTypeScale);
            stream.Write(obj.ExtrusionVector);

            // Only VISIBLE maps to 1; every other visibility value is stored as 2.
            stream.Write((short)(obj.visibility == vdFigure.VisibilityEnum.VISIBLE ? 1 : 2));

            stream.WriteUNICODEString(obj.URL);
            stream.WriteUNICODEString(obj.ToolTip);
            stream.WriteUNICODEString(obj.Label);
            // Writing the handle also advances the document progress meter, so stream.Document
            // must already be set.
            Write(stream, obj.Handle);

            stream.Write(obj.PenWidth);

            Write(stream, obj.PenColor);

            Write(stream, obj.LineType);
            stream.Write((double)0x00); // segment 
            stream.WriteUNICODEString((obj.Layer).Name);

            Write(stream, obj.XProperties);

            // The dimension type is combined with bit 0x80 when the text is not at its default
            // position; a type value of 2 with moved text becomes 0x82.
            int dimmbits = (int)obj.dimType;
            if (!obj.UsingDefaultTextPosition) dimmbits |= 0x80;
            stream.Write(dimmbits);
            stream.Write((obj.Rotation));
            stream.Write((obj.DefPoint1));
            stream.Write((obj.DefPoint2));
            stream.Write((obj.DefPoint3));
            stream.Write((obj.DefPoint4));
            stream.Write((obj.TextPosition));
            stream.Write((obj.LinePosition));
            stream.WriteUNICODEString((obj.dimText));
            stream.WriteUNICODEString((obj.Style.Name));
            stream.Write((obj.DimOverwriteValue));
            // Four zero bytes fill a gap in the fixed layout between the overwrite value and the
            // scale factor.
            stream.WriteZeroBytes(4);
            stream.Write((obj.ScaleFactor));
            stream.Write((obj.ArrowSize));
            stream.Write((obj.TextHeight));
            stream.Write((obj.TextDist));
            stream.Write((short)0x00); // gapwidth set to be zero.
            stream.Write((short)obj.TextVerJust);
            stream.Write((short)obj.TextHorRotation);
            // Text, extension-line and dimension-line colors are stored as shorts through
            // OldColorIndex, unlike the int color writes used elsewhere.
            stream.Write((short)obj.TextColor.OldColorIndex);
            stream.Write((short)obj.ExtLineColor.OldColorIndex);
            // Six zero bytes after the two color indices keep the next fields at their fixed
            // offsets.
            stream.WriteZeroBytes(6);
            stream.Write(obj.ExtLineDist1);
            stream.Write(obj.ExtLineDist2);
            stream.Write((short)((obj.ExtLineVisible) ? 1 : 0));
            stream.Write(obj.DecimalPrecision);
            stream.Write((short)0);
            stream.Write((short)0);
            stream.Write(obj.LinearScaleFactor);
            stream.Write((short)((obj.LineIsInvisible) ? 1 : 0));
            stream.Write((short)obj.DimLunit);
            stream.Write((short)obj.DimAunit);
            stream.Write(obj.DimAdec);
            stream.Write((byte)((obj.DimTol) ? 1 : 0));
            stream.WriteZeroBytes(7);
            stream.Write(obj.DimTp);
            // The arrow block name goes in a 512-wide field, with an empty string when no arrow
            // block is set.
            stream.WriteAnsiString(obj.ArrowBlock != null ? (obj.ArrowBlock).Name : "", 512);
            stream.Write((int)obj.DimZin);
            stream.Write((int)obj.DimaZin);
            stream.Write((obj.DimTm));
            stream.Write((short)obj.DimLineColor.OldColorIndex);
            stream.WriteZeroBytes(6);
            // PostString occupies a 255-wide field, followed by one zero byte that ends the
            // record.
            stream.WriteAnsiString(obj.PostString, 255);
            stream.Write((byte)0x00);
        }


        public static void Write(vdfWriter stream, vdEllipse obj)
        {
            // Ellipse fill transparency is copied to the extended property before the header, for
            // the same reason as in the arc writer.
            if (obj.HatchProperties != null && obj.HatchProperties.Solid2dTransparency != 255)
            {
                vdXProperty prop = obj.XProperties.FindName("VD_SOLID_FILL_TRANSP");
                if (prop == null) prop = obj.XProperties.Add("VD_SOLID_FILL_TRANSP");
                prop.PropValue = obj.HatchProperties.Solid2dTransparency;
            }

            WriteCurve(stream, obj);
            stream.Write(obj.Center);

            // The geometry follows the center as major angle, the two axis lengths, then the start
            // and end angles.
            stream.Write(obj.MajorAngle);
            stream.Write(obj.MajorLength);
            stream.Write(obj.MinorLength);

            stream.Write(obj.StartAngle);
            stream.Write(obj.EndAngle);
            Write(stream, obj.HatchProperties);
        }

        public static void Write(vdfWriter stream, vdImage obj)
        {
            // Images write the header inline with a zero double in the thickness slot, then
            // placement, the hatch block and data from the linked image definition.
            stream.Write((short)obj.LineWeight);
            stream.Write(obj.LineTypeScale);
            stream.Write(obj.ExtrusionVector);

            stream.Write((short)((obj.visibility == vdFigure.VisibilityEnum.VISIBLE) ? 1 : 2));
            stream.WriteUNICODEString(obj.URL);
            stream.WriteUNICODEString(obj.ToolTip);
            stream.WriteUNICODEString(obj.Label);
            Write(stream, obj.Handle);

            stream.Write(obj.PenWidth);

            Write(stream, obj.PenColor);
            Write(stream, obj.LineType);
            stream.Write((double)0x00); // srgementation
            stream.WriteUNICODEString(obj.Layer.Name);

            Write(stream, obj.XProperties);

            stream.Write(obj.InsertionPoint);
            stream.Write(obj.Rotation);
            stream.Write(obj.Width);
            stream.Write(obj.Height);
            Write(stream, obj.HatchProperties);

            // The file name goes through the plain string Write overload, not WriteUNICODEString
            // as in most other string fields; ImageDefinition must be non-null here.
            stream.Write(obj.ImageDefinition.FileName);
            stream.Write((short)obj.Display);
            stream.Write(obj.ImageScale);
            // The definition's width and height are widened to double before writing.
            stream.Write((double)obj.ImageDefinition.Width);
            stream.Write((double)obj.ImageDefinition.Height);    // height

            stream.Write(obj.ClipBoundary);
        }
        public static void Write(vdfWriter stream, vdInsert obj)
        {
            // Inserts refer to their block by name. The document writer lists every block name
            // ahead of the model and layouts, so the name written below matches an earlier entry.
            stream.Write((short)obj.LineWeight);
            stream.Write(obj.LineTypeScale);
            stream.Write(obj.ExtrusionVector);

            stream.Write((short)((obj.visibility == vdFigure.VisibilityEnum.VISIBLE) ? 1 : 2));
            stream.WriteUNICODEString(obj.URL);
            stream.WriteUNICODEString(obj.ToolTip);
            stream.WriteUNICODEString(obj.Label);
            Write(stream, obj.Handle);

            stream.Write(obj.PenWidth);     	// Pen Width
            Write(stream, obj.PenColor);  	// Line Color 
            Write(stream, obj.LineType);  	// Line Type
            stream.Write((double)0x00);     	// Progressive, not supported in this release
            stream.WriteUNICODEString(obj.Layer.Name);
            Write(stream, obj.XProperties);

            stream.WriteUNICODEString((obj.Block).Name); // should allready exist.
            stream.Write((obj.InsertionPoint));
            stream.Write(obj.Rotation);
            stream.Write(obj.Xscale);
            stream.Write(obj.Yscale);
            stream.Write(obj.Zscale);
            // Row and column counts are narrowed to shorts.
            stream.Write((short)(obj.Rows));
            stream.Write((short)(obj.Columns));
            stream.Write(obj.RowDist);
            stream.Write(obj.ColumnDist);
            // Attached attributes follow as a counted list, each behind COD_ATTRIB.
            Write(stream, obj.Attributes);
        }

        public static void Write(vdfWriter stream, vdLight obj)
        {
            // Converts the light into a fixed set of lighting parameters after a 32-wide name and
            // an enable byte: four-component position, ambient and two diffuse arrays, a spot
            // direction and five scalars.
            stream.WriteAnsiString(obj.Name, 32);
            stream.Write((obj.Enable) ? (byte)1 : (byte)0);

            DoubleArray position = new DoubleArray(4);
            DoubleArray ambient = new DoubleArray(4);
            DoubleArray diffuse = new DoubleArray(4);
            Vector spotDirection = new Vector();

            double spotExponent = 0;
            double spotAngle = 0;
            double const_attenuation = 1;
            double lin_attenuation = 0;
            double quad_attenuation = 0;

            // Ambient alpha is always 1. The grey level steps with Intensity from 0 at MIN through
            // 0.25, 0.5 and 0.75 to 1 at MAX, and a value outside these cases leaves it at 0.
            ambient[3] = 1;
            switch (obj.Intensity)
            {
                case vdLight.LightIntensity.MIN: ambient[2] = ambient[1] = ambient[0] = 0d; break;
                case vdLight.LightIntensity.MEDIUM1: ambient[2] = ambient[1] = ambient[0] = 0.25d; break;
                case vdLight.LightIntensity.MEDIUM2: ambient[2] = ambient[1] = ambient[0] = 0.5d; break;
                case vdLight.LightIntensity.MEDIUM3: ambient[2] = ambient[1] = ambient[0] = 0.75d; break;
                case vdLight.LightIntensity.MAX: ambient[2] = ambient[1] = ambient[0] = 1d; break;
            }
            Color color = obj.color;
            // Diffuse channels are the light color scaled to the range 0 to 1, so a red channel of
            // 51 gives 0.2.
            diffuse[0] = color.R / 255d;
            diffuse[1] = color.G / 255d;
            diffuse[2] = color.B / 255d;
            diffuse[3] = 1d;

            // Parallel lights store their direction with a fourth component of 0; point and other
            // lights store their position with 1.
            if (obj.TypeOfLight == vdLight.LightType.vdLightParallel)
            {
                position[0] = ((gPoint)obj.Direction).x;
                position[1] = ((gPoint)obj.Direction).y;
                position[2] = ((gPoint)obj.Direction).z;
                position[3] = 0d;

            }
            else
                if (obj.TypeOfLight == vdLight.LightType.vdLightPoint)
                {
                    position[0] = obj.Position.x;
                    position[1] = obj.Position.y;
                    position[2] = obj.Position.z;
                    position[3] = 1d;
                    // Point lights get a spread of 180 and keep the zero spot direction; any other
                    // non-parallel type uses its own spot angle and direction.
                    spotAngle = 180d;
                }
                else
                {
                    position[0] = obj.Position.x;
                    position[1] = obj.Position.y;
                    position[2] = obj.Position.z;
                    position[3] = 1d;
                    spotAngle = obj.SpotAngle;
                    spotDirection = new Vector(obj.SpotDirection);
                }

            stream.Write(position, 4);
            stream.Write(ambient, 4);
            stream.Write(diffuse, 4);
            // The diffuse array is written twice, so the second four-value slot repeats the light
            // color.
            stream.Write(diffuse, 4);
            stream.Write(spotDirection);
            // The spot exponent is fixed at 0 and attenuation at constant 1, linear 0 and
            // quadratic 0, whatever the light's settings.
            stream.Write(spotExponent);
            stream.Write(spotAngle);
            stream.Write(const_attenuation);
            stream.Write(lin_attenuation);
            stream.Write(quad_attenuation);
        }

        public static void Write(vdfWriter stream, vdLine obj)
        {
            // Lines need only the curve header and their two end points.
            WriteCurve(stream, obj);
            stream.Write(obj.StartPoint);
            stream.Write(obj.EndPoint);
        }

        public static void Write(vdfWriter stream, vdPoint obj)
        {
            // Points write the header inline, with a zero double where WriteCurve puts thickness,
            // and then only their insertion point.
            stream.Write((short)obj.LineWeight);
            stream.Write((obj.LineTypeScale));
            stream.Write((obj.ExtrusionVector));

            stream.Write((short)((obj.visibility == vdFigure.VisibilityEnum.VISIBLE) ? 1 : 2));
            stream.WriteUNICODEString(obj.URL);
            stream.WriteUNICODEString(obj.ToolTip);
            stream.WriteUNICODEString(obj.Label);
            Write(stream, obj.Handle);

            stream.Write(obj.PenWidth);
            Write(stream, obj.PenColor);
            Write(stream, obj.LineType);
            stream.Write((double)0x00); // srgementation
            stream.WriteUNICODEString(obj.Layer.Name);

            Write(stream, obj.XProperties);

            stream.Write(obj.InsertionPoint);

        }

        public static void Write(vdfWriter stream, vdPolyface obj)
        {
            WriteFigure(stream, obj);
            // After the header and the vertices, a copy of the face list is written in which every
            // fifth entry, at indexes 4, 9, 14 and so on, is adjusted.
            stream.Write(obj.VertexList);

            Int32Array tmp = new Int32Array();
            tmp.AddRange(obj.FaceList);
            // Within each group of five, -1 in the last entry becomes 0 and any other value is
            // raised by one; the list [1,2,3,4,-1,5,6,7,8,2] is written as [1,2,3,4,0,5,6,7,8,3].
            for (int i = 4; i < tmp.Count; i += 5)
            {
                if (tmp[i] == -1) tmp[i] = 0;
                else tmp[i] = tmp[i] + 1;
            }
            stream.Write(tmp);
        }

        public static void Write(vdfWriter stream, vdPolyhatch obj)
        {
            // Transparency is copied to the extended property before the inline header, whose last
            // field is the extended properties list.
            if (obj.HatchProperties != null && obj.HatchProperties.Solid2dTransparency != 255)
            {
                vdXProperty prop = obj.XProperties.FindName("VD_SOLID_FILL_TRANSP");
                if (prop == null) prop = obj.XProperties.Add("VD_SOLID_FILL_TRANSP");
                prop.PropValue = obj.HatchProperties.Solid2dTransparency;
            }

            stream.Write((short)obj.LineWeight);
            stream.Write((obj.LineTypeScale));
            stream.Write((obj.ExtrusionVector));

            stream.Write((short)((obj.visibility == vdFigure.VisibilityEnum.VISIBLE) ? 1 : 2));
            stream.WriteUNICODEString(obj.URL);
            stream.WriteUNICODEString(obj.ToolTip);
            stream.WriteUNICODEString(obj.Label);
            Write(stream, obj.Handle);

            stream.Write(obj.PenWidth);

            Write(stream, obj.PenColor);
            Write(stream, obj.LineType);
            // Unlike the other inline headers, this slot carries the polyhatch's Thickness.
            stream.Write((double)obj.Thickness); // segment
            stream.WriteUNICODEString(obj.Layer.Name);
            Write(stream, obj.XProperties);

            // Each boundary loop is stored as sampled points rather than as curves, preceded by
            // the loop count.
            stream.Write(obj.PolyCurves.Count);

            foreach (vdCurves curves in obj.PolyCurves)
            {
                gPoints points = new gPoints();
                foreach (vdCurve curve in curves)
                {
                    // Every curve of the loop is sampled with GetSamplePoints(64, 0), and the
                    // results are joined in order into one point list.
                    points.AddRange(curve.GetSamplePoints(64, 0));
                }

                // The point count is written as a short, so a loop with more than 32767 points is
                // cut to its first 32767 points, matching the count written.
                int pointsLeft = Math.Min(points.Count, short.MaxValue);
                stream.Write((short)pointsLeft);
                foreach (gPoint point in points)
                {
                    if (pointsLeft-- == 0) break;
                    stream.Write((point));
                    // Each point is followed by a zero double.
                    stream.Write((double)0);
                }

                // A constant int 1 closes each loop record.
                stream.Write(1);
            }

            // The hatch block comes after all the loops.
            Write(stream, obj.HatchProperties);
        }

        public static void Write(vdfWriter stream, vdPolyline obj)
        {
            // Same transparency step as the other filled curves, done before WriteCurve writes the
            // extended properties.
            if (obj.HatchProperties != null && obj.HatchProperties.Solid2dTransparency != 255)
            {
                vdXProperty prop = obj.XProperties.FindName("VD_SOLID_FILL_TRANSP");
                if (prop == null) prop = obj.XProperties.Add("VD_SOLID_FILL_TRANSP");
                prop.PropValue = obj.HatchProperties.Solid2dTransparency;
            }

            WriteCurve(stream, obj);
            // The spline flag and the polyline flag come before the fill data.
            stream.Write((int)obj.SPlineFlag);
            stream.Write((short)obj.Flag);
            vdHatchProperties hatchprop = obj.HatchProperties;
            // A missing HatchProperties is replaced by a default instance, so the fill fields are
            // written in every case.
            if (hatchprop == null) hatchprop = new vdHatchProperties();

            // FillMode is the low part of the mask, and 0x40 is added when the boundary is hidden;
            // fill mode value 1 with DrawBoundary false gives 0x41.
            int pmask = (int)hatchprop.FillMode;
            if (!hatchprop.DrawBoundary) pmask += 0x40;
            stream.Write((short)pmask);
            Write(stream, hatchprop.FillColor);
            Write(stream, hatchprop.FillBkColor);

            // The name field holds the hatch block name for block fills that have a block, the
            // image file name for image fills that have an image, otherwise the pattern name, and
            // an empty string when none applies.
            if (hatchprop.FillMode == VdConstFill.VdFillModeHatchBlock && hatchprop.HatchBlock != null) stream.WriteUNICODEString(hatchprop.HatchBlock.Name);
            else
                if (hatchprop.FillMode == VdConstFill.VdFillModeHatchImage && hatchprop.HatchImage != null) stream.WriteUNICODEString(hatchprop.HatchImage.FileName);
                else
                    if (hatchprop.HatchPattern != null) stream.WriteUNICODEString(hatchprop.HatchPattern.Name);
                    else stream.WriteUNICODEString("");

            stream.Write(hatchprop.HatchScale);
            // Here the vertex list sits between the hatch scale and the hatch angle, so this
            // layout differs from the stand-alone vdHatchProperties writer and the two must be
            // kept apart.
            stream.Write(obj.VertexList);
            stream.Write(hatchprop.HatchAngle);
            Write(stream, hatchprop.HatchPattern);
        }

        public static void Write(vdfWriter stream, vdRect obj)
        {
            // Rectangles follow the curve pattern: transparency into the extended property, curve
            // header, insertion point, rotation, width, height and hatch block.
            if (obj.HatchProperties != null && obj.HatchProperties.Solid2dTransparency != 255)
            {
                vdXProperty prop = obj.XProperties.FindName("VD_SOLID_FILL_TRANSP");
                if (prop == null) prop = obj.XProperties.Add("VD_SOLID_FILL_TRANSP");
                prop.PropValue = obj.HatchProperties.Solid2dTransparency;
            }

            WriteCurve(stream, obj);
            stream.Write(obj.InsertionPoint);
            stream.Write(obj.Rotation);
            stream.Write(obj.Width);
            stream.Write(obj.Height);
            Write(stream, obj.HatchProperties);
        }
        public static void Write(vdfWriter stream, vdText text)
        {
            // Text writes the header inline with its Thickness in the double slot; both attribute
            // writers start with this same record.
            stream.Write((short)text.LineWeight);
            stream.Write(text.LineTypeScale);
            stream.Write(text.ExtrusionVector);

            stream.Write((short)((text.visibility == vdFigure.VisibilityEnum.VISIBLE) ? 1 : 2));
            stream.WriteUNICODEString(text.URL);
            stream.WriteUNICODEString(text.ToolTip);
            stream.WriteUNICODEString(text.Label);
            Write(stream, text.Handle);

            stream.Write(text.PenWidth);
            Write(stream, text.PenColor);
            Write(stream, text.LineType);
            stream.Write(text.Thickness);
            stream.WriteUNICODEString(text.Layer.Name);
            Write(stream, text.XProperties);

            stream.Write(text.InsertionPoint);
            stream.Write(text.Height);
            stream.Write(text.Rotation);
            stream.WriteUNICODEString(text.TextString);
            // Style must be set; only its name is stored, and the text style record itself is
            // written in the tables.
            stream.WriteUNICODEString(text.Style.Name);
            stream.Write((short)text.HorJustify);
            stream.Write((short)text.VerJustify);
            stream.Write((short)text.Flag);
            stream.Write(text.WidthFactor);
            stream.Write(text.AlignmentPoint);
        }
        public static void Write(vdfWriter stream, vdViewport obj)
        {
            // Viewports store size, a render mode code, the view as a position plus three
            // rotations, the clip object's handle, frozen layer names, section clips and a
            // background color.
            WriteFigure(stream, obj);

            stream.Write(obj.Center);
            stream.Write(obj.Width);
            stream.Write(obj.Height);

            // The render mode maps to a view-mode value; any mode not in the switch keeps
            // WIREFRAMEMODE.
            int ViewMode = (int)ViewModeValuesEnum.WIREFRAMEMODE;
            switch (obj.RenderMode)
            {
                case vdRender.Mode.Wire2d: ViewMode = (int)ViewModeValuesEnum.WIREFRAMEMODE; break;
                case vdRender.Mode.Wire3d: ViewMode = (int)ViewModeValuesEnum.HIDELINEMODE; break;
                case vdRender.Mode.Hide: ViewMode = (int)ViewModeValuesEnum.FLATSHADEDMODE; break;
                case vdRender.Mode.Shade: ViewMode = (int)ViewModeValuesEnum.GOURAUDSHADEDMODE; break;
                case vdRender.Mode.ShadeOn: ViewMode = (int)ViewModeValuesEnum.FLATSHADEDWITHWIREFRAMEMODE; break;
                case vdRender.Mode.Render: ViewMode = (int)ViewModeValuesEnum.TEXTURESHADEDMODE; break;
            }

            stream.Write(ViewMode);
            stream.Write((obj.ShowHidenEdges) ? 1 : 0);

            stream.Write(obj.ViewCenter);
            stream.Write(obj.ViewSize);
            double rx = 0;
            double ry = 0;
            double rz = 0;

            // Inverting the world-to-view matrix gives the model matrix whose offset and rotation
            // angles describe the view.
            Matrix ModelelMatrix = obj.World2ViewMatrix.GetInvertion();

            gPoint offset = ModelelMatrix.Offset;
            stream.Write(offset);

            MatrixProperties.getRotations(ModelelMatrix, out rx, out ry, out rz);
            // Rotations are written in the order z, x, y, not in the order getRotations returns
            // them.
            stream.Write(rz);
            stream.Write(rx);
            stream.Write(ry);

            // An empty handle is written when no clip object is set; writing it still advances the
            // progress meter.
            Write(stream, (obj.ClipObj != null) ? obj.ClipObj.Handle : new vdHandle());

            stream.Write(obj.FrozenLayerList.Count);
            foreach (string name in obj.FrozenLayerList)
                stream.WriteUNICODEString(name);

            Write(stream, obj.Sections);

            vdColor color = new vdColor();
            // An empty background color is stored as a ByLayer color, and any other as the
            // converted system color.
            if (vdRender.IsColorEmpty(obj.BkColorEx)) color.ByLayer = true;
            else color.FromSystemColor(obj.BkColorEx);

            Write(stream, color);
        }

        public static void Write(vdfWriter stream, vdColor obj)
        {
            // Colors are written as the single int that ToInt32 returns.
            stream.Write(obj.ToInt32());     	// Old color format
        }

        public static void Write(vdfWriter stream, vdHandle obj)
        {
            // Every handle write first advances the document's progress meter, which the document
            // writer starts with PrimaryCount and stops at the end; this needs stream.Document to
            // be set.
            stream.Document.MeterProgress.Progress();
            stream.WriteUNICODEString(obj.ToStringValue());
        }
        public static void Write(vdfWriter stream, vdHatchProperties obj)
        {
            // Writes the fill mask, both fill colors, a name field, scale, angle and the pattern.
            // Null input is written as a default instance, so the record is never left out.
            vdHatchProperties hatchprop = obj;
            if (hatchprop == null) hatchprop = new vdHatchProperties();

            // The mask is FillMode plus 0x40 when DrawBoundary is false, as in the polyline
            // writer.
            int pmask = (int)hatchprop.FillMode;
            if (!hatchprop.DrawBoundary) pmask += 0x40;
            stream.Write((short)pmask);
            Write(stream, hatchprop.FillColor);
            Write(stream, hatchprop.FillBkColor);

            if (hatchprop.FillMode == VdConstFill.VdFillModeHatchBlock && hatchprop.HatchBlock != null) stream.WriteUNICODEString(hatchprop.HatchBlock.Name);
            else
                if (hatchprop.FillMode == VdConstFill.VdFillModeHatchImage && hatchprop.HatchImage != null) stream.WriteUNICODEString(hatchprop.HatchImage.FileName);
                else
                    if (hatchprop.HatchPattern != null) stream.WriteUNICODEString(hatchprop.HatchPattern.Name);
                    else stream.WriteUNICODEString("");

            stream.Write(hatchprop.HatchScale);
            stream.Write(hatchprop.HatchAngle);
            // The pattern writer handles a null pattern itself by writing an empty header.
            Write(stream, hatchprop.HatchPattern);
        }

        public static void Write(vdfWriter stream, vdPalette obj)
        {
            // The background goes first as a packed RGB int, then the TrueColor of entries 0
            // through 254, 255 values in all.
            stream.Write((int)RGBFromSystem(obj.Background));
            for (int i = 0; i < 255; i++) stream.Write(obj[i].TrueColor);
        }

        public static void Write(vdfWriter stream, vdPrint printer)
        {
            // Printer settings are written as bitmap size, API flag, document name, four margins,
            // monochrome flag, exactly 256 pen widths, the print window and the scale ratio.
            stream.Write((short)printer.MaxBitmapSize);
            stream.Write((short)(printer.PrintAsAPIWhenPossible ? 1 : 0));
            stream.WriteUNICODEString(printer.DocumentName);
            // Each margin is scaled by 25.4 / 100, so a margin of 50 is stored as 12.7.
            stream.Write((double)(printer.margins.Left * 25.4 / 100.0));    // y=x*25.4/100
            stream.Write((double)(printer.margins.Top * 25.4 / 100.0));    // y=x*25.4/100
            stream.Write((double)(printer.margins.Right * 25.4 / 100.0));    // y=x*25.4/100
            stream.Write((double)(printer.margins.Bottom * 25.4 / 100.0));    // y=x*25.4/100
            stream.Write((int)((printer.OutInBlackWhite) ? 1 : 0));
            int cnt = 0;
            foreach (double d in printer.Penwidth)
            {
                // Pen widths beyond 256 are dropped and a shorter list is padded with zeros, so
                // this block is always 256 doubles.
                if (cnt == 256) break;
                cnt++;
                stream.Write(d);
            }
            for (; cnt < 256; cnt++) stream.Write(0.0);

            stream.Write(printer.PrintWindow.Min.x);
            stream.Write(printer.PrintWindow.Min.y);
            stream.Write(printer.PrintWindow.Max.x);
            stream.Write(printer.PrintWindow.Max.y);
            stream.Write(printer.PrintScale.Numerator);
            stream.Write(printer.PrintScale.Denumerator);
        }

        public static void Write(vdfWriter stream, vdSectionClip obj)
        {
            // Section clips store their name, the enable flag as an int, the origin and the
            // direction.
            stream.WriteUNICODEString(obj.Name);
            stream.Write((obj.Enable) ? 1 : 0);
            stream.Write((obj.OriginPoint));
            stream.Write((obj.Direction));
        }

        public static void Write(vdfWriter stream, vdXProperty obj)
        {
            // Writes the name length and the name, the type tag from getXpropType, then a payload
            // preceded by its byte length as an unsigned short.
            stream.Write(obj.Name.Length);
            stream.WriteAnsiString(obj.Name, obj.Name.Length); // this function write only ansi codepage no charactre larger than 0xff (255) are writen.

            VdConstXPropType type = getXpropType(obj);
            stream.Write((int)type);

            switch (type)
            {
                case VdConstXPropType.vdConstXPropOpaque:
                    {
                        ByteArray value = obj.PropValue as ByteArray;
                        // Opaque bytes are written raw after their count.
                        stream.Write((ushort)value.Count);
                        foreach (byte b in value) stream.Write(b);
                        break;
                    }
                case VdConstXPropType.vdConstXPropBinary:
                    {
                        // Handles are stored as their string form converted to ANSI bytes.
                        string value = (obj.PropValue as vdHandle).ToStringValue();
                        ByteArray array = stream.StringToANSIByteArray(value);
                        stream.Write((ushort)array.Count);
                        foreach (byte b in array) stream.Write(b);
                        break;
                    }

                case VdConstXPropType.vdConstXPropDistance:
                case VdConstXPropType.vdConstXPropDirection:
                case VdConstXPropType.vdConstXPropCoordinate:
                    // All double-valued tags carry an 8-byte payload.
                    stream.Write((ushort)8);
                    stream.Write((double)obj.PropValue);
                    break;

                case VdConstXPropType.vdConstXPropWPoint:
                case VdConstXPropType.vdConstXPropUVector:
                case VdConstXPropType.vdConstXPropVVector:
                case VdConstXPropType.vdConstXPropSVector:
                    // Point tags carry 24 bytes, the three coordinates of the gPoint.
                    stream.Write((ushort)24);
                    stream.Write((obj.PropValue as gPoint));
                    break;

                case VdConstXPropType.vdConstXPropString:
                    {
                        string value = obj.PropValue as string;
                        // The length prefix is the byte count of the converted string.
                        ByteArray array = stream.StringToANSIByteArray(value);
                        stream.Write((ushort)array.Count);
                        foreach (byte b in array) stream.Write(b);
                        break;
                    }

                case VdConstXPropType.vdConstXPropInt32:
                case VdConstXPropType.vdConstXPropAInt32:
                    stream.Write((ushort)4);
                    // The value is turned into text and parsed back as an int, which narrows short
                    // and long values; a long beyond the int range makes int.Parse throw
                    // OverflowException.
                    stream.Write(int.Parse(obj.PropValue.ToString()));
                    break;

                default: throw new Exception("Stream vdXproperty Writer error.");
            }
        }

        public static void Write(vdfWriter stream, vdBlock obj)
        {
            // Blocks write their identity and origin, a flag for whether they hold attribute
            // definitions, the external reference flag and path, and their entities only when they
            // are not external references.
            stream.WriteUNICODEString(obj.Label);
            Write(stream, obj.Handle);
            Write(stream, obj.XProperties);
            stream.WriteUNICODEString(obj.Name);
            stream.Write(obj.Origin);
            // The flag is 1 when Contains finds a vdAttribDef in the block.
            bool ocontain = obj.Contains(typeof(vdAttribDef));
            stream.Write((ocontain ? 1 : 0));
            stream.Write((obj.IsXref ? 1 : 0));
            stream.WriteUNICODEString(obj.ExternalReferencePath);
            // External reference blocks keep only their path; their entities are not stored.
            if (!obj.IsXref)
                Write(stream, obj.Entities);
        }
        public static void Write(vdfWriter stream, vdDimstyle obj)
        {
            // Dimension styles store the settings that dimensions also write inline, with
            // referenced objects as names and colors as full color ints.
            stream.WriteUNICODEString(obj.Label);
            Write(stream, obj.Handle);
            Write(stream, obj.XProperties);

            stream.WriteUNICODEString(obj.Name);
            stream.Write(obj.ScaleFactor);
            stream.WriteUNICODEString((obj.ArrowBlock != null) ? (obj.ArrowBlock.Name) : "");
            stream.Write(obj.ArrowSize);
            // A missing text style is stored under the name standard.
            stream.WriteUNICODEString((obj.TextStyle != null) ? obj.TextStyle.Name : "standard");
            stream.Write((obj.TextHeight));
            stream.Write((obj.TextDist));
            stream.Write((short)0x00); // gapwidth set to be zero.
            stream.Write((short)obj.TextVerJust);
            stream.Write((short)obj.TextHorRotation);
            Write(stream, obj.TextColor);
            Write(stream, obj.ExtLineColor);
            stream.Write((obj.ExtLineDist1));
            stream.Write((obj.ExtLineDist2));
            stream.Write((short)((obj.ExtLineVisible) ? 1 : 0));
            stream.Write((obj.DecimalPrecision));
            stream.Write((obj.LinearScaleFactor));
            stream.Write((short)((obj.LineIsInvisible) ? 1 : 0));
            stream.Write((short)obj.DimLunit);
            stream.Write((short)obj.DimAunit);
            stream.Write((obj.DimAdec));
            stream.Write((byte)((obj.DimTol) ? 1 : 0));
            stream.Write((obj.DimTp));
            stream.Write((obj.DimTm));
            stream.Write((int)obj.DimZin);
            stream.Write((int)obj.DimaZin);
            Write(stream, obj.DimLineColor);
            stream.WriteUNICODEString(obj.PostString);
        }

        public static void Write(vdfWriter stream, vdHatchPattern obj)
        {
            // A null pattern is written as a zero count and a zero size, the same header an empty
            // pattern gets.
            if (obj == null)
            {
                stream.Write((short)0x00);
                stream.Write(0x00);
                return;
            }

            // The pattern line count is written as a short, followed by the byte size of the lines
            // that follow.
            stream.Write((short)obj.PatternLines.Count);
            int size = 0;
            foreach (grPatternLine pline in obj.PatternLines)
            {
                size += 40;	// GR_2PID + 32 bytStream size
                size += 2;		// mPointCount
                size += pline.Dashes.Count * 8; // positive point count * sizeof(double)
            }
            // For two lines with 3 and 0 dashes the size is (42 + 24) + 42 = 108, matching what
            // the next loop writes per line: five doubles, a short and the dashes.
            stream.Write(size);

            foreach (grPatternLine pline in obj.PatternLines)
            {
                stream.Write((pline.Angle));
                stream.Write((pline.Origin.x));
                stream.Write((pline.Origin.y));
                stream.Write((pline.Offset.x));
                stream.Write((pline.Offset.y));
                stream.Write((short)pline.Dashes.Count);
                foreach (double dbl in pline.Dashes) stream.Write(dbl);
            }
        }

        public static void Write(vdfWriter stream, vdImageDef obj)
        {
            // Image definitions store the file name, a constant 100, the transparent color and the
            // image bytes.
            stream.WriteUNICODEString(obj.FileName);
            stream.Write(100);
            // Color.Empty is stored as -1 and any other transparency color as packed RGB, so pure
            // blue becomes 0xFF0000.
            if (obj.Transparency == System.Drawing.Color.Empty) stream.Write(-1);
            else
                stream.Write((int)RGBFromSystem(obj.Transparency));
            stream.Write(obj.Bytes);
        }

        public static void Write(vdfWriter stream, vdLayer obj)
        {
            // Layers write line weight, identity, pen color, line type, name, extended properties
            // and a flags short.
            stream.Write((short)obj.LineWeight);
            stream.WriteUNICODEString(obj.Label);
            Write(stream, obj.Handle);
            Write(stream, obj.PenColor);
            Write(stream, obj.LineType);
            stream.WriteUNICODEString(obj.Name);
            Write(stream, obj.XProperties);
            short opt_flags = 0;
            // Frozen sets bit 1 and locked sets bit 4, so a frozen and locked layer stores 5.
            if (obj.Frozen) opt_flags |= 1;
            if (obj.Lock) opt_flags |= 4;
            stream.Write((short)opt_flags);
        }


        public static void Write(vdfWriter stream, vdLayout obj)
        {
            // Layouts first refresh their printer settings into extended properties. They then
            // write identity, view, render mode, perspective, limits, printer, sections and
            // background, and finally their own entities.
            stream.WriteUNICODEString(obj.Label);
            Write(stream, obj.Handle);
            // Each printer value is kept in a named extended property that is created when
            // missing; this must happen before the properties are written below.
            vdXProperty xprop = obj.XProperties.FindName("VD_EX_PRINTER_ORIENT");
            if (xprop == null) xprop = obj.XProperties.Add("VD_EX_PRINTER_ORIENT");
            // Landscape is stored as 2 and portrait as 1.
            xprop.PropValue = (obj.Printer.LandScape) ? 2 : 1;

            xprop = obj.XProperties.FindName("VD_EX_PRINTER_NAME");
            if (xprop == null) xprop = obj.XProperties.Add("VD_EX_PRINTER_NAME");
            xprop.PropValue = obj.Printer.PrinterName;

            xprop = obj.XProperties.FindName("VD_EX_PRINTER_SIZEX");
            if (xprop == null) xprop = obj.XProperties.Add("VD_EX_PRINTER_SIZEX");
            // The X size takes the paper width in landscape and the height otherwise, scaled by
            // 0.254 and truncated; a value of 1100 gives 279.
            if (obj.Printer.LandScape) xprop.PropValue = (int)(obj.Printer.paperSize.Width * 0.254);
            else xprop.PropValue = (int)(obj.Printer.paperSize.Height * 0.254);

            xprop = obj.XProperties.FindName("VD_EX_PRINTER_SIZEY");
            if (xprop == null) xprop = obj.XProperties.Add("VD_EX_PRINTER_SIZEY");
            if (obj.Printer.LandScape) xprop.PropValue = (int)(obj.Printer.paperSize.Height * 0.254);
            else xprop.PropValue = (int)(obj.Printer.paperSize.Width * 0.254);

            xprop = obj.XProperties.FindName("VD_EX_PRINTER_MARX");
            if (xprop == null) xprop = obj.XProperties.Add("VD_EX_PRINTER_MARX");
            // Margins and the printable area are divided by 100 and truncated to int, so 635
            // becomes 6.
            xprop.PropValue = (int)(obj.Printer.HardmarginsMM.Left / 100.0);

            xprop = obj.XProperties.FindName("VD_EX_PRINTER_MARY");
            if (xprop == null) xprop = obj.XProperties.Add("VD_EX_PRINTER_MARY");
            xprop.PropValue = (int)(obj.Printer.HardmarginsMM.Top / 100.0);

            xprop = obj.XProperties.FindName("VD_EX_PRINTER_AVSIZEX");
            if (xprop == null) xprop = obj.XProperties.Add("VD_EX_PRINTER_AVSIZEX");
            xprop.PropValue = (int)(obj.Printer.PrintableAreaMM.Width / 100.0);

            xprop = obj.XProperties.FindName("VD_EX_PRINTER_AVSIZEY");
            if (xprop == null) xprop = obj.XProperties.Add("VD_EX_PRINTER_AVSIZEY");
            xprop.PropValue = (int)(obj.Printer.PrintableAreaMM.Height / 100.0);

            Write(stream, obj.XProperties);
            stream.WriteUNICODEString(obj.Name);


            stream.Write(obj.ViewCenter);
            stream.Write(obj.ViewSize);
            double rx = 0;
            double ry = 0;
            double rz = 0;

            Matrix ModelelMatrix = obj.World2ViewMatrix.GetInvertion();

            gPoint offset = ModelelMatrix.Offset;
            stream.Write(offset);

            MatrixProperties.getRotations(ModelelMatrix, out rx, out ry, out rz);

            // As in the viewport writer, the rotations are written as z, x, y.
            stream.Write(rz);
            stream.Write(rx);
            stream.Write(ry);

            // Render modes not listed in the switch fall back to WIREFRAMEMODE.
            int ViewMode = (int)ViewModeValuesEnum.WIREFRAMEMODE;
            switch (obj.RenderMode)
            {
                case vdRender.Mode.Wire2d: ViewMode = (int)ViewModeValuesEnum.WIREFRAMEMODE; break;
                case vdRender.Mode.Wire3d: ViewMode = (int)ViewModeValuesEnum.HIDELINEMODE; break;
                case vdRender.Mode.Hide: ViewMode = (int)ViewModeValuesEnum.FLATSHADEDMODE; break;
                case vdRender.Mode.Shade: ViewMode = (int)ViewModeValuesEnum.GOURAUDSHADEDMODE; break;
                case vdRender.Mode.ShadeOn: ViewMode = (int)ViewModeValuesEnum.FLATSHADEDWITHWIREFRAMEMODE; break;
                case vdRender.Mode.Render: ViewMode = (int)ViewModeValuesEnum.TEXTURESHADEDMODE; break;
            }

            stream.Write(ViewMode);
            stream.Write((obj.ShowHidenEdges) ? 1 : 0);

            stream.Write((int)obj.PerspectiveMod);
            stream.Write(obj.FocalLength);
            stream.Write(obj.LensAngle);

            stream.Write(obj.Limits.Min.x);
            stream.Write(obj.Limits.Min.y);
            stream.Write(obj.Limits.Max.x);
            stream.Write(obj.Limits.Max.y);

            // Printer settings follow the limits and come before the section clips and background.
            Write(stream, obj.Printer);

            Write(stream, obj.Sections);

            vdColor color = new vdColor();
            if (vdRender.IsColorEmpty(obj.BkColorEx)) color.ByLayer = true;
            else color.FromSystemColor(obj.BkColorEx);

            Write(stream, color);

            // The layout's entities close the record and go through the same remapping as the
            // model entities.
            Write(stream, obj.Entities);
        }

        public static void Write(vdfWriter stream, vdLineType obj)
        {
            // A line type reference is stored as the short that StreamReader.ConvertToVDF returns
            // for the document's line type table, which requires stream.Document to be set.
            stream.Write((short)((OpenVDF.StreamReader.ConvertToVDF(obj, stream.Document.LineTypes))));
        }

        public static void Write(vdfWriter stream, vdTextstyle obj)
        {
            // Text styles store identity, name and font file, height, a zero double, a style bit
            // mask, the big font file and the flag as a short.
            stream.WriteUNICODEString(obj.Label);
            Write(stream, obj.Handle);
            Write(stream, obj.XProperties);

            stream.WriteUNICODEString(obj.Name);
            stream.WriteUNICODEString(obj.FontFile);
            stream.Write((obj.Height));
            stream.Write((double)0);
            int bits = 0;
            // Bold sets 2, a nonzero obliquing angle sets 4, strikeout sets 8 and underline sets
            // 0x10; a bold underlined style writes 0x12.
            if (obj.Extra.Bold) bits |= 2;
            if (obj.Extra.ObliquingAngle != 0) bits |= 4;
            if (((int)obj.Extra.TextLine & (int)vdTextstyle.TextLine.STRIKEOUT) != 0) bits |= 8;
            if (((int)obj.Extra.TextLine & (int)vdTextstyle.TextLine.UNDERLINE) != 0) bits |= 0x10;
            stream.Write(bits);
            stream.WriteUNICODEString(obj.BigFontFile);
            stream.Write((short)(int)obj.Flag);
        }

        public static void Write(vdfWriter stream, vdDocument ObjectToSave, bool ismemorystream)
        {
            // Binding the document must come first, because handle writes advance its progress
            // meter and line-type writes look up its line type table. A memory stream skips the
            // file header that every other save writes first.
            stream.Document = ObjectToSave;

            if (!ismemorystream)
            {
                stream.Write(5);
                stream.Write(1);
                stream.WriteUNICODEString("VectroDrawFormat");

                if (ObjectToSave.FileProperties.SaveImagePreview)
                {
                    ByteArray bytes = ObjectToSave.FileProperties.GetPreviewBitmapBytes();
                    uint size = 0;
                    // The size is read as a 32-bit value at offset 2 of the preview bytes, and
                    // only that many bytes are written; with 6 bytes or fewer the size stays 0.
                    if (bytes.Count > 6) size = bytes.ReadInt32(2);
                    stream.Write((int)size);
                    stream.Write(bytes, (int)size);
                }
                else stream.Write(new ByteArray());
                stream.Write((int)0);   // creation date 

                ObjectToSave.FileProperties.OnSaveUpdateTime();
                stream.Write((int)0);   // last save date
                stream.Write((int)0);   // thumbnail image 
                // Each custom property contributes two byte arrays, so the count is doubled.
                stream.Write(ObjectToSave.FileProperties.CustomProperties.Count * 2);
                foreach (string str in ObjectToSave.FileProperties.CustomProperties)
                {
                    // Entries must be key=value with exactly one '='. Text such as a=b=c, or a
                    // bare name, writes two empty arrays instead, which keeps the doubled count
                    // correct.
                    string[] data = str.Split(new char[] { '=' });
                    if (data == null || data.Length != 2)
                    {
                        stream.Write(new ByteArray());
                        stream.Write(new ByteArray());
                        continue;
                    }
                    ByteArray byteArray = stream.StringToANSIByteArray(data[0]);
                    stream.Write(byteArray);

                    byteArray = stream.StringToANSIByteArray(data[1]);
                    stream.Write(byteArray);
                }

            }

            // From here on the layout is shared by file and memory saves.
            stream.Write(5);
            stream.Write(1);
            stream.WriteUNICODEString("SerialNo");


            short codepage = (short)(int)ObjectToSave.FileProperties.DefaultDrawingCodePage;
            stream.Write(codepage);
            // The encoding is set right after the code page is written, so that later string
            // writes use it.
            stream.SetEncoding(codepage);

            int precission = 0; // old ole::vdm precission.
            stream.Write((int)precission);

            int extendedprecission = 0; // new advanced drawings first 2 bytes ssi structure version, other two ebcodinf type
            stream.Write((int)extendedprecission);

            // Save Palette
            int colorsCount = ObjectToSave.Palette.Count;

            // Material data is written per palette entry, before the palette colors themselves.
            stream.Write(colorsCount);
            string matname = "";
            for (int i = 0; i < colorsCount; i++)
            {
                double scale = 1;
                // The material scale is 1 unless the entry has a material matrix.
                if (ObjectToSave.Palette[i].MaterialMatrix != null) scale = ObjectToSave.Palette[i].GetMaterialScale();
                stream.Write((double)scale);
                matname = "";
                if (ObjectToSave.Palette[i].MaterialImage != null) matname = ObjectToSave.Palette[i].MaterialImage.FileName;
                stream.WriteUNICODEString(matname);
                // Alpha blending is stored as a fraction of 255, so 128 gives about 0.502.
                stream.Write((double)(ObjectToSave.Palette[i].AlphaBlending / 255.0));
            }

            Write(stream, ObjectToSave.Palette);
            Write(stream, ObjectToSave.Images);

            stream.Write((short)ObjectToSave.LineWeight);
            stream.Write((short)((ObjectToSave.LineWeightDisplay) ? 1 : 0));

            stream.Write(ObjectToSave.AngBase);
            stream.Write((short)ObjectToSave.Angdir);
            stream.Write((short)ObjectToSave.aunits.UType);
            stream.Write(ObjectToSave.aunits.Precision);
            stream.Write((short)ObjectToSave.lunits.UType);
            stream.Write(ObjectToSave.lunits.Precision);

            // The current handle value is written here and again as the document's last field.
            vdHandle bhandle = new vdHandle(ObjectToSave.HandleCurrent);
            stream.Write(bhandle.ToByteArray());

            stream.Write(ObjectToSave.PointStyleMode);
            stream.Write(ObjectToSave.PointStyleSize);
            stream.Write(ObjectToSave.BasePoint);

            // we need all this place for the drawing history structure for runtiome applications it craches.
            stream.Write((double)0);    // delta dragging x cummilative in incehs.
            stream.Write((double)0);    // delta dragging y cummilative in incehs.
            stream.Write((double)0);    // delta dragging x in incehs.
            stream.Write((double)0);    // delta dragging y in incehs.
            stream.Write((double)0);    // delta point x dragging in paper units.
            stream.Write((double)0);    // delta point y dragging in paper units.
            stream.Write((double)0);    // delta point between current dragging of selected.
            stream.Write((int)0);    // dragging mode enabled 1==true, 0==false;
            stream.Write(new gPoint()); // the reference dragging point
            stream.Write((int)0);       // drawing modifications performed during dragging.
            stream.Write(new gPoint()); // used internally to temporary store intermediate dragging point.
            stream.Write(new gPoint()); // used internally to temporary store intermediate dragging point.

            // Grid and snap values come from the active layout.
            stream.Write((ObjectToSave.ActiveLayOut.GridMode) ? 1 : 0);
            stream.Write((ObjectToSave.ActiveLayOut.GridSpaceX));
            stream.Write((ObjectToSave.ActiveLayOut.GridSpaceY));
            stream.Write((ObjectToSave.ActiveLayOut.SnapMode) ? 1 : 0);
            stream.Write((ObjectToSave.ActiveLayOut.SnapSpaceX));
            stream.Write((ObjectToSave.ActiveLayOut.SnapSpaceY));
            stream.Write((ObjectToSave.ActiveLayOut.SnapAngle));
            stream.Write((short)ObjectToSave.ActiveLayOut.SnapStyle);
            stream.Write((short)ObjectToSave.ActiveLayOut.SnapIso);
            stream.Write(ObjectToSave.ActiveLayOut.SnapBase.x);
            stream.Write(ObjectToSave.ActiveLayOut.SnapBase.y);

            stream.Write(ObjectToSave.Limits.Min.x);
            stream.Write(ObjectToSave.Limits.Min.y);
            stream.Write(ObjectToSave.Limits.Max.x);
            stream.Write(ObjectToSave.Limits.Max.y);

            stream.Write(ObjectToSave.OrthoMode ? 1 : 0);

            stream.Write(ObjectToSave.LineTypeScale);

            Write(stream, ObjectToSave.ActivePenColor);
            Write(stream, ObjectToSave.ActiveLineType);
            stream.WriteUNICODEString(ObjectToSave.ActiveLayer.Name);
            stream.WriteUNICODEString(ObjectToSave.ActiveTextStyle.Name);
            stream.WriteUNICODEString(ObjectToSave.ActiveDimStyle.Name);

            // The progress meter counts toward PrimaryCount and is advanced by each handle write
            // until it is stopped at the end.
            ObjectToSave.MeterProgress.start("Exporting Drawing", (long)ObjectToSave.PrimaryCount);
            stream.Write(ObjectToSave.PrimaryCount); // drawing data;
            stream.Write(new gPoint());
            stream.Write(new gPoint());

            Write(stream, ObjectToSave.HatchPatterns);
            Write(stream, ObjectToSave.LineTypes);

            // A name table of all blocks, with their handles and external reference data, comes
            // before the layers and block bodies, so it precedes every record that names a block.
            stream.Write(ObjectToSave.Blocks.Count);
            foreach (vdBlock blk in ObjectToSave.Blocks)
            {
                stream.WriteUNICODEString(blk.Name);
                stream.WriteUNICODEString(blk.Handle.ToStringValue());
                stream.Write(blk.IsXref ? 1 : 0);
                stream.WriteUNICODEString(blk.ExternalReferencePath);
            }

            Write(stream, ObjectToSave.Layers);
            Write(stream, ObjectToSave.TextStyles);
            Write(stream, ObjectToSave.DimStyles);

            // Block bodies come after the layers and the text and dimension styles, whose names
            // their entities write.
            Write(stream, ObjectToSave.Blocks); // Blocks are very complex objects.

            // Model space entities are remapped and written like any entity list.
            Write(stream, ObjectToSave.Model); // model entities.

            Write(stream, ObjectToSave.Lights);
            Write(stream, ObjectToSave.LayOuts);
            // The active layout is identified by name after all layouts.
            stream.WriteUNICODEString(ObjectToSave.ActiveLayOut.Name);

            // The same handle bytes as earlier close the document data.
            stream.Write(bhandle.ToByteArray());

            ObjectToSave.MeterProgress.stop();
        }

        public static void WriteCurve(vdfWriter stream, vdCurve obj)
        {
            // Shared header for curve figures: line weight, line type scale, extrusion vector,
            // visibility, URL, tooltip, label, handle, pen width, color, line type, thickness,
            // layer name and extended properties. The inline headers in the text, point, image,
            // insert and dimension writers follow this order field for field.
            stream.Write((short)obj.LineWeight);
            stream.Write(obj.LineTypeScale);

            stream.Write(obj.ExtrusionVector);

            stream.Write((short)((obj.visibility == vdFigure.VisibilityEnum.VISIBLE) ? 1 : 2));
            stream.WriteUNICODEString(obj.URL);
            stream.WriteUNICODEString(obj.ToolTip);
            stream.WriteUNICODEString(obj.Label);
            Write(stream, obj.Handle);

            stream.Write(obj.PenWidth); // pen width 
            Write(stream, obj.PenColor);
            Write(stream, obj.LineType);

            // The thickness slot is the double that WriteFigure and several inline headers fill
            // with zero.
            stream.Write(obj.Thickness); // segment

            stream.WriteUNICODEString(obj.Layer.Name);

            Write(stream, obj.XProperties);
        }

        public static void WriteFigure(vdfWriter stream, vdFigure obj)
        {
            // future compatibility 7.0 version fields.
            stream.Write((short)obj.LineWeight);
            // Same field order as WriteCurve, but with a zero extrusion vector and, further down,
            // a zero double in place of the figure's own values.
            stream.Write((obj.LineTypeScale));
            stream.Write(new Vector()); // ExtrusionVector
            // end of fields.

            stream.Write((short)((obj.visibility == vdFigure.VisibilityEnum.VISIBLE) ? 1 : 2));
            stream.WriteUNICODEString(obj.URL);
            stream.WriteUNICODEString(obj.ToolTip);
            stream.WriteUNICODEString(obj.Label);
            Write(stream, obj.Handle);

            stream.Write(obj.PenWidth); // pen width as PW_LINE_WEIGHT.

            Write(stream, obj.PenColor);
            Write(stream, obj.LineType);
            stream.Write((double)0x00);
            stream.WriteUNICODEString((obj.Layer).Name);

            Write(stream, obj.XProperties);
        }

        #endregion
    }
}
