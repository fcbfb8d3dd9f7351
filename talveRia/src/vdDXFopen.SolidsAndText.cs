/*
 * Builds drawing objects from a stream of group-code/value records: filled solids, splines,
 * single-line text and text styles, and it also reorders layout entities from a sort table. Each
 * reader starts from CurrentRecord and calls ReadCurrentRecord repeatedly until a record with code
 * 0 arrives, so it depends on ReadCurrentRecord refreshing the same Record object that the local
 * TempCurretn refers to. The code-0 record that ends the loop is left as the current record and is
 * not handled here. Figures first go through IsCommonProperty; only codes it does not claim reach
 * each method's own switch. Finished figures go into the layout named by the owner value, or into
 * the caller's collection when no layout has that name.
 */
using System;
using MiviTro.Generics;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Serialize;
namespace talveRia
{
	public partial class vdDXFopen
	{
		/// <summary>
		/// Builds a closed polyline with a solid fill from a four-corner solid record and adds it
		/// to a layout or to addto.
		/// </summary>
		private void AddSolid(MiviTro.Professional.vdCollections.vdEntities addto)
		{
			MiviTro.Professional.vdFigures.vdPolyline m_Line;
			m_Line = new MiviTro.Professional.vdFigures.vdPolyline();

			m_Line.SetUnRegisterDocument(MainDoc);
			m_Line.setDocumentDefaults();
			InitFigureValues(m_Line);
			MiviTro.Geometry.Vertexes vertex_list = new MiviTro.Geometry.Vertexes();

			MiviTro.Geometry.gPoint P1 = new MiviTro.Geometry.gPoint();
			MiviTro.Geometry.gPoint P2 = new MiviTro.Geometry.gPoint();
			MiviTro.Geometry.gPoint P3 = new MiviTro.Geometry.gPoint();
			MiviTro.Geometry.gPoint P4 = new MiviTro.Geometry.gPoint();
			// Defaults to +Z, so a solid with no 210/220/230 codes keeps its points unchanged when
			// the ECS-to-WCS matrix is applied below.
			MiviTro.Geometry.Vector dirmodif = new MiviTro.Geometry.Vector(0, 0, 1);
			// An empty string here means no owner was read. FindName then finds no layout and the
			// figure goes to addto.
			string outLayoutHandle = "";

			Record TempCurretn = CurrentRecord;
			
			
			
			// The switch only runs when IsCommonProperty returns false, which means it did not
			// handle the record.
			do
			{
				ReadCurrentRecord();
				if (!IsCommonProperty(m_Line, TempCurretn,false))
				switch (TempCurretn.CodeStr)
				{
					case 39:
						m_Line.Thickness = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;

					case 67:
						// Code 67 set to 1 picks the first layout, but only if no owner has been
						// set yet. A later code 330 still overwrites it.
						if (TempCurretn.ValueStr == "1" && outLayoutHandle == "")
						{
							outLayoutHandle = MainDoc.LayOuts[0].Name;
						}
						break;
					
					case 10:
						P1.x = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;
						
					case 11:
						P2.x = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;
						
					case 12:
						// Code 12 fills P4 and code 13 fills P3. The vertex order P1, P2, P3, P4
						// therefore places the corner from the 13 codes third and the corner from
						// the 12 codes fourth.
						P4.x = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;

					case 13:
						P3.x = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;
						
					case 20:
						P1.y = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;
						
					case 21:
						P2.y = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;
						
					case 22:
						P4.y = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;

					case 23:
						P3.y = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;
						
					case 30:
						P1.z = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;
						
					case 31:
						P2.z = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;
						
					case 32:
						P4.z = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;

					case 33:
						P3.z = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;

					case 210:
						dirmodif.x = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;

					case 220:
						dirmodif.y = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;

					case 230:
						dirmodif.z = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;

					case 330:
						outLayoutHandle = TempCurretn.ValueStr;
						break;

					case 1001:
						// HasXprops is called again for as long as it leaves the current record at
						// code 1001, so each consecutive group starting with 1001 is passed to it.
						do
						{
							HasXprops(m_Line, new double[] { 0, 0, 0 }, TempCurretn);
						} while (TempCurretn.CodeStr == 1001);
						break;
				}
			} while (TempCurretn.CodeStr != 0);
			// The matrix maps the parsed object-space corners into world coordinates, using the
			// extrusion direction read above.
			Matrix m = new Matrix();
			m.ApplyECS2WCS(dirmodif);

			vertex_list.Add(P1);
			// Corners that repeat one already in the list are skipped. For example, a three-corner
			// solid whose 13 and 12 corners are equal ends up with three vertices, not four.
			if (vertex_list.FindVertexPoint(P2) == -1)
				vertex_list.Add(P2);
			if (vertex_list.FindVertexPoint(P3) == -1)
				vertex_list.Add(P3);
			if (vertex_list.FindVertexPoint(P4) == -1)
				vertex_list.Add(P4);

			m.Transform(vertex_list);
			// The fill colour copies the pen colour that was current at this point, after the
			// common properties were applied.
			m_Line.HatchProperties = new MiviTro.Professional.vdObjects.vdHatchProperties();
			m_Line.HatchProperties.FillMode = VdConstFill.VdFillModeSolid;
            m_Line.HatchProperties.FillColor = m_Line.PenColor;
			m_Line.Flag = VdConstPlineFlag.PlineClosed;
			// The same dirmodif vector is used both for the transform above and as the figure's
			// extrusion.
			m_Line.ExtrusionVector = dirmodif;

			m_Line.VertexList = vertex_list;

            MiviTro.Professional.vdPrimaries.vdLayout lay = MainDoc.LayOuts.FindName(outLayoutHandle);
            if (lay != null)
            {
                lay.Entities.AddItem(m_Line);
            }
            else
            {
                addto.AddItem(m_Line);
            }

			
			
			
		}

