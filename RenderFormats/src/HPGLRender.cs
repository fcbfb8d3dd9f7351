/*
 * Turns drawing calls into HP-GL plotter commands, written as ASCII text to a stream.
 * InitializeStream must supply the stream first; while it is null, every drawing method returns at
 * once. StartDraw writes the setup commands and pushes an identity matrix, which EndDraw pops
 * after writing the closing commands. Most drawing paths end in PointsToString, which transforms
 * points by a view matrix and then by hpglMatrix; IntializePaper builds hpglMatrix to map view
 * coordinates to plotter units.
 */
namespace RenderFormats {
	/// <summary>
	/// Render format that writes HP-GL plotter commands.
	/// </summary>
	using System;
	using System.Text;
	using System.IO;
	using System.Drawing;
	using MiviTro.Render;
	using MiviTro.Geometry;
	using MiviTro.Generics;
	using MiviTro.Serialize;


	public class HPGLRender : RenderFormat
	{
		public const string Description = "HP-GL";
		public const string Extension = "HPG";
		//Variables
		StreamWriter mStream; //stream writer


		public HPGLRender()
		{

		}


		/// <summary>
		/// Maps view coordinates to plotter units; it stays identity until IntializePaper sets it,
		/// and PointToString applies it last to every coordinate written.
		/// </summary>
		MiviTro.Geometry.Matrix hpglMatrix=new MiviTro.Geometry.Matrix();

		public override void Clear(System.Drawing.Color color, bool applyGradient)
		{
		}
		/// <summary>
		/// The points come in pixel coordinates, so Pixel2ViewMatrix is used here instead of
		/// CurrentMatrix.
		/// </summary>
		public override void ClipPixelLineDraw(object sender, gPoint p1, gPoint p2)
		{
			if (IsScanMode) return;
			gPoints points = new gPoints();
			points.Add(p1); points.Add(p2);
			PointsToString(points, this.Pixel2ViewMatrix);
		}

		/// <summary>
		/// Rounds by adding 0.49999 and truncating to int, e.g. 2.6 gives 3 and 2.5 gives 2, so
		/// every coordinate and pen width is written as a whole number.
		/// </summary>
		string DoubleToString(double value)
		{
			int i = (int)(value + 0.49999);
			return i.ToString();
		}
		/// <summary>
		/// Only the image's outline is plotted: a closed cWidth by cHeight rectangle with its
		/// corner at the origin.
		/// </summary>
		public override void DrawImage(object sender, ImageBind cImage, double cWidth, double cHeight)
		{
			if (IsScanMode) return;
			gPoints points = new gPoints();
			points.Add(new gPoint(0, cHeight));
			points.Add(new gPoint(cWidth, cHeight));
			points.Add(new gPoint(cWidth, 0));
			points.Add(new gPoint(0, 0));
			points.makeClosed();
			DrawPLine(sender, points);
		}

		public override void DrawImagePolygon(object sender, ImageBind cImage, double angle, double scale, gPoints inpoints)
		{
			if (IsScanMode) return;
			gPoints points = new gPoints();
			points.AddRange(inpoints);
			points.makeClosed();
			DrawPLine(sender, points);
		}

		public override void DrawLine(object sender,gPoint sp, gPoint ep)
		{
			if (IsScanMode) return;
			// A non-solid line type under the Bright highlight filter is handed to the line type's
			// own DrawLine instead of being written here as one segment.
			if (!PenStyle.LineType.IsDrawSolid(this) && this.highLightFilter == MiviTro.Render.vdRender.HighLightFilter.Bright)
			{
				PenStyle.LineType.DrawLine(sender,this, sp, ep, 0, true);
				return;
			}
			gPoints points = new gPoints();
			points.Add(sp); points.Add(ep);
			DrawPLine(sender, points); 
		} 

