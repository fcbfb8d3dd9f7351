/*
 * Exposes a polyhatch to COM as a list of boundary loops, each loop an item of PolyCurves holding
 * curves. AddPolyPath appends a loop made of one polyline, and CombineList reads or sets each
 * loop's operation, mapping Union to 1 and Difference to 16. Before enumeration or indexed reads,
 * each loop with other curves is flattened into one closed, sampled polyline that replaces the
 * loop's contents, so reading loops changes the hatch itself. The wrapped object is kept in the
 * base field mObj and reached through the typed Wrapper.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IxreNia
{
    [ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(VDrawI5.vdPolyhatch))]
    [Guid("563188D5-2FD1-4c99-87A0-879C2134F62C")]
    [ComVisible(true)]
    public class cvdPolyhatch : cvdFillFigure, VDrawI5.vdPolyhatch, System.Collections.IEnumerable
    {
        /// <summary>
        /// Stores the polyhatch in the base field that Wrapper later casts back.
        /// </summary>
        internal cvdPolyhatch(MiviTro.Professional.vdFigures.vdPolyhatch wrapObj)
        {
            mObj = wrapObj;
        }

        /// <summary>
        /// CombineMode 1 adds the loop as a union and any other value subtracts it, as in
        /// CombineList. The new loop goes last, so its index is the old Count.
        /// </summary>
        public VDrawI5.vdPolyline AddPolyPath(int CombineMode, object VertexArray)
        {
            MiviTro.Professional.vdCollections.vdCurves hatchCurves = new MiviTro.Professional.vdCollections.vdCurves();
            Wrapper.PolyCurves.AddItem(hatchCurves);

            MiviTro.Professional.vdFigures.vdPolyline polyline = new MiviTro.Professional.vdFigures.vdPolyline();
            polyline.VertexList.AddRange(Variants.Variant2GPoints(VertexArray));
            hatchCurves.AddItem(polyline);

            // The mode follows CombineList: 1 adds, any other value (such as 16) subtracts.
            hatchCurves.Operation = CombineMode == 1 ? MiviTro.Geometry.GpcWrapper.ClippingOperation.Union : MiviTro.Geometry.GpcWrapper.ClippingOperation.Difference;

            VDrawI5.vdPolyline returnValue = new cvdPolyline(polyline);

            return returnValue;

        }

        /// <summary>
        /// Runs before every indexed read and every enumeration. MakeHatchValid is called first.
        /// Loops that are empty or already hold a single polyline are left as they are.
        /// </summary>
        void ConvertCurvesToPolylines()
        {
            int SampleHatchBoundariesCount = 500;
            double flatness = 0.0;
            Wrapper.PolyCurves.MakeHatchValid();
            // convert all vdCurves to vdPolyline

            foreach (MiviTro.Professional.vdCollections.vdCurves curves in Wrapper.PolyCurves)
            {
                // Example: a loop made of two arcs and a line fails this test and becomes one
                // polyline built from their joined samples.
                bool hasOnlyPolyLine = curves.Count == 0 || (curves.Count == 1 && curves[0] is MiviTro.Professional.vdFigures.vdPolyline);

                if (!hasOnlyPolyLine)
                {
                    MiviTro.Professional.vdFigures.vdPolyline polyLine = new MiviTro.Professional.vdFigures.vdPolyline();

                    foreach (MiviTro.Professional.vdFigures.vdCurve curve in curves)
                    {
                        // Each curve is sampled with a count of 500 and flatness 0, then moved by
                        // its own ECS matrix so that the points of every curve share one space.
                        MiviTro.Geometry.gPoints gPoints = curve.GetSamplePoints(SampleHatchBoundariesCount, flatness);
                        curve.ECSMatrix.Transform(gPoints);
                        polyLine.VertexList.AddRange(gPoints);
                    }
                    // The joined points are closed and replace the loop's curves, so the loop
                    // keeps its Operation but loses its original curve types.
                    polyLine.VertexList.makeClosed();
                    curves.RemoveAll();
                    curves.AddItem(polyLine);
                }

            }

        }

        #region vdPolyhatch Members

        public void EraseAll()
        {
            // Removes every loop, so Count becomes zero and CombineList becomes empty.
            Wrapper.PolyCurves.RemoveAll();
        }

        #endregion

        #region vdPolyhatch Members


        /// <summary>
        /// Returns an enumerator over a snapshot array holding one cvdPolyline per loop, taken from
        /// each loop's first item after conversion. Changes made to the hatch later do not show in
        /// this enumerator.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            ConvertCurvesToPolylines();

            int j = 0;
            Array returnArray = Array.CreateInstance(typeof(object), Wrapper.PolyCurves.Count);
            foreach (MiviTro.Professional.vdCollections.vdCurves item in Wrapper.PolyCurves)
            {
                object cvdPoly = new cvdPolyline(item[0] as MiviTro.Professional.vdFigures.vdPolyline);
                returnArray.SetValue(cvdPoly, j);
                j++;
            }

            System.Collections.IEnumerator retEnumerator = returnArray.GetEnumerator();

            return retEnumerator;
        }

        #endregion

        #region vdPolyhatch Members

        public object CombineList
        {
            get
            {
                // Example: loops with Union, Difference and Union operations give the array 1, 16,
                // 1.
                MiviTro.Geometry.Int32Array retArray = new MiviTro.Geometry.Int32Array();

                int value = 1;
                foreach (MiviTro.Professional.vdCollections.vdCurves curves in Wrapper.PolyCurves)
                {
                    value = curves.Operation == MiviTro.Geometry.GpcWrapper.ClippingOperation.Union ? 1 : 16;// Union is different in the vdrawi5 1=ADD 16 =SUBTRACT
                    retArray.AddItem(value);
                }

                object returnValue = Variants.Int32Array2Variant(retArray);

                return returnValue;
            }
            set
            {
                // The array length must equal the loop count, or an exception is thrown before any
                // loop changes. Only 1 means Union, and any other value sets Difference, so
                // writing 2 reads back as 16.
                MiviTro.Geometry.Int32Array intArray = Variants.Variant2Int32Array(value);

                if (intArray.Count != Wrapper.PolyCurves.Count)
                    throw new Exception("Wrong Number of ellemts in array.");

                int j = 0;
                foreach (MiviTro.Professional.vdCollections.vdCurves curves in Wrapper.PolyCurves)
                {
                    curves.Operation = intArray[j] == 1 ? MiviTro.Geometry.GpcWrapper.ClippingOperation.Union : MiviTro.Geometry.GpcWrapper.ClippingOperation.Difference;
                    j++;
                }
            }
        }

        public int Count
        {
            get
            {
                int returnValue = Wrapper.PolyCurves.Count;
                return returnValue;
            }
        }

        /// <summary>
        /// Converts between a COM point variant and the vector stored on the hatch.
        /// </summary>
        public override object ExtrusionVector
        {
            get
            {
                object returnValue = Variants.GPoint2Variant(Wrapper.ExtrusionVector);
                return returnValue;
            }
            set
            {
                Wrapper.ExtrusionVector = new MiviTro.Geometry.Vector(Variants.Variant2GPoint(value));
            }
        }

        public VDrawI5.vdPolyline this[int Index]
        {
            get
            {
                // Index must be a valid loop position. Loops are converted first so that item 0 of
                // the chosen loop is its polyline.
                ConvertCurvesToPolylines();

                VDrawI5.vdPolyline poly = new cvdPolyline(Wrapper.PolyCurves[Index][0] as MiviTro.Professional.vdFigures.vdPolyline);
                return poly;
            }
        }

        public override double Thickness
        {
            get
            {
                double returnValue = Wrapper.Thickness;
                return returnValue;
            }
            set
            {
                Wrapper.Thickness = value;
            }
        }
        #endregion

        /// <summary>
        /// Hides the base Wrapper with a typed cast of mObj, and the cast throws if mObj is not a
        /// polyhatch.
        /// </summary>
        internal new MiviTro.Professional.vdFigures.vdPolyhatch Wrapper
        {
            get
            {
                MiviTro.Professional.vdFigures.vdPolyhatch returnValue = (MiviTro.Professional.vdFigures.vdPolyhatch)mObj;
                return returnValue;
            }
        }
    }
}
