/*
 * Writes a drawing as SVG in two passes over the same draw calls. While no XmlWriter is set,
 * IsScanMode is true, and drawing only registers images under file names and records which
 * characters each SHX font uses. After InitializeStream receives a stream, StartDraw writes the
 * svg root and a defs block of SHX glyphs built from that scan. Each later draw call then emits an
 * element, with pen changes and clipping opening nested g groups that EndDraw closes. Images are
 * saved as PNG files under PathFileName and linked by relative href.
 */
using System;
using System.Collections.Generic;
using System.Text;
using MiviTro.Geometry;
using MiviTro;
using MiviTro.Serialize;
using System.Xml;
using MiviTro.Render;
using MiviTro.Generics;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

namespace RenderFormats
{
	/// <summary>
	/// SVG render
	/// </summary>
	public class SvgRender:RenderFormat
	{
		/// <summary>
		/// Image file names are appended to this prefix directly, so it needs a trailing separator.
		/// </summary>
		private string mFullPath=".\\\\";
		/// <summary>
		/// Each image gets its base file name during the scan pass. The draw pass looks names up
		/// here and skips images that were never registered.
		/// </summary>
		private Dictionary<MiviTro.Render.ImageBind, string> mImages = new Dictionary<MiviTro.Render.ImageBind, string>();
		/// <summary>
		/// Maps one representative style per SHX font to a 65535-entry array indexed by character
		/// code. A non-zero entry marks that character as used, so writedefsAndFonts emits a glyph
		/// for it.
		/// </summary>
		private Dictionary<MiviTro.Render.grTextStyle, char[]> mShapes = new Dictionary<MiviTro.Render.grTextStyle, char[]>();

		public SvgRender()
		{
		}
		/// <summary>
		/// Source of clipPath ids ("clipId1", "clipId2", ...). It is never reset, so the ids stay
		/// distinct within one renderer.
		/// </summary>
		private int pathid=1;
		/// <summary>
		/// WriteStartElement increments this and WriteEndElement decrements it, so it follows
		/// element nesting depth.
		/// </summary>
		private int ellemid=0;
		#region Overridden methods
		/// <summary>
		/// Picks the name "Im" plus the count of registered images, then the first "_n" suffix
		/// whose file does not exist yet. For example, if Im1_0.png exists, the second image
		/// becomes Im1_1. Registering the same image twice has no effect.
		/// </summary>
		private void AddImage(MiviTro.Render.ImageBind bind)
		{
			if(mImages.ContainsKey(bind)) return;
			string name="Im"+mImages.Count.ToString();
			int rrr=0;
			while(true)
			{
				if (File.Exists(PathFileName+name+"_"+rrr.ToString()+ImageExtension))
				{
					rrr++;
					continue;
				}
				break;
			}
			name=name+"_"+rrr.ToString();
			mImages.Add(bind,name);   
		}

		/// <summary>
		/// Only SHX styles are recorded. Characters are stored in the array shared by every style
		/// that uses the same font file.
		/// </summary>
		private void Addshape(grTextStyle style,string str)
		{
			if(style.IsSHX)
			{
				grTextStyle sh=GetShape(style);
				char[] st=mShapes[sh];
				foreach (char ch in str.ToCharArray())
				{
					st[ch]=ch;
				}
			}
		}
		/// <summary>
		/// In the draw pass, fills the whole view rectangle from UpperLeft to UpperLeft plus Width
		/// and Height with the clear color, as one closed path.
		/// </summary>
		public override void Clear(Color color, bool applyGradient)
		{
			base.Clear(color, applyGradient);
			if(!IsScanMode)
			{
				WriteStartElement("g");
				WriteAttributeString("fill",SystemColorToString(color));
				WriteAttributeString("stroke","none");
				WriteStartElement("path");
				string[] sss=new string[]{"M",UpperLeft.X.ToString(),",",UpperLeft.Y.ToString()," ",(UpperLeft.X+Width).ToString(),",",UpperLeft.Y.ToString()," ",(UpperLeft.X+Width).ToString()
										,",",(UpperLeft.Y+Height).ToString()," ",UpperLeft.X.ToString(),",",(UpperLeft.Y+Height).ToString()," ",UpperLeft.X.ToString(),",",UpperLeft.Y.ToString()," "," z"};
				WriteAttributeString("d",string.Concat(sss));
				WriteEndElement();
				WriteEndElement();
			}
		}
		/// <summary>
		/// Writes the two points unchanged, without applying World2Pixelmatrix as DrawPLine does.
		/// </summary>
		public override void ClipPixelLineDraw(object sender, MiviTro.Geometry.gPoint p1, MiviTro.Geometry.gPoint p2)
		{
			if(!IsScanMode)
			{
				gPoints points=new gPoints();
				points.Add(p1);
				points.Add(p2);

				WriteStartElement("polyline");
				WriteAttributeString("points",gPointsToString(points,DoublePrecisionFormat));
				WriteEndElement();
			}
		}

