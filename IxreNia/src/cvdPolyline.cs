/*
 * Exposes a polyline figure to COM by forwarding each call to the wrapped library polyline,
 * converting COM variant arguments and results through the Variants helpers. Vertex edits go
 * straight to the wrapped VertexList. The bulge of each vertex is handled apart from its
 * coordinates: SetVertexAt and the VertexList setter carry old bulges over, while SetBulge and the
 * BulgeList setter write only bulges.
 */
using System;
using VDrawI5;
using MiviTro.Professional.vdObjects;
using MiviTro.Geometry;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.Exceptions;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Actions;
using MiviTro.Professional.Constants;
using MiviTro.Render;
using MiviTro.Professional.ActionUtilities;
using System.Runtime.InteropServices;

namespace IxreNia
{
    [Guid("BABD7DE6-F124-4fc6-9FF6-8C8FB3C9E1B5")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(VDrawI5.vdPolyline))]
    public class cvdPolyline : cvdFillFigure, VDrawI5.vdPolyline
    {

        /// <summary>
        /// The wrapped polyline is kept in mObj, and Wrapper casts it back on every access.
        /// </summary>
        internal cvdPolyline(MiviTro.Professional.vdFigures.vdPolyline wrapObj)
        {
            mObj = wrapObj;
        }
        public bool AppendVertex(object point)
        {
            return Wrapper.AppendVertex(Variants.Variant2Vertex(point));
        }
        public void FilletRadius(double Radius)
        {
            Wrapper.FilletRadius(Radius);
        }
        public void FilletRadiusAtIndex(double Radius, int Index)
        {
            Wrapper.FilletRadiusAtIndex(Radius, Index);
        }
        public bool GetBoundaryPolyFromPoint(object origin, double equality)
        {
            return Wrapper.GetBoundaryPolyFromPoint(Variants.Variant2GPoint(origin), equality);
        }
        public double GetBulge(int Index)
        {
            // Reads straight from the vertex list, so the list indexer decides what happens with
            // an out-of-range index.
            return Wrapper.VertexList[Index].Bulge;
        }
        public object GetNearestPoint(object FromPoint)
        {
            return Variants.GPoint2Variant(Wrapper.getClosestPointTo(Variants.Variant2GPoint(FromPoint)));
        }
        public int GetNumVerticies()
        {
            return Wrapper.VertexList.Count;
        }
        public override object GetSamplePoints(int CurveResolution, double PixelSize)
        {
            // Samples points along the curve for the given resolution and pixel size, then passes
            // them through the ECSMatrix transform before converting them to a variant.
            MiviTro.Geometry.gPoints pnts = Wrapper.GetSamplePoints(CurveResolution, PixelSize);
            Wrapper.ECSMatrix.Transform(pnts);
            return Variants.GPoints2Variant(pnts);
        }

        public object GetVertexAt(int VertexNumber)
        {
            MiviTro.Geometry.Vertex v = Wrapper.VertexList[VertexNumber];
            return Variants.Vertex2Variant(v);
        }
        public void InsertVertex(int IndexAfter, object vertex)
        {
            Wrapper.InsertVertex(IndexAfter, Variants.Variant2Vertex(vertex));
        }
        public void RemoveVertex(int Index)
        {

            // Removing a vertex object also removes its bulge, and the later vertices keep their
            // own bulges as they shift down.
            Wrapper.VertexList.RemoveAt(Index);
        }
        public void Reverse()
        {
            Wrapper.Reverse();
        }
        public int SegmentIndexFromPoint(object point, double equality)
        {
            return Wrapper.SegmentIndexFromPoint(Variants.Variant2GPoint(point), equality);
        }
        public void SetBulge(int Index, double Value)
        {

            // Valid indices run from 0 to count minus one; anything else throws vdGeneralException
            // before the list is touched.
            if (!(Index >= 0 && Index < Wrapper.VertexList.Count))
                throw new vdGeneralException("Wrong input value.");
            // Only the bulge of the stored vertex changes; its coordinates stay as they were.
            MiviTro.Geometry.Vertex v = Wrapper.VertexList[Index];
            v.Bulge = Value;
            Wrapper.VertexList[Index] = v;
        }
        public bool SetVertexAt(int VertexNumber, object CoordPoint)
        {
            MiviTro.Geometry.Vertex tmpVert = Variants.Variant2Vertex(CoordPoint);
            // The coordinates come from CoordPoint but the bulge already at that index is kept, so
            // any bulge the variant carried is dropped.
            tmpVert.Bulge = Wrapper.VertexList[VertexNumber].Bulge;
            Wrapper.VertexList[VertexNumber] = tmpVert;
            // Returns true whenever the conversion and the index assignment do not throw.
            return true;
        }
        public bool Union(VDrawI5.vdFigure withFigure)
        {
            // The as cast passes null when the other figure's wrapped object is not a vdFigure.
            return Wrapper.Union(withFigure.WrapperObject as MiviTro.Professional.vdPrimaries.vdFigure);
        }
        public override double Area
        {
            // Reported as a magnitude: a value of -12.5 from Area() is returned as 12.5.
            get { return Math.Abs(Wrapper.Area()); }
        }
        public object BulgeList
        {
            get
            {
                MiviTro.Geometry.DoubleArray vals = new MiviTro.Geometry.DoubleArray();
                // Collects one bulge per vertex in list order.
                foreach (MiviTro.Geometry.Vertex v in Wrapper.VertexList)
                {
                    vals.Add(v.Bulge);
                }
                object val = Variants.DoublesArray2Variant(vals);
                return val;
            }
            set
            {
                MiviTro.Geometry.DoubleArray vals = new MiviTro.Geometry.DoubleArray();
                foreach (MiviTro.Geometry.Vertex v in Wrapper.VertexList)
                {
                    // Every bulge is reset to zero first, so a null value leaves the polyline with
                    // no bulges.
                    v.Bulge = 0;
                }
                if (value != null)
                {
                    vals = Variants.Variant2Doubles(value);
                    int cnt = 0;
                    // Bulges are copied by position up to the shorter of the two lists: with 4
                    // vertices and values {0.5, 1}, vertices 0 and 1 get 0.5 and 1 while vertices
                    // 2 and 3 keep 0.
                    foreach (MiviTro.Geometry.Vertex v in Wrapper.VertexList)
                    {
                        if (cnt >= Wrapper.VertexList.Count || cnt >= vals.Count) break;
                        v.Bulge = vals[cnt];
                        cnt++;
                    }
                }
            }
        }
        public bool CLOCKWISE
        {
            get
            {
                return Wrapper.IsClockwise();
            }
        }
        public override object ExtrusionVector
        {
            get { return Variants.GPoint2Variant(Wrapper.ExtrusionVector); }
            // The variant is read as a point and wrapped as a Vector.
            set { Wrapper.ExtrusionVector = new MiviTro.Geometry.Vector(Variants.Variant2GPoint(value)); }
        }
        public VDrawI5.VdConstPlineFlag flag
        {
            get
            {
                // Converted between the COM enum and the library enum by numeric value, as is
                // SPlineFlag below.
                return (VDrawI5.VdConstPlineFlag)Wrapper.Flag;
            }
            set
            {
                Wrapper.Flag = (MiviTro.Professional.Constants.VdConstPlineFlag)value;
            }
        }
        public override double Length
        {
            get { return Wrapper.Length(); }
        }
        public VDrawI5.VdConstSplineFlag SPlineFlag
        {
            get
            {
                return (VDrawI5.VdConstSplineFlag)Wrapper.SPlineFlag;
            }
            set
            {
                Wrapper.SPlineFlag = (MiviTro.Professional.Constants.VdConstSplineFlag)value;
            }
        }
        public override double Thickness
        {
            get { return Wrapper.Thickness; }
            set { Wrapper.Thickness = value; }
        }
        public object VertexList
        {
            get { return Variants.Vertexes2Variant(Wrapper.VertexList); }
            set
            {
                MiviTro.Geometry.DoubleArray vals = new MiviTro.Geometry.DoubleArray();
                // The current bulges are saved by position before the list is replaced.
                foreach (MiviTro.Geometry.Vertex v in Wrapper.VertexList)
                {
                    vals.Add(v.Bulge);
                }
                Wrapper.VertexList = Variants.Variant2Vertexes(value);
                int cnt = 0;
                // Saved bulges are reapplied by position and override any bulge in the new data.
                // Replacing 3 vertices with bulges {0.5, 0, 1} by 5 new ones gives the first three
                // those bulges, while the last two keep whatever the conversion produced.
                foreach (MiviTro.Geometry.Vertex v in Wrapper.VertexList)
                {
                    if (cnt >= vals.Count) break;
                    v.Bulge = vals[cnt];
                    cnt++;
                }
            }
        }
        internal MiviTro.Professional.vdFigures.vdPolyline Wrapper
        {
            // The explicit cast throws InvalidCastException if mObj holds an object that is not a
            // vdPolyline.
            get { return (MiviTro.Professional.vdFigures.vdPolyline)mObj; }
        }
    };
}
