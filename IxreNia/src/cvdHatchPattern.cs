/*
 * Wraps a library hatch pattern for COM callers: the constructor stores the wrapped object and
 * every member reaches it through Wrapper. Line definitions are turned into grPatternLine objects
 * and back, either field by field with dashes as a double array, or all at once as one string per
 * line.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using MiviTro.Geometry;
using MiviTro.Generics;
using MiviTro.Professional.Exceptions;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.Interfaces;
using MiviTro.Serialize;
using MiviTro.Render;
using MiviTro.Professional.ActionUtilities;
using MiviTro.Professional.Constants;
using MiviTro.Professional.Actions;
using MiviTro.DrawElements;
using MiviTro.Professional.ComponentModel;


namespace IxreNia
{
	using vdPrimaries = MiviTro.Professional.vdPrimaries;
	using vdFigures = MiviTro.Professional.vdFigures;
	using vdCollections = MiviTro.Professional.vdCollections;
	using vdObjects = MiviTro.Professional.vdObjects;
	using vdActions = MiviTro.Professional.Actions;

    /// <summary>
    /// Provides access to a Hatch Pattern object in a drawing.
    /// </summary>
    [Guid("04CF7094-92CE-4bb1-B73F-B9318D9C0562")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(VDrawI5.vdHatchPattern))]
    [ComVisible(true)]
    public class cvdHatchPattern : cvdObject, VDrawI5.vdHatchPattern
    {
        #region Initialization

        /// <summary>
        /// Wrapper casts mObj back to a hatch pattern, so this assignment must happen before any
        /// member is used.
        /// </summary>
        internal cvdHatchPattern(vdPrimaries.vdHatchPattern wrapObj) : base()
        {
            mObj = wrapObj;
        }

        #endregion

        #region VDrawI5.vdHatchPattern Members



        /// <summary>
        /// Appends one line at the end of the pattern's lines without checking any values; a dashes
        /// argument that is not null and not a double array makes the cast throw before anything is
        /// added.
        /// </summary>
        public void AddLineDefinition(double angle, double basex, double basey, double offsetx, double offsety, object dashes)
        {
            grPatternLine line = new grPatternLine();
            line.Angle = angle;
            line.Origin.x = basex;
            line.Origin.y = basey;
            line.Offset.x = offsetx;
            line.Offset.y = offsety;

            // The COM caller passes an array of doubles; an empty array, or null as
            // GetLineDefinitionAt gives for a line with no dashes, adds a line with no dashes.
            double[] _dashes = dashes == null ? new double[0] : (double[])dashes;
            for (int i = 0; i < _dashes.Length; i++)
                line.Dashes.Add(_dashes[i]);

            Wrapper.PatternLines.AddItem(line);
        }

        /// <summary>
        /// Returns true whenever it returns at all. A line with no dashes gives null rather than an
        /// empty array, so passing the results back to AddLineDefinition rebuilds the same line.
        /// </summary>
        public bool GetLineDefinitionAt(int LineIndex, ref double angle, ref double basex, ref double basey, ref double offsetx, ref double offsety, ref object dashes)
        {
            grPatternLine line = Wrapper.PatternLines[LineIndex];
            angle = line.Angle;
            basex = line.Origin.x;
            basey = line.Origin.y;
            offsetx = line.Offset.x;
            offsety = line.Offset.y;

            if (line.Dashes.Count == 0)
                dashes = null;
            else
            {
                // Built as a typed double array so the COM caller receives an array of doubles,
                // not of objects.
                Array _dashes = Array.CreateInstance(typeof(double), line.Dashes.Count);
                for (int i = 0; i < line.Dashes.Count; i++)
                    _dashes.SetValue(line.Dashes[i], i);

                dashes = _dashes;
            }

            return true;
        }

        public void RemoveAllLines()
        {
            Wrapper.PatternLines.RemoveAll();
        }

        /// <summary>
        /// Scales x and y equally, leaves z alone, and rotates about Z. A uniform xy scale and a Z
        /// rotation commute, so the order of these two calls does not change the result.
        /// </summary>
        public void Transformby(double RotationAngle, double ScaleFactor)
        {
            Matrix m = new Matrix();
            m.ScaleMatrix(ScaleFactor, ScaleFactor, 1);
            m.RotateZMatrix(RotationAngle);
            Wrapper.PatternLines.Transform(m);
        }

        public string Name
        {
            get
            {
                string ret = Wrapper.Name;
                return ret;
            }
            set
            {
                // The comparison ignores case, so a change only in letter case, such as "Grid" to
                // "GRID", is neither checked nor stored.
                if (string.Compare(value, Wrapper.Name, true) != 0)
                {
                    // Any other pattern in the same document with this name blocks the rename with
                    // an exception.
                    if (Wrapper.Document.HatchPatterns.FindName(value) != null)
                        throw new MiviTro.Professional.Exceptions.vdGeneralException("Name already exists.");
                    Wrapper.Name = value;
                }
            }
        }

        public int NumLines
        {
            get 
            {
                int ret = Wrapper.PatternLines.Count;
                return ret; 
            }
        }

        /// <summary>
        /// One string per line, made by the line's ToString. The setter clears all lines first and
        /// then parses each string with FromString. If a string throws, the old lines are already
        /// gone and only the ones parsed before it remain.
        /// </summary>
        public object PatternLines
        {
            get
            {
                Array _dashes = Array.CreateInstance(typeof(string), Wrapper.PatternLines.Count);
                for (int i = 0; i < Wrapper.PatternLines.Count; i++)
                    _dashes.SetValue(Wrapper.PatternLines[i].ToString(), i);

                return _dashes;
            }
            set
            {
                string[] _dashes = (string[])value;
                Wrapper.PatternLines.RemoveAll();
                for (int i = 0; i < _dashes.Length; i++)
                {
                    grPatternLine patternLine=new grPatternLine();
                    patternLine.FromString(_dashes[i]);
                    Wrapper.PatternLines.AddItem(patternLine);
                }
            }
        }


        #endregion

        /// <summary>
        /// Typed view of the wrapped object; every member reads and writes the pattern through it.
        /// </summary>
        internal vdPrimaries.vdHatchPattern Wrapper
        {
            get
            {
                vdPrimaries.vdHatchPattern ret = (vdPrimaries.vdHatchPattern)mObj;
                return ret;
            }
        }
    }
}
