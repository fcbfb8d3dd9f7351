/*
 * Serves as the abstract base for file-oriented renderers built on vdRender. It holds document
 * metadata (title, author, subject, page count) and a number format for writing coordinates, and
 * it fixes curve resolution at 2000 with Render display mode. Its paper, stream and page hooks do
 * nothing, so derived formats override the ones they need. StreamToFile writes a finished memory
 * stream to disk.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using MiviTro.Render;
using MiviTro.Geometry;
namespace RenderFormats
{
	/// <summary>
	/// Base class for render formats like pdf,swg,Vdml etc.
	/// </summary>
	public abstract class RenderFormat :MiviTro.Render.vdRender
	{
		protected RenderFormat()
		{
		}
		#region Properties
		private bool mDrawOutlineText;
		private int mNumPages = 1;
		private string mTitle = "MiviTro Document";
		private string mAuthor = "";
		private string mSubject = "";
		/// <summary>
		/// Starts at -1 and is exposed read-only through CurrentPage. It is protected so derived
		/// formats can set it.
		/// </summary>
		protected int mCurrentPage = -1;
		private int mDoublePrecision = 6;
		/// <summary>
		/// Must agree with mDoublePrecision: the default of 6 matches the six zeros here, and the
		/// DoublePrecision setter rebuilds this string whenever the precision changes.
		/// </summary>
		private string mDoublePrecisionFormat="0.000000";
		protected const string DoublePrecisionFormat2 = "0.00";
		protected const string DoublePrecisionFormat4 = "0.0000";
		protected const string DoublePrecisionFormat8 = "0.00000000";
		# region Virtual properties
		/// <summary>
		/// Defaults to true. SvgRender overrides it to report true only while no XML writer exists.
		/// </summary>
		public virtual bool IsScanMode
		{
			get
			{
				return true;
			}
		}
		#endregion
        public string Author
		{
			get
			{
				return mAuthor;
			}
			set
			{
				mAuthor = value;
			}
		}
		public int CurrentPage
		{
			get
			{
				return mCurrentPage;
			}
		}
		public override int CurveResolution
		{
			get
			{
				return 2000;
			}
		}
		public override vdRender.DisplayMode Display
		{
			get
			{
				return DisplayMode.Render;
			}
		}
		public int DoublePrecision
		{
			get
			{
				return mDoublePrecision;
			} 
			set
			{
				// Clamps the value to the range 2..10 before building the format. For example, 1
				// becomes 2 and gives "0.00"; 12 becomes 10 and gives "0." followed by ten zeros.
				mDoublePrecision = Math.Max(value,2);
				mDoublePrecision = Math.Min(10,mDoublePrecision);
				mDoublePrecision = Math.Max(0,mDoublePrecision);
				mDoublePrecisionFormat = string.Format("0.{0}", new string('0', mDoublePrecision));
			}
		}
		protected string DoublePrecisionFormat
		{
			get
			{
				return mDoublePrecisionFormat;
			}
		}
		public bool DrawOutlineText
		{
			get
			{
				return mDrawOutlineText;
			}
			set
			{
				mDrawOutlineText = value;
			}
		}
		
		public int NumPages
		{
			get
			{
				return mNumPages;
			}
			set
			{
				mNumPages = value;
			}
		}
		/// <summary>
		/// In the base class the getter returns a fixed relative path and the setter discards its
		/// value. SvgRender overrides both accessors to store a real path.
		/// </summary>
		public virtual string PathFileName
		{
			get
			{
				return ".\\\\";
			}
			set
			{
			}
		}
		public string Subject
		{
			get
			{
				return mSubject;
			}
			set
			{
				mSubject = value;
			}
		}
		public string Title
		{
			get
			{
				return mTitle;
			}
			set
			{
				mTitle = value;
			}
		}
		#endregion
		#region Overridden methods
		public virtual void EndPage()
		{
		}
		public virtual void InitializeStream(System.IO.Stream stream)
		{
		}
		public virtual void IntializePaper(gPoint upperleft, double width, double height)
		{
		}
		public virtual void StartPage()
		{
		}
		#endregion
		#region Overload methods
		/// <summary>
		/// Rewinds the source to the start and copies it into a newly created file in 4096-byte
		/// blocks. The loop stops when Read returns 0 or the counter reaches the stream length. Any
		/// exception is swallowed and reported as false.
		/// </summary>
		public virtual bool StreamToFile(MemoryStream stream, string filename)
		{
			try
			{					
				FileStream fullFilestream = File.Create(filename);
				stream.Seek(0,SeekOrigin.Begin);
				byte[] data = new byte[4096];
				int l=0;
				while(l<stream.Length)
				{
					int retu=stream.Read(data,0,data.Length);
					if(retu==0)
						break;
					fullFilestream.Write(data,0,retu);
					l+=data.Length;
				}
				fullFilestream.Close();
				return true;
			}
			catch
			{
				return false;
			}
		}
		#endregion
	}
}