		/// <summary>
		/// Applies a sort table by swapping pairs of entities inside the layout that owns the
		/// table.
		/// </summary>
		private void AddSortTable()
		{
			string id1 = "";
			string id2 = "";
			MiviTro.Professional.vdPrimaries.vdLayout aLayout = null;

            Record TempCurretn = CurrentRecord;
            do
            {
                ReadCurrentRecord();
                switch (TempCurretn.CodeStr)
                {
                    case 330:

                        // The owner handle resolves to a layout. Its index dictionary is built
                        // here, before any swap, and cleared after the loop.
                        aLayout = MainDoc.FindFromHandle(new MiviTro.Professional.vdObjects.vdHandle(TempCurretn.ValueStr), typeof(MiviTro.Professional.vdPrimaries.vdLayout)) as MiviTro.Professional.vdPrimaries.vdLayout;
                        if (aLayout != null)
                        {
                            aLayout.Entities.MakeIndexDictionary();
                        }
                        break;

                    case 331:
                        // Code 331 only stores the first handle. The swap happens when the
                        // matching code 5 arrives, so each 331 must come before its 5.
                        id1 = TempCurretn.ValueStr;
                        break;

                    case 5:
                        // Pairs read before a layout has been resolved are ignored.
                        if (aLayout != null)
                        {
                            id2 = TempCurretn.ValueStr;

                            MiviTro.Professional.vdPrimaries.vdFigure ent1 = MainDoc.FindFromHandle(new MiviTro.Professional.vdObjects.vdHandle(id1), typeof(MiviTro.Professional.vdPrimaries.vdFigure)) as MiviTro.Professional.vdPrimaries.vdFigure;
                            MiviTro.Professional.vdPrimaries.vdFigure ent2 = MainDoc.FindFromHandle(new MiviTro.Professional.vdObjects.vdHandle(id2), typeof(MiviTro.Professional.vdPrimaries.vdFigure)) as MiviTro.Professional.vdPrimaries.vdFigure;
                            aLayout.Entities.swap(ent1, ent2);
                        }
                        break;
                }
            } while (TempCurretn.CodeStr != 0);
            if (aLayout != null)
            {
                aLayout.Entities.ClearIndexDictionary();
            }
		} 

