namespace IxreNia
{
	using System;
	using System.Runtime.InteropServices;
	using System.IO;
	using System.Resources;
	using System.ComponentModel;
	using System.Drawing;

	using MiviTro.Geometry;
	using MiviTro.Professional.vdObjects;
	using MiviTro.Professional.vdPrimaries;
	using MiviTro.Professional.vdCollections;

	[ClassInterface(ClassInterfaceType.None)]
	[Guid ("AFA50EF7-8ACC-436d-9B99-A73FA23658D3")]
	[ComVisible(true)]
	[ComDefaultInterface(typeof(VDrawI5.vdUtility))]
public class cvdUtility : VDrawI5.vdUtility
	{
		private vdDocument Document;
		private VDrawI5.VdConstCoordMode mCoordMode;

		public event PropertyChangedEventHandler PropertyChanged;

		public cvdUtility(vdDocument document)
		{
			this.Document=document;
		}
	#region utility interface functions
		public string	AReal2StringUnits(double Value,VDrawI5.VdConstAunits unit,int precision,double @base,int Direction)
		{
			// Only the unit and precision are used; @base and Direction are ignored, and zeros are
			// never suppressed.
			AUnits aunit=new MiviTro.Geometry.AUnits((AUnits.AUnitType)unit,(short)precision,AUnits.AZeroSuppression.DoNotSupress);
			string ret=aunit.FormatAngle(Value);
			return ret;
		}

		public double	AStringUnits2Real(string StringValue,VDrawI5.VdConstAunits unit,int precision,double @base,int Direction)
		{
			AUnits aunit=new MiviTro.Geometry.AUnits((AUnits.AUnitType)unit,(short)precision,AUnits.AZeroSuppression.DoNotSupress);
			double ret=aunit.AngleFromString(StringValue);
			return ret;
		}

		public void CCSToWorld(ref object PointOrObject)
		{
			if (Document!=null)
			{
				MiviTro.Geometry.Matrix tm=Document.User2WorldMatrix;
				if (PointOrObject is VDrawI5.vdFigure)
				{
					vdFigure fig=((VDrawI5.vdFigure)PointOrObject).WrapperObject as vdFigure;
					if ( fig!=null)
					{
						// A figure is transformed in place, so the caller's object itself changes;
						// a point is replaced by a new variant in the ref argument.
						fig.Transformby(tm);
					}
				}
				else
				{
					MiviTro.Geometry.gPoint pt=Variants.Variant2GPoint(PointOrObject);
					pt=tm.Transform(pt);
					PointOrObject=Variants.GPoint2Variant(pt);
				}
			}
		}

		public string ConvertString(string str)
		{
		/*Convert string replacing the special ATUTILS characters with ASCII equivalent.Allowed sequences are these:
			%%P -> +
			%%C -> Ø
				
			%%000->\
			%%003->*
			%%009->Ù
			%%012->Ú
			%%015->Û*
			%%024->í
			%%029->ï
			%%030->Ð
			%%062->Ô*
			%%063->Õ
			%%064->Ö*
			%%092->Ü*
			%%094->ð
			%%124->â*
			%%126->ñ

		Input Parameters:
			str : The string to convert
		*/
			string ret=MiviTro.Professional.Serialize.vdfReader.ConvertString(str);
			return ret;
		}

		public bool	ExportPictureToFile(object Picture,string FileName)
		{
			/*Export Selection Picture to a File, using the extension type supported by .NET methods. Input Parameters: 
			Picture: Selection Picture returned by ExportSelectionPicture method.
			FileName: File name to export Picture.*/
			Bitmap bmp=STDOLE.Utilities.IPictureDispToBitmap(Picture);
			if (bmp==null)
			{
				return false;
			}
			bmp.Save(FileName,MiviTro.Render.ImageBind.RasterType(FileName));
			return true;
		}

		public bool Fillet2ObjectsRadius(double Radius, VDrawI5.vdFigure Entity1, object Entity1_Point, VDrawI5.vdFigure Entity2, object Entity2_Point, ref VDrawI5.vdArc newArcObject)
		{
		/*Create a fillet between 2 entities using the Radius.If radius is zero then corners will be trimmed.Input Parameters:
			Radius: The filleting radius.
			Entity1: The first figure.
			Entity1_Point: The point on the first figure which help to specify the direction we want the radius to be applied.
			Entity2: The second figrue.
			Entity2_Point: The point on the second figure which help to specify the direction we want the radius to be applied.
		*/
			if(Entity1==null || Entity2==null)
			{
				return false;
			}
			if (!(Entity1.WrapperObject is MiviTro.Professional.vdFigures.IvdFillet && Entity2.WrapperObject is MiviTro.Professional.vdFigures.IvdFillet))
			{
				return false;
			}

			// Both wrappers were checked as IvdFillet above, but this cast also needs them to be
			// vdCurve and throws if they are not.
			MiviTro.Professional.vdFigures.vdCurve entC=(MiviTro.Professional.vdFigures.vdCurve)Entity1.WrapperObject;
			MiviTro.Professional.vdFigures.vdCurve entC2=(MiviTro.Professional.vdFigures.vdCurve)Entity2.WrapperObject;
			MiviTro.Geometry.gPoint fpoint=Variants.Variant2GPoint(Entity1_Point);
			MiviTro.Geometry.gPoint spoint=Variants.Variant2GPoint(Entity2_Point);
			// The picked points are snapped onto each curve first, because the fillet uses them to
			// choose which side of each entity to keep.
			gPoint closePoint=entC.getClosestPointTo(fpoint);
			gPoint closePoint2=entC2.getClosestPointTo(spoint);
			if (closePoint==null ||  closePoint2==null)
			{
				return false;
			}

			MiviTro.Professional.vdFigures.IvdFillet filletC= (MiviTro.Professional.vdFigures.IvdFillet)entC;
			entC.Invalidate();
			entC2.Invalidate();
			// Undo grouping opens before the fillet edits both curves and closes after the arc is
			// added, so one undo reverts the whole fillet. The group is closed on both success and
			// failure.
			this.Document.UndoHistory.StoreUndoGroup(true);
			MiviTro.Professional.vdFigures.vdArc Arc=null;
			// Fillet takes entC2 by reference, so the second curve object may be replaced by the
			// call.
			bool Stat=filletC.Fillet(Radius,ref entC2,closePoint,closePoint2,out Arc);
			if(Stat==true)
			{
				if(Arc!=null)
				{
					Arc.Invalidate();
					// The arc is only added when the fillet made one; a zero radius that just
					// trims the corners returns true with newArcObject left unchanged.
					Document.ActionLayout.Entities.AddItem(Arc);
					newArcObject = new IxreNia.cvdArc(Arc);
				}

				entC.Invalidate();
				entC2.Invalidate();
			}
			this.Document.UndoHistory.StoreUndoGroup(false);
			return Stat;
		}

