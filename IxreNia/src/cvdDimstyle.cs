/*
 * Exposes a drawing dimension style to COM clients through the vdDimstyle interface by forwarding
 * every property to the style object stored in mObj by the constructor. Enum-typed properties are
 * converted between the COM constants and the library's own enums by casting their numeric values,
 * so the two sets must share numbering. Arrow block and text style names are looked up in the
 * owning document's Blocks and TextStyles tables. Renaming is checked against the document's
 * DimStyles table. Colour properties are read-only and build a fresh cvdColor on every read.
 */
using System;
using VDrawI5;
using System.Runtime.InteropServices;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdObjects;
namespace IxreNia
{
    /// <summary>
    /// With ClassInterfaceType.None and ComDefaultInterface, COM clients see only the vdDimstyle
    /// interface members, not an automatically generated class interface.
    /// </summary>
    [Guid("EE1A5D14-1942-4ab7-A917-AAF6038B869E"),
    ClassInterface(ClassInterfaceType.None),
    ComDefaultInterface(typeof(VDrawI5.vdDimstyle)),
    ComVisible(true)]
    public class cvdDimstyle : cvdPrimary, VDrawI5.vdDimstyle
    {

        /// <summary>
        /// Only code in this assembly can create the wrapper; the style goes into the inherited
        /// mObj field, which Wrapper casts back on every access.
        /// </summary>
        internal cvdDimstyle(MiviTro.Professional.vdPrimaries.vdDimstyle wrapObj)
        {
            mObj = wrapObj;
        }
        /// <summary>
        /// Hides the base Wrapper with a typed view of mObj; the cast throws InvalidCastException
        /// if mObj holds anything other than a dimension style.
        /// </summary>
        internal new MiviTro.Professional.vdPrimaries.vdDimstyle Wrapper
        {
            get
            {
                MiviTro.Professional.vdPrimaries.vdDimstyle i = (MiviTro.Professional.vdPrimaries.vdDimstyle)mObj;
                return i;
            }
        }
        #region Implementation of vdDimstyle

        public string ArrowName
        {

            get
            {
                // A style with no arrow block reports an empty string rather than null, so COM
                // callers always receive a string.
                if (Wrapper.ArrowBlock == null) return "";
                // Builds a new string from the block name's characters instead of returning the
                // name reference itself.
                string i = new string(Wrapper.ArrowBlock.Name.ToCharArray());
                return i;
            }
            set
            {

                // The lookup result is assigned without a check, so a name with no matching block
                // stores whatever FindName returns for a missing name.
                Wrapper.ArrowBlock = Wrapper.Document.Blocks.FindName(value);

            }
        }

        public double ArrowSize
        {

            get
            {
                double i = Wrapper.ArrowSize;
                return i;
            }
            set
            {

                Wrapper.ArrowSize = value;

            }
        }

        public short DecimalPrecision
        {

            get
            {
                short i = Wrapper.DecimalPrecision;
                return i;
            }
            set
            {

                Wrapper.DecimalPrecision = value;

            }
        }

        public short DimAdec
        {

            get
            {
                short i = Wrapper.DimAdec;
                return i;
            }
            set
            {

                Wrapper.DimAdec = value;

            }
        }

        public VdConstAunits DimAunit
        {

            get
            {
                // A plain numeric cast: each COM constant is taken to have the same value as the
                // matching library unit type, in both the getter and the setter.
                VdConstAunits i = (VDrawI5.VdConstAunits)Wrapper.DimAunit;
                return i;
            }
            set
            {

                Wrapper.DimAunit = (MiviTro.Geometry.AUnits.AUnitType)value;

            }
        }

        public VdConstDimAZin DimaZin
        {

            get
            {
                VdConstDimAZin i = (VDrawI5.VdConstDimAZin)Wrapper.DimaZin;
                return i;
            }
            set
            {

                Wrapper.DimaZin = (MiviTro.Geometry.AUnits.AZeroSuppression)value;

            }
        }

        public VDrawI5.vdColor DimLineColor
        {

            get
            {
                // There is no setter; each read wraps the style's current DimLineColor in a new
                // cvdColor.
                VDrawI5.vdColor i = new cvdColor(Wrapper.DimLineColor);
                return i;
            }
        }

        public VdConstLunits DimLunit
        {

            get
            {
                VdConstLunits i = (VDrawI5.VdConstLunits)Wrapper.DimLunit;
                return i;
            }
            set
            {

                Wrapper.DimLunit = (MiviTro.Geometry.LUnits.LUnitType)value;

            }
        }

        public double DimTm
        {

            get
            {
                double i = Wrapper.DimTm;
                return i;
            }
            set
            {

                Wrapper.DimTm = value;

            }
        }

        public bool DimTol
        {

            get
            {
                bool i = Wrapper.DimTol;
                return i;
            }
            set
            {

                Wrapper.DimTol = value;

            }
        }

