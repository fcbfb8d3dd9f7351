/*
 * Reads DXF entity records for tolerance, trace, polyline vertex and viewport objects and turns
 * each into a document object or a change to a layout. Each reader loops over records from
 * ReadCurrentRecord until group code 0, which starts the next entity. Inside the loop it fills
 * local values or the object's properties by group code, then builds the geometry after the loop.
 * Finished figures go to the layout whose name matches the collected owner string, or to the addto
 * collection when no layout matches. Extended data under code 1001 goes to HasXprops, which keeps
 * reading while the code is still 1001.
 */
using System;
using MiviTro.Geometry;
using MiviTro.Serialize;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.Constants;
using Activat = MiviTro.Serialize.Activator;

namespace talveRia
{
	public partial class vdDXFopen
	{
		/// <summary>
		/// Builds an insert whose fresh block holds the exploded tolerance geometry. The text (1),
		/// dimension style (3), position (10/20/30), direction (11/21/31) and normal (210/220/230)
		/// are first collected. After the loop the tolerance text and dimension style values become
		/// proxy records, which are exploded into figures. Position defaults to the origin,
		/// direction to +X and normal to +Z when their codes are missing.
		/// </summary>
		private void AddTolerance(MiviTro.Professional.vdCollections.vdEntities addto)
		{
			#region vdDXFopen AddTolerance

			MiviTro.Professional.vdFigures.vdInsert ins;

			ins=new MiviTro.Professional.vdFigures.vdInsert();
			ins.SetUnRegisterDocument(this.MainDoc);
			ins.setDocumentDefaults();
			// The block name gets a new document handle as a suffix, so every tolerance gets its
			// own block. The block is added to the document before parsing, even if no geometry is
			// produced later.
			ins.Block=this.MainDoc.Blocks.Add("TOLBLK_"+MainDoc.CreateNewHandle().ToString());

			string handle_lay="";		// LAYOUT OR MODEL SPACE

			string dimStyle="";
			string textInfo="";
			gPoint position=new gPoint(); 		// 10 20 30
			Vector direction = new Vector(1,0,0); // 11 21 31
			Vector normVector = new Vector(0,0,1); // 210 220 230

			Record CurrRecord1=CurrentRecord;
			bool stop;
			do 
			{ 
				ReadCurrentRecord();

				// When IsCommonProperty returns true, the switch below is skipped for that record,
				// so those codes are never parsed twice.
				stop=IsCommonProperty(ins, CurrRecord1, false);								// GROUP CODE: 5 330 8 2 62 370 

				if (!stop)
				{
					switch (CurrRecord1.CodeStr)
					{
						case 1:   // Text information
							textInfo=CurrRecord1.ValueStr;
							break;
						case 3:   // Dimension style
							dimStyle=CurrRecord1.ValueStr;
							break;
						case 10:  // Position
							position.x= double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
							break;
						case 11:  // direction
							direction.x= double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
							break;
						case 20:  // Position
							position.y= double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
							break;
						case 21:  // direction
							direction.y= double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
							break;
						case 30:  // Position
							position.z= double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
							break;
						case 31:  // direction
							direction.z= double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
							break;
						case 67:  // Model Space or paper space
							// Code 67 with value 1 picks the first layout only when no owner
							// string is set yet. If code 330 comes later, it overwrites this
							// choice.
							if ((CurrRecord1.ValueStr=="1") && (handle_lay==""))
								handle_lay=this.MainDoc.LayOuts[0].Name;
							break;
						case 210: // Norm Vector
							normVector.x= double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
							break;
						case 220: // Norm Vector
							normVector.y= double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
							break;
						case 230: // Norm Vector
							normVector.z= double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
							break;
						case 330: // Handle to owner LAYOUT
							handle_lay=CurrRecord1.ValueStr;
							break;

						case 1001: // XProperties application Name
							do
							{
								// HasXprops is called repeatedly while the current code stays
								// 1001, so each application's extended data block is read in turn.
								HasXprops(ins,new double[3],CurrRecord1);
							} while (CurrRecord1.CodeStr==1001);
							break;
					}
				}

			}while(!(CurrRecord1.CodeStr==0));

            // Turns the two-character ^J sequence in the text into real newlines before the text
            // is converted. For example, "A^JB" becomes two lines.
            textInfo = textInfo.Replace("^J", "\n");
            //Note: Tolerance objects, have a tolerance dimension style property, that add special formatting.
            //We parse this data with the appropriate dimension style.
            MiviTro.Professional.vdPrimaries.vdDimstyle d = this.MainDoc.DimStyles.FindName(dimStyle);
            // Falls back to the Standard style when the named style is not found, including when
            // code 3 never appeared and the name is empty.
            if (d == null)
                d = this.MainDoc.DimStyles.Standard;
            // The style's text color, text height, scale factor and dimension line color are
            // passed with the geometry. The proxy records are exploded with the insert as context.
            MiviTro.Professional.vdCollections.vdEntities entities = MiviTro.Professional.vdObjects.ReadProxy.explodeProxies(vdxFcnv.ConversionUtilities.ToleranceDataToProxyRecords(textInfo, position, normVector, direction, d.TextColor, d.TextHeight, d.ScaleFactor, d.DimLineColor), this.MainDoc, ins);

            // When explodeProxies returns null, the insert is not added to any collection.
            if (entities != null)
            {
                foreach (MiviTro.Professional.vdPrimaries.vdFigure figure in entities)
                {
                    ins.Block.Entities.AddItem(figure);
                }
                // Looks up the layout by the collected owner string. With no match, the insert
                // goes to addto instead.
                MiviTro.Professional.vdPrimaries.vdLayout lay = this.MainDoc.LayOuts.FindName(handle_lay);
                if (lay != null)
                    lay.Entities.AddItem(ins);
                else
                    addto.AddItem(ins);
            }
			#endregion
		}

