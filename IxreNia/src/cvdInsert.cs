/*
 * Exposes a block insert figure through the COM vdInsert interface by forwarding each call to the
 * wrapped vdInsert, which Wrapper casts from the base mObj field. Attributes can be read by
 * position or by tag. Each read by position creates a new cvdAttrib wrapper, and enumeration
 * copies all attributes into an array first. Points and vectors cross the COM boundary as variants
 * converted by the Variants helpers, while scales and rotation pass straight through. A lookup
 * that finds no attribute returns an empty string, and one that finds no block leaves the block
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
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
using MiviTro.Generics;



namespace IxreNia
{
    /// <summary>
    /// Represents the Insert primitive object
    /// </summary>
    [ComVisible(true)]
    [Guid("E440ED37-0F36-48cb-BBA9-E3045800DDDC")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(VDrawI5.vdInsert))]
    public class cvdInsert : cvdFigure, VDrawI5.vdInsert, IEnumerable
    {
        #region Constractors
        /// <summary>
        /// Stores the wrapped insert in the base-class mObj field, which Wrapper later casts back;
        /// every other member relies on this.
        /// </summary>
        internal cvdInsert(MiviTro.Professional.vdFigures.vdInsert wrapObj) { mObj = wrapObj; }
        #endregion

       

        #region IMPLEMENTATION of vdInsert
        
        /// <summary>
        /// Returns the tag of the attribute at the given position, or an empty string when that
        /// slot yields null.
        /// </summary>
        public string GetAttribTagItem(short Index)
        {
            MiviTro.Professional.vdFigures.vdAttrib att;
            att = Wrapper.Attributes[Index];
            if (att == null)
                return "";
            else
                return att.TagString;
        }
        
        /// <summary>
        /// Finds the attribute by tag through FindTagName and returns its value, or an empty string
        /// when no attribute matches the tag.
        /// </summary>
        public string GetAttribValue(string TagString)
        {
            MiviTro.Professional.vdFigures.vdAttrib att;
            att = Wrapper.Attributes.FindTagName(TagString);
            if (att == null)
                return "";
            else 
                return att.ValueString;
        }
        
        /// <summary>
        /// Builds a snapshot: each attribute is wrapped in a new cvdAttrib and stored in an object
        /// array sized to the current count, so attributes added or removed after this call are not
        /// seen by the returned enumerator.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            int i = 0; Array enumAtt = Array.CreateInstance(typeof(object), Wrapper.Attributes.Count);
            foreach (MiviTro.Professional.vdFigures.vdAttrib att in Wrapper.Attributes)
            {
                object cAtt = new cvdAttrib(att);
                enumAtt.SetValue(cAtt, i++);
            }
            IEnumerator en = enumAtt.GetEnumerator();
            return en; 
        }
        
        public int GetNumOfAttributes()
        {
            return Wrapper.Attributes.Count;
        }

        /// <summary>
        /// Delegates to the wrapped insert's SetAttribValue and returns its success flag unchanged.
        /// </summary>
        public bool SetAttribValue(string TagString, string ValueString)
        {
            bool result = Wrapper.SetAttribValue(TagString, ValueString);
            return result;
        }

        /// <summary>
        /// Private helper that reads through the indexer, so it returns a fresh cvdAttrib wrapper
        /// on each call.
        /// </summary>
        VDrawI5.vdAttrib Attribute(int num1) { return this[num1]; }
		
        #endregion

        // propeties
        #region vdInsert properties 
        
        public string BlockName
        {
            get { 
                // An insert with no block reports an empty name.
                if (Wrapper.Block == null) return "";
                return Wrapper.Block.Name; 
            }
            set {
                // Looks the name up in the document's Blocks table; if no block has that name, the
                // current block is kept and no error is raised.
                MiviTro.Professional.vdPrimaries.vdBlock Blk = Wrapper.Document.Blocks.FindName(value);
                if (Blk != null) Wrapper.Block = Blk;
            }
        }
        public int Count
        {
            get { 
                return Wrapper.Attributes.Count; 
            }
        }

        public override object ExtrusionVector
        {
            get { 
                return Variants.GPoint2Variant(Wrapper.ExtrusionVector);
            }
            set { 
                // The incoming variant is converted to a gPoint and then wrapped in a Vector
                // before it is assigned.
                Wrapper.ExtrusionVector = new Vector(Variants.Variant2GPoint(value)); 
            }
        }

        public object InsertionPoint
        {
            get { 
                return Variants.GPoint2Variant(Wrapper.InsertionPoint); 
            }
            set { 
                Wrapper.InsertionPoint = Variants.Variant2GPoint(value); 
            }
        }

        public VDrawI5.vdAttrib this[int Index]
        {
            get
            {
                // A new wrapper is created on every access, so two reads of the same index give
                // distinct objects.
                VDrawI5.vdAttrib thisObj = new cvdAttrib(Wrapper.Attributes[Index]);
                return thisObj;
            }
        }

        public double Rotation
        {
            get { 
                return Wrapper.Rotation; 
            }
            set { 
                Wrapper.Rotation = value; 
            }
        }

        public VDrawI5.vdmatrix TransformMatrix
        {
            get { 
                // Wraps the insert's ECS matrix in a cvdmatrix so COM callers get the vdmatrix
                // interface.
                VDrawI5.vdmatrix mtx = new cvdmatrix(Wrapper.ECSMatrix); 
                return mtx; 
            }
        }

        internal MiviTro.Professional.vdFigures.vdInsert  Wrapper
        {
            get {
                // The cast holds because the only constructor accepts a vdInsert.
                return (MiviTro.Professional.vdFigures.vdInsert)mObj;
            }
        }

        public double Xscale
        {
            get { 
                return Wrapper.Xscale; 
            }
            set { 
                Wrapper.Xscale = value; 
            }
        }

        public double Yscale
        {
            get { 
                return Wrapper.Yscale; 
            }
            set { 
                Wrapper.Yscale = value; 
            }
        }

        public double Zscale
        {
            get { 
                return Wrapper.Zscale; 
            }
            set { 
                Wrapper.Zscale = value; 
            }
        }


        #endregion
    }
}
