/*
 * Exposes a dimension figure of the drawing engine to COM clients through the VDrawI5.vdDimension
 * interface, forwarding each member to the wrapped object held in mObj. Values cross the boundary
 * as COM-friendly types: points go through the Variants conversions, and the style overrides
 * chosen by VdConstDimOverWrite are read back mostly as doubles and written from any object whose
 * ToString can be parsed. HasOverWriteValue asks whether a value is set on the dimension itself,
 * GetDimOverWriteValue reads the value in effect, and SetDimOverWriteValue stores a new one.
 * dimType folds a user-placed-text flag into the type number.
 */
using System;
using System.Runtime.InteropServices;
using MiviTro.Geometry;
using MiviTro.Render;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdPrimaries;

using MiviTro.Actions;
using MiviTro.Serialize;
using MiviTro.Generics;
using VDrawI5;
using vdDimension = MiviTro.Professional.vdFigures.vdDimension;

namespace IxreNia
{
    /// <summary>
    /// No class interface is generated, so COM clients see only VDrawI5.vdDimension as the default
    /// interface, and the GUID is the class id they create it by.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(VDrawI5.vdDimension))]
    [GuidAttribute("AA92AEC7-E13C-4d8b-9177-607985AD6840")]
    public class cvdDimension : cvdFigure, VDrawI5.vdDimension
    {
        /// <summary>
        /// wrapObj is not checked; a null one surfaces as a NullReferenceException on the first
        /// member used.
        /// </summary>
        internal cvdDimension(vdDimension wrapObj)
        {
            mObj = wrapObj;
        }

        /// <summary>
        /// Casts the stored mObj back to the engine dimension type on every access, so every member
        /// below reads and writes the wrapped object directly.
        /// </summary>
        internal vdDimension Wrapper
        {
            get
            {
                return (vdDimension)mObj;
            }
        }

        #region vdDimension Members

        /// <summary>
        /// Returns the value in effect for the chosen id as a boxed object. Most ids come back as
        /// double, ArrowBlock and DimPostString as strings, and an id that no case names falls
        /// through to vdGeneralException.
        /// </summary>
        public object GetDimOverWriteValue(VdConstDimOverWrite idtype)
        {
            switch (idtype)
            {
                case VdConstDimOverWrite.Scale:
                    return Wrapper.ScaleFactor;
                case VdConstDimOverWrite.ArrowSize:
                    return Wrapper.ArrowSize;
                case VdConstDimOverWrite.TextHeight:
                    return Wrapper.TextHeight;
                case VdConstDimOverWrite.TextDist:
                    return Wrapper.TextDist;
                case VdConstDimOverWrite.TextAngle:
                    // TextAngle always reads back as 0.0, and SetDimOverWriteValue stores nothing
                    // for it.
                    return 0.0;
                case VdConstDimOverWrite.TextVerJust:
                    // An enum is turned into its number: for an enum backed by int, GetHashCode
                    // gives the numeric value, and the ToString and Parse round trip makes it a
                    // double, so a member with value 2 returns 2.0.
                    return double.Parse(Wrapper.TextVerJust.GetHashCode().ToString());
                case VdConstDimOverWrite.TextHorRotation:
                    return double.Parse(Wrapper.TextHorRotation.GetHashCode().ToString());
                case VdConstDimOverWrite.TextColor:
                    // A colour is reported only by its OldColorIndex, so index 7 comes back as 7.0
                    // and the rest of the colour is not exposed here.
                    return double.Parse(Wrapper.TextColor.OldColorIndex.ToString());
                case VdConstDimOverWrite.ExtLineColor:
                    return double.Parse(Wrapper.ExtLineColor.OldColorIndex.ToString());
                case VdConstDimOverWrite.ExtLineDist1:
                    return Wrapper.ExtLineDist1;
                case VdConstDimOverWrite.ExtLineDist2:
                    return Wrapper.ExtLineDist2;
                case VdConstDimOverWrite.ExtLineIsVisible:
                    // Booleans map to 1.0 for true and 0.0 for false, which matches the nonzero
                    // test that SetDimOverWriteValue applies when writing.
                    if (Wrapper.ExtLineVisible == true)
                        return 1.0;
                    else
                        return 0.0;
                case VdConstDimOverWrite.DimPrecision:
                    return double.Parse(Wrapper.DecimalPrecision.ToString());
                case VdConstDimOverWrite.Scale2:
                    return Wrapper.LinearScaleFactor;
                case VdConstDimOverWrite.LineIsInvisible:
                    if (Wrapper.LineIsInvisible == false)
                        return 0.0;
                    else
                        return 1.0;
                case VdConstDimOverWrite.LUnitsType:
                    return double.Parse(Wrapper.DimLunit.GetHashCode().ToString());
                case VdConstDimOverWrite.AunitsType:
                    return double.Parse(Wrapper.DimAunit.GetHashCode().ToString());
                case VdConstDimOverWrite.AngleDecimalPrecision:
                    return double.Parse(Wrapper.DimAdec.ToString());
                case VdConstDimOverWrite.DimTollerance:
                    if (Wrapper.DimTol == false)
                        return 0.0;
                    else
                        return 1.0;
                // Tp and DimTm are returned as the wrapper's own values with no conversion.
                case VdConstDimOverWrite.Tp:
                    return Wrapper.DimTp;
                case VdConstDimOverWrite.ArrowBlock:
                    // With no arrow block set, an empty string is returned rather than null.
                    if (Wrapper.ArrowBlock != null)
                        return Wrapper.ArrowBlock.Name;
                    else
                        return "";
                case VdConstDimOverWrite.DimZin:
                    return double.Parse(Wrapper.DimZin.GetHashCode().ToString());
                case VdConstDimOverWrite.DimaZin:
                    return double.Parse(Wrapper.DimaZin.GetHashCode().ToString());
                case VdConstDimOverWrite.DimTm:
                    return Wrapper.DimTm;
                case VdConstDimOverWrite.DimLineColor:
                    return double.Parse(Wrapper.DimLineColor.OldColorIndex.ToString());
                case VdConstDimOverWrite.DimPostString:
                    return Wrapper.PostString;
            }
            throw new MiviTro.Professional.Exceptions.vdGeneralException("Wrong input value.");
        }