		/// <summary>
		/// The scan pass only registers the image. The draw pass saves the file if it is absent and
		/// retries through Export as 24-bit RGB if Save throws; a second failure is ignored and the
		/// element is still written.
		/// </summary>
		public override void DrawImage(Object sender, MiviTro.Render.ImageBind cImage, double cWidth, double cHeight)
		{
			if(cImage==null || !cImage.IsValid()) return;
			if(IsScanMode)
			{
				AddImage(cImage);
				return;
			}
			else
			{
				string imagename=getImageName(cImage);
				if(imagename==null) return;
				string file=PathFileName+imagename+ImageExtension;
				try
				{
					if (!File.Exists(file))
					{
						cImage.Save(file,imageFormat,this.Palette.Background);
					}
				}
				catch
				{
					try
					{
						cImage.Export(file, imageFormat, System.Drawing.Imaging.PixelFormat.Format24bppRgb, this.Palette.Background);
					}
					catch
					{
					}
				}

				// The size scale is pushed only long enough to read World2Pixelmatrix. The image
				// is then written as a 1x1 unit square placed and stretched by that transform.
				Matrix mat = new Matrix(); mat.ScaleMatrix(cWidth, cHeight, 1d);
				PushMatrix(mat);
				string matrix = Matrix2dString(this.World2Pixelmatrix, 1d,DoublePrecisionFormat8);
				PopMatrix();
				if(matrix!=null)
				{
					WriteStartElement("image");
					WriteAttributeString("width","1");
					WriteAttributeString("height","1");
					WriteAttributeString("transform",matrix);
					// The href is relative, so it resolves only when the SVG file sits in the
					// folder PathFileName points to.
					m_XmlWriter.WriteAttributeString("xlink", "href", null, "./" + imagename + ImageExtension);
					WriteEndElement();
				}
			}
		}

		/// <summary>
		/// Tiles the image across the polygon's bounding box, rotated by angle, with the polygon
		/// pushed as a clip so only its interior shows. The loops run one tile beyond each side.
		/// For example, at angle 0 with a 10x4 box and tiles of 3x2, halfdiag becomes 5 and y0
		/// becomes 2. Columns start at -3, 0, 3, 6, 9, 12 and rows at -2, 0, 2, 4.
		/// </summary>
		public override void DrawImagePolygon(Object sender, MiviTro.Render.ImageBind cImage, double angle, double scale, MiviTro.Geometry.gPoints inpoints)
		{
			if(cImage == null || !cImage.IsValid()) return;
			if(IsScanMode)
			{
				AddImage(cImage);
				return;
			}
			double w = scale * cImage.Width;
			double h = scale * cImage.Height;
			PushClipPerigram(CurrentMatrix, inpoints, GpcWrapper.ClippingOperation.GPC_INT);
			MiviTro.Geometry.Box box3d = inpoints.GetBox();
			double way1 = w;
			double way2 = h;
			double halfdiag = MiviTro.Geometry.gPoint.Distance2D(box3d.Min, box3d.Max) / 2d;
			//Find image insertion point
			double y0 = halfdiag;
			if (Globals.AreEqual(angle, 0d, 1e-08))
			{
				halfdiag = box3d.Width / 2d;
				y0 = box3d.Height / 2d;
			}
			// Moves from the box centre back by halfdiag along the angle, then back by y0 at a
			// quarter turn to it, which gives the lower-left tiling origin.
			gPoint insertionPoint = gPoint.Polar(gPoint.Polar(box3d.MidPoint, angle, -halfdiag), angle + 1.5707963267948, -y0);
			Matrix matrixtmp = new Matrix();
			matrixtmp.RotateZMatrix(angle);
			matrixtmp.TranslateMatrix(insertionPoint);
			
			
			PushMatrix(matrixtmp);
			for (double ws = -way1; ws < halfdiag * 2 + way1; ws += way1)
			{
				for (double hs = -way2; hs < y0 * 2 + way2 ; hs += way2)
				{
					matrixtmp.IdentityMatrix();
					matrixtmp.TranslateMatrix(new gPoint(ws, hs));
					PushMatrix(matrixtmp);
					DrawImage(sender, cImage ,w ,h);
					PopMatrix();
				}
			}
			PopMatrix();
			PopClipPerigram();
			return;

		}

