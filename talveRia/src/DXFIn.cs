/*
 * Reads a text DXF drawing into a MiviTro document, covering header variables, entities and
 * objects-section entries such as group dictionaries. The readers in this partial class share one
 * current code/value record, which ReadCurrentRecord advances. Each reader starts with that record
 * on a section or object name and stops on the group-code-0 record that ends its part, so the
 * caller can dispatch on it next. Header names that refer to table entries are queued in
 * Resolvetypes instead of being looked up at once. Recordbin is a standalone pair reader, and the
 * list classes hold image table and image record data.
 */
using System;
using System.IO;
using MiviTro.Geometry;
using MiviTro.Generics;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;
using MiviTro.Serialize;
using Activator = MiviTro.Serialize.Activator;

namespace talveRia
{
	public partial class vdDXFopen
	{
		//vars

		public BlocksTableList blockslist = new BlocksTableList();
		public ImageTableList Imagelist = new ImageTableList();

		private MiviTro.Professional.vdCollections.StringArray ttffonts = new MiviTro.Professional.vdCollections.StringArray();
		/// <summary>
		/// Shared code/value pair for every reader below; the methods keep an alias to it and read
		/// it after each ReadCurrentRecord call without reassigning the alias.
		/// </summary>
		public Record CurrentRecord = new Record();
		public double equality = 1e-8;
		/// <summary>
		/// Deferred lookups, such as the active layer or text style named in the header, to be
		/// matched by name after the tables they refer to have been read.
		/// </summary>
		public DXFResolveList Resolvetypes = new DXFResolveList();
		/// <summary>
		/// Handle of the dictionary listed under ACAD_GROUP; ReadDictionary sets it and compares
		/// later dictionaries against it.
		/// </summary>
		private string GroupDictionaryHandle = "";
		private string LeaderMtextHandle = "";
		/// <summary>
		/// Reads one DICTIONARY object up to the next group code 0. The root dictionary supplies
		/// the ACAD_GROUP handle, so groups are only created if the group dictionary appears after
		/// the entry that names it. Example: the pair 3 ACAD_GROUP then 350 1A stores 1A. A later
		/// dictionary with 5 1A and the pairs 3 GRP1, 350 2B adds a group named GRP1 and registers
		/// it under handle 2B.
		/// </summary>
		private void ReadDictionary()
		{

			Record rcur;
			vdGroup objgroup;


			rcur = CurrentRecord;

			while (true)
			{
				ReadCurrentRecord();



				switch (rcur.CodeStr)
				{

					case 3:
						// The handle is taken only if the record straight after the name has code
						// 350; otherwise that record is consumed and the handle stays unchanged.
						if (rcur.ValueStr == "ACAD_GROUP")
						{
							ReadCurrentRecord();
							if (rcur.CodeStr == 350)
							{

								GroupDictionaryHandle = rcur.ValueStr;
							}
							
						};
						break;

					case 5:
						if (rcur.ValueStr == GroupDictionaryHandle)
						{
							// Name/handle pairs are read until the next object starts, and a name
							// without a following 350 still creates its group.
							while (rcur.CodeStr != 0)
							{

								ReadCurrentRecord();
								if (rcur.CodeStr == 3)
								{
									objgroup = MainDoc.Groups.Add(ConvertString(rcur.ValueStr));
									ReadCurrentRecord();
									if (rcur.CodeStr == 350)
									{
										MainDoc.RegisterObjectHandle(objgroup, new vdHandle(rcur.ValueStr));
									}
								}

							}

						}

						break;


				}

				// Leaves the code-0 record current, so ReadObjects can dispatch on the next object
				// name.
				if (rcur.CodeStr == 0)
					break;
			}
		}
		/// <summary>
		/// Dispatches on the entity name in the current record until ENDBLK or ENDSEC, adding
		/// figures to addto. Each Add method is expected to return with the next entity's code-0
		/// record current. The stopping record is left current for the caller.
		/// </summary>
		private void ReadEntities(vdEntities addto)
		{

			bool cont;
			vdLayout objppbase;
			double sec;
			double position;

			// The stream length is held as a double, so the division below gives a fraction. For
			// example, position 500 of 2000 bytes gives 0.25.
			position = this.file.BaseStream.Length;
			sec = 0;

			Record rcur = CurrentRecord;
			// Counts viewports already accepted; only the first one is added with true, and later
			// ones with false.
			short azimuth = 0;

			bool readcomplete = false;
		
			while (true)
			{
				sec = this.file.BaseStream.Position / position;
				MainDoc.MeterProgress.SetProgressBarPercent(sec);
				switch (rcur.ValueStr)
				{
					case "LINE":
						AddLine(addto);

						break;

					case "CIRCLE":
						AddCircle(addto);
						break;

					case "POLYLINE":
						Add2D3DPolyline(addto);
						break;
					case "LWPOLYLINE":
						Addlwpolyline(addto);
						break;
					case "ARC":
						AddArc(addto);
						break;
					case "TEXT":
						AddText(addto);
						break;
					case "INSERT":
						AddInsert(addto);
						break;
					case "ELLIPSE":
						AddEllipse(addto);
						break;
					case "DIMENSION":
						AddDim(addto);
						break;
					case "HATCH":
						AddHatch(addto);
						break;
					case "MLINE":
						// Unsupported entity: the first read is unconditional, then records are
						// skipped until the next entity's code-0 record. The same pattern is used
						// for the other skipped types below.
						ReadCurrentRecord();

						do
						{

							ReadCurrentRecord();

						} while (rcur.CodeStr != 0);

						break;

					case "MTEXT":
						AddMtext(addto);
						break;
					case "MULTILEADER":
						ReadCurrentRecord();

						do
						{

							ReadCurrentRecord();

						} while (rcur.CodeStr != 0);
						break;
					case "ENDBLK":
						readcomplete = true;
						break;
					case "ENDSEC":
						readcomplete = true;
						break;
					case "VIEWPORT":
						cont = true;
						// Placeholder that is replaced on the pre-R15 path before it is used.
						objppbase = new vdLayout(); 

						if (azimuth != 0)
						{
							cont = AddViewport(addto, false);
						}
						else
						{
							if (version > 14)
							{
								cont = AddViewport(addto, true);
							}
							else
							{
								// For files older than version 15, the first viewport goes to the
								// first layout, or to a new PaperSpace layout if none exist. If
								// addto already holds entities, the remaining entities of this run
								// are added to that layout as well.
								if (MainDoc.LayOuts.Count != 0)
								{
									objppbase = MainDoc.LayOuts[0];
								}
								else
								{
									objppbase = MainDoc.LayOuts.Add("PaperSpace");
								}

								cont = AddViewport(objppbase.Entities, true);
								if (addto.Count != 0) addto = objppbase.Entities;
							}


							// A rejected first viewport is cancelled out by the increment below,
							// so azimuth stays 0 and the next viewport is again treated as the
							// first.
							if (!cont) azimuth--;
						}

						azimuth++;

						break;

					case "SEQEND":
						ReadCurrentRecord();

						do
						{

							ReadCurrentRecord();

						} while (rcur.CodeStr != 0);

						break;

					case "SPLINE":
						AddSPline(addto);

						break;
					case "3DFACE":
						Add3dface(addto);
						break;
					case "SOLID":
						AddSolid(addto);
						break;
					case "ATTDEF":

						Addattribute(null, addto,-1);
						break;

					case "TRACE":
						AddTrace(addto);
						break;
					case "ACAD_PROXY_ENTITY":
						AddProxy(addto);
						break;
					case "POINT":
						AddPoint(addto);
						break;
					case "LEADER":
						AddLeader(addto);
						break;
					case "IMAGE":
						AddImage(addto);
						break;
					case "TOLERANCE":
						AddTolerance(addto);
						break;
					case "RAY":
						AddInfinityLine(addto, true);
						break;
					case "XLINE":
						AddInfinityLine(addto, false);
						break;
					case "3DSOLID":
					case "BODY":
					case "REGION":
						AddAcis(addto);
						break;
					case "OLEFRAME":
					case "OLE2FRAME":
						AddOLE(addto);
						break;
					case "SHAPE":
						ReadCurrentRecord();

						do
						{

							ReadCurrentRecord();

						} while (rcur.CodeStr != 0);
						break;

					case "TABLE":
						ReadCurrentRecord();

						do
						{

							ReadCurrentRecord();

						} while (rcur.CodeStr != 0);
						break;

					case "ACAD_TABLE":
						ReadCurrentRecord();

						do
						{

							ReadCurrentRecord();

						} while (rcur.CodeStr != 0);
						break;
					default:
						// Any name not listed falls through to AddProxy, the same path as
						// ACAD_PROXY_ENTITY.
						AddProxy(addto);
						break;
					case "WIPEOUT":
						ReadCurrentRecord();

						do
						{

							ReadCurrentRecord();

						} while (rcur.CodeStr != 0);
						break;

				}
				if (readcomplete) break;
			}
		}
		/// <summary>
		/// Reads HEADER variables. A code 9 record sets varname, and the records after it are read
		/// according to that name and their own group code until the next code-0 record. Values
		/// left over after the loop, such as the handle seed, limits, base point and view centre,
		/// are then applied to the document.
		/// </summary>
		private void ReadHeader()
		{

			string varname = "";
			string handleseed = "";
			string custompropertyname = "";
			gPoint limmin = new gPoint();
			gPoint limmax = new gPoint();
			gPoint gptemp;
			gptemp = new gPoint();
			gPoint viewcrt = new gPoint();

			// Default used when $ACADVER is absent.
			version = 11;
			viewcrt = new gPoint();
			MainDoc.FileProperties.CustomProperties.RemoveAll();

			ReadCurrentRecord();
			Record rcur = CurrentRecord;
			while (true)
			{
				switch (rcur.CodeStr)
				{

					// Only reached when the section's first record is already code 0; returning
					// here skips the handle seed, base point, limits and view centre assignments
					// at the end.
					case 0:
						if (rcur.ValueStr == "ENDSEC")
							return;

						break;

					case 1:

						switch (varname)
						{
							case "$ACADVER":
								switch (rcur.ValueStr)
								{
									case "AC1021": //Autocad 2007
										version = 21;
										MainDoc.Version = "DXF2007";
										break;
									case "AC1018"://Autocad 2004
										version = 18;
										MainDoc.Version = "DXF2004";
										break;
									case "AC1015"://Autocad 2000
										version = 15;
										MainDoc.Version = "DXF2000";
										break;
									case "AC1014"://Autocad 14
										version = 14;
										MainDoc.Version = "DXF14";
										break;

									case "AC1012":
										// AC1012 is mapped to numeric version 13.
										version = 13;
										MainDoc.Version = "DXF13";
										break;
									case "AC1009":
										version = 11;
										MainDoc.Version = "DXF11";
										break;

									case "AC1006":
										version = 10;
										MainDoc.Version = "DXF10";
										break;

									default:
										// A version string not matched above leaves the document
										// version as "DXFMinimum"; releases newer than 2007 are
										// read with the 2007 numeric version.
										if (rcur.ValueStr.StartsWith("AC1", StringComparison.Ordinal) && string.CompareOrdinal(rcur.ValueStr, "AC1021") > 0)
										{
											version = 21;
										}
										MainDoc.Version = "DXFMinimum";
										break;

								}
								break;

							case "$TITLE":
								MainDoc.FileProperties.Title = rcur.ValueStr;
								break;
							case "$SUBJECT":
								MainDoc.FileProperties.Subject = rcur.ValueStr;
								break;
							case "$AUTHOR":
								MainDoc.FileProperties.Author = rcur.ValueStr;
								break;
							case "$KEYWORDS":
								if (rcur.ValueStr != "")
								{
									MainDoc.FileProperties.CustomProperties.AddItem("KEYWORDS=" + rcur.ValueStr);
								};
								break;
							case "$COMMENTS":
								if (rcur.ValueStr != "")
								{
									MainDoc.FileProperties.CustomProperties.AddItem("COMMENTS=" + rcur.ValueStr);
								};
								break;
							case "$HYPERLINKBASE":
								if (rcur.ValueStr != "")
								{
									MainDoc.FileProperties.CustomProperties.AddItem("HYPERLINKBASE=" + rcur.ValueStr);
								};
								break;
							case "$CUSTOMPROPERTYTAG":
								// The tag must come before its $CUSTOMPROPERTY value, because each
								// value is stored as the last seen tag, then "=", then the value.
								custompropertyname = rcur.ValueStr;

								break;
							case "$CUSTOMPROPERTY":

								MainDoc.FileProperties.CustomProperties.AddItem(custompropertyname + "=" + rcur.ValueStr);
								break;


						}; //switch
						break;

					case 2:
						switch (varname)
						{

							case "$DIMSTYLE":
								Resolvetypes.AddItem(new DXFResolve(checkResolve.HeaderValues, "ActiveDimStyle", rcur.ValueStr, -1)); 
								break;
						}
						break;

					case 3:
						switch (varname)
						{
							case "$DWGCODEPAGE":

								grTextStyle.VdConstCodePage codepage;
								try
								{
									// The name is parsed without regard to case, and Enum.Parse
									// also accepts a numeric string. Any value that fails to parse
									// sets the code page to 0.
									codepage = (grTextStyle.VdConstCodePage)Enum.Parse(typeof(grTextStyle.VdConstCodePage), rcur.ValueStr, true);
									MainDoc.FileProperties.DefaultDrawingCodePage = codepage;
								}
								catch
								{
									MainDoc.FileProperties.DefaultDrawingCodePage = 0;
								}

								break;
						}
						break;

					case 5:
						switch (varname)
						{
							case "$HANDSEED":

								// Kept until the end of the header, when it sets the document's
								// next handle.
								handleseed = rcur.ValueStr;

								break;
						}
						break;

					case 6:
						switch (varname)
						{
							case "$CELTYPE":
								Resolvetypes.AddItem(new DXFResolve(checkResolve.HeaderValues, "ActiveLineType", rcur.ValueStr, -1));

								break;
						}
						break;

					case 7:
						switch (varname)
						{
							case "$TEXTSTYLE":
								Resolvetypes.AddItem(new DXFResolve(checkResolve.HeaderValues, "ActiveTextStyle", rcur.ValueStr, -1));

								break;
						}
						break;

					case 8:
						switch (varname)
						{
							case "$CLAYER":
								Resolvetypes.AddItem(new DXFResolve(checkResolve.HeaderValues, "ActiveLayer", rcur.ValueStr, -1));

								break;
						}
						break;

					case 9:
						varname = rcur.ValueStr;
						break;

					case 10:
						switch (varname)
						{
							case "$LIMMIN":
								// Points are built one coordinate at a time, with codes 10, 20 and
								// 30 filling x, y and z for the variable named by the last code 9.
								limmin.x = double.Parse(rcur.ValueStr, Activator.GetNumberFormat());
								break;
							case "$LIMMAX":


								limmax.x = double.Parse(rcur.ValueStr, Activator.GetNumberFormat());
								break;
							case "$VIEWCRT":

								viewcrt.x = double.Parse(rcur.ValueStr, Activator.GetNumberFormat());
								break;
							case "$INSBASE":

								gptemp.x = double.Parse(rcur.ValueStr, Activator.GetNumberFormat());
								break;
						}
						break;

					case 20:
						switch (varname)
						{
							case "$LIMMIN":

								limmin.y = double.Parse(rcur.ValueStr, Activator.GetNumberFormat());
								break;
							case "$LIMMAX":

								limmax.y = double.Parse(rcur.ValueStr, Activator.GetNumberFormat());
								break;
							case "$VIEWCRT":

								viewcrt.y = double.Parse(rcur.ValueStr, Activator.GetNumberFormat());
								break;
							case "$INSBASE":
								gptemp.y = double.Parse(rcur.ValueStr, Activator.GetNumberFormat());
								break;
						}
						break;

					case 30:
						switch (varname)
						{
							case "$INSBASE":
								gptemp.z = double.Parse(rcur.ValueStr, Activator.GetNumberFormat());
								break;
						}
						break;

					case 40:
						switch (varname)
						{
							case "$LTSCALE":
								MainDoc.LineTypeScale = double.Parse(rcur.ValueStr, Activator.GetNumberFormat());
								break;
							case "$PDSIZE":
								MainDoc.PointStyleSize = double.Parse(rcur.ValueStr, Activator.GetNumberFormat());
								break;
							case "$VIEWSIZE":
								MainDoc.ViewSize = double.Parse(rcur.ValueStr, Activator.GetNumberFormat());
								break;


						}; //switch

						break;

					case 70:
						switch (varname)
						{
							case "$TILEMODE":
								// Keeps only the last character of the value; an empty value makes
								// Substring throw.
								tilemode = rcur.ValueStr.Substring(rcur.ValueStr.Length - 1, 1);
								break;
							case "$ANGDIR":
								MainDoc.Angdir = (MiviTro.Professional.Constants.VdConstAngDir)int.Parse(rcur.ValueStr);
								break;

							case "$AUNITS":
								MainDoc.aunits.UType = (AUnits.AUnitType)int.Parse(rcur.ValueStr);
								break;
							case "$AUPREC":
								MainDoc.aunits.Precision = short.Parse(rcur.ValueStr);
								break;
							case "$LUNITS":
								MainDoc.lunits.UType = (LUnits.LUnitType)int.Parse(rcur.ValueStr);
								break;
							case "$LUPREC":
								MainDoc.lunits.Precision = short.Parse(rcur.ValueStr);
								break;

							case "$ORTHOMODE":
								MainDoc.OrthoMode = (int.Parse(rcur.ValueStr) == 1);
								break;
							case "$PDMODE":
								MainDoc.PointStyleMode = int.Parse(rcur.ValueStr);
								break;

							case "$INSUNITS":
								MainDoc.InsUnits = (vdDocument.InsUnitsEnum)int.Parse(rcur.ValueStr);
								break;

							case "$FILLMODE":
								MainDoc.GlobalRenderProperties.ShowHatches = (int.Parse(rcur.ValueStr) == 1);
								break;



						}; //switch name();


						break;
					case 290:
						switch (varname)
						{
							case "$LWDISPLAY":
								MainDoc.LineWeightDisplay = (int.Parse(rcur.ValueStr) == 1);
								break;
						}
						break;
					case 50:
						switch (varname)
						{
							case "$ANGBASE":

								// The header gives degrees, and the document stores radians; for
								// example 90 becomes about 1.5708.
								MainDoc.AngBase = double.Parse(rcur.ValueStr, Activator.GetNumberFormat()) * Math.PI / 180.0;
								break;

						}; //switch name();

						break;

					case 62:
						switch (varname)
						{
							case "$CECOLOR":
								MainDoc.ActivePenColor.OldColorIndex = fixcolor(short.Parse(rcur.ValueStr));

								break;

						}; //switch name();
						break;

				} //switch value


				// The loop ends on the next code-0 record, normally ENDSEC, without reaching the
				// case 0 check above.
				ReadCurrentRecord();
				if (rcur.CodeStr == 0)
					break;

			}


			// With no $HANDSEED present, new handles start from 2500.
			if (handleseed == "")
			{
				MainDoc.SetCurrentHandle(2500);
			}
			else
			{
				vdHandle thehand = new vdHandle(handleseed);
				MainDoc.SetCurrentHandle(thehand.Value);
			}
			MainDoc.BasePoint = gptemp;

			MainDoc.Limits.AddPoint(limmin);
			MainDoc.Limits.AddPoint(limmax);
			MainDoc.ViewCenter = viewcrt;
		}
		/// <summary>
		/// Dispatches on object names in the OBJECTS section until ENDSEC or end of stream. Unknown
		/// objects are skipped up to their following code-0 record.
		/// </summary>
		private void ReadObjects()
		{

			Record rcur;
			bool readset;
			rcur = CurrentRecord;
			readset = false;

			do
			{
				
				switch (rcur.ValueStr)
				{

					case "DICTIONARY":
						ReadDictionary();
						break;

					case "XRECORD":
						AddXrecord();
						break;


					case "LAYOUT":
						AddLayout();
						break;

					case "IMAGEDEF":
						AddImageDef();
						break;
					case "GROUP":

						AddGroup();
						break;

					case "SORTENTSTABLE":

						AddSortTable();
						break;
					case "ENDSEC":

						// ENDSEC does not advance the record, so it stays current for the caller.
						readset = true;
						break;
					default:
						ReadCurrentRecord();
						while (rcur.CodeStr != 0)
						{
							ReadCurrentRecord();
						}
						break;

				}

				// Refreshes the alias after each handler in case CurrentRecord was replaced.
				rcur = CurrentRecord;

			} while (!(file.EndOfStream | readset));
		}
		private void test(vdEntities addto)
		{

			vdLine line2d;
			Record rcur;


			line2d = new vdLine();
			line2d.SetUnRegisterDocument(this.MainDoc);
			line2d.setDocumentDefaults();
			InitFigureValues(line2d);

			rcur = CurrentRecord;

			// Reads records until the next code 0, leaving that record current; line2d is never
			// added to addto.
			do
			{

				ReadCurrentRecord();

				switch (rcur.CodeStr)
				{
					case 5:
						line2d.StartPoint.x = double.Parse("0.1231230", Activator.GetNumberFormat());
						break;
					case 8:
						line2d.StartPoint.x = double.Parse("0.12312310", Activator.GetNumberFormat());
						break;

					case 10:

						line2d.StartPoint.x = double.Parse("0.0122", Activator.GetNumberFormat());
						break;

					case 11:
						line2d.StartPoint.x = double.Parse("0.02223", Activator.GetNumberFormat());

						break;
					case 20:

						line2d.StartPoint.x = double.Parse("0.0222", Activator.GetNumberFormat());
						break;
					case 21:

						line2d.StartPoint.x = double.Parse("0.03332", Activator.GetNumberFormat());
						break;

					case 30:

						line2d.StartPoint.x = double.Parse("0.0111", Activator.GetNumberFormat());
						break;
					case 31:

						line2d.StartPoint.x = double.Parse("0.131230", Activator.GetNumberFormat());
						break;

					case 39:
						line2d.StartPoint.x = double.Parse("0.1231230", Activator.GetNumberFormat());

						break;

					case 62:

						line2d.StartPoint.x = double.Parse("0.12312310", Activator.GetNumberFormat());
						break;
					case 67:

						line2d.StartPoint.x = double.Parse("0.123123120", Activator.GetNumberFormat());
						break;
					case 210:
						line2d.StartPoint.x = double.Parse("0.123120", Activator.GetNumberFormat());
						break;
					case 220:
						line2d.StartPoint.x = double.Parse("0.0213123", Activator.GetNumberFormat());
						break;
					case 230:
						line2d.StartPoint.x = double.Parse("0.2131230", Activator.GetNumberFormat());

						break;

					case 330:
						line2d.StartPoint.x = double.Parse("0.21312310", Activator.GetNumberFormat());
						break;
					case 420:
						line2d.StartPoint.x = double.Parse("0.123123120", Activator.GetNumberFormat());
						break;
					case 1001:

						line2d.StartPoint.x = double.Parse("0.12312310", Activator.GetNumberFormat());
						break;


					default:
						line2d.StartPoint.x = double.Parse("0.123123120", Activator.GetNumberFormat());
						break;

				};

			} while (rcur.CodeStr != 0);

		}


	}