		public string FindFile(string FileName)
		{
			if (Document==null)
			{
				return FileName;
			}
			else
			{
				string str=FileName;
				// With a document, a file that cannot be found returns null; with no document, the
				// name comes back unchanged.
				if (Document.FindFile(FileName,out str))
				{
					return str;
				}
				else
				{
					return null;
				}
			}
		}

		public VDrawI5.vdPolyface Generate3dPathSection(VDrawI5.vdFigure path, VDrawI5.vdFigure section, object SectionBasePoint, int CurveResolution, double sectionscale)
		{
		/*Generate a 3d pplyface based on a section that is extruded along a path.Input Parameters:
			path: The path of the 3d model.
			section: The section to bre extruded.
			SectionBasePoint: The point on the section where the section piece is placed. Usually is the starting point of the section but in special cases may be the center.
			CurveResolution: Number of segments that we divide the path.
			sectionscale: A scalar to scale the section.
		*/
			if (Document==null)
			{
				return null;
			}
			// section and path are dereferenced without a null check, so a null figure throws here
			// rather than returning null.
			if(!(section.WrapperObject is MiviTro.Professional.vdFigures.vdCurve))
			{
				throw new Exception("Section object must derive from vdCurve class");
			}
			MiviTro.Professional.vdFigures.vdCurve Sectionvdcurve=(MiviTro.Professional.vdFigures.vdCurve)section.WrapperObject;
			if(!(path.WrapperObject is MiviTro.Professional.vdFigures.vdCurve))
			{
				throw new Exception("Path object must derive from vdCurve class");
			}
			MiviTro.Professional.vdFigures.vdCurve PathvdCurve=(MiviTro.Professional.vdFigures.vdCurve)path.WrapperObject;
			gPoint basepoint=Variants.Variant2GPoint(SectionBasePoint);
			// The base point comes in user coordinates and is moved to world space to match the
			// path and section geometry.
			basepoint=Document.User2WorldMatrix.Transform(basepoint);
			MiviTro.Professional.vdFigures.vdPolyface vdPF=new MiviTro.Professional.vdFigures.vdPolyface();
			// The polyface is bound to the document for defaults but is only added to the layout
			// when generation succeeds; on failure it is simply discarded.
			vdPF.SetUnRegisterDocument(this.Document);
			vdPF.setDocumentDefaults();
			bool retStatus=vdPF.Generate3dPathSection(PathvdCurve,Sectionvdcurve,basepoint,CurveResolution,sectionscale);
			if(retStatus==false)
			{
				return null;
			}
			Document.ActionLayout.Entities.AddItem(vdPF);
			VDrawI5.vdPolyface PF=new IxreNia.cvdPolyface(vdPF);
			return PF;
		}

		public bool	geom3PointCenter(object Point1,object Point2,object Point3,ref object PCenter)
		{
		/*Create a center point from 3 points. If the 3 points are Collinear it will return a False statement.
			Point1: The first Point.
			Point2: The second Point.
			Point3: The third Point.
		*/
			gPoint center=MiviTro.Geometry.Globals.getCircleCenFrom3Pts(Variants.Variant2GPoint(Point1),Variants.Variant2GPoint(Point2),Variants.Variant2GPoint(Point3));
			if (center==null) //if collinear
			{
				return false;
			}
			else //return the centrer
			{
				PCenter=Variants.GPoint2Variant(center);
				return true;
			}
		}
		public double	geomAngle(object p1,object p2)
		{
			double Ang=MiviTro.Geometry.Globals.GetAngle(Variants.Variant2GPoint(p1),Variants.Variant2GPoint(p2));
			return Ang;
		}
			
		public double	geomAreaFromPoints(object PointArray)
		{
			//Returns the area formed by a points array
			return Variants.Variant2GPoints(PointArray).Area();
		}

		public double	geomDegreesToRad(double inval)
		{
			return MiviTro.Geometry.Globals.DegreesToRadians(inval);
		}
		public double	geomDistance(object p1,object p2)
		{
			return MiviTro.Geometry.gPoint.Distance3D(Variants.Variant2GPoint(p1),Variants.Variant2GPoint(p2));
		}
		public object	geomDivide(VDrawI5.vdFigure entity,int NumSegments)
		{
		/*Creates points along an entity according to number of segments specified. Input Parameters:
			entity: Specify an entity that derives from vdCurve.
			NumSegments: The number of segment parts to divide.
		*/
			MiviTro.Professional.vdFigures.vdCurve vdC=entity.WrapperObject as MiviTro.Professional.vdFigures.vdCurve;
			if(vdC==null)
			{
				return null;
			}
			return Variants.GPoints2Variant(vdC.Divide(NumSegments));
		}