		public override void DrawPLine(object sender,gPoints points)
		{
			// Fewer than two points cannot form a segment, so nothing is written.
			if (IsScanMode || points == null || points.Count < 2) return;
			if (!PenStyle.LineType.IsDrawSolid(this) && this.highLightFilter == MiviTro.Render.vdRender.HighLightFilter.Bright)
			{
				PenStyle.LineType.DrawPLine(sender, this, points, 0);
			}
			else PointsToString(points, CurrentMatrix);
		}

		public override void DrawSolidPolygon(object sender, gPoints inpoints,MiviTro.Render.vdRender.PolygonType ptype)
		{
			if (IsScanMode) return;
			// Points are moved by CurrentMatrix here, and the hatch draws them after
			// PushToViewMatrix; PopMatrix must follow to keep the matrix stack balanced.
			gPoints points = CurrentMatrix.Transform(inpoints, ptype == PolygonType.Closed);

			PushToViewMatrix();
			MiviTro.DrawElements.grHatch hat=new MiviTro.DrawElements.grHatch();
			MiviTro.DrawElements.grPLine plin=new MiviTro.DrawElements.grPLine();
			plin.Points.AddRange(points);
			plin.Points.makeClosed();
			hat.Childs.AddItem(plin);
			hat.operationFlag.AddItem(MiviTro.Geometry.GpcWrapper.ClippingOperation.Union);
			hat.DrawSolidChilds(this);
			PopMatrix();
		}

		public override void DrawString(object sender, grTextStyle style, grTextStyleExtra extra, string str, MiviTro.Geometry.Box textBox)
		{
			if (IsScanMode) return;
			// Decorations use extra, or style.Extra when extra is null, but the SHX and TTF calls
			// below still receive the original extra.
			grTextStyleExtra inextra = extra;
			if (inextra == null) inextra = style.Extra;
			Box bounds = new Box(textBox!=null ? textBox : style.GetBaseTextBox(str, inextra));
			
			if (inextra.IsUnderLine)
			{
				// Underline sits at -1.2 times Ascent below the text offset, and the overline at
				// +0.2 times Ascent, both shifted by TopLeftOffsetY; strikeout runs through the
				// middle of bounds.
				DrawLine(this,new gPoint(bounds.Left, -style.Ascent * 0.2 - style.Ascent - style.TopLeftOffsetY), new gPoint(bounds.Right, -style.Ascent * 0.2 - style.Ascent - style.TopLeftOffsetY));
			}
			if (inextra.IsStrikeOut)
			{
				DrawLine(this,new gPoint(bounds.Left, (bounds.Top + bounds.Bottom) / 2), new gPoint(bounds.Right, (bounds.Top + bounds.Bottom) / 2));
			}
			if (inextra.IsOverLine)
			{
				DrawLine(this, new gPoint(bounds.Left, style.Ascent * 1.2 - style.Ascent - style.TopLeftOffsetY), new gPoint(bounds.Right, style.Ascent * 1.2 - style.Ascent - style.TopLeftOffsetY));
			}

			// The GDI+ outline fallback below runs only when neither SHX nor TTF drawing handled
			// the string.
			if (style.DrawSHXString(sender, this, extra, str) || style.DrawTTFString(sender, this, extra, str)) return;

			System.Drawing.Drawing2D.GraphicsPath path1 = new System.Drawing.Drawing2D.GraphicsPath();
			// Style 1 is the bold font style; the outline is built in em units at the origin and
			// later placed with CurrentMatrix.
			path1.AddString(str, style.FontFamily, inextra.Bold ? 1 : 0, style.EmHeight, new System.Drawing.Point(0, 0), new System.Drawing.StringFormat());

			// Because DpiY is 1016, the factor 1016 * 0.025 / 25.4 equals 1, so the tolerance is
			// 0.4 * PixelSize / scale y, kept at no less than 0.25.
			float flatDist = (float)(.4 * PixelSize / CurrentMatrix.Properties.Scales.y) * DpiY * 0.025f / 25.4f;
			flatDist = Math.Max(0.25f, flatDist);
			
			path1.Flatten(new System.Drawing.Drawing2D.Matrix(),flatDist);
			
			if (path1.PointCount == 0)
			{
				path1.Dispose(); return;
			}
			vdArray<gPoints> textpoints = new vdArray<gPoints>();
			gPoints points=new gPoints();
			byte[] pathTypes=path1.PathTypes;
			PointF[] points1=path1.PathPoints;
			for(int i=0;i<pathTypes.Length;i++)
			{
				byte pathType=pathTypes[i];
				// Type 0 starts a new figure: the figure collected so far is closed and stored,
				// and Y is negated because GDI+ Y grows downward.
				if (pathType == 0)
				{
					if (points.Count>0)
					{
						points.makeClosed();
						textpoints.AddItem(points);
					}
					points = new gPoints();
					points.Add(new gPoint(points1[i].X, -points1[i].Y));
					continue;
				}
				if ((pathType & (int) System.Drawing.Drawing2D.PathPointType.Line) == (int) System.Drawing.Drawing2D.PathPointType.Line)
				{
					points.Add(new gPoint(points1[i].X, -points1[i].Y));
					continue;
				}
				if ((pathType & 2) == 2)
				{
					points.makeClosed();
				}
			}
			if (points.Count>0)
			{
				points.makeClosed();
				textpoints.AddItem(points);
			}
			path1.Dispose();
			foreach(gPoints pnts in textpoints)
				PointsToString(pnts, this.CurrentMatrix);
		}
		//this is the hook that we do the clean up of the application
		public override void EndDraw()
		{
			if (IsScanMode) return;
			//Send Stop Command
			//Reset Command
			mStream.Write("PU;");
			mStream.Write("PG;");
			PopMatrix();
			base.EndDraw();
		}
		
