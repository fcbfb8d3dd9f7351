/*
 * Reads the DXF records of one POLYLINE (with its VERTEX sequence), 3DFACE, ACIS-body or ARC
 * entity and turns them into MiviTro figures. Each Add method starts at the current record and
 * calls ReadCurrentRecord until the next group-code-0 marker. Shared properties go through
 * IsCommonProperty and extended data through HasXprops. The built figure is bound to MainDoc and
 * placed in the layout found by name, or in the entity collection the caller passed. Each method
 * returns with the reader on the code 0 record that starts the next entity, so the caller can
 * dispatch on it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MiviTro.Geometry;
using MiviTro.Professional.vdCollections;
using MiviTro.Generics;
using MiviTro.Render;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.Constants;
using MiviTro.Actions;
using MiviTro.Serialize;

namespace talveRia
{
	/// <summary>
	/// Opens dxf files.
	/// </summary>
	public partial class vdDXFopen
	{
		string activehandle;
		StreamReader file;
		bool FinishedBlocks;
		bool foundvport;
		vdLeader Leader;
		/// <summary>
		/// Every figure built below is bound to this document before it is filled. Its layouts are
		/// searched by name to place figures, and its layers are searched to resolve polyface face
		/// colours.
		/// </summary>
		vdDocument MainDoc;
		string tilemode;
		Dictionary<string, string> ttfFonts;
		int version;

		/// <summary>
		/// Header properties are gathered on a scratch vdLine, because the figure type (polyline or
		/// polyface) is only known once group 70 has been read. They are copied to the real figure
		/// with MatchProperties.
		/// </summary>
		void Add2D3DPolyline(vdEntities addto)
		{
			const int UniformBSplineFlag = 2;
			const int QuadraticBSplineFlag = 4;
			vdFigure fig;
			double startwidth = 0.0;
			double endWidth = 0.0;
			double thickness = 0.0;
			Vector extrusion = new Vector(0,0,1);
			string layoutname = "";
			int flags = 0;
			int polysurfacemesh = 0;
			int splineFlag = 0;
			int SurfaceMVertexCount = 0;
			int SurfaceNVertexCount = 1;
			bool closedPolyline = false;
			bool IsPolySurfaceMesh = false;
			bool IsPolyfaceMesh = false;
			bool IsPolyLineMesh = false;
			// rec is fetched once and checked after every ReadCurrentRecord call, so these loops
			// rely on that call updating this same record object.
			Record rec = CurrentRecord;
			vdLine tmp = new vdLine();
			InitFigureValues(tmp);
			while (true)
			{
				ReadCurrentRecord();
				if (!IsCommonProperty(tmp, rec, false))
				{
					switch (rec.CodeStr)
					{
						// A 330 value wins whatever the order: 67 only fills layoutname while it
						// is still empty, and a later 330 overwrites it.
						case 67:
							if (rec.ValueStr == "1" && layoutname == "")
							{
								layoutname = MainDoc.LayOuts[0].Name;
							}
							break;
						case 70:
							flags = System.Int32.Parse(rec.ValueStr);					
							break;
                        case 71:
                            SurfaceMVertexCount = System.Int32.Parse(rec.ValueStr);
                            break;
                        case 72:
                            SurfaceNVertexCount = System.Int32.Parse(rec.ValueStr);
                            break;
						case 75:
							polysurfacemesh = System.Int32.Parse(rec.ValueStr);
							break;
						case 210:
							extrusion.x = Double.Parse(rec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 39:
							thickness = Double.Parse(rec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
                        case 40:
                            startwidth = Double.Parse(rec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                            break;
                        case 41:
                            endWidth = Double.Parse(rec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                            break;
                        case 30:
                            Double.Parse(rec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                            break;
                        case 220:
							extrusion.y = Double.Parse(rec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 230:
							extrusion.z = Double.Parse(rec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 330:
							layoutname = rec.ValueStr;
							break;
						// HasXprops has to move rec forward; this inner loop runs again for as
						// long as the current record opens another 1001 application group.
						case 1001:
							do
							{
								HasXprops(tmp, new double[]{0,0,0}, rec);
							} while (rec.CodeStr == 1001);
							break;
						default:
							break;
					}
				}
				// Code 0 is the first VERTEX (or the next entity), which ends the header.
				if (rec.CodeStr == 0) break;
			}
			// These are the DXF POLYLINE flag bits: 1 closed (in the M direction for meshes), 16
			// polygon mesh, 32 mesh closed in N, 64 polyface mesh, 4 spline-fit.
			if ((flags & 1) == 1) { closedPolyline = true; }
			if ((flags & 32) == 32) { IsPolySurfaceMesh = true; }
			if ((flags & 64) == 64) { IsPolyfaceMesh = true; }
			if ((flags & 16) == 16) { IsPolyLineMesh = true; }
			if ((flags & 4) == 4) { splineFlag = UniformBSplineFlag; }
            if (IsPolyfaceMesh || IsPolyLineMesh)
            {
                fig = new vdPolyface();
            }
            else
            {
                fig = new vdPolyline();
            }			
			fig.SetUnRegisterDocument(MainDoc);
			fig.setDocumentDefaults();
			InitFigureValues(fig);			
			fig.MatchProperties(tmp, null);
			// Group 75 refines the spline type only for curve-fit or spline-fit headers. For 5,
			// 5&5=5 gives quadratic and 5&6=4 does not match. For 6, only the second test matches,
			// giving uniform. For 8, neither test matches and the value set from bit 4 stays.
			if ((flags & 2) == 2 || (flags & 4) == 4)
			{
				if ((polysurfacemesh & 5) == 5)
				{
					splineFlag = QuadraticBSplineFlag;
				}
				if ((polysurfacemesh & 6) == 6)
				{
					splineFlag = UniformBSplineFlag;
				}
			}		
			int count = 0;
			gPoints vertexes = new gPoints();
			Int32Array indexes = new Int32Array();
            vdArray<vdDXFvertex> dxfverteces = new vdArray<vdDXFvertex>();
            Vertexes vlist = new Vertexes();
			double currentStarWidth = 0.0;
			double currentEndWidth = 0.0;
			double lastwidth = 0.0;
			bool startAddCondition = false;
			Matrix mat = new Matrix();
			int vertexcount = 0;			
			// The ECS-to-WCS matrix built from the header extrusion is handed to every AddVertex
			// call.
			mat.ApplyECS2WCS(extrusion);
            // Each AddVertex call has to leave rec on the next code 0 record, or this loop would
            // not end. A null result adds no vertex.
            while (rec.ValueStr == "VERTEX")
			{
                vdDXFvertex dxfvertex=AddVertex(splineFlag, mat);
                if (dxfvertex != null)
                {
                    dxfverteces.AddItem(dxfvertex);
				    Vertex vert = new Vertex();
				    vert.x = dxfvertex.m_vertex1;
				    vert.y = dxfvertex.m_vertex2;
				    vert.z = dxfvertex.m_vertex3;
                    vert.Bulge = dxfvertex.m_bulge;
				    vlist.Add(vert);
				    vertexcount++;
				    // Width handling applies to plain polylines only. A tapered segment is
				    // recorded as pending, then emitted through addextrapol when its end vertex
				    // arrives.
				    if (!IsPolyfaceMesh && !IsPolyLineMesh)
				    {
					    // This uses the previous and current vertices. For example, if vertex A
					    // has widths 0 to 2, then when B arrives addextrapol gets (0, 2, A, B).
					    if (startAddCondition)
					    {
						    addextrapol(currentStarWidth, currentEndWidth, vlist[vertexcount - 2], vlist[vertexcount - 1], (vdPolyline)fig, layoutname, addto);
						    startAddCondition = false;
					    }
					    // When the header widths differ, a vertex end width left at -1 (not given)
					    // takes the header end width.
					    if (!Globals.AreEqual(startwidth, endWidth, this.equality))
					    {
                            if (dxfvertex.m_endwidth == -1)
						    {
                                dxfvertex.m_endwidth = endWidth;
						    }
						    currentStarWidth = startwidth;
                            currentEndWidth = dxfvertex.m_endwidth;
						    startAddCondition = false;											    
					    }
                        // Equal start and end widths (not -1) become the single pen width of the
                        // whole polyline; the last such vertex wins.
                        if (Globals.AreEqual(dxfvertex.m_startwidth, dxfvertex.m_endwidth, this.equality))
					    {
                            if (dxfvertex.m_startwidth != -1)
						    {
							    lastwidth = dxfvertex.m_startwidth;
						    }
					    }
					    else
					    {
                            // For a tapered vertex, widths it lacks fall back to the header
                            // values. The segment is then flagged so the next vertex emits it.
                            if (dxfvertex.m_startwidth == -1)
						    {
                                dxfvertex.m_startwidth = startwidth;
						    }
                            if (dxfvertex.m_endwidth == -1)
						    {
                                dxfvertex.m_endwidth = endWidth;								
						    }
                            currentStarWidth = dxfvertex.m_startwidth;
                            currentEndWidth = dxfvertex.m_endwidth;							
						    startAddCondition = true;				
					    }				
				    }
                }
			}
			// rec is now on the non-VERTEX marker that closes the sequence; its group codes are
			// skipped up to the next entity's code 0.
			while (true)
			{
				ReadCurrentRecord();
				if (rec.CodeStr == 0)
				{
					break;
				}
			}				
			if (!IsPolyfaceMesh && !IsPolyLineMesh)
			{
				vdPolyline pline = (vdPolyline)fig;
				if (closedPolyline)
				{
					pline.Flag = VdConstPlineFlag.PlFlagCLOSE;
				}
				pline.SPlineFlag = (VdConstSplineFlag)splineFlag;
				pline.VertexList = vlist;
				pline.Thickness = thickness;
                // A zero or negative width leaves the figure's default PenWidth untouched.
                if (lastwidth > 0)
                {
                    pline.PenWidth = lastwidth;
                }
				pline.ExtrusionVector = extrusion;
				// If no layout has that name, the figure goes to the caller's collection.
				vdLayout layout = MainDoc.LayOuts.FindName(layoutname);
				if (layout != null)
				{
					layout.Entities.AddItem(pline);
				}
				else
				{
					addto.AddItem(pline);
				}
			}
			else
			{
				vdPolyface pface = (vdPolyface)fig;

                // Without a vertex count (group 71), the leading records whose fourth value is
                // zero are taken as positions. For example, if records 1 to 4 have zero and record
                // 5 does not, M becomes 4.
                if (!IsPolyLineMesh && SurfaceMVertexCount == 0)
                {
                    SurfaceNVertexCount = 0;
                    foreach (vdDXFvertex vert in dxfverteces)
                    {
                        if (vert.m_vertex4 != 0)
                        {
                            break;
                        }
                        SurfaceMVertexCount++;
                    }
                    SurfaceNVertexCount = dxfverteces.Count - SurfaceMVertexCount + 1;
                }

				// The first M records are points; each later record becomes five FaceList entries:
				// four 1-based indices plus a colour. A triangle repeats its third index. For
				// example, 1,2,3,0 with colour 5 on layer A gives 1,2,3,3,4.
				if (!IsPolyLineMesh)
				{                  
					vertexes.RemoveAll();
					indexes.RemoveAll();
                    foreach (vdDXFvertex vert in dxfverteces)
					{
						if (count < SurfaceMVertexCount)
						{
							vertexes.Add(new gPoint(vert.m_vertex1, vert.m_vertex2, vert.m_vertex3));
						}
						else
						{
							indexes.AddItem((int)vert.m_vertex1);
							indexes.AddItem((int)vert.m_vertex2);
							indexes.AddItem((int)vert.m_vertex3);
							if (vert.m_vertex4 != 0)
							{
								indexes.AddItem((int)vert.m_vertex4);
							}
							else
							{
								indexes.AddItem((int)vert.m_vertex3);
							}
                            // A vertex with colour -1 takes the pen colour index of its layer, or
                            // -1 if the layer is not found. An empty layer name also yields -1.
                            if (vert.m_layer != "")
							{
                                if (vert.m_colorindex == -1)
								{
                                    vdLayer layerref = MainDoc.Layers.FindName(vert.m_layer);
									if (layerref != null)
									{
										indexes.AddItem(layerref.PenColor.ColorIndex);
									}
									else
									{
										indexes.AddItem(-1);
									}
								}
								else
								{
                                    // Colours 0 and 256 both map to -1; any other colour is stored
                                    // one lower.
                                    if (vert.m_colorindex == 256 || vert.m_colorindex == 0)
									{
										indexes.AddItem(-1);
									}
									else
									{
                                        indexes.AddItem(vert.m_colorindex - 1);
									}
								}
							}
							else
							{
								indexes.AddItem(-1);
							}
						}
						count++;
					}
					pface.VertexList = vertexes;
					pface.FaceList = indexes;
				}
				else
				{
					vertexes.RemoveAll();
					indexes.RemoveAll();
                    foreach (vdDXFvertex vert in dxfverteces)
                    {
                        vertexes.Add(new gPoint(vert.m_vertex1, vert.m_vertex2, vert.m_vertex3));
                    }
                    // The long product keeps M×N from overflowing. If the grid needs more points
                    // than were read, M is cut to fit. For example, M=10 and N=4 with 30 points
                    // gives M=7.
                    if (SurfaceNVertexCount <= 0 || (long)SurfaceMVertexCount * SurfaceNVertexCount > vertexes.Count)
                    {
                        SurfaceMVertexCount = SurfaceNVertexCount > 0 ? vertexes.Count / SurfaceNVertexCount : 0;
                    }
					int i;
					int j;
                    // Each grid cell becomes a 1-based quad in row-major order, followed by -1 in
                    // the colour slot. For example, with M=N=3, cell (0,0) gives 1,2,5,4,-1.
                    for (i = 0; i < SurfaceMVertexCount - 1; i++)
					{
                        for (j = 0; j < SurfaceNVertexCount - 1; j++)
						{
                            indexes.AddItem(i * SurfaceNVertexCount + j + 1);
                            indexes.AddItem(i * SurfaceNVertexCount + j + 1 + 1);
                            indexes.AddItem((i + 1) * SurfaceNVertexCount + j + 1 + 1);
                            indexes.AddItem((i + 1) * SurfaceNVertexCount + j + 1);
							indexes.AddItem(-1);
							// When the mesh is closed in M, the last row band gets extra faces
							// joining it back to the first row. For example, with M=N=3, i=1 and
							// j=0 gives 7,8,2,1,-1.
							if ((i == SurfaceMVertexCount - 2) && closedPolyline)
							{
								indexes.AddItem((i + 1) * SurfaceNVertexCount + j + 1);
								indexes.AddItem((i + 1) * SurfaceNVertexCount + j + 1 + 1);
                                indexes.AddItem(j + 1 + 1);
                                indexes.AddItem(j + 1);
								indexes.AddItem(-1);
							}
						}
						// The inner loop leaves j at N-1, so after this step j+2 equals N, the
						// last column. Bit 32 then adds a face wrapping the last column to the
						// first. For example, with M=N=3 and i=0 this gives 3,1,4,6,-1.
						j--;
						if (IsPolySurfaceMesh)
						{
                            indexes.AddItem(i * SurfaceNVertexCount + j + 1 + 1);
							indexes.AddItem(i * SurfaceNVertexCount + 1);
							indexes.AddItem((i + 1) * SurfaceNVertexCount + 1);
                            indexes.AddItem((i + 1) * SurfaceNVertexCount + j + 1 + 1);
							indexes.AddItem(-1);
						}
					}

					pface.VertexList = vertexes;
					pface.FaceList = indexes;
				}
				vdLayout layout = MainDoc.LayOuts.FindName(layoutname);
				if (layout != null)
				{
					layout.Entities.AddItem(pface);
				}
				else
				{
					addto.AddItem(pface);
				}
			}
		}

		/// <summary>
		/// Corners are read from groups 10–13 (x), 20–23 (y) and 30–33 (z). They are stored as
		/// given, with no extrusion transform applied.
		/// </summary>
		void Add3dface(vdEntities addto)
		{
			gPoints vertexes = new gPoints();
			gPoint vert1 = new gPoint();
			gPoint vert2 = new gPoint();
			gPoint vert3 = new gPoint();
			gPoint vert4 = new gPoint();
			vd3DFace fig;
			Record rec;
			string layoutname = "";
			fig = new vd3DFace();
			fig.SetUnRegisterDocument(MainDoc);
			fig.setDocumentDefaults();

			InitFigureValues(fig);

			rec = this.CurrentRecord;
			do
			{
				ReadCurrentRecord();
				if (IsCommonProperty(fig, rec, false))
				{

				}
				else
				{
					switch (rec.CodeStr)
					{
						case 70:
							fig.EdgeVisibility = Int32.Parse(rec.ValueStr);
							break;
						case 330:
							layoutname = rec.ValueStr;
							break;
						case 1001:
							do
							{
								HasXprops(fig, new double[3], rec);
							}
							while (rec.CodeStr == 1001);
							break;
						case 10:
							vert1.x = Double.Parse(rec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 11:
							vert2.x = Double.Parse(rec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 12:
							vert3.x = Double.Parse(rec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 13:
							vert4.x = Double.Parse(rec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 20:
							vert1.y = Double.Parse(rec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 21:
							vert2.y = Double.Parse(rec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 22:
							vert3.y = Double.Parse(rec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 23:
							vert4.y = Double.Parse(rec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 30:
							vert1.z = Double.Parse(rec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 31:
							vert2.z = Double.Parse(rec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 32:
							vert3.z = Double.Parse(rec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 33:
							vert4.z = Double.Parse(rec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 67:
							if (rec.ValueStr == "1" && layoutname == "")
							{
								layoutname = MainDoc.LayOuts[0].Name;
							}
							break;

						default:

							break;
					}
				}
			}
			while (rec.CodeStr != 0);
			// All four corners are stored even if the fourth was never read, in which case it
			// keeps its initial gPoint value.
			vertexes.Add(vert1);
			vertexes.Add(vert2);
			vertexes.Add(vert3);
			vertexes.Add(vert4);
			fig.VertexList = vertexes;
			vdLayout layout = MainDoc.LayOuts.FindName(layoutname);
			if (layout != null)
			{
				layout.Entities.AddItem(fig);
			}
			else
			{
				addto.AddItem(fig);
			}

		}

		/// <summary>
		/// Decodes the group 1 data lines of an ACIS entity, in file order, and turns them into
		/// ordinary figures through proxy records. The scratch vdLine carries the common properties
		/// to those figures.
		/// </summary>
		void AddAcis(vdEntities addto)
		{
			vdLine tmp;
			vdArray<byte[]> acis_data = new vdArray<byte[]>();
			string layoutname = "";
			Record rec = CurrentRecord;
			string DataString;
			vdEntities ents;
			vdLayout layout;
			tmp = new vdLine();
			tmp.SetUnRegisterDocument(MainDoc);
			tmp.setDocumentDefaults();
			InitFigureValues(tmp);
			do
			{
				ReadCurrentRecord();
				if (IsCommonProperty(tmp, rec, false))
				{

				}
				else
				{
					switch (rec.CodeStr)
					{
						case 330:
							layoutname = rec.ValueStr;
							break;
						case 1001:
							do
							{
								HasXprops(tmp, new double[3], rec);
							} while (rec.CodeStr == 1001);
							break;
						// Any "^ " pair is collapsed to "^" before DecodeAcis sees the line.
						case 1:
							DataString = rec.ValueStr;
							if (DataString.Contains("^ "))
							{
								DataString = DataString.Replace("^ ", "^");
							}
							acis_data.AddItem(DecodeAcis(DataString));
							break;
                        case 67:
                            if (rec.ValueStr == "1" && layoutname == "")
                            {
                                layoutname = MainDoc.LayOuts[0].Name;
                            }
                            break;
                        default:

                            break;
					}
				}
			} while (rec.CodeStr != 0);
			// The decoded chunks are converted and exploded in one call; when it yields null,
			// nothing is added.
			ents = ReadProxy.explodeProxies(vdxFcnv.ConversionUtilities.AcisDataToProxyRecords(acis_data), MainDoc, tmp);
			if (ents != null)
			{
				layout = MainDoc.LayOuts.FindName(layoutname);
				if (layout != null)
				{
					foreach (vdFigure fig in ents)
					{
						layout.Entities.AddItem(fig);
					}
				}
				else
				{
					foreach (vdFigure fig in ents)
					{
						addto.AddItem(fig);
					}
				}
			}
		}

		/// <summary>
		/// The centre (groups 10/20/30) is read into a temporary point in the arc's own coordinate
		/// system. It is converted only once all records are read.
		/// </summary>
		void AddArc(vdEntities addto)
		{
			string layoutname = "";
			vdArc fig;
			fig = new vdArc();
			fig.SetUnRegisterDocument(MainDoc);
			fig.setDocumentDefaults();

			InitFigureValues(fig);

			Record rec = CurrentRecord;
			gPoint tmp = new gPoint();

			do
			{
				ReadCurrentRecord();
				if (IsCommonProperty(fig, rec, false))
				{

				}
				else
				{
					switch ((int)rec.CodeStr)
					{
						case 10:
							tmp.x = Double.Parse(rec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 20:
							tmp.y = Double.Parse(rec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 39:
							fig.Thickness = Double.Parse(rec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 40:
							fig.Radius = Double.Parse(rec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 30:
							tmp.z = Double.Parse(rec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 50:
							// The angle in degrees is multiplied by the degrees-to-radians factor
							// and passed through FixAngle. For example, 90 becomes about 1.5708.
							fig.StartAngle = Globals.FixAngle(Double.Parse(rec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat()) * 0.017453292519943334);
							break;
						case 51:
							fig.EndAngle = Globals.FixAngle(Double.Parse(rec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat()) * 0.017453292519943334);
							break;
						case 67:
							if (rec.ValueStr == "1" && layoutname == "")
							{
								layoutname = MainDoc.LayOuts[0].Name;
							}
							break;
						case 210:
							fig.ExtrusionVector.x = Double.Parse(rec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 220:
							fig.ExtrusionVector.y = Double.Parse(rec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 230:
							fig.ExtrusionVector.z = Double.Parse(rec.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
							break;
						case 330:
							layoutname = rec.ValueStr;
							break;
						case 1001:
							do
							{
								HasXprops(fig, new double[3], rec);
							} while (rec.CodeStr == 1001);
							break;
						default:
							break;
					}
				}
			}
			while (rec.CodeStr != 0);
			// This has to follow the loop, because the extrusion codes 210–230 may come after the
			// centre coordinates.
			Matrix mat = new Matrix();
			mat.ApplyECS2WCS(fig.ExtrusionVector);
			fig.Center = mat.Transform(tmp);

			vdLayout layout = MainDoc.LayOuts.FindName(layoutname);
			if (layout != null)
			{
				layout.Entities.AddItem(fig);
			}
			else
			{
				addto.AddItem(fig);
			}
		}
	}
}