		/// <summary>
		/// Builds a closed four-vertex polyline from the trace corners. The corners are read in the
		/// entity's own coordinate system and moved to world coordinates with the extrusion vector
		/// read from codes 210/220/230. Thickness (39) is stored directly on the polyline.
		/// </summary>
		private void AddTrace(MiviTro.Professional.vdCollections.vdEntities addto)
		{
			#region vdDXFopen AddTrace

			MiviTro.Professional.vdFigures.vdPolyline poly;

			poly=new MiviTro.Professional.vdFigures.vdPolyline();
			poly.SetUnRegisterDocument(this.MainDoc);
			poly.setDocumentDefaults();
			// InitFigureValues runs before parsing, so values read from the records below
			// overwrite its defaults.
			InitFigureValues(poly);

			gPoint pt1=new gPoint(); 		// 10
			gPoint pt2=new gPoint(); 		// 11
			gPoint pt3=new gPoint(); 		// 12
			gPoint pt4=new gPoint(); 		// 13
			string handle_lay="";		// LAYOUT OR MODEL SPACE

			Vertexes vertices=new Vertexes();

			Record CurrRecord1=CurrentRecord;
			bool stop;
			do 
			{ 
				ReadCurrentRecord();

				stop=IsCommonProperty(poly, CurrRecord1, false);								// GROUP CODE: 5 330 8 2 62 370 
				
				if (!stop)
				{
					switch (CurrRecord1.CodeStr)
					{
						case 39:  // Thickness
							poly.Thickness= double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
							break;
						case 67:  // Model Space or paper space
							if ((CurrRecord1.ValueStr=="1") && (handle_lay==""))
								handle_lay=this.MainDoc.LayOuts[0].Name;
							break;
						case 10:  // Pt1
							pt1.x= double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
							break;
						case 11:  // Pt2
							pt2.x= double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
							break;
						case 12:  // Pt3
							pt3.x= double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
							break;
						case 13:  // Pt4
							pt4.x= double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
							break;
						case 20:  // Pt1
							pt1.y= double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
							break;
						case 21:  // Pt2
							pt2.y= double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
							break;
						case 22:  // Pt3
							pt3.y= double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
							break;
						case 23:  // Pt4
							pt4.y= double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
							break;
						case 30:  // Pt1
							pt1.z= double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
							break;
						case 31:  // Pt2
							pt2.z= double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
							break;
						case 32:  // Pt3
							pt3.z= double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
							break;
						case 33:  // Pt4
							pt4.z= double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
							break;
						case 210: // Norm Vector
							poly.ExtrusionVector.x= double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
							break;
						case 220: // Norm Vector
							poly.ExtrusionVector.y= double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
							break;
						case 230: // Norm Vector
							poly.ExtrusionVector.z= double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
							break;
						case 330: // Handle to owner LAYOUT
							handle_lay=CurrRecord1.ValueStr;
							break;

						case 1001: // XProperties application Name
							do
							{
								HasXprops(poly,new double[3],CurrRecord1);
							} while (CurrRecord1.CodeStr==1001);
							break;
					}
				}

			}while(!(CurrRecord1.CodeStr==0));

			// The matrix is built only after the loop, because the extrusion vector is final only
			// once every record is read.
			Matrix mat=new MiviTro.Geometry.Matrix();
			mat.ApplyECS2WCS(poly.ExtrusionVector);

			pt1=mat.Transform(pt1);
			pt2=mat.Transform(pt2);
			pt3=mat.Transform(pt3);
			pt4=mat.Transform(pt4);

			// The corners are added in the order 10, 11, 13, 12, since corners 3 and 4 are stored swapped.
			vertices.Add(pt1);
			vertices.Add(pt2);
			vertices.Add(pt4);
			vertices.Add(pt3);
			poly.VertexList=vertices;
			
			// Marks the polyline closed, so the last corner joins back to the first.
			poly.Flag=VdConstPlineFlag.PlineClose;

			MiviTro.Professional.vdPrimaries.vdLayout lay=MainDoc.LayOuts.FindName(handle_lay);

			if (lay!=null)
				lay.Entities.AddItem(poly);
			else
				addto.AddItem(poly);


			#endregion
		}