		/// <summary>
		/// A null stream leaves mStream null, which keeps IsScanMode true; AutoFlush pushes each
		/// Write through to the stream immediately.
		/// </summary>
		public override void InitializeStream(Stream stream)
		{
			mStream = null;
			if (stream == null) return;
			//Create stream writer with default encoding format
			mStream = new StreamWriter(stream, System.Text.Encoding.ASCII, 4096);
			mStream.AutoFlush = true;
		}



		override public void IntializePaper(MiviTro.Geometry.gPoint upperleft, double width, double height)
		{
			//for HPGL the units are in 1/40 of a mm
			//now that the coordinates inside the drawing area are translated to paper we scale them acoording to the pixels that we have to view


			double pixelWidth= ViewSize / height;
			// Scale is 40 * height / ViewSize, e.g. ViewSize 200 and height 100 give 20 plotter
			// units per view unit; 40 units make one millimetre.
			double scale = 40 / pixelWidth;//hpgl units

			// The offsets are already multiplied by scale, so they are in plotter units when
			// applied as the translation.
			double xTranslate=scale*(ViewCenter.x - width / 2);
			double yTranslate=scale*(ViewCenter.y - ViewSize / 2);

			hpglMatrix.IdentityMatrix();
			hpglMatrix.ScaleMatrix(scale, scale, 1);
			hpglMatrix.TranslateMatrix(-xTranslate, -yTranslate, 0);
			
		}

