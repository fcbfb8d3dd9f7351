/*
 * Exposes an image definition to COM callers by wrapping the native definition held in mObj and
 * reading its size, colour count, file name and transparency through the Wrapper cast.
 * ExportToFile saves the loaded image and reports success as a boolean.
 */
using System;

namespace IxreNia
{
	[System.Runtime.InteropServices.Guid("554FFDDA-F50F-4526-AA67-1877F7A56516")]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.ComDefaultInterface(typeof(VDrawI5.vdImageDef))]
	public class cvdImageDef: cvdObject , VDrawI5.vdImageDef
	{
		internal cvdImageDef(MiviTro.Professional.vdPrimaries.vdImageDef wrapObj)
		{
			mObj = wrapObj;
		}
		#region cvdImageDef  Members
		public bool ExportToFile(string FileName)
		{
			// Returns false without trying when no valid image is loaded, and any exception from
			// Save is also turned into false.
			if(this.Wrapper.Image != null && this.Wrapper.Image.IsValid())
			{
				try
				{
					this.Wrapper.Image.Save(FileName);
					return true;
				}
				catch{return false;}
			}
			return false;
		}
		#endregion
		#region cvdImageDef  Properties
		public int Height
		{
			get
			{
				return this.Wrapper.Height;
			}
		}
		public string Name
		{
			get
			{
				return new string(this.Wrapper.FileName.ToCharArray());
			}
		}
		public int NumColors
		{
			get
			{
				return this.Wrapper.NumColors;
			}
		}

		public int Transparency
		{
			get
			{
				// Color.Empty, meaning no transparent colour, is reported as -1, and any other
				// colour as its packed ARGB integer.
				if(this.Wrapper.Transparency == System.Drawing.Color.Empty)
					return -1;
				return this.Wrapper.Transparency.ToArgb();
			}
			set
			{
				// -1 clears transparency, and other values are read as packed ARGB. For example,
				// 0x00FF0000 gives red with alpha 0, since FromArgb takes the top byte as alpha.
				if(value== -1)
				{
					this.Wrapper.Transparency = System.Drawing.Color.Empty;
					return;
				}
				this.Wrapper.Transparency =System.Drawing.Color.FromArgb(value);
			}
		}
		public int Width{ get{return this.Wrapper.Width;}}
		internal MiviTro.Professional.vdPrimaries.vdImageDef Wrapper
		{
			get
			{
				return (MiviTro.Professional.vdPrimaries.vdImageDef)this.mObj;
			}
		}
		#endregion
	}
}
