/*
 * Wraps a color object for COM, forwarding channels, index, true color and palette to the wrapped
 * color. OnColorValueChanged is raised after each setter and after CopyFrom. StringValue converts
 * to and from text: a keyword for by-block, by-layer, background or foreground, an index followed
 * by its RGB triple, or a bare parenthesised RGB triple. Empty input and an unparsable index leave
 * the color unchanged and raise nothing.
 */
using System;
using System.Windows.Forms;
using MiviTro.Geometry;
using MiviTro.Render;
using MiviTro.Professional.ActionUtilities;
using MiviTro.Professional.Utilities;
using MiviTro.Professional.Actions;
using MiviTro.Professional.vdCollections;
using MiviTro.Serialize;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdFigures;
using System.Drawing.Printing;
using System.Runtime.InteropServices;

namespace IxreNia
{
    [ComVisible(true)]
    [Guid("87BAB8DD-25C7-4650-9F89-BDDACDACC752")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(VDrawI5.vdColor))]
    public class cvdColor : cvdObject, VDrawI5.vdColor
    {
        #region MiviTro COM implementation

        /// <summary>
        /// Raised with this wrapper as sender. It is null while nobody subscribes, hence the check
        /// before every raise.
        /// </summary>
        internal delegate void ColorValueChanged(object sender);
        internal event ColorValueChanged OnColorValueChanged;

        public cvdColor(MiviTro.Professional.vdObjects.vdColor wrapObj)
        {
            mObj = wrapObj;
        }

        /// <summary>
        /// The argument is cast to cvdColor to reach its wrapped color, so an argument of another
        /// implementing class makes the cast throw.
        /// </summary>
        public virtual void CopyFrom(VDrawI5.vdColor from)
        {
            this.Wrapper.CopyFrom(((cvdColor)from).Wrapper);
            if (OnColorValueChanged != null) OnColorValueChanged(this);
        }

        public virtual short Blue
        {
            get
            {
                short val = Wrapper.Blue;
                return val;
            }
            set
            {

                // The cast keeps only the low 8 bits in the default unchecked context, so 300 is
                // stored as 44 and -1 as 255.
                Wrapper.Blue = (byte)value;
                if (OnColorValueChanged != null) OnColorValueChanged(this);

            }
        }

        public virtual bool ByBlock
        {
            get { return Wrapper.ByBlock; }
            set
            {
                Wrapper.ByBlock = value;
                if (OnColorValueChanged != null) OnColorValueChanged(this);
            }
        }
        public virtual bool ByLayer
        {
            get { return Wrapper.ByLayer; }
            set
            {
                Wrapper.ByLayer = value;
                if (OnColorValueChanged != null) OnColorValueChanged(this);
            }
        }
        public virtual short ColorIndex
        {
            get
            {
                return Wrapper.OldColorIndex;
            }
            set
            {
                Wrapper.OldColorIndex = value;
                if (OnColorValueChanged != null) OnColorValueChanged(this);
            }
        }
        public virtual int ColorValue
        {
            get
            {
                // Packed integer from ToInt32. The setter feeds the same form back through
                // FromInt32.
                int val = Wrapper.ToInt32();
                return val;
            }
            set
            {
                Wrapper.FromInt32(value);
                if (OnColorValueChanged != null) OnColorValueChanged(this);
            }
        }
        public virtual short Green
        {
            get { return Wrapper.Green; }
            set
            {
                Wrapper.Green = (byte)value;
                if (OnColorValueChanged != null) OnColorValueChanged(this);
            }
        }
        public virtual VDrawI5.vdPalette Palette
        {
            get
            {
                // Every read builds a new cvdPalette wrapper, so returned objects should not be
                // compared by identity.
                if (Wrapper.Palette == null) return null;
                return new cvdPalette(Wrapper.Palette);
            }
            set
            {
                // Only cvdPalette arguments work here, because the cast exposes their wrapped
                // palette.
                Wrapper.Palette = ((cvdPalette)value).Wrapper;
                if (OnColorValueChanged != null) OnColorValueChanged(this);
            }
        }
        public virtual short Red
        {
            get { return Wrapper.Red; }
            set
            {
                Wrapper.Red = (byte)value;
                if (OnColorValueChanged != null) OnColorValueChanged(this);
            }
        }
        public virtual int RGB
        {
            get
            {
                int val = Wrapper.TrueColor;
                return val;
            }
            set
            {
                Wrapper.TrueColor = value;
                if (OnColorValueChanged != null) OnColorValueChanged(this);
            }
        }
        public virtual string StringValue
        {
            get
            {
                // Flags are tested in this order, so a color with both ByBlock and ByLayer set
                // reports BYBLOCK. An index color with index 7 and RGB 10,20,30 gives
                // "7(10,20,30)"; without the index flag it gives "(10,20,30)".
                if (Wrapper.ByBlock)
                    return "BYBLOCK";
                else
                    if (Wrapper.ByLayer)
                        return "BYLAYER";
                    else
                        if (Wrapper.IsBackGround)
                            return "BACKGROUND";
                        else
                            if (Wrapper.IsForGround)
                                return "FORGROUND";
                            else
                                if (Wrapper.ByColorIndex)
                                    return string.Format("{0}({1},{2},{3})", ColorIndex, Red, Green, Blue);
                                else
                                    return string.Format("({0},{1},{2})", Red, Green, Blue);
            }
            set
            {
                // Returns before any change and without raising the event.
                if (value == null || value == "") return;
                // Keywords match ignoring case, and both FORGROUND and FOREGROUND set the
                // foreground flag.
                if (String.Compare(value, "BYLAYER", true) == 0)
                    Wrapper.ByLayer = true;
                else if (String.Compare(value, "BYBLOCK", true) == 0)
                    Wrapper.ByBlock = true;
                else if (String.Compare(value, "BACKGROUND", true) == 0)
                    Wrapper.IsBackGround = true;
                else if (String.Compare(value, "FORGROUND", true) == 0)
                    Wrapper.IsForGround = true;
                else
                    if (String.Compare(value, "FOREGROUND", true) == 0)
                        Wrapper.IsForGround = true;
                    else
                        if (value[0] == '(')
                        {
                            // Only the surrounding parentheses are trimmed. Exactly three parts
                            // are required; with any other count nothing is set, but the event
                            // below is still raised. byte.Parse throws for non-numbers or values
                            // above 255, as in "(10,20,300)".
                            string[] s = value.Trim(new char[] { '(', ')' }).Split(',');
                            if (s.Length == 3)
                                Wrapper.FromRGB(byte.Parse(s[0]), byte.Parse(s[1]), byte.Parse(s[2]));
                        }
                        else
                        {
                            // Only the text before the first '(' is parsed, so "7(10,20,30)" as
                            // produced by the getter sets index 7 and ignores the triple.
                            string s = value;
                            int it = value.IndexOf('(');
                            if (it != -1)
                                s = value.Substring(0, it);
                            try
                            {
                                // The ColorIndex setter raises the event itself and the event is
                                // raised again below, so listeners get two notifications for an
                                // index string.
                                ColorIndex = short.Parse(s);
                            }
                            catch { return; }
                        }
                if (OnColorValueChanged != null) OnColorValueChanged(this);
            }
        }


        internal MiviTro.Professional.vdObjects.vdColor Wrapper
        {
            get
            {
                MiviTro.Professional.vdObjects.vdColor obj = (MiviTro.Professional.vdObjects.vdColor)mObj;
                return obj;
            }
        }
        #endregion
    }
}
