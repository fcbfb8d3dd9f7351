/*
 * Lets a user pick a block in the drawing view, finds every matching figure inside the externally
 * referenced drawing, highlights them and places point objects on them. GetFigureFromVDraw takes a
 * pick point, keeps the block inserts found under it, lets the user choose one when there are
 * several, and turns it into a unit-sized block through CreateBlockName. GetvdSelection and
 * GetInnerFigure then fill the shared GetFigArrayList pair, with figures in slot 0 and their
 * placing matrices in slot 1. GetInnerFiguresZone narrows that list to a dragged window, and
 * DrawPoint turns a hit into a point object using BlockName, bSize and the height combo. A single
 * yellow frame held in curRect is reused by SetHighLight and the MovePoint overloads and removed
 * by RemoveRect; BKMatrix must be set by GetvdSelection before SetHighLight, the one-argument
 * MovePoint or GetFiguresZone use it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

//******引用MiviTro******
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.Control;
//******引用MiviTro******

using MiviTro.Geometry;
using MiviTro.Actions;
using MiviTro.Generics;
using MiviTro.Render;
using System.Collections;

namespace PelteDor.Recognise
{
    /// <summary>
    /// 添加图形识别到图层
    /// </summary>
    public class PointRecognise
    {
        /// <summary>
        /// Its text gives the z height written onto every point placed by the bool-returning
        /// DrawPoint, read through PointHeight.
        /// </summary>
        public ComboBox CombHeight;
        public MiviTroBaseControl vPic;
        /// <summary>
        /// Empty text gives 0; any other text goes to Double.Parse, so text that is not a number
        /// throws FormatException when a point is drawn.
        /// </summary>
        private double PointHeight
        {
            get
            {
                if (CombHeight.Text == "")
                    return 0;
                else
                    return Double.Parse(CombHeight.Text.ToString());
            }
        }
        MiviTro.Professional.vdObjects.vdDocument Doc = null;

        /// <summary>
        /// GetFiguresZone keeps only selected entities that are also in this selection; RemoveRect
        /// empties it.
        /// </summary>
        vdSelection figures = new vdSelection();  //选择实体
        vdSelection sharpfigures = new vdSelection();  //选择实体

        MiviTro.Professional.vdObjects.vdDocument DocSharp = null;
        private frmRecogniseBlock frmp = null;
        MiviTroBaseControl vDraw = null;
        /// <summary>
        /// The one highlight frame on screen; null means no frame is shown, and it is created on
        /// first use by SetHighLight or MovePoint.
        /// </summary>
        public vdRect curRect = null;
        
        /// <summary>
        /// 识别出的块，通过矩阵变化到外部参照管理
        /// </summary>
        public Matrix BKMatrix = null;
        /// <summary>
        /// Two parallel lists: entry i of slot 0 is a matched figure and entry i of slot 1 is the
        /// matrix that places it in view coordinates. Every add writes both slots, so the indexes
        /// stay aligned. The same instance is returned to callers, so the next recognition clears
        /// what they hold.
        /// </summary>
        public ArrayList[] GetFigArrayList = new ArrayList[] { new ArrayList(), new ArrayList() };

        PelteDor.Story.ManualDrawEntity manualDrawEntity = null;
        /// <summary>
        /// Only stores the drawing control and the helper that builds point objects; nothing is
        /// read from the document here.
        /// </summary>
        public PointRecognise(MiviTro.Professional.Control.MiviTroBaseControl vdraw, PelteDor.Story.ManualDrawEntity mDraw)
        {
            vDraw = vdraw;
            manualDrawEntity = mDraw;
        }

        /// <summary>
        /// 当前Picture属性
        /// </summary>
        public CGCLDataService.GCLDataSet.UBaseDataRow CurRow
        {
            get
            {
                // Reads through manualDrawEntity, so the constructor's second argument must not be
                // null.
                return manualDrawEntity.CurRow;
            }
        }

        /// <summary>
        /// Reuses the open form and builds a new one only after it has been disposed, so closing
        /// the window and calling again works; the form is shown modeless.
        /// </summary>
        public frmRecogniseBlock Recognise()
        {
            if (frmp == null || frmp.IsDisposed)
                frmp = new frmRecogniseBlock(this, vDraw);
            frmp.Show();
            return frmp;
        }

        public ArrayList[] GetFigureFromVDraw()
        {
            // Reset first, so an aborted pick does not leave a matrix from an earlier recognition.
            BKMatrix = null;          
          
            GetFigArrayList[0].Clear();
            GetFigArrayList[1].Clear();

            gPoint pt;
            vdFigure vdf;
            // Waits for a click; any status other than Succeeded, such as a cancel, returns null
            // before the shared lists are filled.
            StatusCode stcode = vDraw.ActiveDocument.ActionUtility.getUserPoint(out pt);
            if (stcode != StatusCode.Succeeded)
                return null;

            vdArray<vdFigure> ObjectsArray;
            vdArray<Matrix> MatArray;
            // Collects every entity under the clicked pixel within the pick size, including ones
            // nested in inserts; MatArray[i] is the matrix that places ObjectsArray[i] in view
            // coordinates.
            this.vDraw.ActiveDocument.ActiveLayOut.GetInnerEntitiesListFromPoint
                (null,
                this.vDraw.ActiveDocument.ActiveActionRender.View2PixelI(pt),
                this.vDraw.ActiveDocument.ActiveLayOut.Render.GlobalProperties.PickSize,
                out ObjectsArray, out MatArray, false);


            if (ObjectsArray.Count == 0)
                return null;

            int i = -1;
            vdSelection selTmp = new vdSelection();

            string sAll = "";

            foreach (vdFigure vdf2 in ObjectsArray)
            {
                i++;
                // The last hit is always skipped, so a click that hits only one entity yields no
                // block and ends at the message below.
                if (i == ObjectsArray.Count - 1)    //去掉wall
                    continue;
                if (vdf2 is vdPoint)
                {
                    continue;
                }
                // A clone is moved into view placement so the chooser can show it in place without
                // moving the original.
                vdFigure vdf2clone = (vdFigure)vdf2.Clone(vDraw.ActiveDocument);
                vdf2clone.Transformby(MatArray[i]);
                if (vdf2clone is vdInsert)
                {
                    selTmp.AddItem(vdf2clone, false, vdSelection.AddItemCheck.Nochecking);
                    // sAll keeps the ObjectsArray index of each kept insert in the order they
                    // enter selTmp. For example, hits 0 line, 1 insert, 2 insert, 3 last give
                    // "1,2", and choosing the second list entry later yields index 2.
                    if (sAll == "")
                        sAll = i.ToString();
                    else
                        sAll = sAll + "," + i.ToString();
                }
            }
            if (selTmp == null || selTmp.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("请选择块！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return null;
            }
            int curSelIndex = 0;
            if (selTmp.Count > 1)
            {
                // More than one candidate asks the user to choose; Cancel returns null, otherwise
                // the chosen list position is read back from the form.
                frmFigureList frmt = new frmFigureList(this);
                frmt.InitFrm(selTmp);
                selTmp = null;
                if (frmt.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    frmt.Dispose();
                    return null;
                }
                curSelIndex = frmt.curSelIndex;
                frmt.Dispose();
            }
            else
            {
                curSelIndex = 0;
            }
            string[] sIndex = sAll.Split(',');
            int r = int.Parse(sIndex[curSelIndex]);
            // The original entity and its matrix are used from here on, not the clone shown in the
            // chooser.
            vdf = ObjectsArray[r];
            Matrix mt = MatArray[r];
            if (vdf is vdInsert)
            {
                BlockName = CreateBlockName(vdf as vdInsert, mt);
            }
            else
            {
                BlockName = "";
                bSize = 1;
            }

            // GetvdSelection runs first because it sets BKMatrix, which SetHighLight uses to place
            // the frame.
            GetvdSelection(vdf);
            SetHighLight(vdf);
            // The shared list is returned only when at least one match was found; otherwise the
            // caller gets null.
            if (GetFigArrayList[0].Count > 0)
                return GetFigArrayList;
            return null;
        }
        /// <summary>
        /// Name of the block made by CreateBlockName; empty means DrawPoint attaches no block to
        /// the point.
        /// </summary>
        public string BlockName = "";
        /// <summary>
        /// Half the 2D diagonal of the chosen block's bounding box in view coordinates, or 1 when
        /// no block was made; DrawPoint multiplies it by the insert's scale.
        /// </summary>
        public double bSize=1;
        /// <summary>
        /// 生成块，返回块名
        /// </summary>
        /// <param name="modal"></param>
        /// <returns></returns>
        private string CreateBlockName(vdInsert modal,Matrix bmat)
        {
            // A block-less insert returns an empty name, so later points get no block.
            if (modal.Block == null)
                return "";
            vdDocument doc=vDraw.ActiveDocument;
            doc.PointStyleMode = 0;
            vdEntities tmpEnts = new vdEntities();
            foreach (vdFigure item in modal.Block.Entities)
            {
                vdFigure newItem = (vdFigure)item.Clone(doc);
                newItem.Transformby(bmat);
                tmpEnts.AddItem(newItem);
            }


            Matrix saveMatrix = new Matrix();
            Box bBox = tmpEnts.GetBoundingBox(true,true);
            double n = bBox.MidPoint.Distance2D(bBox.Max);
            bSize = n;
            saveMatrix.ScaleMatrix(n, n, n);
            saveMatrix.TranslateMatrix(bBox.MidPoint);
            saveMatrix = saveMatrix.GetInvertion();

            string m1 = System.Guid.NewGuid().ToString();
            vdSelection secl = new vdSelection();

            foreach (vdFigure fg in tmpEnts)
            {
                fg.Transformby(saveMatrix);
                fg.PenColor.ColorFlag = (vdColor.ColorType)193;
                // Every copied entity is put on the layer named "0" of the active document before
                // the block is made.
                fg.Layer = doc.Layers.FindName("0");
            }

            secl.AddRange(tmpEnts, vdSelection.AddItemCheck.Nochecking);
            // Base point is the origin, which after normalisation is the centre of the figures, so
            // an insert of this block sits centred on its insertion point.
            doc.CommandAction.CmdMakeBlock(m1, new gPoint(), secl);
            return m1;
        }

        /// <summary>
        /// 获取全部识别点
        /// </summary>
        /// <param name="curvdf"></param>
        private void GetvdSelection(vdFigure curvdf)
        {
            // Takes the first insert in the action layout as the external reference. Its block's
            // referenced document is searched, and its ECS matrix becomes BKMatrix. With no
            // insert, it returns and the lists stay empty.
            vdDocument vdDrawDoc = null;
            foreach (vdFigure tmpVdf in this.vDraw.ActiveDocument.ActionLayout.Entities)
            {
                if (tmpVdf is vdInsert)
                {
                    vdDrawDoc = ((vdInsert)tmpVdf).Block.ExternalReference;
                    BKMatrix = ((vdInsert)tmpVdf).ECSMatrix;
                    break;
                }
            }
            if (vdDrawDoc == null)
                return;
            vdEntities ents = vdDrawDoc.ActiveLayOut.Entities;
            GetInnerFigure(curvdf, ents, BKMatrix);
        }

        /// <summary>
        /// 内嵌遍历
        /// </summary>
        /// <param name="curVdf"></param>
        /// <param name="curEntities"></param>
        /// <param name="curMatrix"></param>
        private void GetInnerFigure(vdFigure curVdf,vdEntities curEntities,Matrix curMatrix)
        {
            // Recursive search of an entity list. For a picked insert, a listed insert matches
            // when it uses the same block object and shows the same visible attribute text; an
            // insert of any other block is searched inside with its matrix composed. For other
            // picked figures, nested inserts are always searched, and plain figures are compared
            // by type, layer and geometry.
            if (curVdf is vdInsert)
            {
                //遍历子图形
                foreach (vdFigure tempVdf in curEntities)
                {
                    if (tempVdf is vdInsert)
                    {
                        Matrix tmpMat = ((vdInsert)tempVdf).ECSMatrix;
                        // The child's ECS matrix is combined with the placement of the list it
                        // sits in, so deeper levels reach view coordinates through every parent.
                        tmpMat *= curMatrix;
                        // The blocks are compared as the same object, not by name.
                        if (((vdInsert)tempVdf).Block == ((vdInsert)curVdf).Block)
                        {
                            vdAttribs tmp1 = ((vdInsert)tempVdf).Attributes;
                            vdAttribs tmp2 = ((vdInsert)(curVdf)).Attributes;

                            if (ChkBlockAttributs(tmp1, tmp2))
                            {
                                GetFigArrayList[0].Add(tempVdf);
                                // The stored matrix is the one for the containing list, since the
                                // figure's own coordinates are expressed in that list's space.
                                GetFigArrayList[1].Add(curMatrix);
                            }
                        }
                        else
                        {
                            vdBlock tmpB = ((vdInsert)tempVdf).Block;
                            vdEntities tmpEnt = tmpB.Entities;
                            GetInnerFigure(curVdf, tmpEnt, tmpMat);
                        }
                    }
                }
            }
            else
            {
                bool bl=false;
                foreach (vdFigure tempVdf in curEntities)
                {
                    if (tempVdf is vdInsert)
                    {
                        Matrix tmpMat = ((vdInsert)tempVdf).ECSMatrix;
                        tmpMat *= curMatrix;
                        vdBlock tmpB = ((vdInsert)tempVdf).Block;
                        vdEntities tmpEnt = tmpB.Entities;
                        GetInnerFigure(curVdf, tmpEnt, tmpMat);
                    }
                    else
                    {
                        // Type name and layer name must both match before any geometric test; all
                        // tests compare doubles with exact equality.
                        if (tempVdf._TypeName == curVdf._TypeName && tempVdf.Layer.Name == curVdf.Layer.Name)
                        {
                            switch (tempVdf._TypeName.ToUpper())
                            {
                                // An arc needs equal radius and equal length, so arcs of one
                                // radius with different sweeps are told apart.
                                case "VDARC":
                                    vdArc vdTempArc = (vdArc)tempVdf;
                                    vdArc vdCurArc = (vdArc)curVdf;
                                    if (vdTempArc.Radius == vdCurArc.Radius)
                                        bl = (vdTempArc.Length() == vdCurArc.Length());
                                    else
                                        bl = false;
                                    break;
                                case "VDLINE":
                                    vdLine vdTempLine = (vdLine)tempVdf;
                                    vdLine vdCurLine = (vdLine)curVdf;
                                    bl = (vdTempLine.Length() == vdCurLine.Length());
                                    break;
                                // A polyline must match in area and vertex count, and only then in
                                // length.
                                case "VDPOLYLINE":
                                    vdPolyline vdTempPoly = (vdPolyline)tempVdf;
                                    vdPolyline vdCurPoly = (vdPolyline)curVdf;

                                    if (vdTempPoly.Area() != vdCurPoly.Area() || vdTempPoly.VertexList.Count != vdCurPoly.VertexList.Count)
                                    {
                                        bl = false;
                                        break;
                                    }
                                    bl = (vdTempPoly.Length() == vdCurPoly.Length());



                                    break;
                                case "VDCIRCLE":
                                    vdCircle vdTempCircle = (vdCircle)tempVdf;
                                    vdCircle vdCurCircle = (vdCircle)curVdf;
                                    bl = (vdTempCircle.Radius == vdCurCircle.Radius);
                                    break;
                                case "VDRECT":
                                    vdRect vdTempRect = (vdRect)tempVdf;
                                    vdRect vdCurRect = (vdRect)curVdf;

                                    if (vdTempRect.Length() != vdCurRect.Length())
                                    {
                                        bl = false;
                                        break;
                                    }
                                    bl = (vdTempRect.Width == vdCurRect.Width);



                                    break;
                                case "VDPOLYHATCH":
                                    vdPolyhatch vdTempPolyH = (vdPolyhatch)tempVdf;
                                    vdPolyhatch vdCurPolyH = (vdPolyhatch)curVdf;
                                    break;
                                // Equal axes are not enough; the major angle must match too, so a
                                // rotated copy of an ellipse is not taken.
                                case "VDELLIPSE":
                                    vdEllipse vdTempEllipse = (vdEllipse)tempVdf;
                                    vdEllipse vdCurEllipse = (vdEllipse)curVdf;

                                    if (vdTempEllipse.MajorLength != vdCurEllipse.MajorLength || vdTempEllipse.MinorLength != vdCurEllipse.MinorLength)
                                    {
                                        bl = false;
                                        break;
                                    }
                                    bl = (vdTempEllipse.MajorAngle == vdCurEllipse.MajorAngle);

                                    break;
                                // A text matches only with the same string and the same style.
                                case "VDTEXT":
                                    vdText vdTempText = (vdText)tempVdf;
                                    vdText vdCurText = (vdText)curVdf;
                                    if (vdTempText.TextString != vdCurText.TextString)
                                    {
                                        bl = false;
                                        break;
                                    }
                                    bl = (vdTempText.Style == vdCurText.Style);
                                    break;
                            }
                            if (bl)
                            {
                                GetFigArrayList[0].Add(tempVdf);
                                GetFigArrayList[1].Add(curMatrix);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Joins the text of visible attributes with commas in collection order on each side and
        /// compares the trimmed results. Order therefore matters: "A","B" against "B","A" gives
        /// "A,B" versus "B,A", which is false. Two inserts with no visible attributes both give ""
        /// and match.
        /// </summary>
        private bool ChkBlockAttributs(vdAttribs vdDestin, vdAttribs vdSource)
        {
            string strDestin = "";
            string strSource = "";
            foreach (vdAttrib item in vdDestin)
            {
                if (!item.InVisibleMode)
                {
                    string strtmp = item.TextString.ToString();
                    if (strDestin == "")
                        strDestin = strtmp;
                    else
                        strDestin = strDestin + ","+strtmp;
                }
            }
            foreach (vdAttrib item1 in vdSource)
            {
                if (!item1.InVisibleMode)
                {
                    string strtmp1 = item1.TextString.ToString();
                    if (strSource == "")
                        strSource = strtmp1;
                    else
                        strSource = strSource + "," + strtmp1;
                }
            }

            if (strDestin.Trim() == strSource.Trim())
                return true;
            else
                return false;
        }

        /// <summary>
        /// 设置提醒框
        /// </summary>
        /// <param name="curInsert"></param>
        private void SetHighLight(vdFigure curInsert)
        {
            if (curInsert == null)
            {
                if (curRect != null)
                {
                    vDraw.ActiveDocument.ActiveLayOut.Entities.RemoveItem(curRect);
                    curRect = null;
                    vDraw.Redraw();
                }
                return;
            }


            if (curRect == null)
            {
                curRect = new vdRect();
                vDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(curRect);
                curRect.SetUnRegisterDocument(vDraw.ActiveDocument);
                curRect.InitializeProperties();
                curRect.setDocumentDefaults();
                // The user-to-world transform is applied only when the frame is first made; later
                // calls only set its corner and size.
                curRect.Transformby(vDraw.ActiveDocument.User2WorldMatrix);
            }
            Box curBox = new Box(curInsert.BoundingBox);
            curBox.TransformBy(BKMatrix);


            // LowerRight minus the width gives the lower-left corner: a box spanning x 2 to 7 and
            // y 1 to 4 gives (7,1) minus (5,0), that is (2,1).
            curRect.InsertionPoint = curBox.LowerRight - new gPoint(curBox.Width, 0, 0);
            curRect.Width = curBox.Width;
            curRect.Height = curBox.Height;
            curRect.PenColor = new MiviTro.Professional.vdObjects.vdColor(System.Drawing.Color.Yellow);
            curRect.Update();
            
            vDraw.Redraw();
        }

        /// <summary>
        /// Returns the named layer of the active document; with add true a missing layer is
        /// created, with add false the result may be null.
        /// </summary>
        private vdLayer FindLayerByName(string LayerName, bool add)
        {
            vdLayer thelayer = null;
            thelayer = vDraw.ActiveDocument.Layers.FindName(LayerName);
            if (add)
            {
                if (thelayer == null)
                {
                    thelayer = vDraw.ActiveDocument.Layers.Add(LayerName);
                }
            }
            return thelayer;
        }

        /// <summary>
        /// 在图形中画点
        /// </summary>
        /// <param name="refPoint"></param>
        public bool DrawPoint(vdFigure refPoint, Matrix bmat,bool rdraw)
        {
            bool bl = false;
            Box b1=new Box(refPoint.BoundingBox);
            b1.TransformBy(bmat);
            CFigureBase.PointClass newref = manualDrawEntity.DrawPointClass(b1.MidPoint);
            if (newref != null)
            {
                if (rdraw)
                {
                    if (BlockName != "")
                    {
                        newref.Radius = bSize * Math.Abs((refPoint as vdInsert).Xscale);
                        newref.BlockName = BlockName;
                        newref.Rotation = (refPoint as vdInsert).Rotation;
                    }
                }
                newref.Origin.z = PointHeight;
                newref.Update();
                bl = true;
            }
            return bl;
        }

        /// <summary>
        /// 在图形中删除点
        /// </summary>
        public void RemoweAll()
        {
            // Removes every entity of the active layout, not only drawn points, then redraws.
            vDraw.ActiveDocument.ActiveLayOut.Entities.RemoveAll();
            vDraw.Redraw();
        }

        /// <summary>
        /// 根据鼠标指定点，移动预览标示
        /// </summary>
        /// <param name="curinsert"></param>
        public void MovePoint(vdFigure curinsert)
        {
            if (curRect == null)
            {
                curRect = new vdRect();
                vDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(curRect);
                curRect.SetUnRegisterDocument(vDraw.ActiveDocument);
                curRect.InitializeProperties();
                curRect.setDocumentDefaults();
                curRect.Transformby(vDraw.ActiveDocument.User2WorldMatrix);
            }
            Box curBox = new Box(curinsert.BoundingBox);
            curBox.TransformBy(BKMatrix);


            curRect.InsertionPoint = curBox.LowerRight - new gPoint(curBox.Width, 0, 0);
            curRect.Width = curBox.Width;
            curRect.Height = curBox.Height;
            curRect.PenColor = new MiviTro.Professional.vdObjects.vdColor(System.Drawing.Color.Yellow);
            curRect.Update();
            vDraw.ActiveDocument.ViewCenter = curBox.MidPoint;
            vDraw.Redraw();
        }

        /// <summary>
        /// Uses the given matrix instead of BKMatrix, both for the box and for the first placement
        /// of a new frame.
        /// </summary>
        public void MovePoint(vdFigure curinsert,Matrix curmat)
        {
            if (curRect == null)
            {
                curRect = new vdRect();
                vDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(curRect);
                curRect.SetUnRegisterDocument(vDraw.ActiveDocument);
                curRect.InitializeProperties();
                curRect.setDocumentDefaults();
                curRect.Transformby(curmat);
            }
            Box curBox = new Box(curinsert.BoundingBox);
            curBox.TransformBy(curmat);


            curRect.InsertionPoint = curBox.LowerRight - new gPoint(curBox.Width, 0, 0);
            curRect.Width = curBox.Width;
            curRect.Height = curBox.Height;
            curRect.PenColor = new MiviTro.Professional.vdObjects.vdColor(System.Drawing.Color.Yellow);
            curRect.Update();
            vDraw.ActiveDocument.ViewCenter = curBox.MidPoint;
            vDraw.Redraw();
        }

        /// <summary>
        /// Empties the figures selection and takes the frame off the layout.
        /// </summary>
        public void RemoveRect()
        {
            figures.RemoveAll();
            if (curRect != null)
            {
                vDraw.ActiveDocument.ActiveLayOut.Entities.RemoveItem(curRect);
                curRect = null;
                vDraw.Redraw();
            }
        }

        /// <summary>
        /// 指定范围选择
        /// </summary>
        public ArrayList[] GetInnerFiguresZone()
        {
            vdFigure vdf;
            if (GetFigArrayList[0].Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("请先确定识别实体!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return null;
            }
            ArrayList[] result=new ArrayList[]{new ArrayList(),new ArrayList()};
            gPoint ptA, ptB;
                ptA = (gPoint)vDraw.ActiveDocument.ActionUtility.getUserPoint();
                // A null point means the user aborted, and nothing is returned.
                if (ptA == (gPoint)null)
                    return null;
                System.Drawing.Point pt1 = vDraw.ActiveDocument.ActiveActionRender.View2PixelI(ptA);
            vdSelection vdsel;
            if (vDraw.ActiveDocument.ActionUtility.getUserStartWindowSelection(pt1, out vdsel) == MiviTro.Actions.StatusCode.Succeeded)
            {
                    ptB = vDraw.ActiveDocument.CCS_CursorPos();
            }
            else
            {
                return null;
            }
            Box ChkBox;
            // The corners are passed in order of y, larger y first, to build the check box.
            if (ptA.y > ptB.y)
            {
                ChkBox = new Box(ptA, ptB);
            }
            else
            {
                ChkBox = new Box(ptB, ptA);
            }

            result = ChkInZone(ChkBox);
            return result;
        }

        /// <summary>
        /// 判断指定的范围检测符合条件的图形
        /// </summary>
        /// <param name="ZoneBox"></param>
        /// <returns></returns>
        private ArrayList[] ChkInZone(Box ZoneBox)
        {
            ArrayList[] result=new ArrayList[]{new ArrayList(),new ArrayList()};
            for (int i = 0; i < GetFigArrayList[0].Count; i++)
            {
                vdFigure vdf = (vdFigure)GetFigArrayList[0][i];
                Matrix mat = (Matrix)GetFigArrayList[1][i];
                Box tmpBox = new Box(vdf.BoundingBox);
                tmpBox.TransformBy(mat);
                if (ZoneBox.PointInBox(tmpBox.MidPoint))
                {
                    result[0].Add(vdf);
                    result[1].Add(mat);
                }
            }
            return result;
        }

        /// <summary>
        /// 指定范围选择
        /// </summary>
        public vdSelection GetFiguresZone()
        {
            vdFigure vdf;
            if (figures.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("请先确定识别实体!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return null;
            }
            vdSelection result = new vdSelection();
            gPoint ptA, ptB;
            ptA = (gPoint)vDraw.ActiveDocument.ActionUtility.getUserPoint();
            if (ptA == (gPoint)null)
                return null;
            System.Drawing.Point pt1 = vDraw.ActiveDocument.ActiveActionRender.View2PixelI(ptA);
            vdSelection vdsel;

            if (vDraw.ActiveDocument.ActionUtility.getUserStartWindowSelection(pt1, out vdsel) == MiviTro.Actions.StatusCode.Succeeded)
            {
                ptB = vDraw.ActiveDocument.CCS_CursorPos();
            }
            else
            {
                return null;
            }

            //==========双环的区域选择构建=========
            gPoints tmpPts = new gPoints();
            if (ptA.y > ptB.y)
            {
                tmpPts.Add(new gPoint(ptB.x, ptA.y));
                tmpPts.Add(ptB);
                tmpPts.Add(new gPoint(ptA.x, ptB.y));
                tmpPts.Add(ptA);
            }
            else
            {
                tmpPts.Add(new gPoint(ptA.x, ptB.y));
                tmpPts.Add(ptA);
                tmpPts.Add(new gPoint(ptB.x, ptA.y));
                tmpPts.Add(ptB);
            }
            // Works on a copy so BKMatrix itself is not inverted.
            Matrix tmpMarix = new Matrix(BKMatrix);
            tmpMarix.Invert();
            tmpMarix.Transform(tmpPts);


            if (Doc == null)
                return null;

            vdSelection trueSel = Doc.Selections.Add("tmpSel");

            trueSel.Select((RenderSelect.SelectingMode)5, tmpPts);

            if (trueSel.Count == 0)
                return null;

            if (figures.Count == 0)
                return null;

            vdFigure vf;
            // Walks backwards so removing an item does not shift entries not yet visited.
            for (int i4 = trueSel.Count - 1; i4 >= 0; i4--)
            {
                vf = trueSel[i4];
                if (!figures.FindItem(vf))
                    trueSel.RemoveItem(vf);
                else
                    result.AddItem(vf, true, vdSelection.AddItemCheck.Nochecking);
            }
            Doc.Selections.RemoveItem(trueSel);
            return result;
        }

        private frmSharpRecognise frmSharp = null;
        /// <summary>
        /// Same reuse rule as Recognise: a form is built again only after the previous one was
        /// disposed.
        /// </summary>
        public frmSharpRecognise SharpRecognise()
        {
            if (frmSharp == null || frmSharp.IsDisposed)
                frmSharp = new frmSharpRecognise(this, vDraw);
            frmSharp.Show();
            return frmSharp;
        }

        /// <summary>
        /// Plain placement through the helper; no height, block, radius or rotation is applied
        /// here.
        /// </summary>
        public CFigureBase.PointClass DrawPoint(gPoint refPoint)
        {
            return manualDrawEntity.DrawPointClass(refPoint);
        }

        /// <summary>
        /// The box is taken as already in view coordinates, so no matrix is applied before sizing
        /// the frame and centring the view.
        /// </summary>
        public void MovePoint(MiviTro.Geometry.Box box)
        {
            if (curRect == null)
            {
                curRect = new vdRect();
                vDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(curRect);
                curRect.SetUnRegisterDocument(vDraw.ActiveDocument);
                curRect.InitializeProperties();
                curRect.setDocumentDefaults();
                curRect.Transformby(vDraw.ActiveDocument.User2WorldMatrix);
            }
            curRect.InsertionPoint = box.LowerRight - new gPoint(box.Width, 0, 0);
            curRect.Width = box.Width;
            curRect.Height = box.Height;
            curRect.PenColor = new MiviTro.Professional.vdObjects.vdColor(System.Drawing.Color.Yellow);
            curRect.Update();
            vDraw.ActiveDocument.ViewCenter = box.MidPoint;
            vDraw.Redraw();
        }

        public void ShowText(string txt)
        {
            // The prompt is written only while a document is active.
            if (vDraw.ActiveDocument != null)
                vDraw.ActiveDocument.Prompt(txt);
        }
        public void DoCancel()
        {
            // Cancels the command action running on the active document, for example a pick that
            // is still waiting.
            vDraw.ActiveDocument.CommandAction.Cancel();
        }
    }
}