		/// <summary>
		/// Builds a spline-type polyline from control points or fit points, with optional knots,
		/// weights and end tangents.
		/// </summary>
		private void AddSPline(MiviTro.Professional.vdCollections.vdEntities addto)
		{
			// i and j count the code-10 and code-11 points minus one. The value -1 means none has
			// been seen.
			int i = -1;
			int j = -1;
			MiviTro.Geometry.Vertex insPoint = new MiviTro.Geometry.Vertex();
			MiviTro.Geometry.Vertex TanPoint = new MiviTro.Geometry.Vertex();
			MiviTro.Geometry.Vertexes Vertices = new MiviTro.Geometry.Vertexes();
			MiviTro.Geometry.Vertexes TanVertices = new MiviTro.Geometry.Vertexes();
            MiviTro.Geometry.Vector startNormal = null;
            MiviTro.Geometry.Vector endNormal = null;
            MiviTro.Geometry.DoubleArray weights = new MiviTro.Geometry.DoubleArray();
			MiviTro.Geometry.DoubleArray Knots = new MiviTro.Geometry.DoubleArray();
			MiviTro.Professional.vdFigures.vdPolyline m_Line = new MiviTro.Professional.vdFigures.vdPolyline();
            m_Line.SetUnRegisterDocument(MainDoc);
            m_Line.setDocumentDefaults();
			InitFigureValues(m_Line);
			string outLayoutHandle = "";
			Record TempCurretn = CurrentRecord;
			
			do
			{
				ReadCurrentRecord();
				if (!IsCommonProperty(m_Line, TempCurretn,false))
				switch (TempCurretn.CodeStr)
				{
					case 70:
						// Only bit 1 of code 70 is read. When it is set, the spline is closed.
						if ((int.Parse(TempCurretn.ValueStr)&1) ==1)
						{
							m_Line.Flag = VdConstPlineFlag.PlineClosed;
						}
						break;

					case 67:
						if (TempCurretn.ValueStr == "1" && outLayoutHandle == "")
						{
							outLayoutHandle = MainDoc.LayOuts[0].Name;
						}
						break;
					
					case 10:
						// A new code 10 starts a new point, so the previous one, by now complete
						// with its 20 and 30 values, is stored first. The last point is still
						// pending when the loop ends.
						if (i > -1)
							Vertices.Add(insPoint);
						insPoint = new MiviTro.Geometry.Vertex();
						insPoint.x = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						i++;
						break;
						
					case 11:
						if (j > -1)
							TanVertices.Add(TanPoint);
						TanPoint = new MiviTro.Geometry.Vertex();
						j++;
						TanPoint.x = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;

					case 12:
						// The vector is created when the x code arrives. The matching y and z
						// codes write into it, so they must come after it.
						startNormal = new MiviTro.Geometry.Vector();
						startNormal.x = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;

					case 13:
						endNormal = new MiviTro.Geometry.Vector();
						endNormal.x = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;

					case 20:
						insPoint.y = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;
						
					case 21:
						TanPoint.y = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;

					case 22:
						startNormal.y = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;

					case 23:
						endNormal.y = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;
						
					case 30:
						insPoint.z = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;
						
					case 31:
						TanPoint.z = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;
						
					case 32:
						startNormal.z = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;

					case 33:
						endNormal.z = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;
                    case 39:
                        m_Line.Thickness = double.Parse(TempCurretn.ValueStr, MiviTro.Serialize.Activator.GetNumberFormat());
                        break;
					case 40:
						Knots.Add(double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat()));
						break;

					case 41:
						weights.Add(double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat()));
						break;

					case 43:
						m_Line.PenWidth = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;

					case 210:
						m_Line.ExtrusionVector.x = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;

					case 220:
						m_Line.ExtrusionVector.y = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;

					case 230:
						m_Line.ExtrusionVector.z = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;

					case 330:
						outLayoutHandle = TempCurretn.ValueStr;
						break;

					case 1001:
						do
						{
							HasXprops(m_Line, new double[] { 0, 0, 0 }, TempCurretn);
						} while (TempCurretn.CodeStr == 1001);
						break;

				}
			} while (TempCurretn.CodeStr != 0);
			// Fit points take priority. When any code 11 was seen, the fit points are used and the
			// control points are dropped. In that case the last pending fit point is appended
			// first.
			if (j != -1)
			{
				TanVertices.Add(TanPoint);	
				m_Line.VertexList = TanVertices;
                if (startNormal != null)
                    m_Line.StartTangent = startNormal;
                if (endNormal != null)
                    m_Line.EndTangent = endNormal;
				// Weights are kept only when there is one per control point. For example, i = 3
				// means four control points and so four weights. This test uses the control-point
				// count even in the fit-point branch.
				if (weights.Count == i+1)
				{
					m_Line.Weights = weights;
				}
				m_Line.SPlineFlag = VdConstSplineFlag.SFlagFITTING;	
			}
			else
			{
				if (i != -1)
				{
					Vertices.Add(insPoint);
					m_Line.VertexList = Vertices;
					if (weights.Count == i+1)
					{
						m_Line.Weights = weights;
					}
					m_Line.SPlineFlag = VdConstSplineFlag.SFlagCONTROLPOINTS;	
				}
			}
			// Knots are assigned in every case, including when no points were read and the vertex
			// list was never set.
			m_Line.Knots = Knots;
            MiviTro.Professional.vdPrimaries.vdLayout lay = MainDoc.LayOuts.FindName(outLayoutHandle);
            if (lay != null)
            {
                lay.Entities.AddItem(m_Line);
            }
            else
            {
            addto.AddItem(m_Line);
            }
		} 

		/// <summary>
		/// Builds a single-line text figure, resolving its style, justification and points, and
		/// adds it to a layout or to addto.
		/// </summary>
		private void AddText(MiviTro.Professional.vdCollections.vdEntities addto)
		{
			MiviTro.Geometry.gPoint insPoint = new MiviTro.Geometry.gPoint();
			MiviTro.Geometry.gPoint alignPoint = new MiviTro.Geometry.gPoint();
			MiviTro.Professional.vdFigures.vdText m_text =  new MiviTro.Professional.vdFigures.vdText();
            m_text.SetUnRegisterDocument(MainDoc);
            m_text.setDocumentDefaults();
			InitFigureValues(m_text);
			// The defaults are baseline vertical and left horizontal, so text without 72 or 73
			// codes uses the code-10 point as its insertion point below.
			m_text.VerJustify = VdConstVerJust.VdTextVerBaseLine;
			m_text.HorJustify = VdConstHorJust.VdTextHorLeft;
			m_text.Style = this.MainDoc.TextStyles.Standard;
			VdConstTextstyleFlag styleFlag = default(VdConstTextstyleFlag);
			int horjust = 0;
			string outLayoutHandle = "";

           
			Record TempCurretn = CurrentRecord;
			do
			{
				ReadCurrentRecord();
				if (!IsCommonProperty(m_text, TempCurretn,false))
				switch (TempCurretn.CodeStr)
				{	
					case 1:
						m_text.TextString = ConvertString(TempCurretn.ValueStr);
						break;


					case 7:
						m_text.Style = MainDoc.TextStyles.FindName(ConvertString(TempCurretn.ValueStr)); 
						break;
						
					case 10:
						insPoint.x = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;
						
					case 11:
						alignPoint.x = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;

					case 20:
						insPoint.y = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;
						
					case 21:
						alignPoint.y = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;
						
					case 30:
						insPoint.z = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;
						
					case 31:
						alignPoint.z = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;

					case 39:
						m_text.Thickness = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;

					case 40:
						m_text.Height =  double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;

					case 41:
						m_text.WidthFactor = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;

					case 50:
						// Converts degrees to radians by multiplying by about pi/180. For example,
						// 90 becomes about 1.5708.
						m_text.Rotation = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat()) * 0.017453292519943334;
						break;

					case 67:
						if (TempCurretn.ValueStr == "1" && outLayoutHandle == "")
						{
							outLayoutHandle = MainDoc.LayOuts[0].Name;
						}
						break;

					case 71:
						styleFlag = (VdConstTextstyleFlag) int.Parse(TempCurretn.ValueStr);
						break;

					case 72:
						horjust = int.Parse(TempCurretn.ValueStr);
						// Value 4 sets both centre horizontal and centre vertical alignment.
						// Values outside 0 to 5 keep the earlier horizontal setting.
						switch (horjust)
						{
							case 0:
								m_text.HorJustify = VdConstHorJust.VdTextHorLeft;
								break;
							case 1:
								m_text.HorJustify = VdConstHorJust.VdTextHorCenter;
								break;
							case 2:
								m_text.HorJustify = VdConstHorJust.VdTextHorRight;
								break;
							case 3:
								m_text.HorJustify = VdConstHorJust.VdTextHorAligned;
								break;
							case 4:
								m_text.HorJustify = VdConstHorJust.VdTextHorCenter;
								m_text.VerJustify = VdConstVerJust.VdTextVerCen;
								break;
							case 5:
								m_text.HorJustify = VdConstHorJust.VdTextHorFit;
								break;
						}
						break;


					case 73:
						switch (int.Parse(TempCurretn.ValueStr))
						{
							case 0:
								m_text.VerJustify = VdConstVerJust.VdTextVerBaseLine;
								// Vertical value 0 keeps centre alignment when horizontal value 4
								// was read earlier. This works only when code 72 comes before code
								// 73.
								if (horjust == 4)
									m_text.VerJustify = VdConstVerJust.VdTextVerCen;
								break;
							case 1:
								m_text.VerJustify = VdConstVerJust.VdTextVerBottom;
								break;
							case 2:
								m_text.VerJustify = VdConstVerJust.VdTextVerCen;
								break;
							case 3:
								m_text.VerJustify = VdConstVerJust.VdTextVerTop;
								break;
						}
						break;

					case 210:
						m_text.ExtrusionVector.x = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;

					case 220:
						m_text.ExtrusionVector.y = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;

					case 230:
						m_text.ExtrusionVector.z = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;

					case 330:
						outLayoutHandle = TempCurretn.ValueStr;
						break;

					case 1001:
						do
						{
							HasXprops(m_text, new double[] { 0, 0, 0 }, TempCurretn);
						} while (TempCurretn.CodeStr == 1001);
						break;
				}
			} while (TempCurretn.CodeStr != 0);

			


			// FindName on code 7 can leave the style null when no style has that name, so Standard
			// is restored here.
			if (m_text.Style == null)
				m_text.Style = MainDoc.TextStyles.Standard;




			m_text.Flag = styleFlag;
			
			// Both points are read in object coordinates. They are mapped to world coordinates
			// using the extrusion vector before they are assigned.
			Matrix m = new Matrix();
			m.ApplyECS2WCS(m_text.ExtrusionVector);

			
			insPoint = m.Transform(insPoint);
			alignPoint = m.Transform(alignPoint);

            // Baseline-left, aligned and fit text keep the code-10 point as the insertion point.
            // Every other justification swaps the points, so centre on baseline, for example,
            // inserts at the code-11 point and aligns to the code-10 point.
            if ((m_text.VerJustify == VdConstVerJust.VdTextVerBaseLine && m_text.HorJustify == VdConstHorJust.VdTextHorLeft) ||
                (m_text.HorJustify == VdConstHorJust.VdTextHorAligned || m_text.HorJustify == VdConstHorJust.VdTextHorFit))
            {
                m_text.InsertionPoint = insPoint;
                m_text.AlignmentPoint = alignPoint;
            }
            else
            {
                m_text.InsertionPoint = alignPoint;
                m_text.AlignmentPoint = insPoint;
			}

			
			

			// This second test also moves the insertion point to the code-11 point for aligned or
			// fit text whose vertical justification is not baseline, which the first branch had
			// left unchanged.
			if (!((m_text.HorJustify == VdConstHorJust.VdTextHorFit||m_text.HorJustify == VdConstHorJust.VdTextHorAligned||m_text.HorJustify == VdConstHorJust.VdTextHorLeft)&&m_text.VerJustify == VdConstVerJust.VdTextVerBaseLine))
				m_text.InsertionPoint = alignPoint;
            MiviTro.Professional.vdPrimaries.vdLayout lay = MainDoc.LayOuts.FindName(outLayoutHandle);
            if (lay != null)
            {
                lay.Entities.AddItem(m_text);
            }
            else
            {
                addto.AddItem(m_text);
            }
		}

		/// <summary>
		/// Reads a text style record and adds the style to the document's text styles when it has a
		/// name.
		/// </summary>
		private void AddTextStyle()
		{
			Record TempCurretn = CurrentRecord;
			MiviTro.Professional.vdPrimaries.vdTextstyle tStyle = new MiviTro.Professional.vdPrimaries.vdTextstyle();
            tStyle.SetUnRegisterDocument(MainDoc);
            tStyle.setDocumentDefaults();

			// Arial and height 1.0 remain in effect when the record has no code 3 or code 40.
			tStyle.FontFile = "Arial";
			tStyle.Height = 1.0;
			string name = "";
			string SHXFile = "";
			// This is set by a code 1001 group whose value is exactly "ACAD". Only after that do
			// codes 1000 and 1071 affect the style.
			bool hasAcad = false;

			do
			{
				ReadCurrentRecord();
				if (!IsCommonProperty(tStyle, TempCurretn,false))
				switch (TempCurretn.CodeStr)
				{	
					case 2:
						name = ConvertString(TempCurretn.ValueStr);
						if (name != "")
						{
							tStyle.Name = name;
						}
						break;

					case 3:
						SHXFile = TempCurretn.ValueStr;
                        SHXFile.ToUpper();
						// This comparison is case-sensitive. Exactly "txt" becomes "txt.shx".
						// Other names are resolved as TrueType files, as known TrueType fonts, or
						// otherwise as shape files.
						if (SHXFile!="txt")
						{
						if(SHXFile.EndsWith(".TTF",StringComparison.CurrentCultureIgnoreCase)|| SHXFile.EndsWith(".ttf",StringComparison.CurrentCultureIgnoreCase))
                        {
                            // When the .ttf file maps to a font name through GetTTFFontName, that
                            // name is used. Otherwise the file name is kept as it is.
                            string ttf = vdDocument.GetTTFFontName(SHXFile, ttfFonts);
                            if (ttf != null)
                            {
                                tStyle.FontFile = ttf;
                            }
                            else
                            {
                                tStyle.FontFile = SHXFile;
                            }
						}
						else if (ttffonts.Contains(SHXFile, true))
						{
							tStyle.FontFile = SHXFile;
						}
						else if (SHXFile!="")
						{
							if (SHXFile.EndsWith(".shx", StringComparison.CurrentCultureIgnoreCase))
							{
								tStyle.FontFile = SHXFile;
							}
							else
							{
							// A name without an extension gets ".shx" appended. For example,
							// "romans" becomes "romans.shx". An empty name keeps Arial.
							tStyle.FontFile = SHXFile+".shx";
						}
						}
						}
						else
						{
							tStyle.FontFile = "txt.shx";
						}
						break;

					case 4:
						tStyle.BigFontFile = TempCurretn.ValueStr;
						break;

					case 5:
						// Code 5 registers the style under the handle read from the file, so later
						// handle lookups can find it.
						MainDoc.RegisterObjectHandle(tStyle,new MiviTro.Professional.vdObjects.vdHandle(TempCurretn.ValueStr));
						break;

					case 40:
						tStyle.Height =  double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;
						
					case 41:
						tStyle.WidthFactor = double.Parse(TempCurretn.ValueStr,MiviTro.Serialize.Activator.GetNumberFormat());
						break;

					case 71:
						tStyle.Flag = (VdConstTextstyleFlag) int.Parse(TempCurretn.ValueStr);
						break;
					case 1000:
						if (hasAcad)
							tStyle.FontFile = TempCurretn.ValueStr;
						break;

						case 1001:
						// An "ACAD" group is not passed to HasXprops. Its 1000 and 1071 values are
						// read by this switch instead. Other application groups go through the
						// HasXprops loop.
						if (TempCurretn.ValueStr == "ACAD")
							hasAcad = true;
						else
						do
						{
							HasXprops(tStyle, new double[] { 0, 0, 0 }, TempCurretn);
						} while (TempCurretn.CodeStr == 1001);
						break;
					case 1071:
						if (hasAcad)
						{
							long mask = long.Parse(TempCurretn.ValueStr);
							// Bit 0x2000000 sets bold and bit 0x1000000 sets italic. For example,
							// a mask of 0x3000000 turns on both.
							if ((mask & 0x2000000) == 0x2000000)
							{
								tStyle.Extra.Bold =true;
							}
							if ((mask & 0x1000000) == 0x1000000)
							{
								tStyle.Extra.IsItalic =true;
							}
						}
						break;
				}
			} while (TempCurretn.CodeStr != 0);
			// A style whose name is empty is not added to the document's text styles. Its code-5
			// handle was still registered above.
			if (name!="")
			{
				MainDoc.TextStyles.AddItem(tStyle);
			}
		}



	}
}