		public override void DrawLine(Object sender, MiviTro.Geometry.gPoint sp, MiviTro.Geometry.gPoint ep)
		{
			if(!IsScanMode)
			{
				// Non-solid line types drawn with a transparent highlight filter are handed to the
				// line type's own DrawLine. Any other case becomes a two-point polyline.
				if(!PenStyle.LineType.IsDrawSolid(this) && highLightFilter==HighLightFilter.transparent)//is not source line.
					PenStyle.LineType.DrawLine(sender, this, sp, ep, 0, true);
				else
				{
					gPoints points=new gPoints();
					points.Add(sp);
					points.Add(ep);
					DrawPLine(sender, points);
				}
			}
		}

		public override void DrawPLine(Object sender, MiviTro.Geometry.gPoints points)
		{
			if(!IsScanMode)
			{
				if (!PenStyle.LineType.IsDrawSolid(this) && highLightFilter == HighLightFilter.transparent)//is not source line.
					PenStyle.LineType.DrawPLine(sender, this, points, 0);
				else
				{
					// The points are copied into a new list and then transformed to pixel space
					// before being written.
					gPoints pt = new gPoints();
					pt.AddRange(points);
					World2Pixelmatrix.Transform(pt);
					WriteStartElement("polyline");
					WriteAttributeString("points", gPointsToString(pt, DoublePrecisionFormat));
					WriteEndElement();
				}
			}
		}

		public override void DrawSolidPolygon(Object sender, MiviTro.Geometry.gPoints inpoints, PolygonType ptype)
		{
			if(!IsScanMode)
			{
				// Complex polygons are transformed with the flag set, and the result is written as
				// a filled, unstroked closed path in the pen color.
				gPoints points=World2Pixelmatrix.Transform(inpoints, ptype == PolygonType.Complex);
				WriteStartElement("g");
				WriteAttributeString("fill",SystemColorToString(SystemPenColor));
				WriteAttributeString("stroke","none");
				WriteStartElement("path");
				WriteAttributeString("d","M"+gPointsToString(points,DoublePrecisionFormat)+" z");
				WriteEndElement();
				WriteEndElement();
			}
		}

		/// <summary>
		/// The scan pass only records the characters. In the draw pass, underline, strike-out and
		/// overline are drawn first through DrawLine, so they use the current pen and matrix. With
		/// Ascent 1 and TopLeftOffsetY 0, the underline lies at y -1.2 and the overline at 0.2.
		/// </summary>
		public override void DrawString(Object sender, grTextStyle style, grTextStyleExtra extra, string str, MiviTro.Geometry.Box textBox)
		{
			if(IsScanMode)
			{
				Addshape(style,str);
				return;
			}
			grTextStyleExtra extras=extra;
			if(extras==null)extras=style.Extra;
			Box box=new Box(textBox!=null?textBox:style.GetBaseTextBox(str,extras));
			if(extras.IsUnderLine) 
			{
				DrawLine(this,new gPoint(box.Left,-style.Ascent*0.2-style.Ascent-style.TopLeftOffsetY),new gPoint(box.Right,-style.Ascent*0.2-style.Ascent-style.TopLeftOffsetY));
			}
			if(extras.IsStrikeOut)DrawLine(this,new gPoint(box.Left,(box.Top+box.Bottom)/2),new gPoint(box.Right,(box.Top+box.Bottom)/2));
			if(extras.IsOverLine)
			{
				DrawLine(this,new gPoint(box.Left,style.Ascent*1.2-style.Ascent-style.TopLeftOffsetY),new gPoint(box.Right,style.Ascent*1.2-style.Ascent-style.TopLeftOffsetY));
			}
			string matrix=null;
			Matrix mat = new Matrix();
			// TrueType text is shifted by its top-left offset and ascent and scaled by EmHeight
			// against font-size 1.0. SHX text is shifted down half its descent and kept at scale
			// 1, because its glyph coordinates come from writedefsAndFonts.
			if(!style.IsSHX)
			{
				mat.TranslateMatrix(style.TopLeftOffsetX,-(style.TopLeftOffsetY+style.Ascent),0d);
				mat.Multiply(CurrentMatrix);
				mat.Multiply(View2PixelMatrix);
				matrix=Matrix2dString(mat, style.EmHeight,DoublePrecisionFormat8);
			}
			else
			{
				mat.TranslateMatrix(0,-style.Descent/2,0d);
				mat.Multiply(CurrentMatrix);
				mat.Multiply(View2PixelMatrix);
				matrix=Matrix2dString(mat,1,DoublePrecisionFormat8);
			}
		
			if(matrix!=null)
			{
				WriteStartElement("g");
				if(!style.IsSHX)
				{
					WriteAttributeString("fill",SystemColorToString(SystemPenColor));
					WriteAttributeString("stroke","none");
				}
				else
				{
					WriteAttributeString("fill", "none");
					WriteAttributeString("stroke",SystemColorToString(SystemPenColor));
				}
				WriteStartElement("text");
				WriteAttributeString("transform",matrix);
				if(!style.IsSHX)
				{
					string fontfnm=getFontFileName(style);
					WriteAttributeString("font-family",fontfnm);
				}
				else
				{
					WriteAttributeString("font-family",getFontFileName(style));
				}
				WriteAttributeString("font-size","1.0");
				m_XmlWriter.WriteString(str);
					WriteEndElement();
				
				WriteEndElement();
			}
		}

