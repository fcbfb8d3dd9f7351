/*
 * Reads DXF group-code records for hatches, raster images, image definitions, infinity lines and
 * rays, block inserts with their attributes, and layers, and turns them into document objects.
 * Each reader loops on ReadCurrentRecord until group code 0 and switches on the code. The loops
 * test the local record after every read, so they depend on that call refreshing the same object
 * CurrentRecord refers to. Entities go into the layout named by their owner handle (330) or the
 * paper-space flag (67), and otherwise into the collection passed in. AddImage queues each image
 * in Imagelist so that a later AddImageDef can attach its definition by handle.
 */
using System;
using Microsoft.VisualBasic;
using MiviTro.Geometry;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Serialize;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.Constants;

namespace talveRia
{

	#region vdDXFopen

	public partial class vdDXFopen
	{
		/// <summary>
		/// Builds a vdPolyhatch from a hatch record. It starts with no fill and no drawn boundary,
		/// then derives the fill mode from the pattern name once every record has been read.
		/// Pattern lines (78) and boundary paths (91) are read by helper methods; if either returns
		/// false, the method returns at once and the hatch is never added.
		/// </summary>
		private void AddHatch(vdEntities addto)
		{
			MiviTro.Geometry.Vector extrusion = new MiviTro.Geometry.Vector(0, 0, 1);
			vdPolyhatch polyhatch = new vdPolyhatch();
			polyhatch.SetUnRegisterDocument(MainDoc);
			polyhatch.setDocumentDefaults();
			polyhatch.HatchProperties = new vdHatchProperties();
			polyhatch.HatchProperties.SetUnRegisterDocument(MainDoc);
			InitFigureValues(polyhatch);
			// Both fill colors start as ByBlock. FillColor is replaced below unless a gradient
			// record (450) set it.
			polyhatch.HatchProperties.FillBkColor.ByBlock = true;
			polyhatch.HatchProperties.FillColor.ByBlock = true;
			polyhatch.HatchProperties.FillMode = VdConstFill.VdFillModeNone;
			polyhatch.HatchProperties.DrawBoundary = false;
			string LayOutName = "";
			string patternname = "";
			// Holds the code 77 value. For _USER patterns, 1 selects the cross or double-hatch
			// branch and any other value selects the single-line modes.
			int solid = 0;
			double Thickness = 0;
			bool hatchcolorfound = false;
			Record tempRec = CurrentRecord;
			do
			{
				ReadCurrentRecord();
				// Records taken by the common-property handler never reach the switch. For hatches
				// it is called with true, unlike the other entity readers here.
				if (!IsCommonProperty(polyhatch, tempRec, true))
				{
					switch (tempRec.CodeStr)
					{
						case 75:
							int Decoration = Convert.ToInt32(tempRec.ValueStr);
							break;
						case 77:
							solid = Convert.ToInt32(tempRec.ValueStr);
							break;
						case 78://Number of pattern data
							// Receives the pattern name read so far, so the name (code 2) only
							// reaches the helper if it came before code 78.
							if (!AddPatternData(polyhatch, patternname))
								return;
							break;
						case 67:
							// Code 67 with value 1 picks the first layout only while no owner is
							// known. A later 330 record still replaces it.
							if (tempRec.ValueStr == "1" && LayOutName == "")
								LayOutName = MainDoc.LayOuts[0].Name;
							break;
						case 52:
							// The angle is stored in radians: 45 becomes 45·π/180 ≈ 0.7854.
							polyhatch.HatchProperties.HatchAngle = Convert.ToDouble(tempRec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat()) * Math.PI / 180;
							break;
						case 2:
							patternname = tempRec.ValueStr;
							break;
						case 30:
							Thickness = Convert.ToDouble(tempRec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 41:
							polyhatch.HatchProperties.HatchScale = Convert.ToDouble(tempRec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 91://number of boundaries found
							if (!AddBoundaryPath(polyhatch))
								return;
							break;
						case 210:
							extrusion.x = Convert.ToDouble(tempRec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 220:
							extrusion.y = Convert.ToDouble(tempRec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 450:
							// Code 450 with value 1 marks the hatch as having its own color from
							// the gradient data, which stops the pen-color fallback below.
							hatchcolorfound = Convert.ToInt32(tempRec.ValueStr) == 1;
							AddGradientData(polyhatch);
							break;
						case 1001://XDATA
							// HasXprops reads one application's extended data. The loop repeats
							// while the record it stops on is another 1001 group, and leaves the
							// first non-1001 record current for the outer loop.
							while (true)
							{
								double[] trans = new double[3];
								HasXprops(polyhatch, trans, tempRec);
								if (tempRec.CodeStr != 1001)
									break;
							}
							break;
						case 230:
							extrusion.z = Convert.ToDouble(tempRec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 330://handle(pointer/hard id) to owner dictionary
							LayOutName = tempRec.ValueStr; //search in module (Layouts)
							break;
					}
				}
			}
			while (tempRec.CodeStr != 0);

			// Without gradient color, the fill takes the entity pen color instead of the ByBlock
			// value set above.
			if (!hatchcolorfound)
				polyhatch.HatchProperties.FillColor = polyhatch.PenColor;

			// Comparison ignores case, so "solid" and "SOLID" both give a solid fill.
			if (patternname.ToUpper().Equals("SOLID"))
				polyhatch.HatchProperties.FillMode = VdConstFill.VdFillModeSolid;
			else if (patternname.ToUpper().Equals("_USER"))
			{
				// Maps the first pattern line's angle, in degrees with a 0.01 tolerance, to a
				// built-in fill: 45 gives BDiagonal, 135 FDiagonal, 0 Horizontal, 90 Vertical, and
				// e.g. 30 falls back to Pattern. With no pattern lines the angle stays 0, giving
				// Horizontal.
				if (solid != 1)//USING LINES
				{
					double ang = 0;
					if (polyhatch.HatchProperties.HatchPattern.PatternLines.Count != 0)
						ang = MiviTro.Geometry.Globals.RadiansToDegrees(polyhatch.HatchProperties.HatchPattern.PatternLines[0].Angle);
					if (MiviTro.Geometry.Globals.AreEqualAngle(ang, 45, 0.01))
						polyhatch.HatchProperties.FillMode = VdConstFill.VdFillModeHatchBDiagonal;
					else if (MiviTro.Geometry.Globals.AreEqualAngle(ang, 135, 0.01))
						polyhatch.HatchProperties.FillMode = VdConstFill.VdFillModeHatchFDiagonal;
					else if (MiviTro.Geometry.Globals.AreEqualAngle(ang, 0, 0.01))
						polyhatch.HatchProperties.FillMode = VdConstFill.VdFillModeHatchHorizontal;
					else if (MiviTro.Geometry.Globals.AreEqualAngle(ang, 90, 0.01))
						polyhatch.HatchProperties.FillMode = VdConstFill.VdFillModeHatchVertical;
					else
						polyhatch.HatchProperties.FillMode = VdConstFill.VdFillModePattern;
				}
				else
				{  
					// Uses the hatch angle unless a pattern line supplies one. Then 0 gives Cross,
					// 45 gives DiagCross, and any other angle gives DoubleHatch.
					double patternangle = MiviTro.Geometry.Globals.RadiansToDegrees(polyhatch.HatchProperties.HatchAngle);
					if (polyhatch.HatchProperties.HatchPattern.PatternLines.Count != 0)
						patternangle = MiviTro.Geometry.Globals.RadiansToDegrees(polyhatch.HatchProperties.HatchPattern.PatternLines[0].Angle);
					if (MiviTro.Geometry.Globals.AreEqualAngle(patternangle, 0, 0.01))
						polyhatch.HatchProperties.FillMode = VdConstFill.VdFillModeHatchCross;
					else if (MiviTro.Geometry.Globals.AreEqualAngle(patternangle, 45, 0.01))
						polyhatch.HatchProperties.FillMode = VdConstFill.VdFillModeHatchDiagCross;
					else
						polyhatch.HatchProperties.FillMode = VdConstFill.VdFillModeDoubleHatch;
				}
			}
			// The name is kept for every pattern, including SOLID and _USER.
			polyhatch.HatchProperties.HatchPattern.Name = patternname;

			// Thickness (code 30) is applied as a Z translation: a value of 5 moves the hatch 5
			// units along Z. This happens before the extrusion vector is assigned.
			Matrix trans2 = new Matrix();
			trans2.TranslateMatrix(0, 0, Thickness);
			polyhatch.Transformby(trans2);

			polyhatch.ExtrusionVector = extrusion;
			// LayOutName may hold an owner handle string or a layout name. If no layout of that
			// name exists, the hatch goes into addto.
			vdLayout lay = MainDoc.LayOuts.FindName(LayOutName);
			if (lay != null)
				lay.Entities.AddItem(polyhatch);
			else
				addto.AddItem(polyhatch);
		}

		/// <summary>
		/// Builds a vdImage from an image record. The insertion point comes from codes 10/20/30,
		/// the u and v vectors from 11–31, and the sizes from 13/23. Width, height and rotation are
		/// derived from these after the loop. The image is also queued in Imagelist so a later
		/// image definition can be attached.
		/// </summary>
		private void AddImage(vdEntities addto)
		{
			vdImage Img = new vdImage();
			Img.SetUnRegisterDocument(MainDoc);
			Img.setDocumentDefaults();
			InitFigureValues(Img);

			gPoint sv = new gPoint(), su = new gPoint(), ss = new gPoint();
			double UpX = 0, DownX = 0, RightX = 0, LeftX = 0;
			double UpY = 0, DownY = 0;
			string ImageFilePath = "", LayOutName = "";
			int ClipDefine = 0;

			Record TempRec = CurrentRecord;
			do
			{
				ReadCurrentRecord();
				if (!IsCommonProperty(Img, TempRec, false))
				{
					switch (TempRec.CodeStr)
					{
						case 10://the insertion point
							sv.x = Convert.ToDouble(TempRec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 11://u-vector
							su.x = Convert.ToDouble(TempRec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 12://v-vector
							ss.x = Convert.ToDouble(TempRec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 13://image size in units
							UpX = Convert.ToDouble(TempRec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 20://the insertion point
							sv.y = Convert.ToDouble(TempRec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 21://u-vector
							su.y = Convert.ToDouble(TempRec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 22://v-vector
							ss.y = Convert.ToDouble(TempRec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 23://image size in units
							DownX = Convert.ToDouble(TempRec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 30://the insertion point
							sv.z = Convert.ToDouble(TempRec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 31://u-vector
							su.z = Convert.ToDouble(TempRec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 32://v-vector
							ss.z = Convert.ToDouble(TempRec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 67:
							if (TempRec.ValueStr == "1" && LayOutName == "")
								LayOutName = MainDoc.LayOuts[0].Name;
							break;
						case 70:
							// Display is reset first, then bits are added. Bit 1 shows the image
							// and bit 8 turns transparency on, so a value of 9 sets both.
							Img.Display = VdConstImg.Default;
							if ((Convert.ToInt32(TempRec.ValueStr) & 1) == 1)
								Img.Display |= VdConstImg.ImageShow;
							if ((Convert.ToInt32(TempRec.ValueStr) & 8) == 8)
								Img.Display |= VdConstImg.TransparencyOn;
							break;
						case 71:
							ClipDefine = Convert.ToInt32(TempRec.ValueStr);
							break;
						case 340:
							ImageFilePath = TempRec.ValueStr;
							break;
						case 1001://XDATA
							while (true)
							{
								double[] trans = new double[3];
								HasXprops(Img, trans, TempRec);
								if (TempRec.CodeStr != 1001)
									break;
							}
							break;
						// Clip type 1 reads four values as two opposite corners and stores a
						// closed five-point rectangle. Otherwise NumPoints x/y pairs are read.
						// Each value is taken from its own record, so the count must match the
						// records that follow.
						case 91://the number of boundary points
							int NumPoints = Convert.ToInt32(TempRec.ValueStr);
							if (ClipDefine == 1)
							{
								ReadCurrentRecord(); LeftX = Convert.ToDouble(TempRec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
								ReadCurrentRecord(); UpY = Convert.ToDouble(TempRec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
								ReadCurrentRecord(); RightX = Convert.ToDouble(TempRec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
								ReadCurrentRecord(); DownY = Convert.ToDouble(TempRec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
								Img.ClipBoundary.Add(new gPoint(LeftX, UpY));
								Img.ClipBoundary.Add(new gPoint(RightX, UpY));
								Img.ClipBoundary.Add(new gPoint(RightX, DownY));
								Img.ClipBoundary.Add(new gPoint(LeftX, DownY));
								Img.ClipBoundary.Add(new gPoint(LeftX, UpY));
							}
							else
							{
								for (int i = 0; i < NumPoints; i++)
								{
									ReadCurrentRecord(); LeftX = Convert.ToDouble(TempRec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
									ReadCurrentRecord(); UpY = Convert.ToDouble(TempRec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
									Img.ClipBoundary.Add(new gPoint(LeftX, UpY));
								}
								// Clipping is switched on only for the polygon branch, and only
								// when the first point's x is not -0.5.
								if (Img.ClipBoundary[0] != null)
									if (Img.ClipBoundary[0].x != -.5)
										Img.Display |= VdConstImg.ClippingEnabled;
							}
							break;
						case 330://pointer to the dictionary object that owns this entity
							LayOutName = TempRec.ValueStr;
							break;
					}
				}
			}
			while (TempRec.CodeStr != 0);
			// When both size values are missing or zero, they become 1 and the u/v vectors are
			// used as the full extents.
			if (UpX == 0 && DownX == 0)
				UpX = DownX = 1;
			gPoint un = new gPoint(), vn = new gPoint();
			// Scales the u and v vectors by the sizes. For example, u=(0.01,0) with size 640 gives
			// un=(6.4,0), so Width=6.4 and Rotation=0. A u of (0,0.01) would give a rotation of
			// π/2.
			un.x = su.x * UpX;//find the real image size in wcs(from its ecs)
			un.y = su.y * UpX;
			vn.x = ss.x * DownX;
			vn.y = ss.y * DownX;
			Img.Width = Math.Sqrt(Math.Pow(un.x, 2) + Math.Pow(un.y, 2));// store them
			Img.Height = Math.Sqrt(Math.Pow(vn.x, 2) + Math.Pow(vn.y, 2));
			// The scale is set equal to the computed width.
			Img.ImageScale = Img.Width;
			Img.Rotation = Math.Atan2(un.y, un.x);
			Img.InsertionPoint = sv;
			// The extrusion is always +Z for images; no extrusion codes are parsed here.
			Img.ExtrusionVector = new MiviTro.Geometry.Vector(0, 0, 1);
			vdLayout lay = MainDoc.LayOuts.FindName(LayOutName);
			if (lay != null)
				lay.Entities.AddItem(Img);
			else
				addto.AddItem(Img);
			// Pairs the image with its code 340 value. AddImageDef later compares each entry's
			// m_DictionaryHandle with a definition's handle.
			Imagelist.AddItem(new ImageTable(ImageFilePath, Img));
		}

		/// <summary>
		/// Reads an image definition's file path (code 1) and handle (code 5), adds it to
		/// MainDoc.Images, and assigns it to every queued image whose stored handle matches. Images
		/// read after this call are not linked by it.
		/// </summary>
		private void AddImageDef()
		{
			string handle = "";
			string ImageFilePath = "";
			Record TempRec = CurrentRecord;
			do
			{
				ReadCurrentRecord();
				switch (TempRec.CodeStr)
				{
					case 1://empty or path to TIFF/BMP or ...
						ImageFilePath = TempRec.ValueStr;
						break;
					case 5:
						handle = TempRec.ValueStr;
						break;
				}
			}
			while (TempRec.CodeStr != 0);
			vdImageDef imgdef = MainDoc.Images.Add(ImageFilePath);
			foreach (ImageTable tbl in Imagelist)
			{
				// The third argument makes the match ignore case, so "2A" matches "2a".
				if (String.Compare(tbl.m_DictionaryHandle, handle, true) == 0)
					tbl.m_img.ImageDefinition = imgdef;
			}
		}

		/// <summary>
		/// Reads a base point (10/20/30) and a direction (11/21/31) into a vdInfinityLine. After
		/// parsing, isray chooses between a ray and a full construction line.
		/// </summary>
		private void AddInfinityLine(vdEntities addto, bool isray)
		{
			vdInfinityLine Xline = new vdInfinityLine();
			Xline.SetUnRegisterDocument(MainDoc);
			Xline.setDocumentDefaults();
			InitFigureValues(Xline);

			string LayOutName = "";
			Record TempRec = CurrentRecord;
			do
			{
				ReadCurrentRecord();
				if (!IsCommonProperty(Xline, TempRec, false))
				{
					switch (TempRec.CodeStr)
					{
						case 10:
							Xline.BasePoint.x = Convert.ToDouble(TempRec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 11:
							Xline.Direction.x = Convert.ToDouble(TempRec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 20:
							Xline.BasePoint.y = Convert.ToDouble(TempRec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 21:
							Xline.Direction.y = Convert.ToDouble(TempRec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 30:
							Xline.BasePoint.z = Convert.ToDouble(TempRec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 31:
							Xline.Direction.z = Convert.ToDouble(TempRec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 67:
							if (TempRec.ValueStr == "1" && LayOutName == "")
								LayOutName = MainDoc.LayOuts[0].Name;
							break;
						case 330://handle(pointer/hard id) to owner dictionary
							LayOutName = TempRec.ValueStr; //search in module (Layouts)
							break;
						case 1001://XDATA
							while (true)
							{
								double[] trans = new double[3];
								HasXprops(Xline, trans, TempRec);
								if (TempRec.CodeStr != 1001)
									break;
							}
							break;
					}
				}
			}
			while (TempRec.CodeStr != 0);
			if (isray)
				Xline.InfinityType = vdInfinityLine.InfinityTypes.Ray;
			else
				Xline.InfinityType = vdInfinityLine.InfinityTypes.XLine;
			vdLayout lay = MainDoc.LayOuts.FindName(LayOutName);
			if (lay != null)
				lay.Entities.AddItem(Xline);
			else
				addto.AddItem(Xline);
		}

		/// <summary>
		/// Builds a vdInsert. It reads the scales, rotation in degrees, base point, column and row
		/// counts and spacing, and extrusion. Once the record is complete, the point is converted
		/// from entity coordinates to world coordinates. If code 66 is 1, it then reads the
		/// following ATTRIB records up to SEQEND.
		/// </summary>
		private void AddInsert(vdEntities addto)
		{
			int NumofAtts = 0, NumofRows = 0;
			double NumofAttsDistX = 0, NumofRowsDistY = 0;
			int AllowAtts = 0;
			string LayOutName = "";
			string wkblockname = "";
			gPoint BasePoint = new gPoint();
			MiviTro.Professional.vdFigures.vdInsert Insert = new vdInsert();
			Insert.SetUnRegisterDocument(MainDoc);
			Insert.setDocumentDefaults();
			InitFigureValues(Insert);

			Record TempRec = CurrentRecord;
			do
			{
				ReadCurrentRecord();
				if (!IsCommonProperty(Insert, TempRec, false))
				{
					switch (TempRec.CodeStr)
					{
						case 41:
							Insert.Xscale = Convert.ToDouble(TempRec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 42:
							Insert.Yscale = Convert.ToDouble(TempRec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 43:
							Insert.Zscale = Convert.ToDouble(TempRec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 44:
							NumofAttsDistX = Convert.ToDouble(TempRec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 45:
							NumofRowsDistY = Convert.ToDouble(TempRec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 50:
							Insert.Rotation = Convert.ToDouble(TempRec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat()) * Math.PI / 180;
							break;
						case 30:
							BasePoint.z = Convert.ToDouble(TempRec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 20:
							BasePoint.y = Convert.ToDouble(TempRec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						// Anonymous names starting with * are mapped to a VD_ANONYM_ prefix. "*U5"
						// is looked up as "VD_ANONYM_U5" in blockslist; a hit uses "VD_ANONYM_"
						// plus the found value. A miss uses "VD_ANONYM_U5" only when version is
						// below 13, and otherwise keeps "*U5".
						case 2:	//block name
							wkblockname = ConvertString(TempRec.ValueStr);
							if (wkblockname.StartsWith("*"))
							{
								string val = blockslist.SearchList(checkBlocksorLayout.DXFBlock, "VD_ANONYM_" + wkblockname.Substring(1, wkblockname.Length - 1), "m_handle", "m_handle1");
								if (val != null)
									wkblockname = "VD_ANONYM_" + val;
								else if (version < 13)
									wkblockname = "VD_ANONYM_" + wkblockname.Substring(1, wkblockname.Length - 1);
							}
							vdBlock blk = MainDoc.Blocks.FindName(wkblockname);
							// The second lookup drops the first character of the raw code 2 value
							// and adds the anonymous prefix.
							if (blk == null)	//search with the code string(if its anonym without the *)
								blk = MainDoc.Blocks.FindName("VD_ANONYM_" + TempRec.ValueStr.Remove(0, 1));
							// Creates the block when no lookup found it. If Add returns null, a
							// block is built and registered by hand, so Insert.Block is never left
							// null.
							if (blk == null)
								blk = MainDoc.Blocks.Add(wkblockname);
							if (blk == null)
							{
								blk = new vdBlock();
								blk.SetUnRegisterDocument(MainDoc);
								blk.setDocumentDefaults();
								blk.Name = wkblockname;
								MainDoc.Blocks.AddItem(blk);
							}
							// While blocks are still being defined, the insert handle and block
							// name are queued so the reference can be resolved later.
							if (!FinishedBlocks)	//if we only define the blocks, then we wait
								Resolvetypes.AddItem(new DXFResolve(checkResolve.InvInsert, Insert.Handle.ToStringValue(), blk.Name, -1));
							Insert.Block = blk;
							break;
						case 10:
							BasePoint.x = Convert.ToDouble(TempRec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 66:
							AllowAtts = Convert.ToInt32(TempRec.ValueStr);
							break;
						case 67:
							if (TempRec.ValueStr == "1" && LayOutName == "")
								LayOutName = MainDoc.LayOuts[0].Name;
							break;
						case 70:
							NumofAtts = Convert.ToInt32(TempRec.ValueStr);
							break;
						case 71:
							NumofRows = Convert.ToInt32(TempRec.ValueStr);
							break;
						case 210:
							Insert.ExtrusionVector.x = Convert.ToDouble(TempRec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 220:
							Insert.ExtrusionVector.y = Convert.ToDouble(TempRec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 230:
							Insert.ExtrusionVector.z = Convert.ToDouble(TempRec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 330://handle(pointer/hard id) to owner dictionary
							LayOutName = TempRec.ValueStr; //search in module (Layouts)
							break;
						case 1001://XDATA
							while (true)
							{
								double[] trans = new double[3];
								HasXprops(Insert, trans, TempRec);
								if (TempRec.CodeStr != 1001)
									break;
							}
							break;
					}
				}
			}
			while (TempRec.CodeStr != 0);

			// The conversion runs after the loop because the extrusion codes (210/220/230) may
			// arrive after the base point.
			Matrix extrusionmat = new Matrix();//transform the basepoint
			extrusionmat.ApplyECS2WCS(Insert.ExtrusionVector);
			Insert.InsertionPoint = extrusionmat.Transform(BasePoint);

			// Code 71 gives the rows and code 70 the columns; codes 45 and 44 give their spacing.
			Insert.Rows = NumofRows;//insert the rows and columns distances for numbering
			Insert.Columns = NumofAtts;
			Insert.RowDist = NumofRowsDistY;
			Insert.ColumnDist = NumofAttsDistX;

			// The insert is placed in its owner before its attributes are read.
			vdLayout lay = MainDoc.LayOuts.FindName(LayOutName);
			if (lay != null)
				lay.Entities.AddItem(Insert);
			else
				addto.AddItem(Insert);

			// Starts from the code 0 record that ended the main loop. Each ATTRIB record is handed
			// to Addattribute and other records are skipped until SEQEND. i grows on every pass,
			// not only on attributes.
			if (AllowAtts == 1)	//add attributes
			{
				int i = 0;
				while (TempRec.ValueStr != "SEQEND")
				{
					switch (TempRec.ValueStr)
					{
						case "ATTRIB":
							Addattribute(Insert.Attributes, null, i);
							break;
						default:
							ReadCurrentRecord();//just to search after the attribute
							break;
					}
					i++;
				}
			}
		}

		/// <summary>
		/// Reads a layer table record into a vdLayer. The layer is added to MainDoc.Layers only
		/// when a name (code 2) was found. Its handle is still registered from code 5 even when the
		/// layer is not added.
		/// </summary>
		private void Addlayer()
		{
			Record TempRec = CurrentRecord;
			vdLayer layer = new vdLayer();
			layer.SetUnRegisterDocument(MainDoc);
			layer.setDocumentDefaults();

			// Index 7 is the default when the record has no color of its own.
			layer.PenColor.OldColorIndex = 7; //set default to white.
			string layname = "";
			do
			{
				ReadCurrentRecord();
				switch (TempRec.CodeStr)
				{
					case 370:// LineWeight
						layer.LineWeight = (MiviTro.Professional.Constants.VdConstLineWeight)Int32.Parse(TempRec.ValueStr);
						break;
					case 420://color
						int color = Int32.Parse(TempRec.ValueStr);
						// Splits a 24-bit true color: 16744448 (0xFF8000) gives red 255, green 128
						// and blue 0.
						layer.PenColor.Red = (byte)((color >> 16) & 255);
						layer.PenColor.Green = (byte)((color >> 8) & 255);
						layer.PenColor.Blue = (byte)(color & 255);
						break;
					case 1001://XDATA
						while (true)
						{
							double[] trans = new double[3];
							HasXprops(layer, trans, TempRec);
							if (TempRec.CodeStr != 1001)
								break;
						}
						break;
					case 2://layer name  //.Name
						layname = ConvertString(TempRec.ValueStr);
						layer.Name = layname;
						break;
					case 5:  //.Handle
						MainDoc.RegisterObjectHandle(layer, new vdHandle(TempRec.ValueStr));
						break;
					case 6:  //linetype
						layer.LineType = ConvertLineType(TempRec.ValueStr, MainDoc.LineTypes);
						break;
					case 62://color number //.Color
						int colorval = Int32.Parse(TempRec.ValueStr);
						// A negative index means frozen: -3 stores index 3 and sets Frozen. A
						// later code 70 record overwrites Frozen, so whichever of the two comes
						// last decides.
						layer.PenColor.OldColorIndex = (short)Math.Abs(colorval);
						if (colorval < 0)
							layer.Frozen = true;
						break;
					case 70://1-Frozen,4-locked  // Frozen, Lock
						// Bit 1 sets Frozen and bit 4 sets Lock: a value of 5 sets both, and 4
						// locks the layer and clears Frozen.
						layer.Frozen = (Int16.Parse(TempRec.ValueStr) & 1) == 1;
						layer.Lock = (Int16.Parse(TempRec.ValueStr) & 4) == 4;
						break;
				}
			}
			while (TempRec.CodeStr != 0);
			if (layname != "")
				MainDoc.Layers.AddItem(layer);
		}
	}

	#endregion
}
