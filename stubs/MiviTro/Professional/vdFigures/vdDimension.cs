// Part of the engine stand-in (stubs/MiviTro): dimensions. The stand-in keeps their data and
// style overrides; Explode makes their lines and text, without arrows.
using System;
using System.Collections.Generic;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;

namespace MiviTro.Professional.vdFigures
{
    public class vdDimension : vdFigure
    {
        /// <summary>The style values a dimension overrides, as bits of DimOverwriteValue.</summary>
        [Flags]
        public enum DimOverWrite
        {
            ScaleFactor = 1 << 0, ArrowSize = 1 << 1, TextHeight = 1 << 2, TextDist = 1 << 3, TextVerJust = 1 << 4,
            TextHorRotation = 1 << 5, TextColor = 1 << 6, ExtLineColor = 1 << 7, ExtLineDist1 = 1 << 8, ExtLineDist2 = 1 << 9,
            ExtLineVisible = 1 << 10, DecimalPrecision = 1 << 11, LinearScaleFactor = 1 << 12, LineIsInvisible = 1 << 13,
            DimLunit = 1 << 14, DimAunit = 1 << 15, DimAdec = 1 << 16, DimTol = 1 << 17, DimTp = 1 << 18, DimTextUser = 1 << 19,
            DimZin = 1 << 20, DimaZin = 1 << 21, DimTm = 1 << 22, DimLineColor = 1 << 23, DimPost = 1 << 24,
            DIMSCALE = ScaleFactor, DIMASZ = ArrowSize, DIMTXT = TextHeight, DIMGAP = TextDist, TEXTHORANGLE = TextHorRotation, PLACEMENTTYPE = TextHorRotation,
            TEXTVERANGLE = TextVerJust, TEXTCOLOR = TextColor, DIMDLICOLOR = ExtLineColor, DIMLICOLOR = DimLineColor, DIMEXO = ExtLineDist1, DIMEXE = ExtLineDist2,
            EXTLINEVISIBLE = ExtLineVisible, DIMADEC = DecimalPrecision, DIMLFAC = LinearScaleFactor, DIMTOH = LineIsInvisible, LUNIT = DimLunit, AUNIT = DimAunit,
            DIMTOL = DimTol, DIMTP = DimTp, DIMTM = DimTm, DIMZIN = DimZin, DIMAZIN = DimaZin, POSTSTRING = DimPost, DIMARROW = DimTextUser,
            TextAngle = TextHorRotation, DimArrowblock = DimTextUser, DimAZin = DimaZin, DimPostString = DimPost,
        }

        private readonly Dictionary<DimOverWrite, object> mOverrides = new Dictionary<DimOverWrite, object>();
        private readonly vdColor mTextColor = new vdColor();
        private readonly vdColor mExtLineColor = new vdColor();
        private readonly vdColor mDimLineColor = new vdColor();

        private T Get<T>(DimOverWrite flag, Func<vdDimstyle, T> fromStyle, T fallback)
        {
            object v;
            if (mOverrides.TryGetValue(flag, out v)) return (T)v;
            return Style != null ? fromStyle(Style) : fallback;
        }

        private void Set(DimOverWrite flag, object value) { mOverrides[flag] = value; }

        /// <summary>The bits of the style values this dimension overrides; its colours always count as its own, an arrow block sets DimTextUser.</summary>
        public int DimOverwriteValue
        {
            get
            {
                int bits = (int)(DimOverWrite.TextColor | DimOverWrite.ExtLineColor | DimOverWrite.DimLineColor);
                foreach (DimOverWrite k in mOverrides.Keys) bits |= (int)k;
                if (ArrowBlock != null) bits |= (int)DimOverWrite.DimTextUser;
                return bits;
            }
        }

        public vdDimstyle Style { get; set; }
        public VdConstDimType dimType { get; set; }
        public bool UsingDefaultTextPosition { get; set; } = true;
        public double Rotation { get; set; }
        public gPoint DefPoint1 { get; set; } = new gPoint();
        public gPoint DefPoint2 { get; set; } = new gPoint();
        public gPoint DefPoint3 { get; set; } = new gPoint();
        public gPoint DefPoint4 { get; set; } = new gPoint();
        public gPoint TextPosition { get; set; } = new gPoint();
        public gPoint LinePosition { get; set; } = new gPoint();
        public string dimText { get; set; } = "";
        public vdBlock ArrowBlock { get; set; }

        public vdColor TextColor { get { return mTextColor; } set { mTextColor.CopyFrom(value); } }
        public vdColor ExtLineColor { get { return mExtLineColor; } set { mExtLineColor.CopyFrom(value); } }
        public vdColor DimLineColor { get { return mDimLineColor; } set { mDimLineColor.CopyFrom(value); } }