		/// <summary>
		/// Pops the identity matrix pushed by StartDraw. It then closes the pen group and one more
		/// element, which is the svg root when no clip group is open. WriteEndDocument closes any
		/// elements still open before the writer closes.
		/// </summary>
		public override void EndDraw()
		{
			PopMatrix();
			base.EndDraw();
			if(!IsScanMode)
			{
				WriteEndPen();
				WriteEndElement();
				m_XmlWriter.WriteEndDocument();
				m_XmlWriter.Close();
			}
		}
		/// <summary>
		/// For TrueType styles this returns the font family name. For SHX styles it returns the
		/// font file name without its extension, and a null or empty file name is returned
		/// unchanged. The same value serves as the glyph font id and as the text font-family, so
		/// the two match.
		/// </summary>
		private string getFontFileName(grTextStyle style)
		{
			string fnm=style.FontFile;
			string fontfnm;
			if(!style.IsSHX)
			{
				fontfnm=style.FontFamily.Name;
			}
			else
			{
				if (fnm!=null && fnm!="" )
				{
					fnm=System.IO.Path.GetFileNameWithoutExtension(fnm);
				}
				fontfnm=fnm;
			}
			return fontfnm;
		}

		private string getImageName(ImageBind bind)
		{
			if(!mImages.ContainsKey(bind))return null;
			return mImages[bind];
		}

		/// <summary>
		/// Returns an existing key whose font file name matches case-insensitively. Otherwise it
		/// adds this style with a fresh array. Several styles on one SHX file therefore share one
		/// glyph set.
		/// </summary>
		private grTextStyle GetShape(grTextStyle style)
		{
			if(!mShapes.ContainsKey(style))
			{
				foreach (KeyValuePair<grTextStyle, char[]> item in mShapes)
				{
					if(string.Compare(getFontFileName(item.Key),getFontFileName(style),true)==0)
					{
						return item.Key;
					}
				}
				mShapes.Add(style,new char[65535]);
			}
			return style;
		}
		/// <summary>
		/// Each point becomes "x,y " with a trailing space, in the given number format.
		/// </summary>
		private string gPointsToString(gPoints pts, string format)
		{
			string str="";
			foreach (gPoint  pt in pts)
			{
				str+= Serializer.DoubleToString(pt.x,format);
				str+= ",";
				double dd = pt.y;
				str+= Serializer.DoubleToString(dd,format);
				str+= " ";
			}
			return str;
		}

		/// <summary>
		/// A null stream starts the scan pass and clears the recorded SHX characters. A real stream
		/// starts the draw pass, writing UTF-8 with indentation and with character checking off.
		/// The scan pass must run first, because StartDraw writes the glyph defs from what it
		/// collected.
		/// </summary>
		public override void InitializeStream(System.IO.Stream stream)
		{
			m_XmlWriter = null;
			if(stream==null)
			{
				mShapes.Clear();
			}
			else
			{
				XmlWriterSettings settings = new XmlWriterSettings();
				settings.CheckCharacters = false;
				settings.Encoding = Encoding.UTF8;
				settings.Indent = true;
				m_XmlWriter = XmlWriter.Create(stream, settings);
			}
		}

		#endregion

		#region Overridden properties
		
		private System.Drawing.Imaging.ImageFormat imageFormat
		{
			get
			{
				return ImageFormat.Png;
			}
		}