		/// <summary>
		/// Reads one vertex record into a vdDXFvertex and returns it in the coordinate system that
		/// matt maps to. Returns null for the two flagged cases below. Width, bulge and color start
		/// at -1 when their codes are absent.
		/// </summary>
		private vdDXFvertex AddVertex(int polytype, Matrix matt)
		{
			#region vdDXFopen AddVertex

			int cflag=0;
			vdDXFvertex vertex=new vdDXFvertex(0,0,0,0,0,-1,		// x,y,z
												-1,"",-1);											// startwid,endwidth,bulge,colorIdx,layer	
			gPoint pt1=new gPoint(); 

			Record CurrRecord1=CurrentRecord;
			do 
			{ 
				ReadCurrentRecord();
				// Every code is handled here directly, with no IsCommonProperty call, so only the
				// codes listed below are kept.
				switch (CurrRecord1.CodeStr)
				{
						case 8:   // layer name
							vertex.m_layer=CurrRecord1.ValueStr;
							break;
						case 10:  // pt 1
							pt1.x= double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
							break;
						case 20:  // pt 2
							pt1.y= double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
							break;
						case 30:  // pt 3
							pt1.z= double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
							break;
						case 40:
							vertex.m_startwidth= double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
							break;
						case 41:
							vertex.m_endwidth= double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
							break;
						case 42:  // Arc segment bulge
							vertex.m_bulge= double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
							break;
						case 62:
							vertex.m_colorindex=int.Parse(CurrRecord1.ValueStr);
							if (vertex.m_colorindex==0) vertex.m_colorindex=-1;      // by block
							break;
						case 70:
							cflag=int.Parse(CurrRecord1.ValueStr);
							break;
						// Codes 71–73 write into the same point as 10/20/30, so whichever value
						// comes last in the record wins for each axis.
						case 71:
							pt1.x= double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
							break;
						case 72:
							pt1.y= double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
							break;
						case 73:
							pt1.z= double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
							break;
						// Code 74 goes straight into m_vertex4 and is not transformed by matt.
						case 74:
							vertex.m_vertex4= double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
							break;

				}
			}while(!(CurrRecord1.CodeStr==0));


			// Bit 16 of code 70 is tested with a mask. For example, cflag 192 gives 0 and the
			// vertex is kept, while cflag 208 gives 16 and null is returned when polytype is 2.
			if ((polytype==2) && ((cflag & 16)==16))  // polymesh called from VdPolymesh function, we don't
			{										  // need points
				return null;
			}
			if ((polytype==4) && ((cflag & 16)==16))		// polyface call from vdPolyface function, we don't
			{										  // need points
				return null;
			}

			// only transform the added points. additional points are created/removed elsewhere
			pt1=matt.Transform(pt1);

			// The transformed point is copied into the three coordinate fields. The widths, bulge,
			// color and layer stay as read.
			vertex.m_vertex1=pt1.x;
			vertex.m_vertex2=pt1.y;
			vertex.m_vertex3=pt1.z;

			return vertex;
			#endregion
		}

