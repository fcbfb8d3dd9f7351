/*
 * Writes the DXF HEADER section and the IMAGE, RAY/XLINE and INSERT entities as group-code/value
 * pairs through AddRecord, reading values from MainDoc. AddHeader fills header variables from
 * document properties, the bounding box, the limits and the active dimension style, and sets fixed
 * values for the rest. At $HANDSEED it writes a line of spaces instead of a value and keeps that
 * line's stream position in maxhandlepos. Each entity writer first emits the entity name and the
 * common properties, then its geometry, then optional xproperties, URL/tooltip and extra-parameter
 * records. The insert writers follow the block reference with its non-deleted attributes and a
 * closing SEQEND.
 */
using System;

namespace talveRia
{
	/// <summary>
	/// Summary description for vdDXFSAVE.
	/// </summary>
	
	public partial class vdDXFSAVE
	{
		//---------------------------------------------
		private void AddHeader()
		{
			// Angle is used only for the $ANGBASE degree conversion; Bx holds the drawing extents
			// first and is then reassigned to the limits.
			double Angle = 0 ;
			MiviTro.Geometry.Box Bx = null ; 
			AddRecord(0,"SECTION"); 
			AddRecord(2,"HEADER");
			AddRecord(9,"$ACADVER");

			// Maps the numeric version to the $ACADVER string, for example 2000 to AC1015; for any
			// other version value no code 1 record follows the $ACADVER name.
			if(this.version == 14)
			{
				AddRecord(1,"AC1014"); 
			}
			else if(this.version == 2000) 
			{
				AddRecord(1,"AC1015"); 
			}
			else  if(this.version == 2004) 
			{
				AddRecord(1,"AC1018"); 
			}
			else if(this.version == 12) 
			{
				AddRecord(1,"AC1009"); 
			}

			AddRecord(9,"$ACADMAINTVER");
			AddRecord(70,"6"); 

			AddRecord(9,"$DWGCODEPAGE");
			// Enum.GetName turns the code page value into the name of its enum member; for a value
			// that is not a defined member it returns null.
			AddRecord(3,System.Enum.GetName(typeof(MiviTro.Render.grTextStyle.VdConstCodePage),this.MainDoc.FileProperties.DefaultDrawingCodePage)); 

			
			// Title, subject and author are written only when they are non-empty, so an unset
			// property leaves its header variable out entirely.
			if(this.MainDoc.FileProperties.Title !="")
			{
				AddRecord(9,"$TITLE");
				AddRecord(1,this.MainDoc.FileProperties.Title); 
			}
			if(this.MainDoc.FileProperties.Subject !="")
			{
				AddRecord(9,"$SUBJECT");
				AddRecord(1,this.MainDoc.FileProperties.Subject); 
			}
			if(this.MainDoc.FileProperties.Author!="")
			{
				AddRecord(9,"$AUTHOR");
				AddRecord(1,this.MainDoc.FileProperties.Author); 
			}

			// Each custom property is a "name=value" string. "Client=North" gives tag "Client" and
			// value "North". A string with no '=' or with more than one, such as "a=b=c", goes to
			// the else branch with an empty tag and the whole string as the value. Empty entries
			// are skipped.
			foreach(string prop in this.MainDoc.FileProperties.CustomProperties)
			{
				if(prop!="")
				{
					string[] parts = prop.Split('=');
					if(parts.GetLength(0)==2)
					{
						AddRecord(9,"$CUSTOMPROPERTYTAG");
						AddRecord(1,parts[0]); 
						AddRecord(9,"$CUSTOMPROPERTY");
						AddRecord(1,parts[1]); 
					}
					else
					{
						AddRecord(9,"$CUSTOMPROPERTYTAG");
						AddRecord(1,""); 
						AddRecord(9,"$CUSTOMPROPERTY");
						AddRecord(1,prop); 
					}
				}
			}
			

			AddRecord(9,"$INSBASE");
			AddRecord(10,this.MainDoc.BasePoint.x);
			AddRecord(20,this.MainDoc.BasePoint.y);
			AddRecord(30,this.MainDoc.BasePoint.z);

			// The extents come from the model entities' bounding box. EXTMIN takes the Z of the
			// lower right corner and EXTMAX the Z of the upper left corner.
			Bx = new MiviTro.Geometry.Box(this.MainDoc.Model.Entities.GetBoundingBox(true,false));
			
			AddRecord(9,"$EXTMIN");
			AddRecord(10,Bx.Left);
			AddRecord(20,Bx.Bottom);
			AddRecord(30,Bx.LowerRight.z);
			AddRecord(9,"$EXTMAX");
			AddRecord(10,Bx.Right);
			AddRecord(20,Bx.Top);
			AddRecord(30,Bx.UpperLeft.z);
			
			// The limits are written as 2D points only, so there is no code 30 for $LIMMIN or
			// $LIMMAX.
			Bx = new MiviTro.Geometry.Box(this.MainDoc.Limits);

			AddRecord(9,"$LIMMIN");
			AddRecord(10,Bx.Left);
			AddRecord(20,Bx.Bottom); 
			AddRecord(9,"$LIMMAX");
			AddRecord(10,Bx.Right);
			AddRecord(20,Bx.Top); 

			AddRecord(9,"$ORTHOMODE");
			// When the value is a bool, GetHashCode yields 1 for true and 0 for false. For an
			// int-backed enum it yields the underlying number. That number becomes the code 70
			// flag text, and the same pattern is used for the other flag-style variables below.
			AddRecord(70,this.MainDoc.OrthoMode.GetHashCode().ToString()); 

			AddRecord(9,"$REGENMODE");
			AddRecord(70,"1"); 

			AddRecord(9,"$FILLMODE");
			AddRecord(70,this.MainDoc.GlobalRenderProperties.ShowHatches.GetHashCode().ToString());  

			AddRecord(9,"$QTEXTMODE");
			AddRecord(70,"0"); 

			AddRecord(9,"$MIRRTEXT");
			AddRecord(70,"1"); 

			AddRecord(9,"$LTSCALE");
			AddRecord(40,this.MainDoc.LineTypeScale); 

			AddRecord(9,"$ATTMODE");
			AddRecord(70,"1"); 

			AddRecord(9,"$TEXTSIZE");
			AddRecord(40,0.2); 

			AddRecord(9,"$TRACEWID");
			AddRecord(40,0.05); 

			AddRecord(9,"$TEXTSTYLE");
			AddRecord(7,this.MainDoc.ActiveTextStyle.Name); 


			AddRecord(9,"$CLAYER");
			AddRecord(8,this.MainDoc.ActiveLayer.Name);

			AddRecord(9,"$CELTYPE");
			AddRecord(6,GetLineTypeName(this.MainDoc.ActiveLineType)); 

			AddRecord(9,"$CECOLOR");
			AddRecord(62,fixColor(this.MainDoc.ActivePenColor)); 

			AddRecord(9,"$CELTSCALE");
			AddRecord(40,this.MainDoc.LineTypeScale); 

			AddRecord(9,"$DISPSILH");
			AddRecord(70,"0"); 

			AddRecord(9,"$DIMSCALE");
			AddRecord(40,this.MainDoc.ActiveDimStyle.ScaleFactor); 
			
			AddRecord(9,"$DIMASZ");
			AddRecord(40,this.MainDoc.ActiveDimStyle.ArrowSize); 

			AddRecord(9,"$DIMEXO");
			AddRecord(40,this.MainDoc.ActiveDimStyle.ExtLineDist1);

			AddRecord(9,"$DIMRND");
			AddRecord(40,0.0);

			AddRecord(9,"$DIMDLE");
			AddRecord(40,0.0);

			AddRecord(9,"$DIMEXE");
			AddRecord(40,this.MainDoc.ActiveDimStyle.ExtLineDist2);

			AddRecord(9,"$DIMTP");
			AddRecord(40,this.MainDoc.ActiveDimStyle.DimTp);

			AddRecord(9,"$DIMTM");
			AddRecord(40,this.MainDoc.ActiveDimStyle.DimTm); 

			AddRecord(9,"$DIMTXT");
			AddRecord(40,this.MainDoc.ActiveDimStyle.TextHeight); 

			AddRecord(9,"$DIMTSZ");
			AddRecord(40,"0.0");

			AddRecord(9,"$DIMTOL");
			AddRecord(70,this.MainDoc.ActiveDimStyle.DimTol.GetHashCode().ToString()); 

			AddRecord(9,"$DIMLIM");
			AddRecord(70,"0"); 

			AddRecord(9,"$DIMTIH");
			AddRecord(70,this.MainDoc.ActiveDimStyle.TextHorRotation.GetHashCode().ToString()); 

			AddRecord(9,"$DIMTOH");
			AddRecord(70,this.MainDoc.ActiveDimStyle.TextVerJust.GetHashCode().ToString()); 

			AddRecord(9,"$DIMSE1");
			// $DIMSE1, $DIMSE2, $DIMSD1 and $DIMSD2 all take the single LineIsInvisible value, so
			// both extension lines and both dimension lines get the same setting.
			AddRecord(70,this.MainDoc.ActiveDimStyle.LineIsInvisible.GetHashCode().ToString()); 

			AddRecord(9,"$DIMSE2");
			AddRecord(70,this.MainDoc.ActiveDimStyle.LineIsInvisible.GetHashCode().ToString()); 

			AddRecord(9,"$DIMTAD");
			AddRecord(70,"0"); 

			AddRecord(9,"$DIMZIN");
			AddRecord(70,this.MainDoc.ActiveDimStyle.DimZin.GetHashCode().ToString()); 

			// With no arrow block on the active dimension style, $DIMBLK gets an empty name.
			AddRecord(9,"$DIMBLK");
			if(this.MainDoc.ActiveDimStyle.ArrowBlock!=null)
			{
				AddRecord(1,this.MainDoc.ActiveDimStyle.ArrowBlock.Name); 
			}
			else
			{
				AddRecord(1,""); 
			}
			AddRecord(9,"$DIMASO");
			AddRecord(70,"1"); 

			AddRecord(9,"$DIMSHO");
			AddRecord(70,"1"); 

			// $DIMPOST and $DIMAPOST both receive PostString.
			AddRecord(9,"$DIMPOST");
			AddRecord(1,this.MainDoc.ActiveDimStyle.PostString); 

			AddRecord(9,"$DIMAPOST");
			AddRecord(1,this.MainDoc.ActiveDimStyle.PostString); 

			AddRecord(9,"$DIMALT");
			AddRecord(70,"0"); 

			AddRecord(9,"$DIMBLK1");
			AddRecord(1,"");

			AddRecord(9,"$DIMBLK2");
			AddRecord(1,"");

			AddRecord(9,"$DIMSTYLE");
			AddRecord(2,this.MainDoc.ActiveDimStyle.Name); 

			AddRecord(9,"$DIMCLRD");
			AddRecord(70,fixColor(this.MainDoc.ActiveDimStyle.DimLineColor)); 

			AddRecord(9,"$DIMCLRE");
			AddRecord(70,fixColor(this.MainDoc.ActiveDimStyle.ExtLineColor)); 

			AddRecord(9,"$DIMCLRT");
			AddRecord(70,fixColor(this.MainDoc.ActiveDimStyle.TextColor)); 

			AddRecord(9,"$DIMTFAC");
			AddRecord(40,this.MainDoc.ActiveDimStyle.ScaleFactor); 

			AddRecord(9,"$DIMSD1");
			AddRecord(70,this.MainDoc.ActiveDimStyle.LineIsInvisible.GetHashCode().ToString()); 

			AddRecord(9,"$DIMSD2");
			AddRecord(70,this.MainDoc.ActiveDimStyle.LineIsInvisible.GetHashCode().ToString()); 

			AddRecord(9,"$DIMTOLJ");
			AddRecord(70,"1"); 

			AddRecord(9,"$DIMTXSTY");
			AddRecord(7,this.MainDoc.ActiveDimStyle.TextStyle.Name);

			AddRecord(9,"$DIMAUNIT");
			AddRecord(70,this.MainDoc.ActiveDimStyle.DimAunit.GetHashCode().ToString()); 

			AddRecord(9,"$DIMADEC");
			AddRecord(70,this.MainDoc.ActiveDimStyle.DimAdec.GetHashCode().ToString()); 

			AddRecord(9,"$DIMAZIN");
			AddRecord(70,this.MainDoc.ActiveDimStyle.DimaZin.GetHashCode().ToString()); 

			AddRecord(9,"$DIMLUNIT");
			AddRecord(70,this.MainDoc.ActiveDimStyle.DimLunit.GetHashCode().ToString()); 

			AddRecord(9,"$LUNITS");
			AddRecord(70,this.MainDoc.lunits.UType.GetHashCode().ToString()); 

			AddRecord(9,"$LUPREC");
			AddRecord(70,this.MainDoc.lunits.Precision.ToString()); 

			AddRecord(9,"$FILLETRAD");
			AddRecord(40,0.5); 

			AddRecord(9,"$AUNITS");
			AddRecord(70,this.MainDoc.aunits.UType.GetHashCode().ToString()); 

			AddRecord(9,"$AUPREC");
			AddRecord(70,this.MainDoc.aunits.Precision.ToString()); 

			AddRecord(9,"$MENU");
			AddRecord(1,""); 

			AddRecord(9,"$ELEVATION");
			AddRecord(40,0.0); 

			AddRecord(9,"$PELEVATION");
			AddRecord(40,0.0); 

			AddRecord(9,"$THICKNESS");
			AddRecord(40,0.0); 

			// AngBase is held in radians and written in degrees, so a value of PI/2 becomes 90.
			Angle = this.MainDoc.AngBase*180/Math.PI ;

			AddRecord(9,"$ANGBASE");
			AddRecord(50,Angle); 

			AddRecord(9,"$ANGDIR");
			AddRecord(70,this.MainDoc.Angdir.GetHashCode().ToString()); 
			
			AddRecord(9,"$PDMODE");
			AddRecord(70,this.MainDoc.PointStyleMode.ToString()); 

			AddRecord(9,"$PDSIZE");
			AddRecord(40,this.MainDoc.PointStyleSize); 

			AddRecord(9,"$PLINEWID");
			AddRecord(40,this.MainDoc.ActivePenWidth); 

			AddRecord(9,"$SPLFRAME");
			AddRecord(70,"0"); 

			AddRecord(9,"$SPLINETYPE");
			AddRecord(70,"6"); 

			AddRecord(9,"$SPLINESEGS");
			AddRecord(70,"8"); 

			// The group code 5 line is written by hand with no value. The writer is flushed so
			// BaseStream.Position reflects everything written so far; without Flush, buffered text
			// would make the recorded position too early. The value line is then a run of spaces
			// at that position.
			AddRecord(9,"$HANDSEED");
			file.WriteLine("  5");

			file.Flush();
			this.maxhandlepos = this.file.BaseStream.Position;
			file.WriteLine("          ");

			AddRecord(9,"$SURFTAB1");
			AddRecord(70,"6"); 

			AddRecord(9,"$SURFTAB2");
			AddRecord(70,"6"); 

			AddRecord(9,"$SURFTYPE");
			AddRecord(70,"6"); 

			AddRecord(9,"$SURFU");
			AddRecord(70,"6"); 

			AddRecord(9,"$SURFV");
			AddRecord(70,"6"); 

			AddRecord(9,"$UCSBASE");
			AddRecord(2,""); 

			AddRecord(9,"$UCSNAME");
			AddRecord(2,""); 

			AddRecord(9,"$UCSORG");            
			AddRecord(10,0.0);
			AddRecord(20,0.0);
			AddRecord(30,0.0);

			AddRecord(9,"$UCSXDIR");            
			AddRecord(10,1.0);
			AddRecord(20,0.0);
			AddRecord(30,0.0);

			AddRecord(9,"$UCSYDIR");            
			AddRecord(10,0.0);
			AddRecord(20,1.0);
			AddRecord(30,0.0);

			AddRecord(9,"$UCSORGTOP");            
			AddRecord(10,0.0);
			AddRecord(20,0.0);
			AddRecord(30,0.0);

			AddRecord(9,"$UCSORGBOTTOM");            
			AddRecord(10,0.0);
			AddRecord(20,0.0);
			AddRecord(30,0.0);

			AddRecord(9,"$UCSORGLEFT");            
			AddRecord(10,0.0);
			AddRecord(20,0.0);
			AddRecord(30,0.0);

			AddRecord(9,"$UCSORGRIGHT");            
			AddRecord(10,0.0);
			AddRecord(20,0.0);
			AddRecord(30,0.0);

			AddRecord(9,"$UCSORGFRONT");            
			AddRecord(10,0.0);
			AddRecord(20,0.0);
			AddRecord(30,0.0);

			AddRecord(9,"$UCSORGBACK");            
			AddRecord(10,0.0);
			AddRecord(20,0.0);
			AddRecord(30,0.0);

			AddRecord(9,"$PUCSBASE"); 
			AddRecord(2,""); 

			AddRecord(9,"$PUCSNAME"); 
			AddRecord(2,""); 

			AddRecord(9,"$PUCSXDIR");            
			AddRecord(10,1.0);
			AddRecord(20,0.0);
			AddRecord(30,0.0);

			AddRecord(9,"$PUCSYDIR");            
			AddRecord(10,0.0);
			AddRecord(20,1.0);
			AddRecord(30,0.0);

			AddRecord(9,"$PUCSORGTOP");            
			AddRecord(10,0.0);
			AddRecord(20,0.0);
			AddRecord(30,0.0);

			AddRecord(9,"$PUCSORGBOTTOM");            
			AddRecord(10,0.0);
			AddRecord(20,0.0);
			AddRecord(30,0.0);

			AddRecord(9,"$PUCSORGLEFT");            
			AddRecord(10,0.0);
			AddRecord(20,0.0);
			AddRecord(30,0.0);

			AddRecord(9,"$PUCSORGRIGHT");            
			AddRecord(10,0.0);
			AddRecord(20,0.0);
			AddRecord(30,0.0);

			AddRecord(9,"$PUCSORGFRONT");            
			AddRecord(10,0.0);
			AddRecord(20,0.0);
			AddRecord(30,0.0);

			AddRecord(9,"$PUCSORGBACK");            
			AddRecord(10,0.0);
			AddRecord(20,0.0);
			AddRecord(30,0.0);

			AddRecord(9,"$USERI1"); 
			AddRecord(70,"0"); 

			AddRecord(9,"$USERI2"); 
			AddRecord(70,"0"); 

			AddRecord(9,"$USERI3"); 
			AddRecord(70,"0"); 

			AddRecord(9,"$USERI4"); 
			AddRecord(70,"0"); 
			
			AddRecord(9,"$USERI5"); 
			AddRecord(70,"0"); 
			
			AddRecord(9,"$USERR1"); 
			AddRecord(40,0.0); 

			AddRecord(9,"$USERR2"); 
			AddRecord(40,0.0); 

			AddRecord(9,"$USERR3"); 
			AddRecord(40,0.0); 

			AddRecord(9,"$USERR4"); 
			AddRecord(40,0.0); 

			AddRecord(9,"$USERR5"); 
			AddRecord(40,0.0); 

			// TILEMODE is 1 when the active layout's name is "MODEL" in any letter case, and 0 for
			// every other layout.
			AddRecord(9,"$TILEMODE");
			if(this.MainDoc.ActiveLayOut.Name.ToUpper()=="MODEL")
			{
				AddRecord(70,"1"); 
			}else
			{
				AddRecord(70,"0"); 
			}

			AddRecord(9,"$PINSBASE");
			AddRecord(10,0.0);
			AddRecord(20,0.0);
			AddRecord(30,0.0);

			AddRecord(9,"$LWDISPLAY");
			// $LWDISPLAY uses group code 290, unlike the code 70 flags above.
			AddRecord(290,this.MainDoc.LineWeightDisplay.GetHashCode().ToString()); 

			AddRecord(9,"$INSUNITS");
			AddRecord(70,((int)MainDoc.InsUnits).ToString()); 

			AddRecord(9,"$MEASUREMENT");
			AddRecord(70,"1"); 

			AddRecord(0,"ENDSEC"); 
		}
		/// <summary>
		/// Finds the image definition by the entity's definition name, and writes nothing when none
		/// is found. An embedded definition is handed to AddOleImage first, and the IMAGE record is
		/// written only when that call returns false.
		/// </summary>
		private void AddImage(MiviTro.Professional.vdPrimaries.vdFigure entity,string owner,bool add67)
		{
			MiviTro.Professional.vdFigures.vdImage ent = entity as MiviTro.Professional.vdFigures.vdImage ; 
			MiviTro.Professional.vdPrimaries.vdImageDef vdImageDef = this.MainDoc.Images.FindName(ent.ImageDefinition.Name) ; 

			if(vdImageDef!=null)
			{
				if(vdImageDef.IsEmbeded==true)
					if(this.AddOleImage(ent,vdImageDef,owner,add67)==true) return ;
				AddRecord(0,"IMAGE");
				addcommonproperties(ent,owner,"AcDbRasterImage",add67);

				AddRecord(90,"0");
				MiviTro.Geometry.gPoint PT = ent.InsertionPoint ; 
				AddRecord(10,PT.x);
				AddRecord(20,PT.y);
				AddRecord(30,PT.z);

				double[] VectU = new double[3] ; 
				double[] VectV = new double[3] ; 
				double Height = 1 ; 
				double Width = 1 ; 
				// A definition with zero pixel width or height falls back to 1, which keeps the
				// divisions below away from zero.
				if(vdImageDef.Height!=0)
				{
					Height = vdImageDef.Height;
				}
				if(vdImageDef.Width!=0)
				{
					Width = vdImageDef.Width;
				}
				// U and V are the size of one pixel in drawing units along the rotated axes, with
				// V turned 90 degrees from U. For example, an entity 10 wide on a 100-pixel image
				// at rotation 0 gives U = (0.1, 0). An entity 5 high on 50 pixels gives V of about
				// (0, 0.1).
				VectU[0] = ent.Width*Math.Cos(ent.Rotation)/Width;
				VectU[1] = ent.Width*Math.Sin(ent.Rotation)/Width;
				VectV[0] = (ent.Height*Math.Cos(ent.Rotation+Math.PI/2))/Height;
				VectV[1] = (ent.Height*Math.Sin(ent.Rotation+Math.PI/2))/Height;
			
				AddRecord(11,VectU[0]);
				AddRecord(21,VectU[1]);
				AddRecord(31,0.0);
				AddRecord(12,VectV[0]);
				AddRecord(22,VectV[1]);
				AddRecord(32,0.0);

				// The image size is written in pixels, and code 340 points to the image
				// definition's handle.
				AddRecord(13,Width);
				AddRecord(23,Height);
				AddRecord(340,vdImageDef.Handle.ToStringValue());
				int flags = 0 ; 
				// Display bits are mapped to the IMAGE flags: bit 1 adds 3, bit 4 adds 4 and bit 8
				// adds 8. For example, Display 5 gives flags 7, and because flag 4 is set, code
				// 280 is written as 1.
				long Dps = ((int)ent.Display);
				if((Dps  &1)== 1) flags=flags+3 ; 
				if((Dps  &4)== 4) flags=flags+4 ; 
				if((Dps  &8)== 8) flags=flags+8 ; 
			

				AddRecord(70,flags.ToString());

				if((flags & 4)==4) AddRecord(280,"1");
				else AddRecord(280,"0");
				AddRecord(281,"50");
				AddRecord(282,"50");
				AddRecord(283,"0");

				// A polygon clip is written only when display bit 4 is set and the boundary has at
				// least two points. Only the X and Y of each point are written.
				MiviTro.Geometry.gPoints PWIA = ent.ClipBoundary; 
				if(((Dps  &4)== 4)==true && PWIA!=null && PWIA.Count>1)//clip boundary
				{
					AddRecord(71,"2");//polygon
					AddRecord(91,PWIA.Count.ToString());
					foreach(MiviTro.Geometry.gPoint PTT in PWIA)
					{
						AddRecord(14,PTT.x);
						AddRecord(24,PTT.y );
					}
				}
				else
				{
					// Otherwise a rectangle covering the whole image in pixel space is written. A
					// 100 by 50 image gives (-0.5, -0.5) to (99.5, 49.5).
					AddRecord(71,"1");//rectangular
					AddRecord(91,"2");//number of clip points
					AddRecord(14,-0.5);
					AddRecord(24,-0.5);
					double dbl = Width-0.5 ; 
					AddRecord(14,dbl);
					dbl = Height-0.5 ; 
					AddRecord(24,dbl);
				}

				if(entity.XProperties.Count!=0) Addxproperties(entity);

				if(entity.URL!="" || entity.ToolTip!="") AddURLTool(entity);

			}
		}

		
		/// <summary>
		/// Writes a RAY when the line's type is vdRay and an XLINE for every other type. The base
		/// point and direction are written as stored, with no extrusion transform.
		/// </summary>
		private void AddInfinity(MiviTro.Professional.vdPrimaries.vdFigure entity,string owner,bool add67)
		{
			MiviTro.Professional.vdFigures.vdInfinityLine inf = entity as MiviTro.Professional.vdFigures.vdInfinityLine ;
			if(inf.InfinityType==MiviTro.Professional.vdFigures.vdInfinityLine.InfinityTypes.vdRay)
			{
				AddRecord(0,"RAY"); 
				addcommonproperties(inf,owner,"AcDbRay",add67);

			}
			else
			{
				AddRecord(0,"XLINE"); 
				addcommonproperties(inf,owner,"AcDbXline",add67);
			}
			MiviTro.Geometry.gPoint PT = inf.BasePoint; 
			AddRecord(10,PT.x); 
			AddRecord(20,PT.y); 
			AddRecord(30,PT.z); 

			MiviTro.Geometry.Vector V = inf.Direction ; 
			AddRecord(11,V.x); 
			AddRecord(21,V.y); 
			AddRecord(31,V.z); 

			if(entity.XProperties.Count!=0) Addxproperties(entity);

			if(entity.URL!="" || entity.ToolTip!="") AddURLTool(entity);
		
			// The extra-parameter records are added only when the figure has a label or a non-zero
			// pen width.
			if(entity.Label!="" || entity.PenWidth!=0)
			{
				AddVDEXTRAPARAM(entity,owner,add67);
			}
		}
		/// <summary>
		/// Builds a WCS-to-ECS matrix from the insert's extrusion vector, which is used to
		/// transform the insertion point before it is written. The number of non-deleted attributes
		/// decides the code 66 flag, the attribute records and the closing SEQEND.
		/// </summary>
		private void AddInsert(MiviTro.Professional.vdPrimaries.vdFigure entity,string owner,bool add67)
		{
			MiviTro.Professional.vdFigures.vdInsert ent = entity as MiviTro.Professional.vdFigures.vdInsert ; 
			MiviTro.Geometry.Vector normal = ent.ExtrusionVector ; 
			MiviTro.Geometry.Matrix mx  = new  MiviTro.Geometry.Matrix(); 
			mx.ApplyWCS2ECS(normal); 

			AddRecord(0,"INSERT");
			addcommonproperties(ent,owner,"AcDbBlockReference",add67);
			
			int notDeletedItemsCounter = ent.Attributes.GetNotDeletedItems().Length;
			if(notDeletedItemsCounter!=0)
			{
				AddRecord(66,"1"); 
			}
			AddRecord(2,ent.Block.Name); 

			MiviTro.Geometry.gPoint PT = mx.Transform(ent.InsertionPoint) ; 
			AddRecord(10,PT.x); 
			AddRecord(20,PT.y); 
			AddRecord(30,PT.z); 

			// Array counts and spacings are written only when non-zero, and scales only when they
			// differ from 1. Rotation is written only when non-zero and is converted from radians
			// to degrees.
			if(ent.Columns!=0)
			{
				AddRecord(70,ent.Columns.ToString()); 
			}
			if(ent.Rows!=0)
			{
				AddRecord(71,ent.Rows.ToString()); 
			}
			if(ent.ColumnDist!=0)
			{
				AddRecord(44,ent.ColumnDist); 
			}
			if(ent.RowDist!=0)
			{
				AddRecord(45,ent.RowDist); 
			}
			if(ent.Xscale!=1)
			{
				AddRecord(41,ent.Xscale); 
			}
			if(ent.Yscale!=1)
			{
				AddRecord(42,ent.Yscale); 
			}
			if(ent.Zscale!=1)
			{
				AddRecord(43,ent.Zscale); 
			}
			double Angle = ent.Rotation*180/Math.PI ; 
			if(ent.Rotation!=0)
			{
				AddRecord(50,Angle); 
			}
			// The extrusion vector is written only when it differs from the default (0,0,1).
			if(!(normal.x==0 && normal.y==0 && normal.z==1))
			{
				AddRecord(210,normal.x); 
				AddRecord(220,normal.y); 
				AddRecord(230,normal.z); 
			}

			if(entity.XProperties.Count!=0) Addxproperties(entity);
			
			if(entity.URL!="" || entity.ToolTip!="") AddURLTool(entity);
		
			if(entity.Label!="" || entity.PenWidth!=0)
			{
				AddVDEXTRAPARAM(entity,owner,add67);
			}

			// Attributes marked deleted are skipped, and each remaining attribute is written with
			// the insert's handle as its owner.
			if(notDeletedItemsCounter!=0)
			{
				foreach(MiviTro.Professional.vdFigures.vdAttrib atr in ent.Attributes)
				{
					if(atr.Deleted==false)AddAtribute(atr,ent.Handle.ToStringValue(),add67);
				}
			}

			if(notDeletedItemsCounter!=0)
			{
				// SEQEND gets a newly created document handle and names the insert as its owner
				// through code 330. The layer name is passed through StringToDXF.
				AddRecord(0,"SEQEND");
				AddRecord(5,new MiviTro.Professional.vdObjects.vdHandle(this.MainDoc.CreateNewHandle()).ToStringValue());
				AddRecord(330,ent.Handle.ToStringValue());

				AddRecord(100,"AcDbEntity");
				AddRecord(8,this.StringToDXF(ent.Layer.Name));
			}
			
		}
		
