/*
 * Reads the text and block figures of a base drawing, an external reference attached through an
 * insert of block "MYBLOCK", into rows of a grid, and lets the user pick text or block figures one
 * point at a time. GetZoneFigures finds that insert, takes a window from the user and maps it into
 * the reference document through the inverse of the insert matrix. It then keeps the visible
 * inserts and texts inside the window; SortFigures2 groups them into rows by Y and orders each row
 * by X, and ListFigures writes the rows out. GetTextFigures and GetBlockFigures loop on point
 * picks until cancel, highlighting each new pick and clearing every highlight on exit. SortFigures
 * and GetYIndex share dict, arrayY and arrayVdf to attach each text to an insert at about the same
 * height.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using WelmeDex;
using CGCLDataService;
using MiviTro.Geometry;
using MiviTro.Professional.Control;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;
using MiviTro.Actions;
using System.Collections.Generic;
using System.Drawing;
using MiviTro.Generics;

namespace PelteDor.Story
{
    public class CTuLiToBaseComp
    {
        MiviTroBaseControl vDraw;
        /// <summary>
        /// ECS matrix of the located base-drawing insert; GetZoneFigures sets it and inverts a copy
        /// to map user points into reference-document coordinates.
        /// </summary>
        Matrix BKMatrix;
        /// <summary>
        /// External reference document of the base-drawing insert; reset to null at the start of
        /// each GetZoneFigures call.
        /// </summary>
        vdDocument myDoc;
        /// <summary>
        /// Figures that lie inside the user window and also passed the type and visibility filter
        /// held in docFigureList.
        /// </summary>
        vdSelection zoneFigureList = new vdSelection();
        vdSelection docFigureList = new vdSelection();
        GCLDataSet userData;
        frmGetTuLiToBaseComp frmTuLiToBaseComp = null;
        /// <summary>
        /// Maps each insert found by SortFigures to its texts, keyed by the text's rounded midpoint
        /// X so they come out left to right.
        /// </summary>
        Dictionary<vdFigure, SortedDictionary<double, string>> dict = new Dictionary<vdFigure, SortedDictionary<double, string>>();

        /// <summary>
        /// Parallel lists: arrayY[i] is the rounded midpoint Y of the insert at arrayVdf[i], so an
        /// index from GetYIndex selects an insert.
        /// </summary>
        ArrayList arrayY = new ArrayList();
        ArrayList arrayVdf = new ArrayList();

        /// <summary>
        /// Only stores the control and data set; no drawing work happens until ShowForm or
        /// GetZoneFigures is called.
        /// </summary>
        public CTuLiToBaseComp(MiviTroBaseControl vdraw, GCLDataSet data)
        {
            vDraw = vdraw;
            userData = data;
        }

        #region 窗体
        /// <summary>
        /// Reuses one form instance, creating a new one only when none exists yet or the previous
        /// one was closed and disposed.
        /// </summary>
        public void ShowForm()
        {
            if (frmTuLiToBaseComp == null || frmTuLiToBaseComp.IsDisposed)
                frmTuLiToBaseComp = new frmGetTuLiToBaseComp(this,userData,vDraw);
            frmTuLiToBaseComp.Show();
        }
        #endregion

        #region 得到图签数据
        /// <summary>
        /// Fills the grid with the base-drawing figures inside a user window; the prompt or any
        /// cancel ends the call without touching the grid.
        /// </summary>
        public void GetZoneFigures(CGridBase grid)
        {
            vdBlock vB = null;
            myDoc = null;
            docFigureList.RemoveAll();
            zoneFigureList.RemoveAll();
            // The name test is case-insensitive through ToUpper; a MYBLOCK insert without an
            // external reference does not stop the search, so a later one can still supply myDoc.
            foreach (vdFigure vf in vDraw.ActiveDocument.ActiveLayOut.Entities)
            {
                if (vf is vdInsert)
                {
                    if (((vdInsert)vf).Block.Name.ToUpper() == "MYBLOCK")
                    {
                        vB = ((vdInsert)vf).Block;
                        myDoc = vB.ExternalReference;
                        BKMatrix = ((vdInsert)vf).ECSMatrix;
                        if (myDoc != null)
                            break;
                    }
                }
            }
            if (vB == null || myDoc == null)
            {
                MessageBox.Show("请导入底图！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            gPoint ip, ip2 = null;
            // First window corner; a null result means the user cancelled.
            ip = (gPoint)vDraw.ActiveDocument.ActionUtility.getUserPoint();
            if (ip == null) return;
            System.Drawing.Point iP1 = vDraw.ActiveDocument.ActiveActionRender.View2PixelI(ip);
            vdSelection tmpSel;
            StatusCode status;
            // Starts a rubber-band window at the first corner's pixel; on success the current
            // cursor position becomes the opposite corner.
            status = vDraw.ActiveDocument.ActionUtility.getUserStartWindowSelection(iP1, out tmpSel);
            if (status == StatusCode.Success)
            {
                ip2 = vDraw.ActiveDocument.CCS_CursorPos();
            }
            else
            {
                return;
            }
            // Candidate figures are only the visible inserts, texts and mtexts of the reference
            // document's active layout.
            foreach (vdFigure vf in myDoc.ActiveLayOut.Entities)
            {
                if ((vf is vdInsert || vf is vdText || vf is vdMText))
                {
                    if (vf.IsVisible())
                        docFigureList.AddItem(vf);

                }
            }
            if (docFigureList.Count == 0)
                return;
            gPoints pts = new gPoints();
            // Builds the four window corners from the two picks in either order. Example: ip
            // (0,10) and ip2 (5,0) give (5,10), (5,0), (0,0), (0,10).
            if (ip.y > ip2.y)
            {
                pts.Add(new gPoint(ip2.x, ip.y, 0));
                pts.Add(ip2);
                pts.Add(new gPoint(ip.x, ip2.y, 0));
                pts.Add(ip);
            }
            else
            {
                pts.Add(new gPoint(ip.x, ip2.y, 0));
                pts.Add(ip);
                pts.Add(new gPoint(ip2.x, ip.y, 0));
                pts.Add(ip2);
            }

            // A copy of BKMatrix is inverted so the stored matrix stays unchanged; the corners
            // move from drawing space into the reference document, where its entities live.
            Matrix invMatrix = new Matrix(BKMatrix);
            invMatrix.Invert();
            invMatrix.Transform(pts);
            // Temporary selection in the reference document; WindowInclusive keeps only figures
            // that lie fully inside the polygon.
            vdSelection docFigureInPickList = myDoc.Selections.Add("tmpSel");
            docFigureInPickList.Select(RenderSelect.SelectingMode.WindowInclusive, pts);
            if (docFigureInPickList.Count == 0)
                return;
            zoneFigureList.RemoveAll();
            // Keeps only window hits that are also in docFigureList, which drops hidden figures
            // and other entity types.
            for (int i = 0; i < docFigureInPickList.Count; i++)
            {
                vdFigure vfTmp = docFigureInPickList[i];
                if (!docFigureList.FindItem(vfTmp))
                    continue;
                zoneFigureList.AddItem(vfTmp);
            }
            // Empties the temporary selection and removes it from the reference document's
            // selections once the filtered copy exists.
            docFigureInPickList.RemoveAll();
            myDoc.Selections.RemoveItem(docFigureInPickList);
            ArrayList array = SortFigures2(zoneFigureList);
            ListFigures(grid, array);
        }



        //将矩形中的图元排序，按照坐标值的大小排序并分组，每一组放到一个行中显示
        private ArrayList SortFigures2(vdSelection vs)
        {
            double yalue = 0, xalue = 0;
            SortedDictionary<double, vdFigure> dictY = new SortedDictionary<double, vdFigure>();

            foreach (vdFigure vf in vs)
            {
                // Mid-point Y is rounded to three decimals so figures on the same text line share
                // one key; a second figure with the same key is moved up by 1.013, a third by a
                // further 1.105, and each later one by another 1.105 until the key is free.
                yalue = double.Parse(vf.BoundingBox.MidPoint.y.ToString("0.000"));
                if (dictY.ContainsKey(yalue))
                {
                    yalue += 1.013;
                }
                while (dictY.ContainsKey(yalue))
                {
                    yalue += 1.105;
                }
                dictY.Add(yalue, vf);
            }
            // Walks the Y keys in ascending order and starts a new row when a key is 50 or more
            // from the previous key, not from the first key of the row. Example: keys 0, 30, 70,
            // 200 give rows {0, 30, 70} and {200}. An empty selection returns an empty list.
            ArrayList ArraySort = new ArrayList();

            int i = 1;
            double y = 0;
            SortedDictionary<double, vdFigure> dictX = null;
            foreach (double ytmp in dictY.Keys)
            {
                yalue = ytmp;
                // X key is the figure's midpoint X rounded to three decimals, the same rounding
                // used for Y.
                xalue = double.Parse(dictY[yalue].BoundingBox.MidPoint.x.ToString("0.000"));
                if (i == 1)
                {
                    dictX = new SortedDictionary<double, vdFigure>();
                    dictX.Add(xalue, dictY[yalue]);
                    // With a single figure no later pass closes the row, so it is appended here.
                    if (dictY.Count == 1)
                        ArraySort.Add(dictX);
                    y = yalue;
                    i++;
                }
                else
                {
                    if (Math.Abs(y - yalue) < 50)
                    {
                        // X keys get the same bump as the Y keys (1.01, then 1.105 until the key
                        // is free).
                        if (dictX.ContainsKey(xalue))
                        {
                            xalue += 1.01;
                        }
                        while (dictX.ContainsKey(xalue))
                        {
                            xalue += 1.105;
                        }
                        dictX.Add(xalue, dictY[yalue]);

                    }
                    else
                    {
                        // The closed row is appended; the new row starts with this figure, and no
                        // bump is needed because its dictionary is empty.
                        ArraySort.Add(dictX);
                        dictX = new SortedDictionary<double, vdFigure>();
                        dictX.Add(xalue, dictY[yalue]);

                    }
                    // The last key closes whichever row is open, since no later key will append
                    // it.
                    if (i == dictY.Count)
                        ArraySort.Add(dictX);
                    y = yalue;
                    i++;
                }
            }
            return ArraySort;
        }
        /// <summary>
        /// Adds one grid row, 32 high, per group, writing texts in ascending X order.
        /// </summary>
        private void ListFigures(CGridBase grid, ArrayList array)
        {
            foreach (SortedDictionary<double, vdFigure> ListSorted in array)
            {
                grid.Rows.Count += 1;
                int index = grid.Rows.Count - 1;
                grid.Rows[index].Height = 32;
                int count = GetVdtxtCount(ListSorted);
                // The grid needs at least text count plus five columns; the extra ones go before
                // the last two columns at width 120. Example: 4 columns and 3 texts give num 4,
                // columns inserted at index 2, and widths set for columns 2 to 5.
                int num = count + 5 - grid.Cols.Count;
                if (num > 0)
                {
                    grid.Cols.InsertRange(grid.Cols.Count - 2, num);
                    for (int j = grid.Cols.Count - 2 - num; j < grid.Cols.Count - 2; j++)
                    {
                        grid.Cols[j].Width = 120;
                    }
                }

                // k is raised before each write, so the first text lands in column 3; an insert
                // only sets the "block" column to "vdInsert".
                int k = 2;
                string str = "";
                foreach (double y in ListSorted.Keys)
                {
                    double tmpy = (double)y;
                    vdFigure vf = ListSorted[tmpy];
                    if (vf is vdInsert)
                    {
                        grid.SetData(index, "block", "vdInsert");
                    }

                    if (vf is vdText || vf is vdMText)
                    {
                        if (vf is vdText)
                            str = ((vdText)vf).TextString;
                        else if (vf is vdMText)
                            str = ((vdMText)vf).TextString;
                        else
                            str = "";
                        k += 1;
                        grid.SetData(index, k, str);
                    }
                }
            }


        }

        /// <summary>
        /// Counts only texts and mtexts, matching the number of columns ListFigures fills from one
        /// row.
        /// </summary>
        private int GetVdtxtCount(SortedDictionary<double, vdFigure> dict)
        {
            int count = 0;
            vdFigure tmpVf = null;
            foreach (double yalue in dict.Keys)
            {
                double tmpy = (double)yalue;
                tmpVf = dict[tmpy];
                if (tmpVf is vdText || tmpVf is vdMText)
                {
                    count += 1;
                }
            }
            return count;

        }

        #endregion

        #region 把对象明细读到grid；左键选取对象，右键退出
        /// <summary>
        /// Collects text figures picked one point at a time until the pick returns Error or Cancel,
        /// and returns them in pick order.
        /// </summary>
        public ArrayList GetTextFigures()
        {
            ArrayList alVdf = new ArrayList();
            vdDocument vd = vDraw.ActiveDocument;
            gPoint vdpipe;
            StatusCode status;
            Matrix eMatrix;
            vdFigure vdfBlock;
            System.Drawing.Point iP1;
            int PickSize;
            vdFigure vf, vf2;
            try
            {
                while (true)
                {
                    status = vd.ActionUtility.getUserPoint(out vdpipe);

                    if (status == StatusCode.Error || status == StatusCode.Cancel)
                    {
                        break;
                    }
                    iP1 = vd.ActiveActionRender.View2PixelI(vdpipe);

                    PickSize = vd.ActionLayout.Render.GlobalProperties.PickSize;
                    // Finds the innermost entity at the pixel within the pick size, plus the
                    // entity that contains it.
                    vf = vd.ActionLayout.GetInnerEntityFromPoint(out eMatrix, out vdfBlock, iP1, PickSize, false);

                    if (vf != null)
                    {
                        // Picks outside an insert are ignored, and only texts or mtexts inside an
                        // insert are kept.
                        if (!(vdfBlock is vdInsert))
                        {
                            continue;
                        }

                        if (vf is vdText || vf is vdMText)
                        {
                            // A figure picked again is skipped, so each appears once and is
                            // highlighted once.
                            if (!alVdf.Contains(vf))
                            {

                                alVdf.Add(vf);
                                vf.HighLight = true;
                                vf.Update();
                                vd.Redraw(true);
                            }
                            else
                            {
                                continue;
                            }
                        }
                    }

                }
            }
            finally
            {
                // Runs even when the loop throws, so no figure stays highlighted after the call.
                foreach (object obj in alVdf)
                {
                    vf2 = (vdFigure)obj;
                    vf2.HighLight = false;
                    vf2.Update();
                }
                vd.Redraw(true);
            }
            return alVdf;
        }

        /// <summary>
        /// Collects inserts picked one point at a time until Error or Cancel; every insert under
        /// the point counts, not just the innermost entity.
        /// </summary>
        public ArrayList GetBlockFigures()
        {
            ArrayList alVdf = new ArrayList();

            gPoint vdpipe;
            vdFigure vf, ua;
            StatusCode status;

            vdArray<vdFigure> figList;
            vdArray<Matrix> matrList;
            vdFigure vdfBlock;

            try
            {

                while (true)
                {
                    status = vDraw.ActiveDocument.ActionUtility.getUserPoint(out vdpipe);
                    if (status == StatusCode.Error || status == StatusCode.Cancel)
                    {
                        break;
                    }
                    vDraw.ActiveDocument.ActiveLayOut.GetInnerEntitiesListFromPoint(null, vDraw.ActiveDocument.ActiveActionRender.View2PixelI(vdpipe), vDraw.ActiveDocument.ActiveLayOut.Render.GlobalProperties.PickSize, out figList, out matrList, false);

                    if (figList.Count == 0)
                        continue;
                    vf = figList[0];
                    foreach (vdFigure vf2 in figList)
                    {
                        vdfBlock = vf2;

                        if (vdfBlock is vdInsert)
                        {


                            // The base-drawing insert itself is never collected.
                            if (((vdInsert)vdfBlock).Block.Name.ToUpper() == "MYBLOCK")
                            {
                                continue;
                            }

                            if (!alVdf.Contains(vdfBlock))
                            {
                                alVdf.Add(vdfBlock);
                                vdfBlock.HighLight = true;
                                vdfBlock.Update();
                                vDraw.ActiveDocument.Redraw(true);
                            }
                        }


                    }
                }
            }
            finally
            {
                // Clears the highlight on every collected insert, even when the pick loop throws.
                foreach (object obj in alVdf)
                {
                    ua = obj as vdFigure;
                    ua.HighLight = false;
                    ua.Update();
                }
                vDraw.ActiveDocument.Redraw(true);
            }
            return alVdf;

        }
        #endregion

        #region MyIndex
        /// <summary>
        /// 以面板为单位，将图元按对象的坐标排序
        /// </summary>
        /// <param name="vs"></param>
        private void SortFigures(vdSelection vs)
        {
            dict.Clear();
            arrayVdf.Clear();
            arrayY.Clear();
            foreach (vdFigure vf in vs)
            {
                if (vf is vdInsert)
                {
                    if (!dict.ContainsKey(vf))
                    {
                        SortedDictionary<double, string> dictVdtxt = new SortedDictionary<double, string>();
                        double yvalue = double.Parse(((vdInsert)vf).BoundingBox.MidPoint.y.ToString("0.000"));
                        arrayY.Add(yvalue);
                        arrayVdf.Add(vf);
                        dict.Add(vf, dictVdtxt);
                    }
                }
            }
            foreach (vdFigure vf in vs)//将 属性值 存入dict
            {
                double hvalue = 0;//排序高度 y
                double lvalue = 0;//排序左坐标 x
                int a = 0;
                string str = "";
                if (vf is vdText || vf is vdMText)
                {
                    if (vf is vdText)
                    {
                        str = ((vdText)vf).TextString;
                        hvalue = double.Parse(((vdText)vf).TextBox.MidPoint.y.ToString("0.000"));
                        lvalue = double.Parse(((vdText)vf).TextBox.MidPoint.x.ToString("0.000"));
                    }
                    else if (vf is vdMText)
                    {
                        str = ((vdMText)vf).TextString;
                        hvalue = double.Parse(((vdMText)vf).BoundingBox.MidPoint.y.ToString("0.000"));
                        lvalue = double.Parse(((vdMText)vf).BoundingBox.MidPoint.x.ToString("0.000"));
                    }
                    a = GetYIndex(hvalue);
                    vdFigure vditem = (vdFigure)arrayVdf[a];
                    SortedDictionary<double, string> dictitem = dict[vditem];
                    if (!dictitem.ContainsKey(lvalue))
                        dict[vditem].Add(lvalue, str);
                }
            }
        }
        /// <summary>
        /// Returns the first insert index whose Y is within the tolerance of y, else 0. The
        /// tolerance is half the gap between the last two Y values when there are more than two,
        /// 200 with exactly two. Example: arrayY 100, 300, 500 gives tolerance 100, so y 320
        /// returns 1 and y 700 returns 0.
        /// </summary>
        private int GetYIndex(double y)
        {
            double value = 0.1;
            int index = 0;
            if (arrayY.Count == 1)
            {
                return index;
            }
            if (arrayY.Count > 2)
            {
                value = Math.Abs(double.Parse(arrayY[arrayY.Count - 1].ToString()) - double.Parse(arrayY[arrayY.Count - 2].ToString()));
                value /= 2;
            }
            else
            {
                value = 200;
            }

            double length = 0;
            for (int i = 0; i < arrayY.Count; i++)
            {
                length = double.Parse(arrayY[i].ToString()) - y;
                if (Math.Abs(length) < value)
                {
                    index = i;

                    break;
                }
            }
            return index;
        }
        /// <summary>
        /// 将界面单据中的vdInsert缩略图转为Image类型
        /// </summary>
        /// <param name="vdf">iPicture</param>
        /// <returns>image</returns>
        private Image SetBlockConverterImage(object vdf)
        {
            ImageConverter imageconverter = new ImageConverter();
            Image image = null;
            Size s = new Size(64, 64);
            image = imageconverter.IPictureToImage(vdf);
            return image;
        }
        #endregion


    }


    /// <summary>
    /// Derives from AxHost to use its protected static conversions between System.Drawing.Image and
    /// COM picture objects; the class id string is passed to the base constructor.
    /// </summary>
    public class ImageConverter : System.Windows.Forms.AxHost
    {
        public ImageConverter()
            : base("59EE46BA-677D-4d20-BF10-8D8067CB8B33")
        {
        }

        public object ImageToIpicture(System.Drawing.Image image)
        {
            return GetIPictureDispFromPicture(image);
        }

        public System.Drawing.Image IPictureToImage(object picture)
        {
            return GetPictureFromIPicture(picture);
        }
    }
}
