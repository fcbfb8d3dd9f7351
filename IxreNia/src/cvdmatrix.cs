/*
 * Wraps a geometry Matrix for COM callers: the parameterless constructor creates a new Matrix, and
 * the other constructor wraps the one it is given. The transform methods return nothing and never
 * replace mObj, so each call works on the same Matrix object through its own methods, and a
 * sequence of calls accumulates on it. Elements are read and written by reflection on properties
 * named A followed by the row and column digits, and the enumerator uses this to copy all 16
 * values. Points cross the COM boundary as variants through the Variants helpers, while
 * MatrixProperties and Rotations report values derived from the matrix.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.InteropServices;
using System.Reflection;
using MiviTro.Professional.vdObjects;
using MiviTro.Serialize;
using MiviTro.Geometry;

namespace IxreNia
{
    /// <summary>
    /// Represents coditional Matrix for 2d and 3d
    /// </summary>
    [ComVisible(true)]
    [Guid("DA142D0C-8C2B-4a95-BD7C-717A25DBD81A")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(VDrawI5.vdmatrix))]
    public class cvdmatrix : VDrawI5.vdObject, VDrawI5.vdmatrix, IEnumerable
    {
        /// <summary>
        /// The wrapped matrix; every member reaches it through Wrapper.
        /// </summary>
        protected Matrix  mObj;

        public cvdmatrix() { mObj = new Matrix(); }
        /// <summary>
        /// Wraps the given Matrix instead of creating a new one.
        /// </summary>
        public cvdmatrix(MiviTro.Geometry.Matrix wrapObj) { mObj = wrapObj; }

        public void ExtrudeMatrix(double extrutionX, double extrutionY, double extrutionZ)
        {
            // Applies the ECS-to-WCS transform for the given extrusion direction to the wrapped
            // matrix.
            Wrapper.ApplyECS2WCS(new Vector(extrutionX, extrutionY, extrutionZ));
        }
        
        public IEnumerator GetEnumerator()
        {
            // Copies the 16 elements through the indexer into a 4 by 4 array; enumerating a
            // two-dimensional array yields them row by row, from [0,0], [0,1] through [3,3].
            Array enumAtt = Array.CreateInstance(typeof(double), 4, 4);
            for (short i = 0; i < 4; i++)
            {
                for (short j = 0; j < 4; j++)
                    enumAtt.SetValue(this[i, j], i, j);
            }
            IEnumerator en = enumAtt.GetEnumerator();
            return en;
        }

        
        public void Init()
        {
            // Resets the wrapped matrix through IdentityMatrix, which discards earlier rotations,
            // scales and translations.
            Wrapper.IdentityMatrix();
        }
        
        public void Inverse()
        {
            Wrapper.Invert();
        }
       
        public void Mult(VDrawI5.vdmatrix mat)
        {
            // mat must be a cvdmatrix, because the cast used to reach its Wrapper throws
            // InvalidCastException otherwise; the product is applied to this object's matrix.
            Wrapper.Multiply(((cvdmatrix)mat).Wrapper);
        }
        
        public void RotateX(double rotvalue)
        {
            Wrapper.RotateXMatrix(rotvalue);
        }
        
        public void RotateY(double rotvalue)
        {
            Wrapper.RotateYMatrix(rotvalue);
        }
        
        public void RotateZ(double rotvalue)
        {
            Wrapper.RotateZMatrix(rotvalue);
        }
        
        public void ScaleMatrix(double xvalue, double yvalue, double zvalue)
        {
            Wrapper.ScaleMatrix(xvalue, yvalue, zvalue);
        }

        public object TransformPt(object point)
        {
            object retVal;
            // The variant point is converted to a gPoint, transformed by the wrapped matrix, and
            // converted back to a variant.
            retVal = Variants.GPoint2Variant(Wrapper.Transform(Variants.Variant2GPoint(point)));
            return retVal;
        }
        
        public void Translate(double dx, double dy, double dz)
        {
            Wrapper.TranslateMatrix(dx, dy, dz);
        }

        #region vdmatrix interface

        public double this[short Index0, short Index1]
        {
            get {
                // Builds the property name from both indices, so [1,2] reads property A12; any
                // pair with no matching property throws.
                string propName = "A" + Index0.ToString() + Index1.ToString();
                PropertyInfo pi = Wrapper.GetType().GetProperty(propName);
                if (pi == null) throw new Exception("Incorrect property parameters");
                return (double)pi.GetValue(Wrapper, null);
            }
            set {
                string propName = "A" + Index0.ToString() + Index1.ToString();
                PropertyInfo pi = Wrapper.GetType().GetProperty(propName);
                if (pi == null) throw new Exception("Incorrect property parameters");
                // The value is boxed as a double and set by reflection, so the target property
                // must accept a double.
                pi.SetValue(Wrapper, value, null);
            }
        }

        /// <summary>
        /// Get's the scale,angle,directional vector and the offset of the transformation
        /// </summary>
        public object MatrixProperties
        {
            get { 
                object retVal;
                // Layout: slots 0 to 2 hold the scales x, y, z; slot 3 the Z angle; slots 4 to 6
                // the Z direction; slots 7 to 9 the offset.
                double[] arrData = new double[10];
                arrData[0] = Wrapper.Properties.Scales.x;
                arrData[1] = Wrapper.Properties.Scales.y;
                arrData[2] = Wrapper.Properties.Scales.z;
                arrData[3] = Wrapper.Properties.Zangle;
                arrData[4] = Wrapper.Properties.Zdir.x;
                arrData[5] = Wrapper.Properties.Zdir.y;
                arrData[6] = Wrapper.Properties.Zdir.z;
                arrData[7] = Wrapper.Properties.Offset.x;
                arrData[8] = Wrapper.Properties.Offset.y;
                arrData[9] = Wrapper.Properties.Offset.z;
                retVal = arrData;
                return retVal; 
            }
        }

        public int objectptr
        {
            get { 
                // Returns the COM IUnknown pointer of the wrapped Matrix as a 32-bit integer.
                return Marshal.GetIUnknownForObject(Wrapper).ToInt32(); 
            }
        }

        public string ObjectType
        {
            get { 
                // The runtime type name of the wrapped matrix in upper case, for example MATRIX
                // for a Matrix instance.
                return Wrapper.GetType().Name.ToUpper(); 
            }
        }

        public VDrawI5.vdxyz Rotations
        {
            get { 
                double xrot = 0, yrot = 0, zrot = 0;
                // Rotations are extracted from the inverse returned by GetInvertion, not from the
                // matrix itself, and are returned as x, y, z in a cvdxyz.
                MiviTro.Geometry.MatrixProperties.getRotations(Wrapper.GetInvertion(), out xrot, out yrot, out zrot );
                VDrawI5.vdxyz value = new cvdxyz( new gPoint(xrot, yrot, zrot) );
                return value; 
            }
        }

        internal Matrix Wrapper
        {
            get { 
                Matrix wrapObj = mObj;
                return wrapObj; 
            }
        }

        public object WrapperObject
        {
            get { 
                // Hands out the wrapped Matrix itself as a plain object.
                object value = this.Wrapper;
                return value; 
            }
        }
        #endregion
    }
}