		public double geomFixAngle(double inval)
		{
		/*Rounds an angle to its default value.Input Parameters:
			inval: The angle in radians.
		*/
			return MiviTro.Geometry.Globals.FixAngle(inval);
		}
			
		public object	geomInters(short Option,object p1,object p2,object p3,object p4)
		{
			/*Finds intersections between lines,rays , segments etc. Input parameters:
				Option: Specify the type of the intersection:
					0 : infinite infinite line
					1 : segment segment
					2 : segment infinite
					3 : ray ray
					4 : segment ray
					5 : ray segment
				p1: The first point of the first line. 
				p2: The second point of the first line.
				p3: The first point of the second line. 
				p4: The second point of the second line.
			*/

			MiviTro.Geometry.gPoint fp=Variants.Variant2GPoint(p1);
			MiviTro.Geometry.gPoint sp=Variants.Variant2GPoint(p2);
			MiviTro.Geometry.gPoint fp1=Variants.Variant2GPoint(p3);
			MiviTro.Geometry.gPoint sp1=Variants.Variant2GPoint(p4);
			MiviTro.Geometry.gPoint ret=new MiviTro.Geometry.gPoint();
			// The intersection is always computed on the infinite lines; the options below then
			// only filter by whether the point lies within the segment parts. Ray direction is
			// never tested, so options 3 and any unknown value return the infinite-line result.
			if(MiviTro.Geometry.Globals.IntersectionLL3D(fp, sp, fp1, sp1, ret)!=0)
			{
				object intpnt=Variants.GPoint2Variant(ret);
				switch(Option)
				{
					case 0: //infinite infinite
						return intpnt;
					case 1://segment segment
						// Segment against segment needs the point to lie within both segments.
						if(MiviTro.Geometry.Globals.PointOnLine3d(fp1,sp1,ret)==true)
						{
							if(MiviTro.Geometry.Globals.PointOnLine3d(fp,sp,ret)==true)
							{
								return intpnt;
							}
						}
						break;
					case 2://segment - infinite
						if(MiviTro.Geometry.Globals.PointOnLine3d(fp,sp,ret)==true)
						{
							return intpnt;
						}
						break;
					case 3: //ray -ray
						return intpnt;
					case 4: //segment - ray
						// Only the first line is bounded here; the second is accepted unbounded.
						if(MiviTro.Geometry.Globals.PointOnLine3d(fp,sp,ret)==true)
						{
							return intpnt;
						}
						break;
					case 5://ray -segment
						// Only the second line is bounded here; the first is accepted unbounded.
						if (MiviTro.Geometry.Globals.PointOnLine3d(fp1,sp1,ret)==true)
						{
							return intpnt;
						}
						break;
					default:
						return intpnt;
				}
			}
			return null;
		}

		public object geomMeasure(VDrawI5.vdFigure entity,double Length)
		{
		/*Calculates points along a specified entity which a spesific distance. Input Parameters:
		    entity:The entity that is used to calculating the points.It must be a vdCurve.
			Length:The distance that from starting point of the entity.
		*/
			MiviTro.Professional.vdFigures.vdCurve fig=entity.WrapperObject as MiviTro.Professional.vdFigures.vdCurve;
			if(fig==null)
			{
				return null;
			}
			return Variants.GPoints2Variant(fig.geomMeasure(Length));
		}
		
		public object geomMidPoint(object Point1,object Point2)
		{
		//Returns the midpoint between 2 points.
			object ret=Variants.GPoint2Variant(MiviTro.Geometry.gPoint.MidPoint(Variants.Variant2GPoint(Point1),Variants.Variant2GPoint(Point2)));
			return ret;
		}

		public object geomPolar(object p1,double angle,double distance)
		{
			object Pnt=Variants.GPoint2Variant(MiviTro.Geometry.gPoint.Polar(Variants.Variant2GPoint(p1),angle,distance));
			return Pnt;
		}

		public double geomRadToDegrees(double inval)
		{
			return MiviTro.Geometry.Globals.RadiansToDegrees(inval);
		}

		public	object	GetAngle(object referencePoint)
		{
		/*Prompts the user to specify an angle. Input Parameters:
			referencePoint: The starting point of the line that appears by default while waiting for user input.If Nothing is specified then the line does not appear.
		*/
			if(Document==null)
			{
				return null;
			}
			object angle=Document.ActionUtility.getUserAngle(Variants.Variant2GPoint(referencePoint));
			if(angle!=null)
			{
				// The angle prompt may return a typed number, a keyword string or a picked point;
				// anything else is returned as null.
				if(angle is double || angle is string)
				{
					return angle;
				}
				if(angle is gPoint)
				{
					return Variants.GPoint2Variant((gPoint)angle);
				}
			}
			return null;
		}
		public	object	GetArcEndAngle(object Center,object Radius,object StartAngle)
		{
			/*Prompts the user to specify an entity using a counter clockwise mode.Input Parameters:
				Center: The center point of the circle. 
				Radius: The radius of the circle.
				StartAngle: THe starting angle.
			*/
			if(Document!=null)
			{
				MiviTro.Geometry.gPoint cen=Variants.Variant2GPoint(Center);
				// Radius and StartAngle are unboxed straight to double, so a boxed int or other
				// type throws InvalidCastException.
				double rad=(double)Radius;
				double start=(double)StartAngle;
				MiviTro.Professional.CommandActions.ActionArc Arc=new MiviTro.Professional.CommandActions.ActionArc(cen,rad,start,Document.ActiveLayOut);
				Document.ActionAdd(Arc);
				if (Arc.WaitToFinish()==MiviTro.Actions.StatusCode.Finished)
				{
					return Arc.Value;
				}
			}
			return null;
		}

