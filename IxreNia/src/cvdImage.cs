/*
 * Exposes a drawing image figure to COM callers by wrapping the native image object and forwarding
 * each property to it. Values are converted at the boundary: point lists and points go through the
 * Variants helpers, enums are cast between the two constant types, and a file name is resolved
 * through the owning document's image collection.
 */
using System;

namespace IxreNia
{
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	[System.Runtime.InteropServices.ComDefaultInterface(typeof(VDrawI5.vdImage))]
	[System.Runtime.InteropServices.Guid("3A86ED36-2E9A-45b7-A9F2-CDEE58C72E51")]
	public class cvdImage: cvdRect, VDrawI5.vdImage
	{
		/// <summary>
		/// Keeps the wrapped figure in mObj, which Wrapper casts back to the image type.
		/// </summary>
		internal cvdImage(MiviTro.Professional.vdFigures.vdImage wrapObj): base(wrapObj)
		{
			mObj = wrapObj;
		}
		#region cvdImage Properties
		public object ClipBoundary{get{return Variants.GPoints2Variant(this.Wrapper.ClipBoundary);}set{this.Wrapper.ClipBoundary = Variants.Variant2GPoints(value);}}
		public VDrawI5.VdConstImg Display
		{
			get{return (VDrawI5.VdConstImg)this.Wrapper.Display;}
			set{this.Wrapper.Display = (MiviTro.Professional.Constants.VdConstImg)value;}
		}
		public override object ExtrusionVector
		{
			get{return Variants.GPoint2Variant(this.Wrapper.ExtrusionVector);}
			set{this.Wrapper.ExtrusionVector = new MiviTro.Geometry.Vector(Variants.Variant2GPoint(value));}
		}
		public string ImageFileName
		{
			get
			{
				// With no image definition attached, the name reads as an empty string.
				if(this.Wrapper.ImageDefinition == null)
					return "";
				return this.Wrapper.ImageDefinition.FileName;
			}
			set
			{
				// A name the document's image collection does not find leaves the current
				// definition unchanged, with no error.
				MiviTro.Professional.vdPrimaries.vdImageDef imgDef = this.Wrapper.Document.Images.FindFullPathName(value);
				if(imgDef != null)
				{
					this.Wrapper.ImageDefinition= imgDef;
				}
			}
		}

		public double ImageScale
		{
			get
			{
				return this.Wrapper.ImageScale;
			}
			set
			{
				this.Wrapper.ImageScale = value;
			}
		}
		internal MiviTro.Professional.vdFigures.vdImage Wrapper
		{
			get
			{
				return (MiviTro.Professional.vdFigures.vdImage)this.mObj;
			}
		}
		#endregion

	}
}