        public double DimTp
        {

            get
            {
                double i = Wrapper.DimTp;
                return i;
            }
            set
            {

                Wrapper.DimTp = value;

            }
        }

        public VdConstDimZin DimZin
        {

            get
            {
                VdConstDimZin i = (VDrawI5.VdConstDimZin)Wrapper.DimZin;
                return i;
            }
            set
            {

                Wrapper.DimZin = (MiviTro.Geometry.LUnits.LZeroSuppression)value;

            }
        }

        public VDrawI5.vdColor ExtLineColor
        {

            get
            {
                VDrawI5.vdColor i = new cvdColor(Wrapper.ExtLineColor);
                return i;
            }
        }

        public double ExtLineDist1
        {

            get
            {
                double i = Wrapper.ExtLineDist1;
                return i;
            }
            set
            {

                Wrapper.ExtLineDist1 = value;

            }
        }

        public double ExtLineDist2
        {

            get
            {
                double i = Wrapper.ExtLineDist2;
                return i;
            }
            set
            {

                Wrapper.ExtLineDist2 = value;

            }
        }

        public bool ExtLineVisible
        {

            get
            {
                bool i = Wrapper.ExtLineVisible;
                return i;
            }
            set
            {

                Wrapper.ExtLineVisible = value;

            }
        }

        public double LinearScaleFactor
        {

            get
            {
                double i = Wrapper.LinearScaleFactor;
                return i;
            }
            set
            {

                Wrapper.LinearScaleFactor = value;

            }
        }

        public bool LineIsInvisible
        {

            get
            {
                bool i = Wrapper.LineIsInvisible;
                return i;
            }
            set
            {

                Wrapper.LineIsInvisible = value;

            }
        }

        public string PostString
        {

            get
            {
                // Requires PostString to be non-null, because ToCharArray is called with no null
                // check, unlike ArrowName.
                string i = new string(Wrapper.PostString.ToCharArray());
                return i;
            }
            set
            {

                Wrapper.PostString = value;

            }
        }

        public double ScaleFactor
        {
            set
            {

                Wrapper.ScaleFactor = value;

            }
            get
            {

                double i = Wrapper.ScaleFactor;
                return i;
            }
        }

        public string StyleName
        {

            get
            {
                string i = Wrapper.Name;
                return i;
            }
            set
            {
                
                // The comparison ignores case, so a change that only alters letter case, such as
                // "Dim1" to "DIM1", is skipped entirely and the stored name stays "Dim1".
                if (string.Compare(value, Wrapper.Name, true) != 0)
                {
                    // A name already used by another style in the same document is rejected with a
                    // plain Exception, and the current name is left unchanged.
                    if (Wrapper.Document.DimStyles.FindName(value) != null)
                        throw new Exception("Name already exists.");

                    Wrapper.Name = value;
                }
            }
        }

        public VDrawI5.vdColor TextColor
        {

            get
            {
                VDrawI5.vdColor i = new cvdColor(Wrapper.TextColor);
                return i;
            }
        }

        public double TextDist
        {
            get
            {
                double i = Wrapper.TextDist;
                return i;
            }
            set
            {

                Wrapper.TextDist = value;

            }
        }

        public double TextHeight
        {

            get
            {
                double i = Wrapper.TextHeight;
                return i;
            }
            set
            {

                Wrapper.TextHeight = value;

            }
        }

        public short TextHorJust
        {

            get
            {
                short i = 0;
                return i;
            }
            set
            {
            }
        }

        public VdConstDimTextHorRot TextHorRotation
        {

            get
            {
                // Same numeric cast between the COM and library text-rotation enums as the unit
                // properties use.
                VdConstDimTextHorRot i = (VDrawI5.VdConstDimTextHorRot)Wrapper.TextHorRotation;
                return i;
            }
            set
            {

                Wrapper.TextHorRotation = (MiviTro.Professional.Constants.VdConstDimTextHorRot)value;

            }
        }

        public string TextStyle
        {
            get
            {
                // Requires a text style to be assigned, because Name is read with no null check.
                string i = new string(Wrapper.TextStyle.Name.ToCharArray());
                return i;
            }
            set
            {

                MiviTro.Professional.vdPrimaries.vdTextstyle style = Wrapper.Document.TextStyles.FindName(value);
                // A name that matches no text style leaves the current style in place, unlike
                // ArrowName, which stores the lookup result whatever it is.
                if (style != null) Wrapper.TextStyle = style;

            }
        }

        public VdConstDimTextVerJust TextVerJust
        {

            get
            {
                VdConstDimTextVerJust i = (VDrawI5.VdConstDimTextVerJust)Wrapper.TextVerJust;
                return i;
            }
            set
            {

                Wrapper.TextVerJust = (MiviTro.Professional.Constants.VdConstDimTextVerJust)value;

            }
        }

        #endregion
    }
}