		/// <summary>
		/// imageFormat is fixed to PNG, so this yields ".png".
		/// </summary>
		private string ImageExtension
		{
			get
			{
				if(ImageFormat.Png.Equals(imageFormat))
				{
					return ".png";
				}
				if (ImageFormat.Bmp.Equals(imageFormat))
				{
					return ".bmp";
				}
				if (ImageFormat.Jpeg.Equals(imageFormat))
				{
					return ".jpg";
				}
				if (ImageFormat.Gif.Equals(imageFormat))
				{
					return ".png";
				}
				if (ImageFormat.Tiff.Equals(imageFormat))
				{
					return ".tif";
				}
				return ".bmp";
			}
		}

		/// <summary>
		/// Stays true until InitializeStream receives a stream.
		/// </summary>
		public override bool IsScanMode
		{
			get
			{
				return (m_XmlWriter == null);
			}
		}
        public override string PathFileName
		{
			get
			{
				return mFullPath;
			}
			set
			{
				mFullPath = value;
			}
		}
		#endregion
		#region write methods
		private System.Xml.XmlWriter m_XmlWriter;
		private void WriteAttributeString(string attribute,string value)
		{
			m_XmlWriter.WriteAttributeString(attribute, value);
		}
		/// <summary>
		/// For each recorded SHX font, writes a font element whose id is the font name, plus one
		/// glyph per used character. Glyph outlines start each polyline with "M", and coordinates
		/// and advances are scaled by 1000 and written with format "0".
		/// </summary>
		private void writedefsAndFonts()
		{
			WriteStartElement("defs");
			foreach (KeyValuePair<grTextStyle, char[]> item in mShapes)
			{
				WriteStartElement("font");
				string fontfnm=getFontFileName(item.Key);
				WriteAttributeString("id", fontfnm);

				WriteStartElement("font-face");
				WriteAttributeString("font-family", fontfnm);
				WriteEndElement();

				double adv=0;
				double advv = 0;
				foreach (char ch in item.Value)
				{
					// A zero entry marks a character that never appeared in the text.
					if(ch=='\0')continue;
					vdArray<gPoints> arrgPoints=item.Key.ShxShapeDesc(ch,out adv, out advv);
					if(arrgPoints==null)continue;
					WriteStartElement("glyph");
					string unicode = new string(new char[] { ch });
					WriteAttributeString("unicode", unicode);
					string str = "";
					foreach (gPoints var in arrgPoints)
					{
						str += "M";
						foreach (gPoint  var2 in var)
						{
							str += Serializer.DoubleToString(var2.x * 1000, "0") + "," + Serializer.DoubleToString(var2.y * 1000, "0") + " ";
						}
					}
					WriteAttributeString("d", str);
					WriteAttributeString("horiz-adv-x",Serializer.DoubleToString(adv*1000,"0"));
					WriteAttributeString("vert-adv-y",Serializer.DoubleToString(advv*1000,"0"));
					WriteEndElement();
				}
				WriteEndElement();
			}
			WriteEndElement();
		}
		private void WriteEndElement()
		{
			ellemid--;
			m_XmlWriter.WriteEndElement();
		}
		/// <summary>
		/// Tracks whether a pen group is open, so WriteEndPen closes at most one element.
		/// </summary>
		private bool ispenopen;
		private void WriteEndPen()
		{
			if(ispenopen)
			{
				WriteEndElement();
				ispenopen=false;
			}
		}
		/// <summary>
		/// Closes the previous pen group first, so pen groups stay siblings instead of nesting. It
		/// then opens a g carrying the current pixel width, color and no fill.
		/// </summary>
		private void WriteStartCurrentPen()
		{
			double w = this.PenStyle.GetPixelWidth(this);
			
				WriteEndPen();
			
			WriteStartElement("g");
			WriteAttributeString("stroke-width", Serializer.DoubleToString(w,DoublePrecisionFormat));
			WriteAttributeString("fill", "none");
			WriteAttributeString("stroke", SystemColorToString(SystemPenColor));
			ispenopen = true;
		}
		private void WriteStartElement(string str)
		{
			ellemid++;
			m_XmlWriter.WriteStartElement(str);
		}

        public override  bool StreamToFile(MemoryStream stream, string filename)
		{
			
			return base.StreamToFile(stream, filename);
		}
		#endregion