	/// <summary>
	/// One DXF group as a code and value pair, read on its own from a StreamReader instead of
	/// through the shared CurrentRecord.
	/// </summary>
	internal class Recordbin
	{
		private int mCodeStr;
		private string mValueStr;


		public Recordbin()
		{
			//Creates Record
			mValueStr = "";

		}
		/// <summary>
		/// The short code is widened to the int backing field.
		/// </summary>
		public Recordbin(short code, string value)
		{
			//Creates Record
			mValueStr = "";
			mCodeStr = code;
			mValueStr = value;
		}



		/// <summary>
		/// Reads two lines: the first is the group code and the second is the raw value. int.Parse
		/// allows surrounding spaces on the code line but throws on non-numeric text. At end of
		/// stream ReadLine returns null, so the code parse throws.
		/// </summary>
		internal static Recordbin ReadDXFRecord(System.IO.StreamReader file)
		{
			Recordbin result = new Recordbin();

			result.CodeStr = int.Parse(file.ReadLine());
			result.ValueStr = file.ReadLine();


			return result;
		}
		public int CodeStr
		{
			get { return mCodeStr; }
			set { mCodeStr = value; }
		}



		public string ValueStr
		{
			get { return mValueStr; }
			set { mValueStr = value; }
		}
	}
	public class ImageTableList : MiviTro.Generics.vdArray<ImageTable>
	{


	}
	public class ImageRecordList : MiviTro.Generics.vdArray<ImageRecord>
	{
		/// <summary>
		/// Returns the first record whose DefName equals name, compared case-sensitively, or null
		/// if none match.
		/// </summary>
		public ImageRecord FindDefName(string name)
		{
			foreach (ImageRecord item in this)
			{
				if (item.DefName == name)
				{
					return item;
				}
			}
			return null;
		}

		/// <summary>
		/// Only reports whether some record has this handle, not which record it is; use
		/// FindDefName when the record itself is needed.
		/// </summary>
		public bool FindHandle(string handle)
		{

			foreach (ImageRecord item in this)
			{
				if (item.Handle == handle)
				{
					return true;
				}
			}

			return false;
		}


	}


}