		public	object	GetArcEndAngle2(object Center,object Radius,object StartAngle)
		{
		/*Prompts the user to specify an entity using a clockwise mode.Input Parameters:
			Center: The center of the circle.
			Radius: The radius of the circle.
			Start Angle: The starting angle.
		*/
			if(Document!=null)
			{
				MiviTro.Geometry.gPoint cen=Variants.Variant2GPoint(Center);
				double rad=(double)Radius;
				double start=(double)StartAngle;
				MiviTro.Professional.CommandActions.ActionArcClockWise Arc=new MiviTro.Professional.CommandActions.ActionArcClockWise(cen,rad,start,Document.ActiveLayOut);
				Document.ActionAdd(Arc);
				if (Arc.WaitToFinish()==MiviTro.Actions.StatusCode.Finished)
				{
					return Arc.Value;
				}
			}
			return null;
		}

		public	object	GetCircleRad(object referencePoint)
		{
		/*Prompts the user to specify an entity using the radius mode entity.Input Parameters:
			referencePoint: The radius point.
		*/
			if(Document!=null)
			{
				MiviTro.Geometry.gPoint refPoint=Variants.Variant2GPoint(referencePoint);
				MiviTro.Professional.CommandActions.ActionCircle Circle=new MiviTro.Professional.CommandActions.ActionCircle(refPoint,Document.ActiveLayOut);
				Document.ActionAdd(Circle);
				if (Circle.WaitToFinish()==MiviTro.Actions.StatusCode.Finished)
				{
					return Circle.Value;
				}
			}
			return null;
		}

		public	short	GetColorDlg(short EnableExtraButtons,short colorNo,string ButtonCaption)
		{
			/*Show the color dialog */
			if(Document!=null)
			{
				MiviTro.Professional.Dialogs.VdrawDialogs dlg=new MiviTro.Professional.Dialogs.VdrawDialogs(this.Document,Document.ActionControl);
				cvdColor WrapColor=new IxreNia.cvdColor(new vdColor());
                // The color is tied to the document palette before the index is set, so the index
                // refers to that palette.
                WrapColor.Wrapper.Palette = Document.Palette;
				WrapColor.ColorIndex=colorNo;
				cvdColor col=null;
				// A zero EnableExtraButtons passes true to the dialog and any other value passes
				// false. ButtonCaption is not used.
				if(EnableExtraButtons==0)
				{
					col=new IxreNia.cvdColor(dlg.GetColorDlg(WrapColor.Wrapper,true));
				}
				else
				{
					col=new IxreNia.cvdColor(dlg.GetColorDlg(WrapColor.Wrapper,false));
				}
				// col is always a new wrapper here, so the check never fails; the colorNo fallback
				// only applies when there is no document.
				if(col!=null)
				{
					return (col.ColorIndex);
				}
			}
			return (colorNo);
		}

		public VDrawI5.vdColor	GetColorDlgEx(short Flag,short EnableExtraButtons,VDrawI5.vdColor incolor,string ButtonCaption)
		{
    		/*Shows the color dialog and returns a vdColor object */
			if(Document!=null)
			{
				MiviTro.Professional.Dialogs.VdrawDialogs dlg=new MiviTro.Professional.Dialogs.VdrawDialogs(this.Document,Document.ActionControl);
				cvdColor WrapColor=(cvdColor)incolor;
				return new cvdColor(dlg.GetColorDlg(WrapColor.Wrapper));
			}
			return null;
		}

		public	object	GetCorner(object referencePoint)
		{
		/*Prompts the user to specify a rectangle.ReferencePoint is the first point for the corner.
			referencePoint: The first corner point.
		*/
			if(Document!=null)
			{
				MiviTro.Geometry.gPoint refPoint=Variants.Variant2GPoint(referencePoint); //conver to a vector
				if(refPoint==null)
				{
					return null; //return null if no reference is point
				}
				object Ok=Document.ActionUtility.getUserRect(refPoint); //get the user rectangle
				if(Ok==null)
				{
					return null; //if the user presses the escape key
				}
				MiviTro.Geometry.Vector pt=Ok as MiviTro.Geometry.Vector;
				// A result that is not a Vector, such as typed text from the prompt, is passed
				// back to the caller unchanged.
				if(null==pt)
				{
					return Ok;
				}
                // The offset from the user rectangle is applied in two steps: first along pt.x by
                // distance pt.y, then at right angles to pt.x (pt.x plus a quarter turn in
                // radians) by distance pt.z, giving the opposite corner.
                return Variants.GPoint2Variant((refPoint.Polar(pt.x, pt.y)).Polar(pt.x + 1.5707963267948, pt.z));
			}
			return null;
		}

		public	object	GetCornerScreen(object referencePoint)
		{
			/*Prompts the user to specify a corner screen using the rubberband.ReferencePoint specify the first corner point. */
			if(Document!=null)
			{
				// When no reference point is given the user is first prompted for one; cancelling
				// that prompt ends the call with null.
				if(referencePoint==null)
				{
					referencePoint=GetPointScreen();
				}
				if(referencePoint==null)
				{
					return null;
				}
				MiviTro.Actions.ActionGetRectFromPointDCS dist=new MiviTro.Actions.ActionGetRectFromPointDCS();
				// The screen reference point is moved from view to world space for the action, and
				// the result is turned back by the render's current matrix so the caller gets
				// view-space coordinates again.
				dist.ReferencePoint=Document.View2WorldMatrix.Transform(Variants.Variant2GPoint(referencePoint));
				Document.ActiveLayOut.ActionAdd(dist);
				if ((dist.WaitToFinish()==MiviTro.Actions.StatusCode.Finished)&&(dist.Value is MiviTro.Geometry.gPoint))
				{
					return Variants.GPoint2Variant(dist.Render.CurrentMatrix.Transform((dist.Value as MiviTro.Geometry.gPoint)));
				}
			}
			return null;
		}

