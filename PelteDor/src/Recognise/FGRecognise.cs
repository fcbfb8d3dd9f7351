/*
 * Turns matching line work inside an inserted external reference into square pipes drawn in the
 * active drawing. GetLayerCollection has the user pick a line or polyline inside the reference and
 * gathers every figure there with the same type, pen, layer and line type. GetContentText has the
 * user pick a spec text, then lists the distinct valid specs on that text's layer in the grid.
 * RecongizeFGAidLine copies each gathered figure into active-drawing coordinates as two-point
 * BaseLine aid lines. RecFG then pairs parallel aid lines that face each other, reads the nearest
 * spec text, and draws one pipe per pair, using the CompId the grid holds for that spec. This
 * order matters: later steps read pDoc, BKMatrix, contentLayerName, the grid and m_recAidfigures,
 * which only the earlier steps set.
 */
using System;
using System.Data;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using MiviTro.Actions;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.ActionUtilities;
using MiviTro.Professional.Control;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;
using MiviTro.Generics;
using WelmeDex;
using CGCLDataService;
using CFigureBase;
using C1.Win.C1FlexGrid;
namespace PelteDor.Recognise
{
    public class FGRecognise
    {
        MiviTroBaseControl vDraw;
        PelteDor.Story.ManualDrawEntity.ManualDrawSquaPipe manualDrawSquaPipe;
        /// <summary>
        /// Assigned by the caller, not by this class; GetLayerCollection writes the picked layer
        /// name here without a null check. txtContent, just below, works the same way for
        /// GetContentText.
        /// </summary>
        public TextBox txtLayerName;
        public TextBox txtContent;
        CGridBase m_vsfGrid;
        /// <summary>
        /// Write-only. It must be set before GetContentText fills the grid and before DrawFG reads
        /// CompId values back from it.
        /// </summary>
        public CGridBase VsfGrid
        {
            set
            {
                m_vsfGrid = value;
            }
        }
        /// <summary>
        /// Only passed on to the form that ShowForm creates.
        /// </summary>
        GCLDataSet userData;
        vdDocument pDoc = null;
        vdDocument Doc = null;
        /// <summary>
        /// Assigned by the caller. RecongizeFGAidLine, FindFG and DrawFG use it for progress and
        /// hide it when they finish.
        /// </summary>
        public System.Windows.Forms.ProgressBar progressBar;

        vdRect curRect = null;
        vdFigure curSelFigure = null;
        /// <summary>
        /// The picked insert's ECS matrix. It maps reference-drawing coordinates into the active
        /// drawing, and GetContent uses its inverse to go back.
        /// </summary>
        public Matrix BKMatrix = null;
        public FGRecognise(MiviTroBaseControl vdraw, PelteDor.Story.ManualDrawEntity.ManualDrawSquaPipe manualDraw, GCLDataSet ds)
        {
            this.vDraw = vdraw;
            this.manualDrawSquaPipe = manualDraw;
            userData = ds;
        }

        vdSelection m_fgFigures = new vdSelection();
        /// <summary>
        /// Outlines picked up by GetLayerCollection. RecongizeFGAidLine reads them by position.
        /// </summary>
        vdSelection recognisefigures = new vdSelection();
        /// <summary>
        /// Blue aid lines made by InsertAidLine and InsertTestLine. They are the only candidates
        /// FindFG pairs, and ClearEntity removes them from the layout.
        /// </summary>
        vdSelection m_recAidfigures = new vdSelection();
        /// <summary>
        /// These three lists run in parallel: entry i of each holds the centre line, the spec text
        /// and the width of the same pipe. AddToFGCols appends to all three together, and DrawFG
        /// reads them by a shared index.
        /// </summary>
        ArrayList m_fgLocationCols = new ArrayList();
        ArrayList m_fgContentCols = new ArrayList();
        ArrayList m_fgWidthCols = new ArrayList();
        /// <summary>
        /// Aid lines already used in a pair. Any line found here is skipped, so each line joins at
        /// most one pipe.
        /// </summary>
        vdSelection m_findedCols = new vdSelection();

        /// <summary>
        /// Creates the form again only if none exists or the old one was disposed. Otherwise the
        /// existing form is shown.
        /// </summary>
        public void ShowForm()
        {
            if (frmFGRec == null || frmFGRec.IsDisposed) frmFGRec = new frmFGRecognise(this,userData);
            frmFGRec.Show();
        }
        /// <summary>
        /// Returns true as long as the form exists and has not been disposed, even if it is hidden.
        /// </summary>
        public bool IsShowFrom()
        {
            if (frmFGRec == null || frmFGRec.IsDisposed) return false;
            return true;
        }
        private frmFGRecognise frmFGRec = null;