		public override void OnUpdateClipping(bool ispop)
		{
			if (this.IsScanMode) return;
			if (ispop)
			{
				// IW with no arguments resets the clipping window when a clip region is popped.
				this.mStream.Write("IW;");
				return;
			}
			vdArray<gPoints> polys=this.ClippingRegion.GetPolygons();
			if (polys == null) return;
			
			Box bbox = new Box();

			foreach(gPoints pts in polys)
			{
				bbox.AddBox(pts.GetBox());
				
			}

			// The clip window is the bounding box of all clip polygons, mapped to plotter units
			// only by hpglMatrix in PointToString.
			this.mStream.Write("IW " + PointToString(bbox.Min) + "," + PointToString(bbox.Max) + ";");
		}
		public override void PenStyleChanged(vdGdiPenStyle previousPen)
		{
			if (IsScanMode) return;
			base.PenStyleChanged (previousPen);
			// VportScale is forced to 1 for 2D wireframe while both pen widths are measured, then
			// restored, so the two widths are compared on the same scale.
			double hpglscale = VportScale;

			//the current pen scale
			if (IsWire2d)
			{
				VportScale = 1f;
			}
			double cwidth = PenStyle.GetPixelWidth(this);

			//the nect pen scale
			double lw = cwidth;
			if (previousPen!=null)
			{
				lw = previousPen.GetPixelWidth(this);
			}
			VportScale=hpglscale;

			//draw only if we need the change the width
			if (previousPen == null || !previousPen.color.Equals(PenStyle.color) || cwidth != lw) 
			{
				// 25.4 / 1016 turns plotter units into millimetres, e.g. 40 units give 1.0 and
				// "PW1;", while 12 units give 0.3, which rounds to "PW0;".
				double penWidth = cwidth * (25.4f / DpiY);

				this.mStream.Write("PW" + DoubleToString(penWidth) + ";");
			}
		}

		private void PointsToString(gPoints points, MiviTro.Geometry.Matrix matrixToView)
		{
			if (points == null || points.Count < 2) return;
			gPoints pnts=new gPoints();
			pnts.AddRange(points);
			if (matrixToView != null)
			{
				matrixToView.Transform(pnts);
			}
			bool first=true;
			// For points (10,20) and (30,40) after both transforms, this writes
			// "PU,10,20;PD;PA,30,40;PU;", so the pen moves up to the first point and draws to the
			// rest.
			this.mStream.Write("PU,");
			foreach(gPoint p in pnts)
			{
				if (!first) this.mStream.Write("PA,");
				this.mStream.Write(this.PointToString(p));
				this.mStream.Write(";");
				if (first) this.mStream.Write("PD;");
				first=false;
			}
			this.mStream.Write("PU;");
		}

		string PointToString(gPoint pt)
		{
			gPoint pt1;
			pt1=hpglMatrix.Transform(pt);
			return DoubleToString(pt1.x) + "," + DoubleToString(pt1.y);
		}

		public override void StartDraw(bool updateproperties)
		{
			if (IsScanMode) return;
			// These commands must come before base.StartDraw, and the identity matrix pushed below
			// is popped again in EndDraw.
			mStream.Write("IN;");//initial state
			mStream.Write("IP;");//Set default scaling points
			mStream.Write("SC;");//Set scaling mode to off(user is responsible)
			mStream.Write("SP1;");//Select pen 1 - needed for pen width command
			mStream.Write("PU;");//pen up
			mStream.Write("PA,0,0;");//set the plotted position to 0,0
			mStream.Write("PW0;");//default pen width
			base.StartDraw(updateproperties);
			PushMatrix(new MiviTro.Geometry.Matrix());
		}

		public override bool StreamToFile(System.IO.MemoryStream stream, string filename)
		{
			return base.StreamToFile(stream, filename);
		}
		//Properties
		public override float DpiY
		{
			// At 1016 units per inch, one unit is 0.025 mm, matching the 1/40 mm used in
			// IntializePaper.
			get
			{
				//plotter units per inch
				return 1016;
			}
		}
		public override bool IsScanMode
		{
			get
			{
				// The stream is set only by InitializeStream, so a render with no stream does no
				// drawing at all.
				return this.mStream == null;
			}
		}
		/// <summary>
		/// Specify the path where the render format should create the file(*Render, *XRender).
		/// </summary>
		public override string PathFileName
		{
			get
			{
				return mFullPath;
			}
			set
			{
				mFullPath=value;
			}
		}
		string mFullPath="";
	}
}