		public	object	GetDist(object referencePoint)
		{
		/*Prompts the user to specify a distance.ReferencePoint specify if we want a rubber band line bettween the distance.If Nothing is specified no line will be shown.
			referencePoint: A line will be shown if a referencePoint is specified.
		*/
			if(Document != null)
			{
				// A null reference point is passed on as null so that no rubberband line is drawn.
				object ndist=Document.ActionUtility.getUserDist(referencePoint!=null ? Variants.Variant2GPoint(referencePoint) : null);
				if(ndist!=null)
				{
					if(ndist is double || ndist is string)
					{
						return ndist;
					}
					if(ndist is gPoint)
					{
						return Variants.GPoint2Variant((gPoint)ndist);
					}
				}
			}
			return null;
		}

		public	VDrawI5.vdFigure GetEntity(ref object PickPoint)
		{
		/*Prompts the user to specify an entity. PickPoint store the location of the Entity that selected. */
			if(Document!=null)
			{
				vdFigure fig=null;
				gPoint pnt=null;
				if  (Document.ActionUtility.getUserEntity(out fig,out pnt)==MiviTro.Actions.StatusCode.Finished)
				{
					PickPoint=Variants.GPoint2Variant(pnt);
					return cvdFigure.Create(fig);
				}
			}
			return null;
		}

		public object GetExtrusionVector(object p1,object p2,object p3)
		{
		/*Calculates and normal Axis Vector from 3 specified points.Input Parameters:
			p1: The first point that will allow us to calculate vector.
			p2: The second point that will allow us to calculate vector.
			p3: The third point that will allow us to calculate vector.
		*/
			MiviTro.Geometry.Vector v=new MiviTro.Geometry.Vector();
			if (MiviTro.Geometry.Vector.CalculateNormal3P(Variants.Variant2GPoint(p1),Variants.Variant2GPoint(p2),Variants.Variant2GPoint(p3),out v)==false)
			{
				return null;//points are collinear so return null
			}
			return Variants.GPoint2Variant(v);
		}

		public object GetFilePicture(string FileName)
		{
			/*Create a .NET IPictureDisp Object from a picture specified from the first page of the file. */
			if (this.Document==null)
			{
				return null;
			}
			System.Drawing.Image img=Document.GetImageFromFile(FileName);
			if (img==null)
			{
				return null;
			}
			System.Drawing.Bitmap bmp=null;
			if(img is Bitmap)
			{
				bmp=(System.Drawing.Bitmap)img;
			}
			else
			{
				try
				{
					// A non-bitmap image, such as a metafile, is drawn into a bitmap of the same
					// size. If that fails bmp stays null and is still handed on for conversion.
					bmp=(System.Drawing.Bitmap)img.GetThumbnailImage(img.Width,img.Height,null,System.IntPtr.Zero);
				}
				catch
				{};
			}
			return STDOLE.Utilities.BitmapToIPictureDisp(bmp);
		}

		public object GetFileProperties(string FileName)
		{
			/*Gets the properties of the specified file. Returns a variant array of strings.First subscript is the name of the property and the second is the value.*/
			MiviTro.Professional.vdObjects.vdFileProperties fprop=MiviTro.Professional.vdObjects.vdDocument.GetFileProperties(FileName);
			if(fprop==null)
			{
				return null;
			}
			MiviTro.Professional.vdCollections.StringArray sarr=new MiviTro.Professional.vdCollections.StringArray();
			foreach(string s in fprop.CustomProperties)
			{
				// Only entries of exactly name=value are kept; an entry with no '=' or with more
				// than one is skipped. The result alternates name, value.
				string[] props=s.Split(new char[]{'='});
				if (props!=null)
				{
					if (props.Length==2)
					{
						sarr.AddItem(props[0]);
						sarr.AddItem(props[1]);
					}
				} 
			}
			return Variants.StringsArray2Variant(sarr);
		}

		public void GetFonts(ref object TTFList,ref object SHXList,ref object BigFontList)
		{
			/*Get a List of available fonts */
			if(this.Document!=null)
			{
				TTFList=Variants.StringsArray2Variant(Document.GetTTFFonts());
				SHXList=Variants.StringsArray2Variant(Document.GetSHXFonts());
				BigFontList=Variants.StringsArray2Variant(Document.GetBigSHXFonts());
			}
		}

		public string GetHatchPatternDlg(string defaultValue)
		{
			if (Document!=null)
			{
				MiviTro.Professional.Dialogs.VdrawDialogs Dlg=new MiviTro.Professional.Dialogs.VdrawDialogs(Document,Document.ActionControl);
				// A document wrapper is made only to look up the default pattern by name; an
				// unknown name leaves the dialog with no preselection.
				VDrawI5.vdDocument DocW=new cvdDocument(this.Document);
				cvdHatchPattern HatchW=DocW.HatchPatterns.FindName(defaultValue)as cvdHatchPattern;
				MiviTro.Professional.vdPrimaries.vdHatchPattern DefHP=null;
				if(HatchW!=null) DefHP=HatchW.Wrapper;
				MiviTro.Professional.vdPrimaries.vdHatchPattern HP=Dlg.GetHatchPatternDlg(DefHP);
				// The wrapper is always created, so the null check depends on HP; a cancelled
				// dialog gives a null Wrapper and so a null return.
				cvdHatchPattern RetHatch=new cvdHatchPattern(HP);
				if (RetHatch!=null && RetHatch.Wrapper!=null)
				{
					return RetHatch.Name;
				}
				else
				{
					return null;
				}

			}
			return defaultValue;
		}