		/// <summary>
		/// Does the same job as AddInsert with addcommonproperties12, but writes no column, row or
		/// spacing codes. Its SEQEND carries only a new handle and the raw layer name, with no
		/// owner or subclass records.
		/// </summary>
		private void AddInsert12(MiviTro.Professional.vdPrimaries.vdFigure entity,string owner,bool add67)
		{
			MiviTro.Professional.vdFigures.vdInsert ent = entity as MiviTro.Professional.vdFigures.vdInsert ; 
			MiviTro.Geometry.Vector normal = ent.ExtrusionVector ; 
			MiviTro.Geometry.Matrix mx  = new  MiviTro.Geometry.Matrix(); 
			mx.ApplyWCS2ECS(normal); 

			AddRecord(0,"INSERT");
			this.addcommonproperties12(ent,owner,add67);
			
			int notDeletedItemsCounter = ent.Attributes.GetNotDeletedItems().Length;
			if(notDeletedItemsCounter!=0)
			{
				AddRecord(66,"1"); 
			}
			AddRecord(2,ent.Block.Name); 

			MiviTro.Geometry.gPoint PT = mx.Transform(ent.InsertionPoint) ; 
			AddRecord(10,PT.x); 
			AddRecord(20,PT.y); 
			AddRecord(30,PT.z); 

			if(ent.Xscale!=1)
			{
				AddRecord(41,ent.Xscale); 
			}
			if(ent.Yscale!=1)
			{
				AddRecord(42,ent.Yscale); 
			}
			if(ent.Zscale!=1)
			{
				AddRecord(43,ent.Zscale); 
			}
			double Angle = ent.Rotation*180/Math.PI ; 
			if(ent.Rotation!=0)
			{
				AddRecord(50,Angle); 
			}
			if(!(normal.x==0 && normal.y==0 && normal.z==1))
			{
				AddRecord(210,normal.x); 
				AddRecord(220,normal.y); 
				AddRecord(230,normal.z); 
			}

			if(entity.XProperties.Count!=0) Addxproperties(entity);

			if(entity.URL!="" || entity.ToolTip!="") AddURLTool(entity);
		
			if(entity.Label!="" || entity.PenWidth!=0)
			{
				AddVDEXTRAPARAM(entity,owner,add67);
			}
			if(notDeletedItemsCounter!=0)
			{
				foreach(MiviTro.Professional.vdFigures.vdAttrib atr in ent.Attributes)
				{
					if(atr.Deleted==false)this.AddAtribute12(atr,ent.Handle.ToStringValue(),add67);
				}
				AddRecord(0,"SEQEND");
				AddRecord(5,new MiviTro.Professional.vdObjects.vdHandle(this.MainDoc.CreateNewHandle()).ToStringValue());
				AddRecord(8,ent.Layer.Name);
			}
		}

		


	}
}