        /// <summary>
        /// 提取配色线框
        /// </summary>
        public vdSelection GetLayerCollection()
        {
            gPoint pt1;
            vdFigure enty = null;
            vdArray<vdFigure> m_ptList;
            vdArray<Matrix> matrixArray;
            // Returns null if the user cancels the point request.
            if (vDraw.ActiveDocument.ActionUtility.getUserPoint(out pt1) != StatusCode.Success) return null;
            // Collects the figures under the pick box. The code treats the first entry as the
            // picked figure and the last entry as the top-level figure that holds it.
            vDraw.ActiveDocument.ActiveLayOut.GetInnerEntitiesListFromPoint(null, vDraw.ActiveDocument.ActiveActionRender.View2PixelI(pt1), vDraw.ActiveDocument.ActiveLayOut.Render.GlobalProperties.PickSize, out m_ptList, out matrixArray, false);
            if (m_ptList.Count == 0) return null;
            enty = m_ptList[0];
            if (enty == null) return null;
            // Picks on BaseLine, PointClass or vdText figures return null without a message. Any
            // other type that is not a line or polyline shows the warning below.
            if ((enty is BaseLine) || (enty is PointClass) || (enty is vdText)) return null;
            if (!(enty is vdPolyline) && !(enty is vdLine))
            {
                MessageBox.Show("操作无效，请重新提取风管!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return null;
            }
            // A figure whose line type is named ByBlock is refused, whatever case the name is in.
            if (enty.LineType.Name.ToLower() == "byblock")
            {
                MessageBox.Show("操作无效，请重新提取风管!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return null;
            }
            vdDocument temDoc = null;
            // The pick must come from inside a vdInsert whose block has an external reference.
            // Otherwise nothing is gathered and null is returned.
            if (m_ptList[m_ptList.Count - 1] is vdInsert) temDoc = ((vdInsert)m_ptList[m_ptList.Count - 1]).Block.ExternalReference;
            if (temDoc == null) return null;
            pDoc = temDoc;
            BKMatrix = ((vdInsert)m_ptList[m_ptList.Count - 1]).ECSMatrix;
            layerName = enty.Layer.Name.ToString();
            txtLayerName.Text = layerName;
            layer = enty.Layer;
            m_fgFigures.RemoveAll();
            recognisefigures.RemoveAll();
            // All five properties must match. _TypeName keeps lines and polylines apart, so
            // picking a vdLine gathers lines only. Layer and LineType are compared as objects.
            foreach (vdFigure tempVdf in pDoc.ActionLayout.Entities)
            {
                if (tempVdf._TypeName == enty._TypeName && tempVdf.PenWidth == enty.PenWidth
                    && tempVdf.PenColor == enty.PenColor && tempVdf.Layer == enty.Layer && tempVdf.LineType == enty.LineType)
                {
                    m_fgFigures.AddItem(tempVdf, true);
                    recognisefigures.AddItem(tempVdf, true);
                }
            }
            return recognisefigures;
        }
        string layerName = "";
        vdLayer layer = null;
        private void SetHighLight(vdFigure vdf, bool isHighLight)
        {
            vdf.HighLight = isHighLight;
            vdf.Update();
        }

        public void GetContentText()
        {
            gPoint pt1;
            vdFigure enty = null;
            vdArray<vdFigure> m_ptList;
            vdArray<Matrix> matrixArray;
            // Any failed pick shows the same message and leaves the grid unchanged.
            if (vDraw.ActiveDocument.ActionUtility.getUserPoint(out pt1) != StatusCode.Success)
            {
                MessageBox.Show("操作无效，请重新提取 标注!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            vDraw.ActiveDocument.ActiveLayOut.GetInnerEntitiesListFromPoint(null, vDraw.ActiveDocument.ActiveActionRender.View2PixelI(pt1), vDraw.ActiveDocument.ActiveLayOut.Render.GlobalProperties.PickSize, out m_ptList, out matrixArray, false);
            if (m_ptList.Count == 0)
            {
                MessageBox.Show("操作无效，请重新提取 标注!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            enty = m_ptList[0];
            if (!(enty is vdText))
            {
                MessageBox.Show("操作无效，请重新提取 标注!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            vdDocument temDoc = null;
            if (m_ptList[m_ptList.Count - 1] is vdInsert) temDoc = ((vdInsert)m_ptList[m_ptList.Count - 1]).Block.ExternalReference;
            // The content layer is recorded before the reference check. A text picked outside an
            // insert still sets contentLayerName, but the spec list is not rebuilt.
            contentLayerName = enty.Layer.Name.ToString();
            string txt = ((vdText)enty).TextString;
            txtContent.Text = contentLayerName;
            contentLayer = enty.Layer;
            if (temDoc == null) return;
            GetContentList(temDoc, contentLayerName);
            ListFGSpec();
        }

        /// <summary>
        /// Distinct valid spec strings in the order they were found. CheckTxtExit compares them
        /// ignoring case and surrounding spaces.
        /// </summary>
        ArrayList pHeads = new ArrayList();

        private void GetContentList(vdDocument tmpDoc, string txtlayername)
        {
            vdSelection tmpSel = tmpDoc.Selections.Add("tmpTxtSel");
            pHeads.Clear();

            foreach (vdFigure vdf in tmpDoc.ActiveLayOut.Entities)
            {
                // Only vdText and vdMText on the picked text's layer count. Their text is kept as
                // written, not normalised, and only if CheckContentVaild accepts it.
                if (vdf.Layer.Name != txtlayername)
                {                    
                    continue;
                }
                if (vdf is vdText)
                {
                    vdText vdt = (vdText)vdf;
                    string strho = vdt.TextString;
                    if (CheckContentVaild(strho))
                    {
                        if (!CheckTxtExit(strho))
                        {
                            pHeads.Add(strho);
                        }
                    }
                }
                else if (vdf is vdMText)
                {
                    vdMText vdmt = (vdMText)vdf;
                    string strho = vdmt.TextString;
                    if (CheckContentVaild(strho))
                    {
                        if (!CheckTxtExit(strho))
                        {
                            pHeads.Add(strho);
                        }
                    }
                }
                
            }

            tmpDoc.Selections.RemoveItem(tmpSel);
        }
        /// <summary>
        /// Returns true when pHeads already holds the string, ignoring case and surrounding spaces,
        /// so "500*320" and " 500*320 " count as one entry.
        /// </summary>
        private bool CheckTxtExit(string tmpTxt)
        {
            foreach (string tmpstr in pHeads)
            {
                if (tmpstr.ToUpper().Trim() == tmpTxt.ToUpper().Trim())
                {
                    return true;
                }
            }
            return false;
        }
        private void ListFGSpec()
        {
            
            // Setting the count to 1 keeps only the header row. An empty pHeads therefore leaves
            // the grid with no data rows.
            m_vsfGrid.Rows.Count = 1;
            if (pHeads.Count == 0) return;
            Row m_oldRow = null;
            for (int i = 0; i < pHeads.Count; i++)
            {
                Row aRow = m_vsfGrid.Rows.Add();
                aRow["Spec"] = (string)pHeads[i];
                // Spec keeps the raw text and ppSpec the normalised form. For example,
                // "630X400(h)" becomes "630*400".
                aRow["ppSpec"] = ChangeVaildSpec(pHeads[i].ToString());
            }
            if (m_vsfGrid.Rows.Count > 1)
            {
                // Sorts the data rows in ascending order by column 1.
                m_vsfGrid.Sort(SortFlags.Ascending, 1);
                m_vsfGrid.Refresh();
            }
        }
        string contentLayerName = "";
        vdLayer contentLayer = null;
        vdFigure m_fgVdf = null;
        vdFigure m_fgVdf2 = null;
        /// <summary>
        /// Largest distance allowed between the midpoints of two paired aid lines, in drawing
        /// units.
        /// </summary>
        double m_maxSize = 2000;
        /// <summary>
        /// Half-width of the band searched on each side of an aid line for its spec text.
        /// </summary>
        double m_txtdistance = 200;
        /// <summary>
        /// Line segments and polyline segments shorter than this are skipped and make no aid line.
        /// </summary>
        double m_ignoreDistance = 10;


        public void CreateFGCols(vdSelection vds)
        { 
        }

        /// <summary>
        /// Each figure is taken by position from recognisefigures, the set filled by
        /// GetLayerCollection; vds supplies only the count. The clone is moved by BKMatrix into
        /// active-drawing coordinates and is never added to a layout. Only the aid lines made from
        /// it are added.
        /// </summary>
        public void RecongizeFGAidLine(vdSelection vds)
        {
            m_recAidfigures.RemoveAll();
            progressBar.Maximum = vds.Count;
            progressBar.Visible = true;
            for (int i = 0; i < vds.Count; i++)
            {
                progressBar.Value = i;
                vdFigure tmpVdf = (vdFigure)recognisefigures[i].Clone(vDraw.ActiveDocument);
                 tmpVdf.Transformby(BKMatrix);
                // An outline that produces no aid lines does not stop the remaining outlines.
                DrawFGAidLine(tmpVdf);
            }
            progressBar.Visible = false;
        }
        private bool DrawFGAidLine(vdFigure vdf)
        {
            bool result = false;
            double dbBulge = 0;
            if (vdf is vdLine)
            {
                // A line shorter than m_ignoreDistance returns true, so it is treated as handled
                // even though no aid line is made.
                if (((vdCurve)vdf).Length() < m_ignoreDistance) return true;

                gPoint stP = ((vdLine)vdf).StartPoint;
                gPoint etP = ((vdLine)vdf).EndPoint;
                gPoints ptList = new gPoints();
                ptList.Add(stP);
                ptList.Add(etP);
                result = InsertAidLine(ptList, dbBulge, vdf);
            }
            else if (vdf is vdPolyline)
            {
                vdPolyline pline = (vdPolyline)vdf;
                int num1 = pline.VertexList.Count;
                for (int iloop = 0; iloop < num1; iloop++)
                {
                    // Stops before the last vertex, so each segment runs from vertex iloop to
                    // iloop+1. A polyline with n vertices gives at most n−1 aid lines.
                    if (iloop == pline.VertexList.Count - 1) break;
                    gPoint stP = (gPoint)pline.VertexList[iloop].Clone();
                    gPoint etP = (gPoint)pline.VertexList[iloop + 1].Clone();
                    dbBulge = 0;

                    double r; gPoint tCen; double r1; double r2;
                    // The start vertex's bulge is carried over only when Bulge2Arc treats the
                    // segment as an arc. Otherwise the segment stays straight with bulge 0.
                    if (Globals.Bulge2Arc(pline.VertexList[iloop], pline.VertexList[iloop + 1], out tCen, out r, out r1, out r2))
                    {
                        dbBulge = pline.VertexList[iloop].Bulge;
                    }

                    // The test uses the straight distance between the end points, so a short-chord
                    // arc segment is skipped as well.
                    if (stP.Distance2D(etP) < m_ignoreDistance) continue;

                    gPoints ptList = new gPoints();
                    ptList.Add(stP);
                    ptList.Add(etP);
                    result = InsertAidLine(ptList, dbBulge, vdf);
                    ptList = null;

                    // The loop stops at the first segment that fails to insert. The segments after
                    // it get no aid line.
                    if (!result) break;
                }
            }
            else if (vdf is vdArc)
            {
                vdArc valine = (vdArc)vdf;
                double dbRadius = valine.Radius;
                gPoint stC = valine.Center;
                double stR = valine.StartAngle;
                double etR = valine.EndAngle;
                // Turns the arc into one bulged segment from its start point to its end point.
                dbBulge = Globals.Arc2Bulge(stC, dbRadius, stR, etR);
                gPoint pt1;
                pt1 = new gPoint(stC.Polar(stR, dbRadius));
                gPoint stP = valine.getStartPoint();
                gPoint etP = valine.getEndPoint();

                // If the start point does not lie at the start angle on the circle, the arc runs
                // the other way, so the bulge sign is flipped to keep the same curve.
                if (!stP.AreEqual(stC.Polar(stR, dbRadius), 0.00000001))
                {
                    dbBulge = (double)dbBulge * -1;
                }
                gPoints ptList = new gPoints();
                ptList.Add(stP);
                ptList.Add(etP);
                result = InsertAidLine(ptList, dbBulge, vdf);
            }

            return result;
        }

        /// <summary>
        /// Draws a yellow BaseLine that is not added to m_recAidfigures, so ClearEntity leaves it
        /// in the layout. The label is set both before and after setDocumentDefaults.
        /// </summary>
        private bool InsertAidLine2(gPoint sp, gPoint ep)
        {
            BaseLine newaidC = new BaseLine();
            gPoints ptlist = new gPoints();
            ptlist.Add(sp);
            ptlist.Add(ep);

            newaidC.Label = "otheraddWall";
            vDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(newaidC);
            newaidC.SetUnRegisterDocument(vDraw.ActiveDocument);
            newaidC.InitializeProperties();
            newaidC.setDocumentDefaults();
            newaidC.Label = "otheraddWall";
            newaidC.VertexList.AddRange(ptlist);
            newaidC.PenColor = new vdColor(Color.Yellow);
            newaidC.PenWidth = 10;

            newaidC.Update();

            return true;
        }
        /// <summary>
        /// Same as InsertAidLine2 but green. It is also untracked and stays in the layout after
        /// ClearEntity.
        /// </summary>
        private bool InsertAidLine(gPoint sp, gPoint ep)
        {
            BaseLine newaidC = new BaseLine();
            gPoints ptlist = new gPoints();
            ptlist.Add(sp);
            ptlist.Add(ep);

            newaidC.Label = "otheraddWall";
            vDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(newaidC);
            newaidC.SetUnRegisterDocument(vDraw.ActiveDocument);
            newaidC.InitializeProperties();
            newaidC.setDocumentDefaults();
            newaidC.Label = "otheraddWall";
            newaidC.VertexList.AddRange(ptlist);
            newaidC.PenColor = new vdColor(Color.Green);
            newaidC.PenWidth =10;

            newaidC.Update();

            return true;
        }

        /// <summary>
        /// Draws a yellow vdLine and returns it. The bool argument is not read.
        /// </summary>
        private vdLine InsertAidLine(gPoint sp, gPoint ep,bool r)
        {
            vdLine newLine = new vdLine(sp, ep);

            newLine.Label = "otheraddWall";
            vDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(newLine);
            newLine.SetUnRegisterDocument(vDraw.ActiveDocument);
            newLine.InitializeProperties();
            newLine.setDocumentDefaults();
            newLine.Label = "otheraddWall";
            newLine.PenColor = new vdColor(Color.Yellow);
            newLine.PenWidth = 10;

            newLine.Update();

            return newLine;
        }

        /// <summary>
        /// Makes the aid lines used for recognition. It copies the source's pen width and sets the
        /// bulge on the first vertex. The bulge ignores the source's sign, so callers must pass it
        /// already set for direction. It always returns true.
        /// </summary>
        private bool InsertAidLine(gPoints pts, double bulge, vdFigure svdf)
        {
            BaseLine newaidC = new BaseLine();
            newaidC.Label = "otheraddWall";
            vDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(newaidC);
            newaidC.SetUnRegisterDocument(vDraw.ActiveDocument);
            newaidC.InitializeProperties();
            newaidC.setDocumentDefaults();
            newaidC.VertexList.AddRange(pts);
            newaidC.PenColor = new vdColor(Color.Blue);
            newaidC.PenWidth = svdf.PenWidth;
            newaidC.VertexList[0].Bulge = bulge;

            newaidC.Update();
            // Registering the line here is what makes it a pairing candidate and lets ClearEntity
            // remove it later.
            m_recAidfigures.AddItem(newaidC, true);
            return true;
        }
        /// <summary>
        /// Red, straight and tracked in m_recAidfigures, so it takes part in pairing and is cleared
        /// like the blue lines.
        /// </summary>
        private bool InsertTestLine(gPoints pts)
        {
            BaseLine newaidC = new BaseLine();
            newaidC.Label = "otheraddWall";
            vDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(newaidC);
            newaidC.SetUnRegisterDocument(vDraw.ActiveDocument);
            newaidC.InitializeProperties();
            newaidC.setDocumentDefaults();
            newaidC.Label = "otheraddWall";
            newaidC.VertexList.AddRange(pts);
            newaidC.PenColor = new vdColor(Color.Red);
            newaidC.PenWidth = 10;
            newaidC.VertexList[0].Bulge = 0;

            newaidC.Update();
            m_recAidfigures.AddItem(newaidC, true);
            return true;
        }
        /// <summary>
        /// Adds a CLine labelled "otheradd" with the given width. It is not tracked, so ClearEntity
        /// does not remove it.
        /// </summary>
        private void drawCLine(gPoints pts, double width)
        {
            CLine newaidC = new CLine();
            newaidC.Label = "otheradd";
            vDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(newaidC);
            newaidC.SetUnRegisterDocument(vDraw.ActiveDocument);
            newaidC.InitializeProperties();
            newaidC.setDocumentDefaults();
            newaidC.Label = "otheradd";
            newaidC.PenWidth = 5;
            newaidC.PenColor = new vdColor(Color.YellowGreen);
            newaidC.Width = width;
            newaidC.VertexList.AddRange(pts);
            newaidC.Update();
        }
        /// <summary>
        /// Needs GetLayerCollection, GetContentText and RecongizeFGAidLine to have run first. It
        /// always ends with ClearEntity, which removes the aid lines and resets the shared lists,
        /// so aid lines must be rebuilt before running it again.
        /// </summary>
        public void RecFG()
        {
            m_fgLocationCols.Clear();
            m_fgContentCols.Clear();
            m_fgWidthCols.Clear();
            FindFG();
            DrawFG();
            ClearEntity();
        }
        
        /// <summary>
        /// Removes from the layout only the aid lines held in m_recAidfigures. It also cancels the
        /// active command and forces a redraw.
        /// </summary>
        public void ClearEntity()
        {
            foreach (vdFigure vdf in m_recAidfigures)
            {
                vDraw.ActiveDocument.ActiveLayOut.Entities.RemoveItem(vdf);
            }            

            m_recAidfigures.RemoveAll();
            m_fgFigures.RemoveAll();
            m_recAidfigures.RemoveAll();
            pHeads.Clear();

            m_fgLocationCols.Clear();
            m_fgContentCols.Clear();
            m_fgWidthCols.Clear();

            vDraw.ActiveDocument.CommandAction.Cancel();
            vDraw.ActiveDocument.Redraw(true);
        }

        /// <summary>
        /// Walks the aid lines in collection order. Which pair a line joins depends on that order,
        /// because a line that is already paired is skipped.
        /// </summary>
        private void FindFG()
        {
            m_findedCols.RemoveAll();
            int curIndex = 0;
            progressBar.Maximum = m_recAidfigures.Count;
            progressBar.Visible = true;
            
            foreach (vdFigure vdf in m_recAidfigures)
            {
                curIndex++;
                progressBar.Value = curIndex;
                GetParalCols(vdf);
            }
            progressBar.Visible = false;
        }
        /// <summary>
        /// Pairs svdf with the first unpaired aid line that passes every test below. A failed test
        /// skips only that candidate, and the search stops after the first pair is made.
        /// </summary>
        private void GetParalCols(vdFigure svdf)
        {
            if (m_findedCols.FindItem(svdf)) return;
            foreach (vdFigure vdf in m_recAidfigures)
            {
                if (m_findedCols.FindItem(vdf)) continue;
                if (vdf.HandleId == svdf.HandleId)
                {
                    continue;
                }

                // The candidate must run parallel or exactly opposite within 0.1 rad, and its
                // Length must equal svdf's exactly.
                if (IsParal((BaseLine)svdf, (BaseLine)vdf))
                {
                    if (((BaseLine)svdf).Length == ((BaseLine)vdf).Length)
                    {
                        gPoint stP1 = ((BaseLine)svdf).VertexList[0];
                        gPoint dnP1 = ((BaseLine)svdf).VertexList[1];
                        gPoint midP1 = new gPoint((stP1.x + dnP1.x) / 2, (stP1.y + dnP1.y) / 2, stP1.z);
                        
                        gPoint stP2 = ((BaseLine)vdf).VertexList[0];
                        gPoint dnP2 = ((BaseLine)vdf).VertexList[1];
                        gPoint midP2 = new gPoint((stP2.x + dnP2.x) / 2, (stP2.y + dnP2.y) / 2, stP2.z);
                        // The line joining the two midpoints must be about perpendicular to svdf.
                        // Two parallel lines shifted along their length therefore do not pair.
                        if (!IsVertical((BaseLine)svdf, midP1, midP2))
                        {
                            continue;
                        }
                        // For example, midpoints at (500,0) and (500,400) are 400 apart, which is
                        // within the 2000 limit.
                        double distance = midP1.Distance2D(midP2);
                        if (distance > m_maxSize)
                        {
                            continue;
                        }
                        // Text near svdf is tried first and text near the candidate second. A pair
                        // with no valid spec nearby is not made.
                        string strSpec = GetContent((BaseLine)svdf);
                        if (strSpec == "") strSpec = GetContent((BaseLine)vdf);
                        if (strSpec == "")
                        {
                            continue;
                        }
                        m_findedCols.AddItem(svdf, true);
                        m_findedCols.AddItem(vdf, true);
                        AddToFGCols(svdf, vdf, strSpec);
                        break;
                    }
                    else
                    {
                        if (GetParalCol3(svdf, vdf))
                        {
                            m_findedCols.AddItem(svdf, true);
                            break;
                        }

                    }
                }
            }
        }
        /// <summary>
        /// Runs the same pairing as FindFG, but candidates come from a window selection around each
        /// line. It only fills the three pipe lists, with no progress bar and no drawing.
        /// </summary>
        public void TestFindFG()
        {
            m_fgLocationCols.Clear();
            m_fgContentCols.Clear();
            m_fgWidthCols.Clear();
            m_findedCols.RemoveAll();
            int curIndex = 0;
            foreach (vdFigure vdf in m_recAidfigures)
            {
                curIndex++;
                TestGetParalCols(vdf);
            }
        }
        private void TestGetParalCols(vdFigure svdf)
        {
            if (m_findedCols.FindItem(svdf)) return;
            GetParalCols2(svdf);
        }
        /// <summary>
        /// Candidates are the BaseLines found in the active document inside a band 300 units to
        /// each side of svdf, not the whole m_recAidfigures set. The tests after that match
        /// GetParalCols.
        /// </summary>
        private void GetParalCols2(vdFigure svdf)
        {
            BaseLine sl = (BaseLine)svdf;
            gPoint p1 = sl.VertexList[0];
            gPoint p2 = sl.VertexList[1];
            double radius = 300;
            vdSelection tmpSel = vDraw.ActiveDocument.Selections.Add("coltmpSel");
            gPoints pts = new gPoints();
            // The four corners go p1 left, p1 right, p2 right and p2 left, so they form a
            // rectangle around the segment.
            pts.Add(p1.Polar(p1.GetAngle(p2) + Math.PI / 2, radius));
            pts.Add(p1.Polar(p1.GetAngle(p2) + Math.PI / 2, -radius));
            pts.Add(p2.Polar(p1.GetAngle(p2) + Math.PI / 2, -radius));
            pts.Add(p2.Polar(p1.GetAngle(p2) + Math.PI / 2, radius));
            tmpSel.RemoveAll();
            tmpSel.Select(RenderSelect.SelectingMode.winSelect, pts);
            pts = null;
            foreach (vdFigure vdf in tmpSel)
            {
                if (!(vdf is BaseLine)) continue;
                if (m_findedCols.FindItem(vdf)) continue;       
                if (vdf.HandleId == svdf.HandleId)
                {
                    continue;
                }

                if (IsParal((BaseLine)svdf, (BaseLine)vdf))
                {
                    if (((BaseLine)svdf).Length == ((BaseLine)vdf).Length)
                    {
                        gPoint stP1 = ((BaseLine)svdf).VertexList[0];
                        gPoint dnP1 = ((BaseLine)svdf).VertexList[1];
                        gPoint midP1 = new gPoint((stP1.x + dnP1.x) / 2, (stP1.y + dnP1.y) / 2, stP1.z);

                        gPoint stP2 = ((BaseLine)vdf).VertexList[0];
                        gPoint dnP2 = ((BaseLine)vdf).VertexList[1];
                        gPoint midP2 = new gPoint((stP2.x + dnP2.x) / 2, (stP2.y + dnP2.y) / 2, stP2.z);
                        
                        if (!IsVertical((BaseLine)svdf, midP1, midP2))
                        {
                            continue;
                        }
                        double distance = midP1.Distance2D(midP2);
                        if (distance > m_maxSize)
                        {
                            continue;
                        }
                        string strSpec = GetContent((BaseLine)svdf);
                        if (strSpec == "") strSpec = GetContent((BaseLine)vdf);
                        if (strSpec == "")
                        {
                            continue;
                        }
                        m_findedCols.AddItem(svdf, true);
                        m_findedCols.AddItem(vdf, true);
                        AddToFGCols(svdf, vdf, strSpec);
                        break;
                    }
                    else
                    {
                        if (GetParalCol3(svdf, vdf))
                        {                            
                            m_findedCols.AddItem(svdf, true);                            
                            break;
                        }

                    }
                }
            }
            vDraw.ActiveDocument.Selections.RemoveItem(tmpSel);
        }
        private bool GetParalCol3(vdFigure svdf, vdFigure vdf)
        {
           
            bool result = false;

            return result;
        }
        private bool IsParal(gPoint startPoint, gPoint endPoint, vdText vdt)
        {
            double sltangle = startPoint.GetAngle(endPoint);

            double vdtangle = vdt.Rotation;
            // Angles match within 0.1 rad, about 5.7°. The second test accepts text read the
            // opposite way, e.g. a line at 0 with text at π, or angles nearly 2π apart.
            return (Math.Abs(sltangle - vdtangle) % Math.PI < 0.1)
               || (Math.PI - Math.Abs(sltangle - vdtangle) % Math.PI < 0.1);            
        
        }
        /// <summary>
        /// Same angle test as the vdText overload, using the MText's Rotation.
        /// </summary>
        private bool IsParal(gPoint startPoint, gPoint endPoint, vdMText vdmt)
        {
            double sltangle = startPoint.GetAngle(endPoint);

            double vdtangle = vdmt.Rotation;
            return (Math.Abs(sltangle - vdtangle) % Math.PI < 0.1)
               || (Math.PI - Math.Abs(sltangle - vdtangle) % Math.PI < 0.1);

        }
        //平行
        private bool IsParal(BaseLine sl, BaseLine el)
        {
            
            // Angles come from each line's first two vertices.
            double slangle = sl.VertexList[0].GetAngle(sl.VertexList[1]);
            double elangle = el.VertexList[0].GetAngle(el.VertexList[1]);
            
            // Passes when the directions match within 0.1 rad or are opposite within 0.1 rad. For
            // example, 0 and π pass, as do 1.0 and 1.05.
            return (Math.Abs(slangle - elangle) < 0.1) 
                || (Math.Abs(Math.Abs((slangle - elangle)) - Math.PI) < 0.1);
             
        }
        //垂直
        private bool IsVertical(BaseLine sl, gPoint sp, gPoint ep)
        {
            // sl's own direction is compared with the direction from sp to ep.
            double s1angle = sl.VertexList[0].GetAngle(sl.VertexList[1]);
            double s2angle = sp.GetAngle(ep);
            // Passes when the angle difference is about π/2 or about 3π/2. For example, sl at 0
            // and sp→ep at π/2 give a difference of −π/2, whose absolute value is π/2, so it
            // passes.
            return (Math.Abs(s1angle - s2angle - Math.PI - Math.PI / 2) < 0.1)
                || (Math.Abs(Math.Abs((s1angle - s2angle)) - Math.PI / 2) < 0.1);
        }

        /// <summary>
        /// Builds one pipe from two paired lines: a centre line through the midpoints of their
        /// matching ends, and a width equal to the gap between their start ends.
        /// </summary>
        private void AddToFGCols(vdFigure svdf, vdFigure vdf, string txtString)
        {
            BaseLine l1 = (BaseLine)svdf;
            BaseLine l2 = (BaseLine)vdf;
            gPoint p1 = l1.VertexList[0];
            gPoint p2 = l1.VertexList[1];
            gPoint p3 = l2.VertexList[0];
            gPoint p4 = l2.VertexList[1];

            double l1Angle = p1.GetAngle(p2);
            double l2Angle = p3.GetAngle(p4);
            gPoints ptList = new gPoints();
            // If the lines run in opposite directions, p3 and p4 are swapped so that p1 pairs with
            // p3 and p2 with p4. For example, l1 from (0,0) to (1000,0) and l2 from (1000,400) to
            // (0,400) give p3=(0,400) and p4=(1000,400).
            if (Math.Abs(Math.Abs(l1Angle - l2Angle) - Math.PI) < 0.1)
            {
                gPoint stp = p3;
                p3 = p4;
                p4 = stp;
            }
            // Rounds the width to two decimals by formatting and parsing in the same culture. In
            // the example above the width is 400.
            string strLen = p1.Distance2D(p3).ToString("0.00");
            double width = double.Parse(strLen);
            // In the example, the centre line runs from (0,200) to (1000,200).
            gPoint stP = new gPoint((p1.x + p3.x) / 2, (p1.y + p3.y) / 2, p1.z);
            gPoint digP = new gPoint((p2.x + p4.x) / 2, (p2.y + p4.y) / 2, p2.z);

            ptList.Add(stP);
            ptList.Add(digP);
            m_fgLocationCols.Add(ptList);
            m_fgContentCols.Add(txtString);
            m_fgWidthCols.Add(width);
        }


        /// <summary>
        /// Draws one pipe for each pair whose spec has a CompId in the grid. Pairs without one are
        /// skipped, and a single message is shown after the loop if any were skipped.
        /// </summary>
        private void DrawFG()
        {
            int i = 0;
            bool isFinished = true;
            string spec = "";
            progressBar.Maximum = m_fgLocationCols.Count;
            progressBar.Visible = true;
            foreach (gPoints gps in m_fgLocationCols)
            {
                spec = GetCompFromGridList(m_fgContentCols[i].ToString());
                if (spec == "")
                {
                    isFinished = false;
                }else
                {
                    // Passes the centre points, an empty string, the width and the CompId.
                    manualDrawSquaPipe.DrawSquaPipe(gps, "", (double)this.m_fgWidthCols[i], spec);
                }
                i++;
                progressBar.Value = i;
            }
            progressBar.Visible = false;
            if (!isFinished)
            {
                MessageBox.Show("只识别了部分构件！");
            }
        }
        /// <summary>
        /// Returns an empty string when no row matches or when the matching row's CompId is empty.
        /// </summary>
        private string GetCompFromGridList(string spec)
        {
            string tmpCompId = "";
            string tmpSpec = "";
            // Row 0 is the header. The match ignores case and surrounding spaces, as the list
            // does, and the first matching row wins.
            for(int i=1;i<m_vsfGrid.Rows.Count;i++)
            {
                tmpSpec = m_vsfGrid.GetDataString(i, "Spec");
                if (tmpSpec.ToUpper().Trim() == spec.ToUpper().Trim())
                {
                    tmpCompId = m_vsfGrid.GetDataString(i, "CompId");
                    break;
                }
            }
            return tmpCompId;
        }
        /// <summary>
        /// Drops a 2-unit perpendicular from p at the height of l's first vertex and intersects it
        /// with l, extended both ways. It returns the first intersection, or null if there is none.
        /// </summary>
        private gPoint GetVertPoint(gPoint p, BaseLine l)
        {
            gPoint p1 = l.VertexList[0];
            gPoint p2 = l.VertexList[1];
            gPoint vp2 = new gPoint(p.x ,p.y , p1.z);
            gPoint vp1 = vp2.Polar(p1.GetAngle(p2) + Math.PI / 2, 2);
            vdLine vl = new vdLine(vp2, vp1);
            gPoints cpts = new gPoints();

            if (!l.IntersectWith(vl, VdConstInters.VdIntExtendBoth, cpts))
            {
                return null;
            }
            else
            {
                double dis=p.Distance2D(cpts[0]);
                // The yellow marker is drawn only when the foot point is closer than m_maxSize.
                // The foot point is returned either way.
                if(dis<m_maxSize)
                InsertAidLine2(vp2,vp1);
                return cpts[0];
            }
        }
        //获取文本
        private string GetContent(BaseLine l)
        {
            // Returns the first text on contentLayerName inside a band m_txtdistance wide on each
            // side of the line. The text must run parallel or opposite to the line and pass
            // CheckContentVaild. If nothing qualifies, it returns an empty string.
            string txt = "";
            bool finished = false;
            // The aid line lies in the active drawing; its ends are carried back into the
            // reference drawing's coordinates before searching there.
            Matrix invMatrix = BKMatrix.GetInvertion();
            gPoint p1 = invMatrix.Transform(l.VertexList[0]);
            gPoint p2 = invMatrix.Transform(l.VertexList[1]);
            double radius = m_txtdistance;
            // The temporary selection is added to the reference document and removed again before
            // returning.
            vdSelection vds_pipe = pDoc.Selections.Add("RtmpSel");
            gPoints pt_reg = new gPoints();
            // Rectangle corners in the order p1 left, p1 right, p2 right, p2 left, each 200 units
            // off the line at the default setting.
            pt_reg.Add(p1.Polar(p1.GetAngle(p2) + Math.PI / 2, radius));
            pt_reg.Add(p1.Polar(p1.GetAngle(p2) + Math.PI / 2, -radius));
            pt_reg.Add(p2.Polar(p1.GetAngle(p2) + Math.PI / 2, -radius));
            pt_reg.Add(p2.Polar(p1.GetAngle(p2) + Math.PI / 2, radius));

            vds_pipe.RemoveAll();
            // Uses window selection, so which figures qualify depends on how winSelect treats
            // figures that cross the rectangle's edge.
            vds_pipe.Select(RenderSelect.SelectingMode.winSelect, pt_reg);
            pt_reg = null;            
            foreach (vdFigure vdf in vds_pipe)
            {
                // Only vdText and vdMText on the content layer can pass. Any other figure is
                // skipped.
                if (vdf.Layer.Name != contentLayerName) continue;
                
                if (vdf is vdText)
                {
                    if (!IsParal(p1, p2, (vdText)vdf))
                    {
                        continue;
                    }
                }
                else if (vdf is vdMText)
                {
                    if (!IsParal(p1, p2, (vdMText)vdf))
                    {
                        continue;
                    }
                }
                else
                {
                    continue;
                }

                if (vdf is vdText)
                {
                    vdText vdt = (vdText)vdf;
                    txt = vdt.TextString;
                }
                else if (vdf is vdMText)
                {
                    vdMText vdmt = (vdMText)vdf;
                    txt = vdmt.TextString;
                }
                else
                {
                    continue;
                }
                if (txt != "")
                {

                    // Text that is not a valid spec is skipped and the search goes on. An accepted
                    // text is returned as written, not normalised.
                    if (!CheckContentVaild(txt))
                    {
                        continue;
                    }
                     finished = true;
                    break;
                }
            }            
            pDoc.Selections.RemoveItem(vds_pipe);
            if (finished) return txt;
            return "";
        }
        /// <summary>
        /// Normalises the string first, then accepts two forms: an integer, a '*' and another
        /// integer, with the '*' after the first character; or 'φ' followed by an integer. For
        /// example, "500x320" becomes "500*320" and passes, "φ200" passes, and "*320" fails.
        /// </summary>
        private bool CheckContentVaild(string txtString)
        {
            bool bResult = false;

                txtString = txtString.Trim();
                txtString = ChangeVaildSpec(txtString);
                string tmpstr1;
                // Requires the '*' to be at index 1 or later. A string that starts with '*' falls
                // through and fails unless it starts with 'φ'.
                if (txtString.IndexOf("*") > 0)
                {
                    tmpstr1 = txtString.Substring(0, txtString.IndexOf("*"));
                    string tmpstr2 = txtString.Substring(txtString.IndexOf("*") + 1, txtString.Length - txtString.IndexOf("*") - 1);
                    if (IsInt(tmpstr1) && IsInt(tmpstr2))
                    {
                        bResult = true;
                    }
                }
                else if (txtString.StartsWith("φ") )
                {
                    tmpstr1 = txtString.Substring(txtString.IndexOf("φ") + 1, txtString.Length - txtString.IndexOf("φ") - 1);
                    if (IsInt(tmpstr1)) bResult = true;
                }
            return bResult;
        }
        /// <summary>
        /// Replaces X and x with '*' and Ø with φ. When a '*' follows at least one character, any
        /// "(h)" is removed from the right-hand part if that part ends with it, and the right part
        /// is trimmed. For example, "630X400 (h)" becomes "630*400".
        /// </summary>
        private string ChangeVaildSpec(string specStr)
        {
            string retStr = specStr.Replace  ("X","*");
            retStr = retStr.Replace("x", "*");
            retStr=retStr.Replace ("Ø","φ");
            retStr = retStr.Replace("φ", "φ");
            if(retStr.IndexOf("*")>0)
            {
                string s1=retStr.Substring(0,retStr.IndexOf("*"));
                string s2=retStr.Substring(retStr.IndexOf("*")+1,retStr.Length-retStr.IndexOf("*")-1);
                // Replace removes every "(h)" in the right-hand part, not only the one at the end.
                if(s2.EndsWith("(h)"))s2=s2.Replace("(h)","");
                retStr=s1+"*"+s2.Trim();
            }
            return retStr;
        }
        /// <summary>
        /// Uses int.TryParse with default settings, so surrounding spaces and a leading sign are
        /// accepted. For example, " 500" and "-5" pass, while "5.0" fails.
        /// </summary>
        private bool IsInt(string numStr)
        {
            int tmpInt;
            return int.TryParse(numStr, out tmpInt);
        }

    }
}
