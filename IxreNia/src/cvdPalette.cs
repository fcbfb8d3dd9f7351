/*
 * Exposes a palette through COM. Index 0 stands for the background color and index n maps to
 * palette entry n - 1, and the indexer, RGBToVdColorIndex, VdColorIndexToRGB and the enumerator
 * all share this convention. Colors travel either as strings, with the background written as
 * (r,g,b) and entries in their own ToString text, or as packed RGB integers. The two color dialog
 * methods build a VdrawDialogs on the palette's document and its action control, then return the
 * chosen color either as an index or as a new cvdColor. GetNearestColorId binds a temporary
 * ByColor vdColor to this palette and reads back its old color index.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Runtime.InteropServices;
using MiviTro.Render;
using VDrawI5;
using MiviTro.Professional;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.Dialogs;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.ActionUtilities;
using MiviTro.Professional.Utilities;
using MiviTro.Serialize;

namespace IxreNia
{
    #region cvdPallete class
    
    /// <summary>
    /// Represents vdPallette class
    /// </summary>
    [ComVisible(true)]
    [Guid("5B0B0851-8AA0-40dd-84BE-7B6FD3563E1D")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(VDrawI5.vdPalette))]
    public class cvdPalette : cvdObject,  VDrawI5.vdPalette, IEnumerable
    {
        /// <summary>
        /// Stores the wrapped palette in the base mObj field that Wrapper casts back.
        /// </summary>
        public cvdPalette(MiviTro.Professional.vdObjects.vdPalette wrapObj) { mObj = wrapObj; }
        
        /// <summary>
        /// Get's color id from Pallete
        /// </summary>
        /// <param name="EnableExtraButtons">If 0 you get additionaly buttons</param>
        /// <param name="colorNo">ColorId</param>
        /// <param name="ButtonCaption">special caption</param>
        /// <returns>the selected color index</returns>
        public short GetColorDlg(short EnableExtraButtons, short colorNo, string ButtonCaption)
        {
            // The dialog is bound to the palette's own document and to that document's action
            // control.
            MiviTro.Professional.Dialogs.VdrawDialogs dlg = new MiviTro.Professional.Dialogs.VdrawDialogs(Wrapper.Document, Wrapper.Document.ActionControl);
         
            // A temporary color tied to this palette carries the starting index colorNo into the
            // dialog.
            cvdColor defColor = new cvdColor(new MiviTro.Professional.vdObjects.vdColor());
            defColor.Wrapper.Palette = this.Wrapper;
            defColor.ColorIndex = colorNo;


            VDrawI5.vdColor newVal = null;
            // A zero flag passes true to the dialog; any other value passes false.
            if (EnableExtraButtons == 0)
                 newVal = new cvdColor(dlg.GetColorDlg(defColor.Wrapper, true));
            else
                 newVal = new cvdColor(dlg.GetColorDlg(defColor.Wrapper, false));


            // The dialog's result is wrapped in a cvdColor, and only its ColorIndex is returned.
            short out_value = newVal.ColorIndex;
            return out_value;
        }
        
        /// <summary>
        /// Simular with GetColorDlg, but the colors are described in object vdColor
        /// </summary>
        /// <param name="Flag">not used</param>
        /// <param name="incolor">VdPallete Defined vdColor</param>
        /// <param name="ButtonCaption">not used</param>
        /// <returns>the selected vdColor</returns>
        public VDrawI5.vdColor GetColorDlgEx(short Flag, short EnableExtraButtons, VDrawI5.vdColor incolor, string ButtonCaption)
        {
            MiviTro.Professional.Dialogs.VdrawDialogs dlg = new MiviTro.Professional.Dialogs.VdrawDialogs(Wrapper.Document, Wrapper.Document.ActionControl);
            // incolor must be a cvdColor, because the cast used to reach its Wrapper throws
            // InvalidCastException for any other implementation.
            VDrawI5.vdColor retVal = new cvdColor( dlg.GetColorDlg(((cvdColor)incolor).Wrapper) );
            return retVal;
        }

        public IEnumerator GetEnumerator()
        {
            // to string array
            int i = 0; Array enumAtt = Array.CreateInstance(typeof(string), Wrapper.Count + 1);
            // The first slot holds the background as (r,g,b), so the array holds Count + 1 strings
            // and palette entry k lands at position k + 1, matching the indexer; a white
            // background gives (255,255,255).
            string bkg = string.Format("({0},{1},{2})", Wrapper.Background.R.ToString(), Wrapper.Background.G.ToString(), Wrapper.Background.B.ToString());
            enumAtt.SetValue(bkg, i++);

            foreach (MiviTro.Professional.vdObjects.vdColor color in Wrapper)
            {
                enumAtt.SetValue(color.ToString(), i++);
            }
            IEnumerator en = enumAtt.GetEnumerator();
            return en;
        }

        /// <summary>
        /// return's the nearest color id from the batch color
        /// </summary>
        /// <param name="RGBcolor">batch color</param>
        /// <returns></returns>
        public int GetNearestColorId(int RGBcolor)
        {
            MiviTro.Professional.vdObjects.vdColor Color = new MiviTro.Professional.vdObjects.vdColor(MiviTro.Professional.vdObjects.vdColor.ColorType.ByColor);
            Color.Palette = this.Wrapper;
            // Unpacks the int with red in the low byte, green in bits 8 to 15 and blue in bits 16
            // to 23; for example, 0x00FF8040 gives red 0x40, green 0x80 and blue 0xFF.
            Color.FromRGB((byte)RGBcolor, (byte)(((short)RGBcolor) >> 8), (byte)(RGBcolor >> 0x10));
            // After FromRGB, the nearest palette index is read back from OldColorIndex.
            int result = Color.OldColorIndex;
            return result;
        }
        
        /// <summary>
        /// Index 0 sets the background, indices 1 to Count set entry Index - 1, and larger indices
        /// return false and change nothing; with 256 entries, Index 256 sets entry 255 and Index
        /// 257 returns false.
        /// </summary>
        public bool RGBToVdColorIndex(short RedValue, short GreenValue, short BlueValue, short Index)
        {
            bool result;
            if (Index == 0)
            {
                // Color.FromArgb throws ArgumentException when a component is outside 0 to 255,
                // while the entry branch below narrows with byte casts, so 300 becomes 44 there.
                Wrapper.Background = System.Drawing.Color.FromArgb(RedValue, GreenValue, BlueValue);
                result = true;
            }
            else if (Index - 1 >= Wrapper.Count)
            {
                result = false;
            }
            else
            {
                Wrapper[Index - 1].FromRGB((byte)RedValue, (byte)GreenValue, (byte)BlueValue);
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Sets the default Install loaded Vdpro Pallete
        /// </summary>
        public void SetDefault()
        {
            Wrapper.SetDefault();
        }
        
        /// <summary>
        /// Mirrors RGBToVdColorIndex: index 0 reads the background, indices past the last entry
        /// return 0, and any other index returns that entry's TrueColor.
        /// </summary>
        public int VdColorIndexToRGB(short Index)
        {
            int result;
            if (Index == 0)
            {
                // The background Color is packed into an int by vdColor.RGBFromSystem.
                result = MiviTro.Professional.vdObjects.vdColor.RGBFromSystem(Wrapper.Background);
            }
            else if (Index - 1 >= Wrapper.Count)
            {
                result = 0;
            }
            else
            {
                result = Wrapper[Index - 1].TrueColor;
            }
            return result;
        }


        public int Count
        {
            get { 
                return Wrapper.Count; 
            }
        }

        /// <summary>
        /// Index 0 formats the background as (r,g,b), and other indices return the entry's ToString
        /// text, which are the same strings the enumerator yields.
        /// </summary>
        public string this[int Index]
        {
            get {
                if (Index == 0)
                {
                    return string.Format("({0},{1},{2})", Wrapper.Background.R.ToString(), Wrapper.Background.G.ToString(), Wrapper.Background.B.ToString());
                }
                else return Wrapper[Index - 1].ToString();
            }
            set {
                if (Index == 0)
                {
                    // Removes surrounding parentheses, then requires exactly three comma-separated
                    // integers; (10,20,30) sets the background to red 10, green 20, blue 30, while
                    // 10,20 throws, and int.Parse throws FormatException on any part that is not
                    // an integer.
                    value = value.Trim(new char[] { '(', ')' });
                    string[] str = value.Split(new char[]{','});
                    if (str.Length != 3) throw new Exception("Cannot convert from \n" + value + "\n to vdColor object");
                    Wrapper.Background = System.Drawing.Color.FromArgb(int.Parse(str[0]), int.Parse(str[1]), int.Parse(str[2]));
                }
                else Wrapper[Index - 1].FromString(value);
            }
        }

        internal MiviTro.Professional.vdObjects.vdPalette  Wrapper
        {
            get
            {
                // The cast holds because the only constructor accepts a vdPalette.
                return (MiviTro.Professional.vdObjects.vdPalette)mObj;
            }
        }

    }

    #endregion
}