		/// <summary>
		/// Parses a viewport record in one of two ways. With islayout true, the view settings are
		/// applied to a layout. Otherwise a viewport entity is created, filled and added to a
		/// layout or addto. Returns false only when the owner from code 330 matches no layout. In
		/// that case the rest of the record is skipped so the reader stays aligned on the next code
		/// 0.
		/// </summary>
		private bool AddViewport(MiviTro.Professional.vdCollections.vdEntities addto , bool islayout)
		{
			#region vdDXFopen AddViewport

			MiviTro.Professional.vdPrimaries.vdLayout lay=null;
			MiviTro.Professional.vdFigures.vdViewport vpo=null;

			if (islayout)          // The record holds the view of the owner layout
			{
				// With islayout true, vpo stays null, so the frozen-layer and entity-only steps
				// below never touch it.
				lay=addto.Owner as MiviTro.Professional.vdPrimaries.vdLayout;
			}
			else			       // The record is added as a viewport entity
			{						
				vpo=new MiviTro.Professional.vdFigures.vdViewport();
			}

			gPoint ViewCenter=new gPoint();		// 10 20 30 => Center of the viewport
			double[] viewNormal=new double[3];  // 16 26 36 => view direction vector
			gPoint target=new gPoint();			// 17 27 37 => Target of the viewer
			gPoint direction=new gPoint();		// 12 22 32 => view center

			// viewHeight starts at 0, so the layout branch keeps viewHeight unless a negative code
			// 45 value is read.
			double viewHeight=0;				// 45
			double height=0;					// 41
			double width=0;						// 40
			double lens=0;						// 42
			double viewTwist=0;					// 51

			string layername="";			// 8
			string HandleLay="";			// 330
			string clipHandle="";			// 340
			string HANDLE="";				// 5
			long vStatus=0;					// 281
			short clr=0;	

			Record CurrRecord1=CurrentRecord;
			do 
			{ 
				ReadCurrentRecord();
	
				switch (CurrRecord1.CodeStr)
				{
					case 5:		// HANDLE
                        HANDLE = CurrRecord1.ValueStr;
                        break;
					case 8:		// LAYER
						layername=CurrRecord1.ValueStr;
						break;
					case 10:	// center
						ViewCenter.x=double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
						break;
					case 12:	// view center
						direction.x=double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
						break;
					case 16:	// view direction vector
						viewNormal[0]=double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
						break;
					case 17:	// target
						target.x=double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
						break;
					case 20:	// center
						ViewCenter.y=double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
						break;
					case 22:	// view center
						direction.y=double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
						break;
					case 26:	// view direction vector
						viewNormal[1]=double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
						break;
					case 27:	// target
						target.y=double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
						break;
					case 30:	// center
						ViewCenter.z=double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
						break;
					case 32:	// view center
						direction.z=double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
						break;
					case 36:	// view direction vector
						viewNormal[2]=double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
						break;
					case 37:	// target
						target.z=double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
						break;
					case 40:	// width	
						width=double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
						break;
					case 41:	// height	
						height=double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
						break;
					case 42:	// lens	
						lens=double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
						break;
					case 45:	// view height
						viewHeight=double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
						break;
					case 51:	// view twist
						viewTwist=double.Parse(CurrRecord1.ValueStr, Activat.GetNumberFormat());
						break;
					case 62:	// color
						clr=fixcolor(short.Parse(CurrRecord1.ValueStr));
						break;
					case 67:  // Model Space or paper space
							
						if ((CurrRecord1.ValueStr=="1") && (HandleLay==""))
							HandleLay=this.MainDoc.LayOuts[0].Name;
						break;
					case 281:	// render mode
						vStatus=long.Parse(CurrRecord1.ValueStr);
						break;
					case 330:    // Soft-pointer ID/handle to owner
						HandleLay = CurrRecord1.ValueStr;
						//**************** we ignore viewports from block definition***********/
						if (this.MainDoc.LayOuts.FindName(HandleLay) != null)
							break;
						// Reads ahead to the next code 0 so the caller resumes at the next entity.
						while (CurrRecord1.CodeStr != 0)
							ReadCurrentRecord();
						return false;
						//******************************************************************/
					case 331:	// frozen layer
						// Resolves the frozen layer by handle. The layer name is recorded only for
						// a viewport entity, and only when the handle resolves to a layer.
						MiviTro.Professional.vdPrimaries.vdLayer frozenLayer = this.MainDoc.FindFromHandle(new MiviTro.Professional.vdObjects.vdHandle(CurrRecord1.ValueStr), typeof(MiviTro.Professional.vdPrimaries.vdLayer)) as MiviTro.Professional.vdPrimaries.vdLayer;
						if (frozenLayer != null && vpo != null)
							vpo.FrozenLayerList.AddItem(frozenLayer.Name);
						break;
					case 340:	// Hard pointer ID/handle to entity that viewport clips 
						clipHandle=CurrRecord1.ValueStr;
						break;
					case 1001: // Application Name
						if (islayout)
						{
							do
							{
								HasXprops(lay, viewNormal, CurrRecord1);
								// For files of version 14 or older, the view size and center are
								// taken from what HasXprops set on the layout. These override
								// codes 45 and 12.
								if (version<=14)
								{
									viewHeight=lay.ViewSize;
									direction=lay.ViewCenter;
								}
							} while (CurrRecord1.CodeStr==1001);
						}
						else
						{
							do
							{
								HasXprops(vpo, viewNormal, CurrRecord1);
								// If HasXprops leaves -1001 in the first normal slot, parsing
								// stops here and true is returned. In that case the viewport is
								// not registered or added.
								if (viewNormal[0]==-1001) return true;
								if (version<=14)
								{
									viewHeight=vpo.ViewSize;
									direction=vpo.ViewCenter;
								}
							} while (CurrRecord1.CodeStr==1001);
						}
						break;
				}

			}while(!(CurrRecord1.CodeStr==0));

			if (!islayout)			// We are adding a viewport entity
			{										            
	
				vpo.SetUnRegisterDocument(this.MainDoc);
				vpo.setDocumentDefaults();
				// Defaults are set after the loop here. The viewport's own values are then
				// assigned from the collected locals, so those locals take precedence.
				InitFigureValues(vpo);

				vpo.ViewCenter=direction;
				vpo.ViewSize=viewHeight;
				vpo.Center=ViewCenter;
				vpo.Layer=MainDoc.Layers.FindName(layername);

				// The world-to-view matrix first moves the target to the origin. It then aligns
				// with the normalized view direction and finally rotates by the twist, given in
				// degrees and converted to radians.
				Matrix mat=new Matrix();
				mat.TranslateMatrix(-target.x,-target.y,-target.z);
				
				Vector viewNorm=new Vector(viewNormal[0],viewNormal[1],viewNormal[2]);
				viewNorm.Normalize();

				mat.ApplyWCS2ECS(viewNorm);
				mat.RotateZMatrix(Globals.DegreesToRadians(viewTwist));
				vpo.World2ViewMatrix=mat;

				// DXF render modes map onto fewer modes here. Values 3 and 4 both become Shade,
				// values 5 and 6 both become ShadeOn, and any value outside 0–6 falls back to
				// Wire2d.
				switch (vStatus)								///// DXF doesn't have the same Render Mode
				{																	///// as VDF ...
					case 0:
						vpo.RenderMode=MiviTro.Render.vdRender.Mode.Wire2d;
						break;
					case 1:
						vpo.RenderMode=MiviTro.Render.vdRender.Mode.Wire3d;
						break;
					case 2:
						vpo.RenderMode=MiviTro.Render.vdRender.Mode.Hide;
						break;
					case 3:
						vpo.RenderMode=MiviTro.Render.vdRender.Mode.Shade;
						break;
					case 4:
						vpo.RenderMode=MiviTro.Render.vdRender.Mode.Shade;
						break;
					case 5:
						vpo.RenderMode=MiviTro.Render.vdRender.Mode.ShadeOn;
						break;
					case 6:
						vpo.RenderMode=MiviTro.Render.vdRender.Mode.ShadeOn;
						break;
					default:
						vpo.RenderMode=MiviTro.Render.vdRender.Mode.Wire2d;
						break;
					}


			}
			else		// We are setting the view of a layout
			{								

				// For version 15 and later, the layout is looked up again from the owner string
				// from code 330. That result replaces addto's owner, even when it is null.
				if (version>14)   // 2004 stores all views information to plottable layouts with ACAD Style Number viewport, the remaining layouts must be ignored
					lay=this.MainDoc.LayOuts.FindName(HandleLay);

                // When neither lookup found a layout, the layout matching activehandle is used.
                if (lay == null)
					lay=this.MainDoc.LayOuts.FindName(activehandle);
			
				// With no layout found, nothing is changed and the record still counts as handled.
				if (lay==null) return true;

				
				 lay.ViewCenter=direction;
				 if (viewHeight>=0)
                     lay.ViewSize = viewHeight;
                 else
                     lay.ViewSize = height;

				switch (vStatus)								///// DXF doesn't have the same Render Mode
				{																	///// as VDF ...
					case 0:
						lay.RenderMode=MiviTro.Render.vdRender.Mode.Wire2d;
						break;
					case 1:
						lay.RenderMode=MiviTro.Render.vdRender.Mode.Wire3d;
						break;
					case 2:
						lay.RenderMode=MiviTro.Render.vdRender.Mode.Hide;
						break;
					case 3:
						lay.RenderMode=MiviTro.Render.vdRender.Mode.Shade;
						break;
					case 4:
						lay.RenderMode=MiviTro.Render.vdRender.Mode.Shade;
						break;
					case 5:
						lay.RenderMode=MiviTro.Render.vdRender.Mode.ShadeOn;
						break;
					case 6:
						lay.RenderMode=MiviTro.Render.vdRender.Mode.ShadeOn;
						break;
					default:
						lay.RenderMode=MiviTro.Render.vdRender.Mode.Wire2d;
						break;
				}

				Matrix mat1=new Matrix();
				mat1.TranslateMatrix(-target.x,-target.y,-target.z);

				Vector viewNorm1=new Vector(viewNormal[0],viewNormal[1],viewNormal[2]);
				// Unlike the entity branch, the view normal is passed here without normalizing it
				// first.
				mat1.ApplyWCS2ECS(viewNorm1);

				mat1.RotateZMatrix(Globals.DegreesToRadians(viewTwist));
				lay.World2ViewMatrix=mat1;
				lay.PerspectiveMod = MiviTro.Render.vdRender.VdConstPerspectiveMod.PerspectOFF; //parallel
				// Scales the lens length by the ratio of view height to height. For example, lens
				// 50, viewHeight 10 and height 20 give a focal length of 25.
				if (height>0) lay.FocalLength=lens * (viewHeight / height);
				// Gives the full angle in degrees as the arctangent of half the height over the
				// lens. For example, height 36 and lens 50 give atan(0.36), about 19.8 degrees.
				if (lens>0) lay.LensAngle=System.Math.Atan(height/2.0/lens)*(180/ System.Math.PI);
				// Makes this layout the active one unless the tilemode string is "1".
				if (!tilemode.Equals("1")) MainDoc.ActiveLayOut=lay;
                lay.SpaceMode = MiviTro.Professional.Constants.VdConstSpaceMode.PaperSpace;	
				return true;
			}

			// Only the entity branch reaches this point, because the layout branch always returns
			// before it.
			vpo.Width=width;						// Fill the remaining 
			vpo.Height=height;						// viewport properties		

			// Sets the clip handle only when code 340 was present.
			if (clipHandle!="")		// 340
			{
				vpo.SetClipHandle(new vdHandle(clipHandle));
			}

            vpo.PenColor.OldColorIndex = clr;
            // Registers the viewport under the handle from code 5, so other records can find it by
            // that handle.
            this.MainDoc.RegisterObjectHandle(vpo, new vdHandle(HANDLE));

			// If layout exists, adds in layout, otherwise adds to addto (model space)
			MiviTro.Professional.vdPrimaries.vdLayout inlay=this.MainDoc.LayOuts.FindName(HandleLay);
			// Looks up the layout by the owner string from code 330 or code 67. With no match, the
			// viewport goes to addto.
			if (inlay!=null)
				inlay.Entities.AddItem(vpo); 
			else
				addto.AddItem(vpo);

			return true;
			#endregion
		}

	}
}