		public bool	GetInt(ref int IntValue)
		{
		
			if (Document!=null)
			{
				if(Document.ActionUtility.getUserInt(out IntValue)== MiviTro.Actions.StatusCode.Finished)
					return true;
			}
			return false;
		}

		public object	GetLine(object referencePoint)
		{
			/*Prompts the user to specify a line.ReferencePoint specify the baselPoint of the line. */
			if(Document!=null)
			{
				object ref4Line=Document.ActionUtility.getUserRefPoint(Variants.Variant2GPoint(referencePoint));
				if(ref4Line==null || ref4Line is string)
				{
					return ref4Line;
				}
				if(ref4Line is gPoint)
				{
                    return Variants.GPoint2Variant((gPoint)ref4Line);
				}
			}
			return null;
		}

		public int GetLineTypeDlg(int defaultValue,bool addLayerLType)
		{
			if (Document!=null)
			{
				MiviTro.Professional.Dialogs.VdrawDialogs Dlg=new MiviTro.Professional.Dialogs.VdrawDialogs(Document,Document.ActionControl);
				// Line types are taken as integer ids and mapped to the document's vdLineType and
				// back.
				MiviTro.Professional.vdPrimaries.vdLineType DefLT=OpenVDF.StreamReader.ConvertFromVDF(defaultValue,Document.LineTypes);
				return OpenVDF.StreamReader.ConvertToVDF(Dlg.GetLineTypeDlg(DefLT,addLayerLType),Document.LineTypes);
			}
			return defaultValue;
		}

		public bool	GetLineTypeProperties(int LineTypeId,ref string Description,ref int NumOfDashElements,ref object DashedElements)
		{
		/*Retrives linetype information.
			LineTypeId: The LineType id to pull information.
		*/
			if (Document!=null)
			{
				MiviTro.Professional.vdPrimaries.vdLineType Ln=OpenVDF.StreamReader.ConvertFromVDF(LineTypeId,Document.LineTypes);
				if (Ln==null)
				{
					return false;
				}
				Description=Ln.Comment;
				// The count comes from the stored segments; on modification NumOfDashElements is
				// ignored and the array length decides the count.
				NumOfDashElements=Ln.Segments.Count;
				MiviTro.Geometry.DoubleArray dblarr=new MiviTro.Geometry.DoubleArray();
				foreach(MiviTro.Render.LineTypeSegment seg in Ln.Segments)
				{
					dblarr.Add(seg.DashLen);
				}
				DashedElements=Variants.DoublesArray2Variant(dblarr);
				return true;
			}
			return false;
		}

		public VDrawI5.VdConstLineWeight GetLineWeightDlg(VDrawI5.VdConstLineWeight defaultValue)
		{
			if (Document!=null)
			{
				return (VDrawI5.VdConstLineWeight)(new MiviTro.Professional.Dialogs.VdrawDialogs(Document,Document.ActionControl).GetLineWeightDlg((MiviTro.Professional.Constants.VdConstLineWeight)defaultValue));
			}
			return defaultValue;
		}

		public object GetOpenFileName(short DefExt,string FileName,short MultiSelect)
		{
			if(Document!=null)
			{
				return Document.GetOpenFileNameDlg(DefExt,FileName,MultiSelect);
			}
			else
			{
				return null;
			}
		}

		public void GetOsnapDialog()
		{
			//Shows the Object Snap dialog.
			if(Document!=null)
			{
				new MiviTro.Professional.Dialogs.VdrawDialogs(Document,Document.ActionControl).GetOsnapDialog();
			}
		}

		public bool getOsnapPoint(object checkPoint,object referencePoint,short osnap,ref object retPoint)
		{
			/*Gets the closest snap point from a specified point.Input Parameters:
			checkPoint: The user specify point which we want the closest snap point.
			referencePoint: The reference point of the rowband line. If no reference point is specified then there will be no rubberband line.
			osnap: The snap mode we want.The allowed modes are:
				1 - eOsNearest,
				2 - eOsIntersection,
				4 - eOsExtension,
				8 - eOsEndpoint,
				16 - eOsMidpoint,
				32 - eOsCenter,
				64 - eOsQuadrant,
				128 - eOsPerpendicular
		*/
			if(Document!=null)
			{
				// retPoint is cleared first so that a failed lookup never leaves a stale value in
				// the caller's variable.
				retPoint=null;
				MiviTro.Geometry.gPoint PointObj=Document.User2WorldMatrix.Transform(Variants.Variant2GPoint(checkPoint));
				PointObj=Document.World2PixelMatrix.Transform(PointObj);
				// GetOsnapPoints takes the check point in pixels for the pick box test, so the
				// user point goes through user, world and then pixel space and is truncated to
				// whole pixels.
				Point cPoint=new Point((int)PointObj.x,(int)PointObj.y);
				// A second copy of the same point is taken into view space; it is the point the
				// candidates are measured against, not the pixel point.
				MiviTro.Geometry.gPoint mPoint=Document.User2WorldMatrix.Transform(Variants.Variant2GPoint(checkPoint));
				mPoint=Document.World2ViewMatrix.Transform(mPoint);
				// With no reference point the rubberband reference stays at the default origin
				// point instead of null.
				MiviTro.Geometry.gPoint rfPoint=new MiviTro.Geometry.gPoint();
				if (referencePoint!=null)
				{
					rfPoint=Document.User2WorldMatrix.Transform(Variants.Variant2GPoint(referencePoint));
					rfPoint=Document.World2ViewMatrix.Transform(rfPoint);
				}
				MiviTro.Geometry.OsnapPoints ret=
					Document.ActiveLayOut.GetOsnapPoints(cPoint,
					Document.ActiveActionRender.GlobalProperties.PickSize,
					mPoint,rfPoint,(MiviTro.Geometry.OsnapMode)osnap);
				if(ret==null || ret.Count==0)
				{
					return false;
				}
				// The snap candidates are ordered by their distance from mPoint before the first
				// one is returned, so retPoint is the nearest candidate of the requested modes.
				ret.Short2D100(mPoint,MiviTro.Professional.Control.ErrorMessageCatcher.BreakMessageMethod.NullMethod,0);
				retPoint=Variants.GPoint2Variant(ret[0]);
				return true;
			}
			return false;
		}