        public string GetFormattedText()
        {
            return Wrapper.GetFormattedText();
        }

        /// <summary>
        /// Maps each COM id onto the engine's DimOverWrite flag and asks the wrapped dimension
        /// whether that flag is set. The names differ in places (Scale to ScaleFactor,
        /// DimTollerance to DimTol, ArrowBlock to DimArrowblock), so a new id needs its own case
        /// here and in both other switches.
        /// </summary>
        public bool HasOverWriteValue(VdConstDimOverWrite idtype)
        {
            switch (idtype)
            {
                case VdConstDimOverWrite.Scale:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.ScaleFactor);
                case VdConstDimOverWrite.ArrowSize:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.ArrowSize);
                case VdConstDimOverWrite.TextHeight:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.TextHeight);
                case VdConstDimOverWrite.TextDist:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.TextDist);
                case VdConstDimOverWrite.TextAngle:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.TextAngle);
                case VdConstDimOverWrite.TextVerJust:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.TextVerJust);
                case VdConstDimOverWrite.TextHorRotation:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.TextHorRotation);
                case VdConstDimOverWrite.TextColor:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.TextColor);
                case VdConstDimOverWrite.ExtLineColor:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.ExtLineColor);
                case VdConstDimOverWrite.ExtLineDist1:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.ExtLineDist1);
                case VdConstDimOverWrite.ExtLineDist2:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.ExtLineDist2);
                case VdConstDimOverWrite.ExtLineIsVisible:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.ExtLineVisible);
                case VdConstDimOverWrite.DimPrecision:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.DecimalPrecision);
                case VdConstDimOverWrite.Scale2:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.LinearScaleFactor);
                case VdConstDimOverWrite.LineIsInvisible:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.LineIsInvisible);
                case VdConstDimOverWrite.LUnitsType:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.DimLunit);
                case VdConstDimOverWrite.AunitsType:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.DimAunit);
                case VdConstDimOverWrite.AngleDecimalPrecision:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.DimAdec);
                case VdConstDimOverWrite.DimTollerance:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.DimTol);
                case VdConstDimOverWrite.Tp:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.DimTp);
                case VdConstDimOverWrite.ArrowBlock:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.DimArrowblock);
                case VdConstDimOverWrite.DimZin:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.DimZin);
                case VdConstDimOverWrite.DimaZin:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.DimAZin);
                case VdConstDimOverWrite.DimTm:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.DimTm);
                case VdConstDimOverWrite.DimLineColor:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.DimLineColor);
                case VdConstDimOverWrite.DimPostString:
                    return Wrapper.HasOverwritevalue(vdDimension.DimOverWrite.DimPostString);
            }
            throw new MiviTro.Professional.Exceptions.vdGeneralException("Wrong input value.");

        }

        /// <summary>
        /// nvalue is parsed through its ToString, so a client may pass a number or a numeric
        /// string; double.Parse uses the current culture. Text that does not parse throws
        /// FormatException. A null nvalue throws NullReferenceException in every case except
        /// TextAngle, ArrowBlock and DimPostString. An unknown id throws vdGeneralException from
        /// the default branch.
        /// </summary>
        public void SetDimOverWriteValue(VdConstDimOverWrite idtype, object nvalue)
        {
            switch (idtype)
            {
                case VdConstDimOverWrite.Scale:
                    Wrapper.ScaleFactor = double.Parse(nvalue.ToString());
                    break;
                case VdConstDimOverWrite.ArrowSize:
                    Wrapper.ArrowSize = double.Parse(nvalue.ToString());
                    break;
                case VdConstDimOverWrite.TextHeight:
                    Wrapper.TextHeight = double.Parse(nvalue.ToString());
                    break;
                case VdConstDimOverWrite.TextDist:
                    Wrapper.TextDist = double.Parse(nvalue.ToString());
                    break;
                case VdConstDimOverWrite.TextAngle:
                    // TextAngle is accepted, but nothing is stored.
                    break;
                case VdConstDimOverWrite.TextVerJust:
                    // Enum.Parse accepts the member name, matched case-sensitively, or its number
                    // as text, and a number with no named member still parses and is stored.
                    Wrapper.TextVerJust = (MiviTro.Professional.Constants.VdConstDimTextVerJust)Enum.Parse(typeof(MiviTro.Professional.Constants.VdConstDimTextVerJust), nvalue.ToString());
                    break;
                case VdConstDimOverWrite.TextHorRotation:
                    Wrapper.TextHorRotation = (MiviTro.Professional.Constants.VdConstDimTextHorRot)Enum.Parse(typeof(MiviTro.Professional.Constants.VdConstDimTextHorRot), nvalue.ToString());
                    break;
                case VdConstDimOverWrite.TextColor:
                    // The colour is cloned, given the new index and assigned back rather than
                    // changed in place, so the property setter runs; everything but OldColorIndex
                    // comes from the clone of the current colour.
                    MiviTro.Professional.vdObjects.vdColor textcolor = Wrapper.TextColor.Clone();
                    textcolor.OldColorIndex = short.Parse(nvalue.ToString());
                    Wrapper.TextColor = textcolor;
                    break;
                case VdConstDimOverWrite.ExtLineColor:
                    MiviTro.Professional.vdObjects.vdColor extlinecolor = Wrapper.ExtLineColor.Clone();
                    extlinecolor.OldColorIndex = short.Parse(nvalue.ToString());
                    Wrapper.ExtLineColor = extlinecolor;
                    break;
                case VdConstDimOverWrite.ExtLineDist1:
                    Wrapper.ExtLineDist1 = double.Parse(nvalue.ToString());
                    break;
                case VdConstDimOverWrite.ExtLineDist2:
                    Wrapper.ExtLineDist2 = double.Parse(nvalue.ToString());
                    break;
                case VdConstDimOverWrite.ExtLineIsVisible:
                    // Any nonzero number turns the flag on, so 2 or -1 act like 1, and only 0
                    // turns it off; the same rule holds for LineIsInvisible and DimTollerance.
                    if (double.Parse(nvalue.ToString()) != 0.0)
                        Wrapper.ExtLineVisible = true;
                    else
                        Wrapper.ExtLineVisible = false;
                    break;
                case VdConstDimOverWrite.DimPrecision:
                    // short.Parse rejects fractional text such as "2.5" and anything outside
                    // -32768 to 32767; the same holds for AngleDecimalPrecision and the colour
                    // indexes.
                    Wrapper.DecimalPrecision = short.Parse(nvalue.ToString());
                    break;
                case VdConstDimOverWrite.Scale2:
                    Wrapper.LinearScaleFactor = double.Parse(nvalue.ToString());
                    break;
                case VdConstDimOverWrite.LineIsInvisible:
                    if (double.Parse(nvalue.ToString()) != 0.0)
                        Wrapper.LineIsInvisible = true;
                    else
                        Wrapper.LineIsInvisible = false;
                    break;
                case VdConstDimOverWrite.LUnitsType:
                    Wrapper.DimLunit = (MiviTro.Geometry.LUnits.LUnitType)Enum.Parse(typeof(MiviTro.Geometry.LUnits.LUnitType), nvalue.ToString());
                    break;
                case VdConstDimOverWrite.AunitsType:
                    Wrapper.DimAunit = (MiviTro.Geometry.AUnits.AUnitType)Enum.Parse(typeof(MiviTro.Geometry.AUnits.AUnitType), nvalue.ToString());
                    break;
                case VdConstDimOverWrite.AngleDecimalPrecision:
                    Wrapper.DimAdec = short.Parse(nvalue.ToString());
                    break;
                case VdConstDimOverWrite.DimTollerance:
                    if (double.Parse(nvalue.ToString()) != 0.0)
                        Wrapper.DimTol = true;
                    else
                        Wrapper.DimTol = false;
                    break;
                case VdConstDimOverWrite.Tp:
                    Wrapper.DimTp = double.Parse(nvalue.ToString());
                    break;
                case VdConstDimOverWrite.ArrowBlock:
                    // Only a non-empty string naming a block in the dimension's document is
                    // applied. Any other value, or an unknown name, leaves the arrow block as it
                    // was without error, so this path cannot clear it.
                    if (nvalue is string && nvalue.ToString() != "")
                    {
                        MiviTro.Professional.vdPrimaries.vdBlock b = Wrapper.Document.Blocks.FindName(nvalue as string);
                        if (b != null)
                            Wrapper.ArrowBlock = b;
                    }
                    break;
                case VdConstDimOverWrite.DimZin:
                    Wrapper.DimZin = (MiviTro.Geometry.LUnits.LZeroSuppression)Enum.Parse(typeof(MiviTro.Geometry.LUnits.LZeroSuppression), nvalue.ToString());
                    break;
                case VdConstDimOverWrite.DimaZin:
                    Wrapper.DimaZin = (MiviTro.Geometry.AUnits.AZeroSuppression)Enum.Parse(typeof(MiviTro.Geometry.AUnits.AZeroSuppression), nvalue.ToString());
                    break;
                case VdConstDimOverWrite.DimTm:
                    Wrapper.DimTm = double.Parse(nvalue.ToString());
                    break;
                case VdConstDimOverWrite.DimLineColor:
                    MiviTro.Professional.vdObjects.vdColor dlinecolor = Wrapper.DimLineColor.Clone();
                    dlinecolor.OldColorIndex = short.Parse(nvalue.ToString());
                    Wrapper.DimLineColor = dlinecolor;
                    break;
                case VdConstDimOverWrite.DimPostString:
                    // A null value sets an empty post string instead of throwing.
                    if (nvalue != null)
                        Wrapper.PostString = nvalue.ToString();
                    else
                        Wrapper.PostString = "";
                    break;
                default:
                    throw new MiviTro.Professional.Exceptions.vdGeneralException("Wrong input value.");
            }
        }

        /// <summary>
        /// Points go out through Variants.GPoint2Variant and come in through
        /// Variants.Variant2GPoint; the same pair serves DefPoint2 to DefPoint4, LinePosition,
        /// TextPosition and, with a Vector wrapped around it, ExtrusionVector.
        /// </summary>
        public object DefPoint1
        {
            get
            {
                return Variants.GPoint2Variant(Wrapper.DefPoint1);
            }
            set
            {
                Wrapper.DefPoint1 = Variants.Variant2GPoint(value);
            }
        }

        public object DefPoint2
        {
            get
            {
                return Variants.GPoint2Variant(Wrapper.DefPoint2);
            }
            set
            {
                Wrapper.DefPoint2 = Variants.Variant2GPoint(value);
            }
        }

        public object DefPoint3
        {
            get
            {
                return Variants.GPoint2Variant(Wrapper.DefPoint3);
            }
            set
            {
                Wrapper.DefPoint3 = Variants.Variant2GPoint(value);
            }
        }

        public object DefPoint4
        {
            get
            {
                return Variants.GPoint2Variant(Wrapper.DefPoint4);
            }
            set
            {
                Wrapper.DefPoint4 = Variants.Variant2GPoint(value);
            }
        }

        public double DimLength
        {
            get { return Wrapper.DimLength; }
        }

        public string dimText
        {
            get
            {
                return Wrapper.dimText;
            }
            set
            {
                Wrapper.dimText = value;
            }
        }

        /// <summary>
        /// UserPosition is carried as an extra flag on top of the engine's type number. The getter
        /// adds it when the text is not at its default position, so a user-placed rotated dimension
        /// reads as the rotated number plus UserPosition. The setter strips it again.
        /// </summary>
        public VdConstDimType dimType
        {
            get
            {
                VdConstDimType ntype=(VdConstDimType)Wrapper.dimType;
                if (!Wrapper.UsingDefaultTextPosition)
                {
                    ntype = (VdConstDimType)((int)ntype + (int)VdConstDimType.UserPosition);
                }
                return ntype;
            }
            set
            {
                int nVal = (int)value;
                // Only the presence of the flag is acted on: without it, UsingDefaultTextPosition
                // keeps its old value, so setting a plain type does not move user-placed text back
                // to its default position.
                bool useUserPos = (nVal & (int)VdConstDimType.UserPosition) == (int)VdConstDimType.UserPosition;
                if (useUserPos == true)
                {
                    Wrapper.UsingDefaultTextPosition = false;
                    nVal -= (int)VdConstDimType.UserPosition;
                }
                // The remaining number is cast straight to the engine's enum, so the two enums
                // must give each dimension type the same number.
                Wrapper.dimType = (MiviTro.Professional.Constants.VdConstDimType)nVal;
            }
        }

        /// <summary>
        /// Overrides the cvdFigure member; the incoming variant is read as a point and then turned
        /// into a Vector.
        /// </summary>
        public override object ExtrusionVector
        {
            set
            {
                Wrapper.ExtrusionVector = new MiviTro.Geometry.Vector(Variants.Variant2GPoint(value));
            }
            get
            {
                return Variants.GPoint2Variant(Wrapper.ExtrusionVector);
            }
        }

        public object LinePosition
        {
            get
            {
                return Variants.GPoint2Variant(Wrapper.LinePosition);
            }
            set
            {
                Wrapper.LinePosition = Variants.Variant2GPoint(value);
            }
        }

        public double Rotation
        {
            get
            {
                return Wrapper.Rotation;
            }
            set
            {
                Wrapper.Rotation = value;
            }
        }

        /// <summary>
        /// Names compare case-insensitively, so assigning the current name in another case does
        /// nothing. A different name must exist in the document's DimStyles, or vdGeneralException
        /// is thrown and the style stays as it was.
        /// </summary>
        public string StyleName
        {
            get
            {
                return Wrapper.Style.Name;
            }
            set
            {
                if (string.Compare(value, Wrapper.Style.Name, true) != 0)
                {
                    MiviTro.Professional.vdPrimaries.vdDimstyle v = Wrapper.Document.DimStyles.FindName(value);
                    if (v == null)
                        throw new MiviTro.Professional.Exceptions.vdGeneralException("Table Name does not exist.");
                    Wrapper.Style = v;
                }
            }
        }

        /// <summary>
        /// The getter asks the wrapped dimension for GetMtextPosition, while the setter assigns
        /// TextPosition and leaves UsingDefaultTextPosition alone, so what reads back need not be
        /// the point just written.
        /// </summary>
        public object TextPosition
        {
            get
            {
                return Variants.GPoint2Variant(Wrapper.GetMtextPosition());
            }
            set
            {
                Wrapper.TextPosition = Variants.Variant2GPoint(value);
            }
        }

        #endregion
    }
}