        public double ScaleFactor { get { return Get(DimOverWrite.ScaleFactor, s => s.ScaleFactor, 1.0); } set { Set(DimOverWrite.ScaleFactor, value); } }
        public double ArrowSize { get { return Get(DimOverWrite.ArrowSize, s => s.ArrowSize, 0.18); } set { Set(DimOverWrite.ArrowSize, value); } }
        public double TextHeight { get { return Get(DimOverWrite.TextHeight, s => s.TextHeight, 0.18); } set { Set(DimOverWrite.TextHeight, value); } }
        public double TextDist { get { return Get(DimOverWrite.TextDist, s => s.TextDist, 0.09); } set { Set(DimOverWrite.TextDist, value); } }
        public VdConstDimTextVerJust TextVerJust { get { return Get(DimOverWrite.TextVerJust, s => s.TextVerJust, default(VdConstDimTextVerJust)); } set { Set(DimOverWrite.TextVerJust, value); } }
        public VdConstDimTextHorRot TextHorRotation { get { return Get(DimOverWrite.TextHorRotation, s => s.TextHorRotation, default(VdConstDimTextHorRot)); } set { Set(DimOverWrite.TextHorRotation, value); } }
        public double ExtLineDist1 { get { return Get(DimOverWrite.ExtLineDist1, s => s.ExtLineDist1, 0.0625); } set { Set(DimOverWrite.ExtLineDist1, value); } }
        public double ExtLineDist2 { get { return Get(DimOverWrite.ExtLineDist2, s => s.ExtLineDist2, 0.18); } set { Set(DimOverWrite.ExtLineDist2, value); } }
        public bool ExtLineVisible { get { return Get(DimOverWrite.ExtLineVisible, s => s.ExtLineVisible, true); } set { Set(DimOverWrite.ExtLineVisible, value); } }
        public short DecimalPrecision { get { return Get(DimOverWrite.DecimalPrecision, s => s.DecimalPrecision, (short)4); } set { Set(DimOverWrite.DecimalPrecision, value); } }
        public double LinearScaleFactor { get { return Get(DimOverWrite.LinearScaleFactor, s => s.LinearScaleFactor, 1.0); } set { Set(DimOverWrite.LinearScaleFactor, value); } }
        public bool LineIsInvisible { get { return Get(DimOverWrite.LineIsInvisible, s => s.LineIsInvisible, false); } set { Set(DimOverWrite.LineIsInvisible, value); } }
        public LUnits.LUnitType DimLunit { get { return Get(DimOverWrite.DimLunit, s => s.DimLunit, LUnits.LUnitType.Decimal); } set { Set(DimOverWrite.DimLunit, value); } }
        public AUnits.AUnitType DimAunit { get { return Get(DimOverWrite.DimAunit, s => s.DimAunit, default(AUnits.AUnitType)); } set { Set(DimOverWrite.DimAunit, value); } }
        public short DimAdec { get { return Get(DimOverWrite.DimAdec, s => s.DimAdec, (short)0); } set { Set(DimOverWrite.DimAdec, value); } }
        public bool DimTol { get { return Get(DimOverWrite.DimTol, s => s.DimTol, false); } set { Set(DimOverWrite.DimTol, value); } }
        public double DimTp { get { return Get(DimOverWrite.DimTp, s => s.DimTp, 0.0); } set { Set(DimOverWrite.DimTp, value); } }
        public double DimTm { get { return Get(DimOverWrite.DimTm, s => s.DimTm, 0.0); } set { Set(DimOverWrite.DimTm, value); } }
        public LUnits.LZeroSuppression DimZin { get { return Get(DimOverWrite.DimZin, s => s.DimZin, default(LUnits.LZeroSuppression)); } set { Set(DimOverWrite.DimZin, value); } }
        public AUnits.AZeroSuppression DimaZin { get { return Get(DimOverWrite.DimaZin, s => s.DimaZin, default(AUnits.AZeroSuppression)); } set { Set(DimOverWrite.DimaZin, value); } }
        public string PostString { get { return Get(DimOverWrite.DimPost, s => s.PostString, ""); } set { Set(DimOverWrite.DimPost, value); } }

        public override void SetUnRegisterDocument(vdDocument document)
        {
            base.SetUnRegisterDocument(document);
            mTextColor.SetUnRegisterDocument(document);
            mExtLineColor.SetUnRegisterDocument(document);
            mDimLineColor.SetUnRegisterDocument(document);
        }

        /// <summary>The measurement as shown: dimText with "&lt;&gt;" replaced by the measurement, or the measurement, with PostString.</summary>
        public string GetFormattedText() { return FormatText(Measurement); }

        private string FormatText(double value)
        {
            string m = value.ToString("F" + Math.Max((short)0, DecimalPrecision), System.Globalization.CultureInfo.InvariantCulture);
            if (string.IsNullOrEmpty(dimText)) return m + PostString;
            return dimText.Replace("<>", m);
        }