		public object	GetPoint()
		{
		//Prompts the user to enter a point.
			if(Document != null)
			{
				object refPnt=Document.ActionUtility.getUserPoint();
				if(refPnt!=null)
				{
					if(refPnt is string)
					{
						return refPnt;
					}
					if(refPnt is gPoint)
					{
						return Variants.GPoint2Variant((gPoint)refPnt);
					}
				}
			}
			return null;
		}

		public object	GetPointScreen()
		{
		/*Prompts the user to specify a point using the rubber banding mode. */
			if(Document!=null)
			{
				MiviTro.Geometry.gPoint p;
				if  (Document.ActionUtility.getUserPointDCS(out p)==MiviTro.Actions.StatusCode.Finished)
				{
					return Variants.GPoint2Variant(p);
				}
			}
			return null;
		}

		public bool	GetReal(ref double RealValue)
		{
			if (Document!=null)
			{
				if(Document.ActionUtility.getUserDouble(out RealValue)== MiviTro.Actions.StatusCode.Finished)
					return true;
			}
			return false;
		}

		public bool GetString(ref string String)
		{
			if(Document!=null)
			{
				String=Document.ActionUtility.getUserString();
				return(String!=null);
			}
			return false;
		}
		public object IntersectWith(VDrawI5.vdFigure SourceEntity,VDrawI5.vdFigure WithEntity,VDrawI5.VdConstInters intersectOption,int FlagEx)
		{
			/*Find Points of Intersection between 2 entities. Input Parameters:
			SourceEntity: The 1st entity to check for intersection.
			WithEntity: The 2nd entity to check for intersection.
			intersectOption: The kind of intersection we want (This is the same filter with intersect command in MiviTro.
			FlagEx: An aditional flag to specify which ending point for lines to use.Allowed values are:
					0: User passes in Start and End points
					1: User passes in Start and Normal points
					2: User passes in Normal and Normal points 
			*/
			gPoints pts=new gPoints();
			// Both entities must be curves; any other pair, or no intersection, gives null. FlagEx
			// is not used.
			if (SourceEntity.WrapperObject is MiviTro.Professional.vdFigures.vdCurve)
			{
				if (WithEntity.WrapperObject is MiviTro.Professional.vdFigures.vdCurve)
				{
					MiviTro.Professional.vdFigures.vdCurve src=((MiviTro.Professional.vdFigures.vdCurve)SourceEntity.WrapperObject);
					MiviTro.Professional.vdFigures.vdCurve with=((MiviTro.Professional.vdFigures.vdCurve)WithEntity.WrapperObject);
					if(src.IntersectWith(with,(MiviTro.Professional.Constants.VdConstInters)intersectOption,pts))
					{
						return Variants.GPoints2Variant(pts);
					}
				}
			}

			return null;
		}

		public VDrawI5.vdPolyline JoinSelection(VDrawI5.vdSelection SelectionSet,double equality)
		{
		/*Join entities which end points are with a specified distance (equality).Input Parameters:
			SelectionSet: The entities to join.
			equality: The maximum distance of ending points to join.
		*/
			if (Document==null)
			{
				return null;
			}
			MiviTro.Professional.vdFigures.vdPolyline pl=new MiviTro.Professional.vdFigures.vdPolyline();
			pl.SetUnRegisterDocument(Document);
			pl.setDocumentDefaults();
			// An empty join result leaves the polyline unadded and returns null; otherwise it is
			// added to the active layout.
			if (pl.JoinEntities(((IxreNia.cvdSelection)SelectionSet).Wrapper,equality).Count==0)
			{
				return null;
			}
			this.Document.ActionLayout.Entities.AddItem(pl);
			return new cvdPolyline(pl);
		}

		public string LReal2StringUnits(double Value,VDrawI5.VdConstLunits unit,int precision)
		{
		/*Convert a real number to a string depended by Global vdUtility Object.Input Parameters:
			Value: Value in user System Units.
			unit:
			precision:
		*/
			MiviTro.Geometry.LUnits lnit=new MiviTro.Geometry.LUnits((MiviTro.Geometry.LUnits.LUnitType)unit,(short) precision,MiviTro.Geometry.LUnits.LZeroSuppression.SuppressLeadingZeros);
			string ret=lnit.FormatLength(Value);
			return ret;
		}