		#region utilities
		/// <summary>
		/// Only the red, green and blue channels are written; alpha is dropped.
		/// </summary>
		private string SystemColorToString(Color color)
		{
			return "rgb("+color.R.ToString()+","+color.G.ToString()+","+color.B.ToString()+")";
		}
		/// <summary>
		/// Only the four linear terms are multiplied by multiplay (EmHeight for TrueType text,
		/// otherwise 1); the translation is left as is. It returns null when no 2D matrix is
		/// available, and callers then skip the element.
		/// </summary>
		private string Matrix2dString(Matrix mat, double multiplay, string format)
		{
			double[] d2 = mat.As2dMatrix();
			if(d2==null)return null;
			string st= "matrix("+Serializer.DoubleToString(multiplay*d2[0],format)+" "
								+Serializer.DoubleToString(multiplay*d2[1],format)+" "
								+Serializer.DoubleToString(multiplay*d2[2],format)+" "
								+Serializer.DoubleToString(multiplay*d2[3],format)+" "
								+Serializer.DoubleToString(d2[4],format)+" "
								+Serializer.DoubleToString(d2[5],format)+")";
			return st;
		}
		#endregion

		/// <summary>
		/// In scan mode, or before StartDraw, nothing is written. On a push, the clip polygons are
		/// written as a clipPath with a new id, followed by a g that uses it, and the pen is
		/// reopened inside that g.
		/// </summary>
		public override void OnUpdateClipping(bool ispop)
		{
			if(IsScanMode || !Started)return;
			if(ispop)
			{
				// Popping a clip closes the pen group inside it and the group opened when that clip
				// was pushed, then opens the current pen again outside it.
				WriteEndPen();
				WriteEndElement();//g
				WriteStartCurrentPen();
			}
			else
			{
				vdArray<gPoints> allareas =ClippingRegion.GetPolygons();
				if(allareas!=null)
				{
					// The pen group is closed before the clip group opens and opened again inside
					// it, so that a pen change closes only the pen group.
					WriteEndPen();
					WriteStartElement("clipPath");
					string clip="clipId"+pathid.ToString();
					pathid++;
					WriteAttributeString("id",clip);
					foreach (gPoints pts in allareas)
					{
						gPoints points =View2PixelMatrix.Transform(pts, false);
						WriteStartElement("path");
						WriteAttributeString("d","M"+gPointsToString(points,DoublePrecisionFormat)+" z");
						WriteEndElement();
					}
					WriteEndElement();
					WriteStartElement("g");
					WriteAttributeString("clip-path","url(#"+clip+")");
					WriteAttributeString("fill", "none");
					WriteStartCurrentPen();
				}
			}
		}

		/// <summary>
		/// Opens a new pen group only when the previous pen is null or differs in color or pixel
		/// width.
		/// </summary>
		public override void PenStyleChanged(vdGdiPenStyle previousPen)
		{
			base.PenStyleChanged(previousPen);
			if(IsScanMode || !Started)return;
			double cur = PenStyle.GetPixelWidth(this);
			double old = cur;
			if(previousPen!=null)
			{
				old = previousPen.GetPixelWidth(this);
				if (previousPen.color.Equals(PenStyle.color) && cur == old)return;
			}

			WriteStartCurrentPen();
		}

		/// <summary>
		/// Writes the svg root with its namespaces and a viewBox taken from UpperLeft, Width and
		/// Height, along with default line caps, joins and fill rule. It then writes the defs,
		/// calls the base StartDraw and pushes the identity matrix that EndDraw pops.
		/// </summary>
		public override void StartDraw(bool updateproperties)
		{
			if(!IsScanMode)
			{
				m_XmlWriter.WriteStartDocument();
				m_XmlWriter.WriteStartElement("svg","http://www.w3.org/2000/svg");
				m_XmlWriter.WriteAttributeString("xmlns", "xlink", null, "http://www.w3.org/1999/xlink");
				m_XmlWriter.WriteAttributeString("xmlns", "ev", null, "http://www.w3.org/2001/xml-events");
				WriteAttributeString("version", "1.1");
				WriteAttributeString("baseProfile", "full");
				WriteAttributeString("viewBox",
					UpperLeft.X.ToString()+" "+
					UpperLeft.Y.ToString()+" "+
					Width.ToString()+" "+
					Height.ToString());
				WriteAttributeString("stroke-linecap", "round");
				WriteAttributeString("stroke-linejoin", "round");
				WriteAttributeString("fill-rule", "evenodd");
				writedefsAndFonts();
			}
			base.StartDraw(updateproperties);
			PushMatrix(new Matrix());

		}
	}

}
