/*
 * Reads the group-code/value records of one DXF entity at a time into MiviTro figures: lightweight
 * polylines, multiline text, OLE images, points and proxy entities, plus hatch pattern lines and
 * layout print settings. Each entity reader builds a figure tied to MainDoc, then loops over
 * ReadCurrentRecord until a code-0 record arrives. Inside that loop each record goes first to
 * IsCommonProperty, then to the method's own switch, and code 1001 goes to HasXprops. After the
 * loop the figure is added to the layout named by code 330 (or by code 67), or to the addto
 * collection when no such layout is found. The loops end with the next entity's code-0 record
 * current, so the caller can dispatch it without rereading.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualBasic;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using vdxFcnv;
using MiviTro.DrawElements;
using MiviTro.Serialize;

namespace talveRia{
	public partial class vdDXFopen{

		/// <summary>
		/// Builds a vdPolyline from a DXF lightweight polyline. Vertices are collected one behind
		/// the read position: a vertex is committed only when the next code 10 starts another one,
		/// and the last vertex is committed after the loop.
		/// </summary>
		private void Addlwpolyline(MiviTro.Professional.vdCollections.vdEntities addto)
		{
			// Index of the vertex being read, starting at -1, so after three code-10 records it is
			// 2 and vexes holds two committed vertices.
			int cpt = -1;
			// Set when a code 41 value has been stored in oldbulge/oldwidth and has not yet been
			// passed to addextrapol.
			bool HasBulge = false;
			System.String layname = "";
			MiviTro.Geometry.Vertex vex = new MiviTro.Geometry.Vertex();
			MiviTro.Geometry.Vertexes vexes = new MiviTro.Geometry.Vertexes();
			// Code 38 value, added to every vertex z before the ECS-to-WCS transform.
			double firstx = 0;
			double oldx = 0;
			double oldy = 0;
			double oldbulge = 0;
			double oldwidth = 0;
			MiviTro.Professional.vdFigures.vdPolyline poline = new MiviTro.Professional.vdFigures.vdPolyline();
			poline.SetUnRegisterDocument(this.MainDoc);
			poline.setDocumentDefaults();
			InitFigureValues(poline);
			// CRecord is the object ReadCurrentRecord fills, so each new record is seen through it
			// and the loop test reads the latest code.
			Record CRecord = CurrentRecord;
			do{
				ReadCurrentRecord();
				// A true result means the record was already applied to the figure, so the switch
				// must not see it.
				if (IsCommonProperty(poline, CRecord, false))
				{
				}
				else
				{
					switch (CRecord.CodeStr) {
						case 38:
							firstx = double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 39:
							poline.Thickness = double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 40:
							oldx = double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						// When a stored pair is still pending, it is passed to addextrapol
						// together with the last committed vertex (index cpt-1) and the vertex in
						// progress. That committed vertex is then removed and the count stepped
						// back, and the new 40/41 pair becomes the pending one.
						case 41:
							if (HasBulge)
							{
								this.addextrapol(oldbulge, oldwidth, vexes[cpt-1], vex, poline, layname, addto);
								vexes.RemoveAt(cpt - 1);
								cpt--;
								HasBulge = false;
							}
							oldy = double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							// The pending pair is taken from the latest code 40 (oldx) and this
							// code 41 value.
							oldbulge = oldx;
							oldwidth = oldy;
							HasBulge = true;
							break;
						// The bulge goes on the vertex currently being read, the one whose
						// 10/20/30 records came before it.
						case  42:
							vex.Bulge = double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 43:
							poline.PenWidth = double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						// The first code 10 only starts a vertex. Each later one first pushes a
						// copy of the previous vertex, because vex is replaced here.
						case 10:
							if (cpt >= 0)
							{
								vexes.Add(new MiviTro.Geometry.Vertex(vex));
							}
							vex = new MiviTro.Geometry.Vertex();
							vex.x = double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							cpt++;
							break;
						case 20:
							vex.y = double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 30:
							vex.z = double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						// Only bit 1 is tested: 1 or 129 makes the polyline closed, while 128
						// leaves the flag as initialised.
						case 70:
							if ((int.Parse(CRecord.ValueStr) & 1) == 1)
							{
								poline.Flag = MiviTro.Professional.Constants.VdConstPlineFlag.PlineClosed;
							}
							break;
						// These codes are read and dropped without changing the polyline.
						case 90:
							break;
						case 91:
							break;
						case 120:
							break;
						case 121:
							break;
						case 122:
							break;
						case 123:
							break;
						case 124:
							break;
						case 126:
							break;
						case 127:
							break;
						case 128:
							break;
						case 129:
							break;
						case 130:
							break;
						case 131:
							break;
						case 140:
							break;
						case 141:
							break;
						case 145:
							break;
						case 146:
							break;
						case 147:
							break;
						case 150:
							break;
						case 151:
							break;
						case 161:
							break;
						case 170:
							break;
						case 171:
							break;
						case 175:
							break;
						case 176:
							break;
						case 177:
							break;
						// The extrusion vector decides the ECS-to-WCS matrix used for every vertex
						// after the loop.
						case 210:
							poline.ExtrusionVector.x = double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 220:
							poline.ExtrusionVector.y = double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 230:
							poline.ExtrusionVector.z = double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						// A value of "1" selects the first layout only when no name is set yet. A
						// later 330 record still overwrites it.
						case 67:
							if (CRecord.ValueStr == "1" && layname=="")
							{
								layname = this.MainDoc.LayOuts[0].Name;
							}
							break;
						case 330:
							layname = CRecord.ValueStr;
							break;
						// HasXprops is called again while the current record is still 1001, so
						// consecutive extended-data groups are all consumed here.
						case 1001:
							do
							{
								HasXprops(poline, new double[3], CRecord);
							}while(CRecord.CodeStr==1001);
							break;
					}
				}
			}while(!(CRecord.CodeStr==0));
			// The vertex in progress is always committed. With no code 10 at all this adds one
			// default vertex, and the count test below then drops the polyline.
			vexes.Add(new MiviTro.Geometry.Vertex(vex));
			if (vexes.Count >= 2)
			{
				MiviTro.Geometry.Matrix m2 = new MiviTro.Geometry.Matrix();
				m2.ApplyECS2WCS(poline.ExtrusionVector);
				foreach (MiviTro.Geometry.Vertex tmp in vexes)
				{
					// Elevation is applied in object coordinates before the transform, e.g. firstx
					// 5 turns (1,2,0) into (1,2,5) and then into world coordinates.
					tmp.z += firstx;
					MiviTro.Geometry.Vertex temp = m2.Transform(tmp);
					tmp.x = temp.x;
					tmp.y = temp.y;
					tmp.z = temp.z;
				}
				poline.VertexList = vexes; 
				// A figure placed in a named layout is not added to addto.
				MiviTro.Professional.vdPrimaries.vdLayout lay = this.MainDoc.LayOuts.FindName(layname);
				if (lay != null)
				{
					lay.Entities.AddItem(poline);
				}
				else
				{
					addto.AddItem(poline);
				}
			}
		}		
		
		/// <summary>
		/// Builds a vdMText. Values are gathered into locals during the loop and applied after it,
		/// so the DXF record order does not matter except where noted.
		/// </summary>
		private void AddMtext(MiviTro.Professional.vdCollections.vdEntities addto)
		{
			MiviTro.Professional.vdFigures.vdMText Mtext = new MiviTro.Professional.vdFigures.vdMText();
			Mtext.SetUnRegisterDocument(this.MainDoc);
			Mtext.setDocumentDefaults();
			InitFigureValues(Mtext);
			double rotation = 0;
			double Height = 0;
			double Boxw = 0;
			double ileading = 1;
			System.String layname = "";
			System.String str = "";
			System.String stylename = "STANDARD";
			int alignment = 1;
			int LSpace = 1;
			MiviTro.Geometry.gPoint pt = new MiviTro.Geometry.gPoint();
			MiviTro.Geometry.Vector XAxisDir = new MiviTro.Geometry.Vector(1,0,0);
			// 50 means rotation comes from code 50. 11 means it is computed from the X-axis
			// direction. Whichever of codes 31 and 50 comes last decides.
			int rotationcode = 50;
			MiviTro.Geometry.Vector v = new MiviTro.Geometry.Vector();
			Record CRecord = CurrentRecord;
			do{
				ReadCurrentRecord();
				if (IsCommonProperty(Mtext, CRecord, false))
				{
				}
				else
				{
					switch (CRecord.CodeStr) {
						// Codes 1 and 3 are appended in read order, so text split over several
						// records is joined before ConvertString runs.
						case 1:
							str = str + CRecord.ValueStr;
							break;
						case 3:
							str = str + CRecord.ValueStr;
							break;
						case 7:
							stylename = CRecord.ValueStr;
							break;
						case 10:
							pt.x = double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 11:
							XAxisDir.x = double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 20:
							pt.y = double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 21:
							XAxisDir.y = double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 30:
							pt.z = double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						// Only the z component switches to direction mode, so a direction given
						// without a code 31 record keeps the code-50 rotation.
						case 31:
							XAxisDir.z = double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							rotationcode = 11;
							break;
						case 40:
							Height = double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 41:
							Boxw = double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 44:
							ileading = double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						// The degree value is stored in radians.
						case 50:
							rotation = MiviTro.Geometry.Globals.DegreesToRadians(double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat()));
							rotationcode = 50;
							break;
						case 67:
							if (CRecord.ValueStr == "1" && layname=="")
							{
								layname = this.MainDoc.LayOuts[0].Name;
							}
							break;
						case 71:
							alignment = int.Parse(CRecord.ValueStr);
							break;
						case 72:
							int.Parse(CRecord.ValueStr);
							break;
						// The DXF value is shifted down by one before the cast below, e.g. 2
						// becomes flag 1. Without a code 73 record the stored 1 is cast unchanged.
						case 73:
							LSpace = int.Parse(CRecord.ValueStr)-1;
							break;
						case 210:
							v.x = double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 220:
							v.y = double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 230:
							v.z = double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 330:
							layname = CRecord.ValueStr;
							break;
						case 1001:
							do
							{
								HasXprops(Mtext, new double[3], CRecord);
							}while(CRecord.CodeStr==1001);
							break;
					}
				}
			}while(!(CRecord.CodeStr==0));
			// Values 1 to 9 form a 3x3 grid: rows top, middle, bottom and columns left, center,
			// right. For example 5 gives center/middle and 7 gives left/bottom. Any other value
			// leaves the justification set by the defaults.
			switch (alignment) {
				case 1:
					Mtext.HorJustify = MiviTro.Professional.Constants.VdConstHorJust.Left;
					Mtext.VerJustify = MiviTro.Professional.Constants.VdConstVerJust.Top;
					break;
				case 2:
					Mtext.HorJustify = MiviTro.Professional.Constants.VdConstHorJust.Center;
					Mtext.VerJustify = MiviTro.Professional.Constants.VdConstVerJust.Top;
					break;
				case 3:
					Mtext.HorJustify = MiviTro.Professional.Constants.VdConstHorJust.Right;
					Mtext.VerJustify = MiviTro.Professional.Constants.VdConstVerJust.Top;
					break;
				case 4:
					Mtext.HorJustify = MiviTro.Professional.Constants.VdConstHorJust.Left;
					Mtext.VerJustify = MiviTro.Professional.Constants.VdConstVerJust.Middle;
					break;
				case 5:
					Mtext.HorJustify = MiviTro.Professional.Constants.VdConstHorJust.Center;
					Mtext.VerJustify = MiviTro.Professional.Constants.VdConstVerJust.Middle;
					break;
				case 6:
					Mtext.HorJustify = MiviTro.Professional.Constants.VdConstHorJust.Right;
					Mtext.VerJustify = MiviTro.Professional.Constants.VdConstVerJust.Middle;
					break;
				case 7:
					Mtext.HorJustify = MiviTro.Professional.Constants.VdConstHorJust.Left;
					Mtext.VerJustify = MiviTro.Professional.Constants.VdConstVerJust.Bottom;
					break;
				case 8:
					Mtext.HorJustify = MiviTro.Professional.Constants.VdConstHorJust.Center;
					Mtext.VerJustify = MiviTro.Professional.Constants.VdConstVerJust.Bottom;
					break;
				case 9:
					Mtext.HorJustify = MiviTro.Professional.Constants.VdConstHorJust.Right;
					Mtext.VerJustify = MiviTro.Professional.Constants.VdConstVerJust.Bottom;
					break;
			}
			Mtext.Style = this.MainDoc.TextStyles.FindName(stylename);
			Mtext.InsertionPoint = pt;
			Mtext.TextString = ConvertString(str);
			Mtext.BoxWidth = Boxw;
			Mtext.Height = Height;
			Mtext.LineSpacingFactor = ileading;
			Mtext.LineSpaceStyle = ((MiviTro.Professional.vdFigures.vdMText.LineSpaceFlag)LSpace);
			Mtext.ExtrusionVector = v;
			// The X-axis direction is mapped back from world to object coordinates with the
			// inverse of the ECS-to-WCS matrix built from the extrusion, and its planar angle
			// becomes the rotation.
			if (rotationcode==11)
			{
				MiviTro.Geometry.Matrix m = new MiviTro.Geometry.Matrix();
				m.ApplyECS2WCS(v);
				m.Invert();			
				m.TransformVector(XAxisDir);
				rotation = XAxisDir.Angle2DDirection();
			}
			Mtext.Rotation = rotation;
			MiviTro.Professional.vdPrimaries.vdLayout lay = this.MainDoc.LayOuts.FindName(layname);
			if (lay != null)
			{
				lay.Entities.AddItem(Mtext);
			}
			else
			{
				addto.AddItem(Mtext);
			}
			// A pending leader is linked only when its stored handle string equals this MText's
			// handle. Either way it is cleared, so a leader can only pair with the very next MText
			// read.
			if (this.Leader!=null)
			{
				if (this.LeaderMtextHandle == Mtext.Handle.ToStringValue())
				{
					Leader.LeaderMText = Mtext;
					Leader.Update();
				}
				Leader = null;
				LeaderMtextHandle = "";
			}
		}		
		
		/// <summary>
		/// Builds a vdImage from an embedded OLE object's hex data. The image is added only when
		/// ConversionUtilities can turn the bytes into an image definition.
		/// </summary>
		private void AddOLE(MiviTro.Professional.vdCollections.vdEntities addto)
		{
			MiviTro.Professional.vdFigures.vdImage imgs = new MiviTro.Professional.vdFigures.vdImage();
			imgs.SetUnRegisterDocument(this.MainDoc);
			imgs.setDocumentDefaults();
			InitFigureValues(imgs);
			MiviTro.Geometry.gPoint pt = new MiviTro.Geometry.gPoint();
			MiviTro.Geometry.gPoint pt2 = new MiviTro.Geometry.gPoint();
			System.String layname = "";
			// Shared with every HasXprops call. Its first two entries are later passed to
			// OleBytesToImageBytes.
			double[] libfinalpt = new double[3];
			MiviTro.Geometry.ByteArray OLEBytes = new MiviTro.Geometry.ByteArray();
			Record CRecord = CurrentRecord;
			do{
				ReadCurrentRecord();
				if (IsCommonProperty(imgs, CRecord, false))
				{
				}
				else
				{
					switch (CRecord.CodeStr) {
						case 10:
							pt.x = double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 11:
							pt2.x = double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 20:
							pt.y = double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 21:
							pt2.y = double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 30:
							pt.z = double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 31:
							pt2.z = double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 38:
							break;
						case 39:
							break;
						case 41:
							break;
						case 42:
							break;
						case 67:
							if (CRecord.ValueStr == "1" && layname=="")
							{
								layname = this.MainDoc.LayOuts[0].Name;
							}
							break;
						case 330:
							layname = CRecord.ValueStr;
							break;
						case 1001:
							do
							{
								HasXprops(imgs, libfinalpt, CRecord);
							}while(CRecord.CodeStr==1001);
							break;
						case 70:
							string t=CRecord.ValueStr;
							break;
						case 71:
							int.Parse(CRecord.ValueStr);
							break;
						// The record after code 90 must be 310, or the method returns and nothing
						// is added. Records are then read up to the first code-1 record, and the
						// first four are counted but not stored, e.g. with seven records only the
						// fifth to seventh are appended. The code-1 record reaches only the loop's
						// end test before the next read replaces it.
						case 90:
							long.Parse(CRecord.ValueStr);
							ReadCurrentRecord();
							if (CRecord.CodeStr != 310)
							{
								return;
							}
							int cpt = 0;
							while (CRecord.CodeStr != 1)
							{
								cpt++;
								if (cpt>4)
								{
									OLEBytes.AddHexString(CRecord.ValueStr);
								}
								ReadCurrentRecord();
							}
							break;
					}
				}
			}while(!(CRecord.CodeStr==0));
			// A null result leaves the image out entirely.
			MiviTro.Professional.vdPrimaries.vdImageDef imgdef = vdxFcnv.ConversionUtilities.OleBytesToImageBytes(MainDoc, OLEBytes, libfinalpt[0], libfinalpt[1]);
			if (imgdef != null)
			{
				imgs.ImageDefinition = imgdef;
				// x comes from the first corner and y from the second. For example corners (0,10)
				// and (4,2) give insertion (0,2), width 4 and height 8.
				imgs.InsertionPoint = new gPoint(pt.x, pt2.y, 0);
				imgs.Width = System.Math.Abs(pt.x-pt2.x);
				imgs.Height = System.Math.Abs(pt.y-pt2.y);
				MiviTro.Professional.vdPrimaries.vdLayout lay = this.MainDoc.LayOuts.FindName(layname);
				if (lay != null)
				{
					lay.Entities.AddItem(imgs);
				}
				else
				{
					addto.AddItem(imgs);
				}
			}
		}		

		/// <summary>
		/// Reads hatch pattern lines into myhatch, starting from the current record, whose value is
		/// the line count. Each line must be the record run 53, 43, 44, 45, 46, 79 followed by that
		/// many dash values. The first record out of order stops reading and stays current, while
		/// lines already added are kept.
		/// </summary>
		private bool AddPatternData(MiviTro.Professional.vdFigures.vdPolyhatch myhatch, System.String name) 
		{
			Record CRecord = CurrentRecord;
			int patlinenum = int.Parse(CRecord.ValueStr);
			for (int cpt = 0; cpt < patlinenum; cpt++)
			{
				this.ReadCurrentRecord();
				if (CRecord.CodeStr != 53) 
				{ break; }
				// Degrees are scaled to radians, e.g. 45 becomes about 0.7854.
				double angle = double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat())*0.017453292519943334;
				this.ReadCurrentRecord();
				if (CRecord.CodeStr != 43)
				{ break; }
				double XBase = double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
				this.ReadCurrentRecord();
				if (CRecord.CodeStr != 44)
				{ break; }
				double YBase = double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
				this.ReadCurrentRecord();
				if (CRecord.CodeStr != 45)
				{ break; }
				double XOffSet = double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
				this.ReadCurrentRecord();
				if (CRecord.CodeStr != 46)
				{ break; }
				double YOffSet = double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
				this.ReadCurrentRecord();
				if (CRecord.CodeStr != 79)
				{ break; }
				// A negative dash count stops all further lines, while zero adds a line with an
				// empty dash array.
				int dashnum = int.Parse(CRecord.ValueStr);
				if (dashnum < 0)
				{ break; }
				List<double> dashes = new List<double>();
				// Dash records are taken by position, without checking their codes.
				for (int cpt2 = 0; cpt2 < dashnum; cpt2++)
				{
					this.ReadCurrentRecord();
					dashes.Add(double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat()));
				}
				myhatch.HatchProperties.HatchPattern.PatternLines.AddItem(new MiviTro.DrawElements.grPatternLine(angle, XBase, YBase, XOffSet, YOffSet,dashes.ToArray(), false));
			}
			// The result is true whether or not every announced line was read.
			return true;
		}

		/// <summary>
		/// Builds a vdPoint from its coordinates and extrusion.
		/// </summary>
		private void AddPoint(MiviTro.Professional.vdCollections.vdEntities addto)
		{
			MiviTro.Professional.vdFigures.vdPoint Point = new MiviTro.Professional.vdFigures.vdPoint();
			Point.SetUnRegisterDocument(this.MainDoc);
			Point.setDocumentDefaults();
			InitFigureValues(Point);
			System.String layname = "";
			Record CRecord = CurrentRecord;
			do{
				ReadCurrentRecord();
				if (IsCommonProperty(Point, CRecord, false))
				{
				}
				else
				{
					switch (CRecord.CodeStr) {
						case 30:
							Point.InsertionPoint.z = double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 67:
							if (CRecord.ValueStr == "1" && layname=="")
							{
								layname = this.MainDoc.LayOuts[0].Name;
							}
							break;
						case 10:
							Point.InsertionPoint.x = double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 20:
							Point.InsertionPoint.y = double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 210:
							Point.ExtrusionVector.x = double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 220:
							Point.ExtrusionVector.y = double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 230:
							Point.ExtrusionVector.z = double.Parse(CRecord.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 330:
							layname = CRecord.ValueStr;
							break;
						case 1001:
							do
							{
								HasXprops(Point, new double[3], CRecord);
							} while (CRecord.CodeStr == 1001);
							break;
					}
				}
			}while(!(CRecord.CodeStr==0));
			MiviTro.Professional.vdPrimaries.vdLayout lay = this.MainDoc.LayOuts.FindName(layname);
			// Points whose layer name, ignoring case, is DEFPOINTS are read but never added to any
			// collection.
			if (Point.Layer.Name.ToUpper().CompareTo("DEFPOINTS") != 0)
			{
				if (lay != null)
				{
					lay.Entities.AddItem(Point);
				}
				else
				{
					addto.AddItem(Point);
				}
			}
		}		

		/// <summary>
		/// Fills the printer settings of one layout from values already parsed by the caller.
		/// </summary>
		private void AddPrinterValues(MiviTro.Professional.vdPrimaries.vdLayout onelay,int rotation, int plottype, double pheight, double pwidth, MiviTro.Geometry.gPoint min, MiviTro.Geometry.gPoint max, System.String printername, double plotminx, double plotminy, double plotmaxx, double plotmaxy, double scalex, double scaley)
		{
			onelay.Printer.PrinterName = printername;
			onelay.Printer.PrintWindow = new MiviTro.Geometry.Box(min, max);
			System.Drawing.Rectangle slen = new System.Drawing.Rectangle();
			// Paper sides are scaled and truncated to integers, e.g. 297 gives 1169.29 and becomes
			// 1169, and 210 gives 826.77 and becomes 826.
			double fact = 3.937007874015748;
			slen.Height = (int)(pheight*fact);
			slen.Width = (int)(pwidth*fact);
			// Starts from the min/max box, which types 1 and any unknown value keep. Types 0 and 3
			// use a square of side ViewSize around ViewCenter, e.g. center (10,10) and size 4 give
			// (8,8)-(12,12). Types 2 and 5 use Limits, and type 4 uses the plot min/max values.
			switch (plottype) {
				case 0:
					onelay.Printer.PrintWindow = new MiviTro.Geometry.Box(onelay.ViewCenter-new MiviTro.Geometry.gPoint(onelay.ViewSize/2.0,onelay.ViewSize/2.0), onelay.ViewCenter+new MiviTro.Geometry.gPoint(onelay.ViewSize/2.0,onelay.ViewSize/2.0));
					break;
				case 1:
					break;
				case 2:
					onelay.Printer.PrintWindow = onelay.Limits;
					break;
				case 3:
					onelay.Printer.PrintWindow = new MiviTro.Geometry.Box(onelay.ViewCenter-new MiviTro.Geometry.gPoint(onelay.ViewSize/2.0,onelay.ViewSize/2.0), onelay.ViewCenter+new MiviTro.Geometry.gPoint(onelay.ViewSize/2.0,onelay.ViewSize/2.0));
					break;
				case 4:
					onelay.Printer.PrintWindow = new MiviTro.Geometry.Box(new MiviTro.Geometry.gPoint(plotminx,plotminy), new MiviTro.Geometry.gPoint(plotmaxx,plotmaxy));
					break;
				case 5:
					onelay.Printer.PrintWindow = onelay.Limits;
					break;
			}
			// Values 1 and 3 set landscape and 0 and 2 portrait. Other values leave the setting
			// unchanged.
			switch (rotation) {
				case 0:
					onelay.Printer.LandScape = false;
					break;
				case 1:
					onelay.Printer.LandScape = true;
					break;
				case 2:
					onelay.Printer.LandScape = false;
					break;
				case 3:
					onelay.Printer.LandScape = true;
					break;
			}
			onelay.Printer.paperSize = slen;
			onelay.Printer.PrintScale = new MiviTro.Professional.vdObjects.PrinterScale(scalex,scaley);
		}

		/// <summary>
		/// Collects the proxy graphics hex data and adds the figures that ReadProxy.explodeProxies
		/// produces. The vdLine only carries the common properties passed to explodeProxies and is
		/// not added itself.
		/// </summary>
		private void AddProxy(MiviTro.Professional.vdCollections.vdEntities addto)
		{
			MiviTro.Professional.vdFigures.vdLine proxy = new MiviTro.Professional.vdFigures.vdLine();
			proxy.SetUnRegisterDocument(this.MainDoc);
			proxy.setDocumentDefaults();
			InitFigureValues(proxy);
			System.String layname = "";
			System.String bytes = "";
			Record CRecord = CurrentRecord;
			do{
				ReadCurrentRecord();
				if (IsCommonProperty(proxy, CRecord, false))
				{
				}
				else
				{
					switch (CRecord.CodeStr) {
						case 330:
							layname = CRecord.ValueStr;
							break;
						case 1001:
							do
							{
								HasXprops(proxy, new double[3], CRecord);
							}while(CRecord.CodeStr==1001);
							break;
						case 67:
							if (CRecord.ValueStr == "1" && layname=="")
							{
								layname = this.MainDoc.LayOuts[0].Name;
							}
							break;
						case 92:
							int.Parse(CRecord.ValueStr);
							ReadCurrentRecord();
							// Consecutive 310 values are joined into one string. The first non-310
							// record reaches only the loop's end test, so a code-0 record there
							// ends the entity.
							while (CRecord.CodeStr == 310)
							{
								bytes += CRecord.ValueStr;
								ReadCurrentRecord();
							}
							break;
					}
				}
			}while(!(CRecord.CodeStr==0));
			// With no proxy data nothing is added.
			if (bytes != "")
			{
				MiviTro.Professional.vdCollections.vdEntities ent = MiviTro.Professional.vdObjects.ReadProxy.explodeProxies(bytes, MainDoc, proxy);
				MiviTro.Professional.vdPrimaries.vdLayout lay = this.MainDoc.LayOuts.FindName(layname);
				if (lay != null)
				{
					foreach (MiviTro.Professional.vdPrimaries.vdFigure fig in ent)
					{
						lay.Entities.AddItem(fig);
					}
				}
				else
				{
					foreach (MiviTro.Professional.vdPrimaries.vdFigure fig in ent)
					{
						addto.AddItem(fig);
					}
				}
			}
		}		


	}

}