		public double LStringUnits2Real(string StringValue,VDrawI5.VdConstLunits  unit,int precision)
		{
		/*Create a real value from a string depended by Global vdUtility Object.Input Parameters:
			Value: Value in user System Units.
			unit: Units as defined in VdConstLunits Enumeration.
			precision: Zero suppression used in the conversion of the string to real.
		*/
			MiviTro.Geometry.LUnits lnit=new MiviTro.Geometry.LUnits((MiviTro.Geometry.LUnits.LUnitType)unit,(short) precision,MiviTro.Geometry.LUnits.LZeroSuppression.SuppressLeadingZeros);
			double ret=lnit.LengthFromString(StringValue);
			return ret;
		}

		public bool ModifyLineType(int LineTypeId,string Description,int NumOfDashElements, object DashedElements)
		{
		/*Modifies an existing LineType.
			LineTypeID: Linetype Id to modify.
			Description: The new LineType description.
			NumOfDashElements: The new number of LineType segments.
			DashedElements: An array 	 containing the numbers of each segment.
		*/
			if (Document==null)
			{
				return false;
			}
			MiviTro.Professional.vdPrimaries.vdLineType Ln=OpenVDF.StreamReader.ConvertFromVDF(LineTypeId,Document.LineTypes);
			if (Ln==null)
			{
				return false;
			}
			Ln.Comment=Description;
			MiviTro.Geometry.DoubleArray dblarr=Variants.Variant2Doubles(DashedElements);
			MiviTro.Render.LineTypeSegments segs=new MiviTro.Render.LineTypeSegments();
			// The whole segment list is replaced, one segment per given dash length, so an empty
			// array leaves the line type with no segments.
			foreach(double segval in dblarr)
			{
				segs.AddItem(new MiviTro.Render.LineTypeSegment(segval));
			}
			Ln.Segments=segs;
			return true;
		}

		public object NormalizeVector(object vector)
		{
		/*Given a vector calculates its normalized vector.*/
			MiviTro.Geometry.Vector v=new MiviTro.Geometry.Vector(Variants.Variant2GPoint(vector));
			v.Normalize();
			return Variants.GPoint2Variant(v);
		}
		public VDrawI5.vdxyzlist OffsetPoints(VDrawI5.vdxyzlist PointsArray, object SideToOffset, double OffsetDistance)
		{
		/*offset points to a specified distance and side:Input Parameters:
			PointsArray: the points to offset.
			SideToOffset: The side where we want to offset the points.
			OffsetDistance : The distance we want to offset the points.
		*/
			MiviTro.Professional.vdFigures.vdPolyline pl=new MiviTro.Professional.vdFigures.vdPolyline();
			// The polyline is built only as a helper for the offset and is never added to a
			// layout.
			pl.VertexList=new MiviTro.Geometry.Vertexes();
			foreach(MiviTro.Geometry.gPoint v in ((IxreNia.cvdxyzlist)PointsArray).Wrapper)
			{
				pl.VertexList.Add(v);
			}
			gPoint pt=Variants.Variant2GPoint(SideToOffset);
			// TestOffsetSide yields the sign for the side that holds pt, so a positive
			// OffsetDistance moves the points towards SideToOffset.
			double offsetVal=pl.TestOffsetSide(pt)*OffsetDistance;
			MiviTro.Professional.vdCollections.vdCurves cvs=pl.getOffsetCurve(offsetVal);
			if(cvs==null || cvs.Count==0)
			{
				return null;
			}
			MiviTro.Geometry.gPoints ps=new MiviTro.Geometry.gPoints();
			// Only the first offset curve is read; when the offset splits into several curves, the
			// rest are dropped.
			foreach(MiviTro.Geometry.Vertex pv in ((MiviTro.Professional.vdFigures.vdPolyline)cvs[0]).VertexList)
			{
				ps.Add(pv.VertexPoint);
			}
			return new IxreNia.cvdxyzlist(ps);
		}

		public bool PointOnLine(object point,object LineP1,object LineP2)
		{
			/*Returns if a specified point is on a line between 2 points.*/
			MiviTro.Geometry.gPoint P1=Variants.Variant2GPoint(LineP1);
			MiviTro.Geometry.gPoint P2=Variants.Variant2GPoint(LineP2);
			MiviTro.Geometry.gPoint Check=Variants.Variant2GPoint(point);
			return MiviTro.Geometry.Globals.PointOnLine3d(P1,P2,Check);
		}

		public void	SelectDocument(MiviTro.Professional.vdObjects.vdDocument document)
		{
			this.Document=document;
		}

		public void WorldToCCS(ref object PointOrObject)
		{
		/*Converts World coordinates to User coordinates. PointOrObject can be a gPoint or vdFigure. */
			if (Document!=null)
			{
				MiviTro.Geometry.Matrix tm=Document.World2UserMatrix;
				if (PointOrObject is VDrawI5.vdFigure)
				{
					vdFigure fig=((VDrawI5.vdFigure)PointOrObject).WrapperObject as vdFigure;
					if ( fig!=null)
					{
						// As with CCSToWorld, figures are changed in place while points are
						// replaced through the ref argument.
						fig.Transformby(tm);
					}
				}
				else
				{
					MiviTro.Geometry.gPoint pt=Variants.Variant2GPoint(PointOrObject);
					pt=tm.Transform(pt);
					PointOrObject=Variants.GPoint2Variant(pt);
				}
			}
		}
#endregion

		public VDrawI5.VdConstCoordMode CoordMode
		{
			get
			{
				return(mCoordMode);
			}
			set
			{
				mCoordMode=value;
				if(this.PropertyChanged!=null)
				{
					// Handlers are called with only the sender, following the delegate type
					// declared by this library.
					PropertyChanged(this);
				}
			}
		}
		public double geomPI
		{
			get
			{
				// This is pi to 13 decimals, not Math.PI.
				return(3.1415926535898);
			}
		}

	 
	}
}