        /// <summary>Where the text is: TextPosition when it was placed, else the middle of the dimension line.</summary>
        public gPoint GetMtextPosition()
        {
            if (!UsingDefaultTextPosition) return new gPoint(TextPosition);
            return gPoint.MidPoint(DefPoint1, DefPoint2);
        }

        public bool HasOverwritevalue(DimOverWrite value) { return (DimOverwriteValue & (int)value) != 0; }

        /// <summary>The measured value read from a file, or 0 when it is computed (DimLength).</summary>
        public double Measurement { get; set; }
        /// <summary>The turn of the horizontal direction of the text, in radians.</summary>
        public double HorizontalRotation { get; set; }
        /// <summary>The block with the dimension's own lines and text, or null.</summary>
        public vdBlock UserBlock { get; set; }
        public VdConstDimTextMovement TextMovement { get; set; }
        private vdTextstyle mTextStyle;
        /// <summary>The text style: the dimension's own, else its style's.</summary>
        public vdTextstyle TextStyle { get { return mTextStyle ?? (Style != null ? Style.TextStyle : null); } set { mTextStyle = value; } }

        /// <summary>The measured value from the definition points: a length, or an angle in radians for angular dimensions.</summary>
        public double DimLength
        {
            get
            {
                switch (dimType)
                {
                    case VdConstDimType.dimRotated:
                        return Math.Abs((DefPoint2.x - DefPoint1.x) * Math.Cos(Rotation) + (DefPoint2.y - DefPoint1.y) * Math.Sin(Rotation));
                    case VdConstDimType.dimDiameter:
                    case VdConstDimType.dimRadial:
                        return DefPoint1.Distance3D(LinePosition);
                    case VdConstDimType.dimAngular3P:
                        double a = Globals.GetAngle(DefPoint1, DefPoint4) - Globals.GetAngle(DefPoint1, DefPoint3);
                        return Globals.FixAngle(a);
                    default:
                        return DefPoint1.Distance3D(DefPoint2);
                }
            }
        }

        /// <summary>
        /// Plain figures for the dimension: its lines (dimension line, extension lines; for radial,
        /// diametric and angular ones the leg from the centre) and its text, the measured value with
        /// DecimalPrecision decimals (degrees for angles) unless dimText gives it ("&lt;&gt;" stands for the value).
        /// </summary>
        public override vdCollections.vdEntities Explode()
        {
            vdCollections.vdEntities ents = new vdCollections.vdEntities();
            Action<gPoint, gPoint> line = (a, b) =>
            {
                vdLine l = new vdLine { StartPoint = new gPoint(a), EndPoint = new gPoint(b) };
                l.SetUnRegisterDocument(Document);
                l.MatchProperties(this, Document);
                ents.AddItem(l);
            };
            gPoint mid;
            double angle;
            if (dimType == VdConstDimType.dimRotated || dimType == VdConstDimType.dimAligned)
            {
                angle = dimType == VdConstDimType.dimRotated ? Rotation : Globals.GetAngle(DefPoint1, DefPoint2);
                double c = Math.Cos(angle), s = Math.Sin(angle);
                Func<gPoint, gPoint> onLine = p =>
                {
                    double t = (p.x - LinePosition.x) * c + (p.y - LinePosition.y) * s;
                    return new gPoint(LinePosition.x + t * c, LinePosition.y + t * s, LinePosition.z);
                };
                gPoint e1 = onLine(DefPoint1), e2 = onLine(DefPoint2);
                if (ExtLineVisible) { line(DefPoint1, e1); line(DefPoint2, e2); }
                line(e1, e2);
                mid = gPoint.Polar(new gPoint((e1.x + e2.x) / 2, (e1.y + e2.y) / 2, e1.z), angle + Math.PI / 2, TextDist * ScaleFactor);
            }
            else if (dimType == VdConstDimType.dimAngular3P)
            {
                line(DefPoint1, DefPoint3);
                line(DefPoint1, DefPoint4);
                angle = 0.0;
                mid = LinePosition;
            }
            else
            {
                line(DefPoint1, LinePosition);
                angle = Globals.GetAngle(DefPoint1, LinePosition);
                mid = LinePosition;
            }
            double value = dimType == VdConstDimType.dimAngular3P ? Globals.RadiansToDegrees(DimLength) : DimLength * LinearScaleFactor;
            if (dimType == VdConstDimType.dimDiameter) value *= 2;
            vdText text = new vdText();
            text.SetUnRegisterDocument(Document);
            text.MatchProperties(this, Document);
            text.Style = TextStyle;
            text.TextString = FormatText(value);
            text.Height = TextHeight * ScaleFactor;
            text.Rotation = angle;
            text.HorJustify = VdConstHorJust.VdTextHorCenter;
            text.VerJustify = VdConstVerJust.VdTextVerBottom;
            text.InsertionPoint = UsingDefaultTextPosition ? mid : new gPoint(TextPosition);
            ents.AddItem(text);
            return ents;
        }
    }
}
