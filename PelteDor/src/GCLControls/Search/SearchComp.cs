/*
 * Searches the active layout of the drawing control for figures of type BaseLine, PointClass or
 * Bridge that have a data row from PelteDor.CommonMethod.GetUBaseRow, then lists, highlights,
 * hides, shows and steps through them. Name searches fill ListvItem with one row per distinct name
 * plus a count, and clicking a row rebuilds FigureCols from that row's ID. The grid path fills
 * GridFigureCols by ID, centres the view on the first match and starts a 500 ms timer that blinks
 * those figures until CancelFind or the next grid search. FigureCols, GridFigureCols, GridVdfIndex
 * and pReSetFlag are shared state, so a list-building call must come before the calls that act on
 * its result.
 */
using System;
using System.Drawing;
using GarlaZa;
using MiviTro.Professional.Control;
using MiviTro.Professional.vdCollections;
using System.Windows.Forms;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdObjects;
using CGCLDataService;
using MiviTro.Geometry;
using CFigureBase;
namespace GCLControls.Search
{
    public class SearchComp
    {
        /// <summary>
        /// Figure last picked by the user in GetSearchName.
        /// </summary>
        private vdFigure CurFigure = null;
        private MiviTroBaseControl vDraw = null;
        /// <summary>
        /// The one search window; ShowSearchForm rebuilds it only when it is absent or already
        /// disposed.
        /// </summary>
        private FrmSearchEntity frmtmp = null;
        /// <summary>
        /// Write-only; the value is pushed into the search form every time ShowSearchForm runs.
        /// </summary>
        public string pSearchGJName
        {
            set { pSearchgjname = value; }
        }
        public string pSearchGJSysID
        {
            set { pSearchgjSysId = value; }
        }
        public GCLDataSet UserData
        {
            set { userDataSet = value; }
        }
        private string pSearchgjname = "";
        private string pSearchgjSysId = "";

        /// <summary>
        /// Must be assigned by the owner before any list-building call. Column 0 holds a name,
        /// sub-item 1 holds a count as text, and Tag holds the first UBaseDataRow added under that
        /// name.
        /// </summary>
        public ListView ListvItem;//检索出来的列表信息
        /// <summary>
        /// Must be assigned before GetSearchName, which writes the picked figure's name into it.
        /// </summary>
        public ComboBox combSearchName;//搜索的构件名称

        /// <summary>
        /// Blink timer for GridFigureCols; the constructor sets a 500 ms interval, and only
        /// GetGridEntitySelection enables it, after finding matches.
        /// </summary>
        System.Windows.Forms.Timer pTimer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Blink phase: true means the grid figures were last made visible, so the next tick hides
        /// them.
        /// </summary>
        bool pTimeEnable = false;
        /// <summary>
        /// Position in GridFigureCols of the figure now centred; -1 means there is no grid result,
        /// and then ShowLast and ShowNext do nothing.
        /// </summary>
        int GridVdfIndex = -1;

        /// <summary>
        /// True when the last GetEntitySelection or GetSysIDEntitySelection found figures;
        /// SetAllfigurehight acts only while it is true, and MoveFigure clears it.
        /// </summary>
        public bool pReSetFlag = false;

        private GCLDataSet userDataSet = null;
        /// <summary>
        /// Result of the list-driven searches; each of them clears and refills it, and
        /// SetAllfigurehight and SetVisible read it.
        /// </summary>
        private vdSelection FigureCols = new vdSelection();
        /// <summary>
        /// Result of the grid-driven search, read by the blink timer and by ShowLast and ShowNext.
        /// </summary>
        private vdSelection GridFigureCols = new vdSelection();
        public SearchComp(MiviTroBaseControl Draw)
        {
            vDraw = Draw;
            // The timer is wired here but left off; as a Windows Forms timer its ticks run on the
            // UI thread.
            pTimer.Interval = 500;
            pTimer.Enabled = false;
            pTimer.Tick += new EventHandler(pTimer_Tick);
        }

        public void ShowSearchForm()
        {
            // Reusing a live window keeps a single search form; a closed form is disposed and must
            // be rebuilt.
            if (frmtmp == null || frmtmp.IsDisposed)
                frmtmp = new FrmSearchEntity(this);
            // Both values are pushed on every show, including into a window that is already open.
            frmtmp.pSearchName = pSearchgjname;
            frmtmp.pSearchSysid = pSearchgjSysId;
            frmtmp.Show();
        }
        //获取检索构件的名称
        public void GetSearchName()
        {
            // Axis size is set to 0 while the user picks and is restored on every exit path,
            // including a failed pick and a figure with no data row.
            int oldrender = vDraw.ActiveDocument.ActiveLayOut.Render.GlobalProperties.AxisSize;
            vDraw.ActiveDocument.ActiveLayOut.Render.GlobalProperties.AxisSize = 0;
            vdFigure fg;
            gPoint pt;
            // Waits for an interactive pick; any status other than Success leaves combSearchName
            // unchanged.
            MiviTro.Actions.StatusCode state = vDraw.ActiveDocument.ActionUtility.getUserEntity(out fg, out pt);
            if (state != MiviTro.Actions.StatusCode.Success)
            {
                vDraw.ActiveDocument.ActiveLayOut.Render.GlobalProperties.AxisSize = oldrender;
                return;
            }
            else
            {
                SetCurFigureHight(false);
                // Figures of any other type are ignored, leaving combSearchName and CurFigure
                // unchanged.
                if (fg is BaseLine || fg is PointClass || fg is Bridge)
                {
                    GCLDataSet.UBaseDataRow baserow = GetUBaseRow(fg);
                    if (baserow == null)
                    {
                        vDraw.ActiveDocument.ActiveLayOut.Render.GlobalProperties.AxisSize = oldrender;
                        return;
                    }
                    combSearchName.Text = baserow.Name.ToString();
                    CurFigure = fg;
                    SetCurFigureHight(true);
                }
                vDraw.ActiveDocument.ActiveLayOut.Render.GlobalProperties.AxisSize = oldrender;
            }
        }
        //获取满足条件的构件列表
        public void GetEntityList(string searchname)
        {
            SetCurFigureHight(false);

            // Appends to ListvItem without clearing it, so calling this twice without clearing
            // doubles each count.
            foreach (vdFigure vdf in vDraw.ActiveDocument.ActiveLayOut.Entities)
            {
                if (vdf.Deleted)
                    continue;
                if (vdf is BaseLine || vdf is PointClass || vdf is Bridge)
                {
                    //数据库获取
                    GCLDataSet.UBaseDataRow baserow = GetUBaseRow(vdf);
                    if (baserow == null)
                        continue;
                    string gjname = baserow.Name.ToString();   

                    // Culture-sensitive prefix match: "KZ" matches "KZ1" and "KZ12" but not "1KZ".
                    if (gjname.StartsWith(searchname))
                    {
                        AddToListView(baserow);
                    }
                }
            }
        }
        //添加构件到检索列表中
        private void AddToListView(GCLDataSet.UBaseDataRow baseRow)
        {
            // Groups by name. A new name gets count 1 and keeps its row as Tag; a repeated name
            // only raises the count. For example, three figures named KZ1 give one item with count
            // 3, and later rows with that name but another ID are not kept.
            int index;            
            string name = baseRow.Name.ToString();
            index = GetNameIndex(name);
            ListViewItem comblistItem = null;
            if (index == -1)
            {
                comblistItem = this.ListvItem.Items.Add(name);
                comblistItem.SubItems.Add("1");
                comblistItem.Tag = baseRow;//id
            }
            else
            {
                comblistItem = ListvItem.Items[index];
                int tmpcount;
                string tmp = comblistItem.SubItems[1].Text.ToString();
                // int.Parse relies on sub-item 1 holding only the integer text this class writes
                // there.
                tmpcount = int.Parse(tmp) + 1;
                comblistItem.SubItems[1].Text = tmpcount.ToString();
            }
        }
        //判断相应构件名称是否存在
        private int GetNameIndex(string gjname)
        {
            // Linear, exact, case-sensitive search of item text; returns the first matching index,
            // or -1 if there is none.
            int index, count;
            int comboindex = -1;
            count = ListvItem.Items.Count;
            for (index = 0; index < count; index++)
            {
                string constr = ListvItem.Items[index].Text;
                if (constr == gjname)
                {
                    comboindex = index;
                    break;
                }
            }
            return comboindex;
        }
        private void SetCurFigureHight(bool HightFlag)
        {
        }
        //获取列表中点击的符号列表
        public vdSelection GetEntitySelection(int Index)
        {
            // Index must be a valid ListvItem position or the ListView indexer throws; the Tag set
            // by AddToListView supplies the ID to match.
            ListViewItem listitem = ListvItem.Items[Index];
            GCLDataSet.UBaseDataRow rowtmp = (GCLDataSet.UBaseDataRow)listitem.Tag;
            int id = rowtmp.ID;

            // Collects every live figure whose data row has the same ID, whatever name is shown in
            // the list.
            FigureCols.RemoveAll();
            foreach (vdFigure vdf in vDraw.ActiveDocument.ActiveLayOut.Entities)
            {
                if (vdf.Deleted)
                    continue;
                if (vdf is BaseLine || vdf is PointClass || vdf is Bridge)
                {
                    GCLDataSet.UBaseDataRow tmpRow = GetUBaseRow(vdf);
                    if (tmpRow == null)
                    {
                        continue;
                    }
                    int Selectid = tmpRow.ID;
                    if (Selectid == id)
                    {
                        FigureCols.AddItem(vdf, true, vdSelection.AddItemCheck.Nochecking);
                    }
                }
            }
            vDraw.ActiveDocument.Redraw(true);
            // Records whether SetAllfigurehight has a selection to act on.
            if (FigureCols.Count > 0)
                pReSetFlag = true;
            else
                pReSetFlag = false;

            return FigureCols;
        }
        //定位到符号位置
        public void MoveFigure(vdFigure lastfig, vdFigure curfig)
        {
            // The previous figure returns to layer colour before the current one turns yellow.
            // When the same figure is passed twice, as GetGridEntitySelection does, it ends up
            // yellow.
            lastfig.PenColor = new vdColor(vdColor.ColorType.ByLayer);
            lastfig.Update();
            curfig.PenColor = new vdColor(Color.Yellow);
            curfig.Update();
            // Only the view centre is set, to the bounding-box midpoint.
            Box bx = curfig.BoundingBox;
            vDraw.ActiveDocument.ViewCenter = bx.MidPoint;

            vDraw.ActiveDocument.Redraw(true);
            // Cleared so that, after navigation, SetAllfigurehight no longer touches FigureCols.
            pReSetFlag = false;
        }
        //设置所有物体高亮为否
        public void SetAllFigurehight()
        {
            // Unlike the searches, this loop also visits deleted figures.
            foreach (vdFigure vdf in vDraw.ActiveDocument.ActiveLayOut.Entities)
            {
                if (vdf is BaseLine || vdf is PointClass || vdf is Bridge)
                {
                    vdf.HighLight = false;
                }
            }
            vDraw.ActiveDocument.Redraw(true);
        }
        //设置fig中选定物体的高亮状态
        public void SetAllfigurehight(bool flag)
        {
            // Does nothing unless the last list selection found figures; no redraw is issued here.
            if (pReSetFlag == false)
                return;
            foreach (vdFigure vdf in FigureCols)
            {
                vdf.HighLight = flag;
            }
        }
        //设置选定物体的可见性
        public void SetVisible(bool flag)
        {
            // Acts on FigureCols from the last list search; with an empty selection only the
            // redraw happens.
            foreach (vdFigure vdf in FigureCols)
            {
                if (flag)
                    vdf.visibility = vdFigure.VisibilityEnum.Visible;
                else
                    vdf.visibility = vdFigure.VisibilityEnum.Invisible;
            }
            vDraw.ActiveDocument.Redraw(true);
        }
        //设置所有物体属性为随层颜色，可见性为真
        public void SetFiguresProp()
        {
            // Colour goes back to layer only for figures that have a data row, while visibility
            // becomes Visible for every figure of the three types.
            foreach (vdFigure vdf in vDraw.ActiveDocument.ActiveLayOut.Entities)
            {
                if (vdf is BaseLine || vdf is PointClass || vdf is Bridge)
                {
                    SetcurFigureColor(vdf);
                    SetcurFigureVisible(vdf);
                }
            }
            vDraw.ActiveDocument.Redraw(true);
        }
        //设置物体颜色为随层
        private void SetcurFigureColor(vdFigure curvdf)
        {
            GCLDataSet.UBaseDataRow baserow = GetUBaseRow(curvdf);
            if (baserow == null)
                return;
            curvdf.PenColor = new vdColor(vdColor.ColorType.ByLayer);
            curvdf.Update();
        }
        //设置物体可见性为true
        private void SetcurFigureVisible(vdFigure curvdf)
        {
            curvdf.visibility = vdFigure.VisibilityEnum.Visible;
            curvdf.Update();
        }
        void pTimer_Tick(object sender, EventArgs e)
        {
            if (GridFigureCols == null)
                return;
            // Toggling on each 500 ms tick shows the grid figures for half a second, then hides
            // them for half a second.
            if (GridFigureCols.Count > 0)
            {
                if (pTimeEnable)
                {
                    SetVisible2(false);
                    pTimeEnable = false;
                }
                else
                {
                    SetVisible2(true);
                    pTimeEnable = true;
                }
            }
        }
        //有grid控件上发起，获取定位信息
        public void GetGridEntitySelection(string compid)
        {
            // Resets the index and restores all figures first, so no earlier blink or colour
            // remains.
            GridVdfIndex = -1;
            SetFiguresProp();//还原全部图元

            // Stops any earlier blink; it restarts only if this search finds a match.
            pTimer.Enabled = false;
            GridFigureCols.RemoveAll();
            foreach (vdFigure vdf in vDraw.ActiveDocument.ActiveLayOut.Entities)
            {
                if (vdf.Deleted)
                    continue;
                if (vdf is BaseLine || vdf is PointClass || vdf is Bridge)
                {
                    GCLDataSet.UBaseDataRow tmpRow = GetUBaseRow(vdf);
                    if (tmpRow == null)
                    {
                        continue;
                    }
                    string Selectid = tmpRow.ID.ToString();
                    // compid is compared with the decimal text of the ID: ID 42 matches "42" but
                    // not "042".
                    if (Selectid == compid)
                    {
                        GridFigureCols.AddItem(vdf, true, vdSelection.AddItemCheck.Nochecking);
                    }
                }
            }
            if (GridFigureCols.Count > 0)
            {
                GridVdfIndex = 0;
                vdFigure vf = GridFigureCols[GridVdfIndex];
                // Passing the same figure for both arguments turns it yellow and centres it, with
                // no other figure to reset.
                MoveFigure(vf, vf);
                pTimer.Enabled = true;//开启定时器
            }
        }
        //设置vdf物体可见性
        private void SetVisible2(bool flag)
        {
            foreach (vdFigure vdf in GridFigureCols)
            {
                if (flag)
                    vdf.visibility = vdFigure.VisibilityEnum.Visible;
                else
                    vdf.visibility = vdFigure.VisibilityEnum.Invisible;
            }
            vDraw.ActiveDocument.Redraw(true);
        }
        //上一个
        public void ShowLast()
        {
            if (GridFigureCols == null)
                return;
            if (GridVdfIndex == -1)
                return;
            // The figure being left is passed to MoveFigure so that its colour returns to layer.
            vdFigure vdftmp = GridFigureCols[GridVdfIndex];
            // Wraps backwards: with 3 matches, index 0 moves to 2.
            if (GridVdfIndex == 0)
                GridVdfIndex = GridFigureCols.Count - 1;
            else
                GridVdfIndex--;
            vdFigure vdfresult = GridFigureCols[GridVdfIndex];
            MoveFigure(vdftmp, vdfresult);
        }
        //下一个
        public void ShowNext()
        {
            if (GridFigureCols == null)
                return;
            if (GridVdfIndex == -1)
                return;
            vdFigure vdftmp = GridFigureCols[GridVdfIndex];
            // Wraps forwards: with 3 matches, index 2 moves to 0.
            if (GridVdfIndex == GridFigureCols.Count-1)
                GridVdfIndex = 0;
            else
                GridVdfIndex++;
            vdFigure vdfresult = GridFigureCols[GridVdfIndex];
            MoveFigure(vdftmp, vdfresult);
        }
        //取消检索的结果，把所有信息还原
        public void CancelFind()
        {
            // Figures hidden by the last tick become visible again through SetFiguresProp.
            pTimer.Enabled = false;
            SetFiguresProp();
            // Index -1 disables ShowLast and ShowNext until the next grid search.
            GridVdfIndex = -1;
        }


        //获取满足条件的构件列表
        public vdSelection GetSysNoEntityList(string sysnoid)
        {
            // Clears FigureCols but not ListvItem, does not skip deleted figures, and leaves
            // pReSetFlag unchanged; matching figures go into both the list and FigureCols.
            FigureCols.RemoveAll();
            foreach (vdFigure vdf in vDraw.ActiveDocument.ActiveLayOut.Entities)
            {
                if (vdf is BaseLine || vdf is PointClass || vdf is Bridge)
                {
                    //数据库获取
                    GCLDataSet.UBaseDataRow baserow = GetUBaseRow(vdf);
                    if (baserow == null)
                        continue;
                   // Only figures with a data row reach this test, although the match itself uses
                   // the figure's own SysNo.
                   string  select_sysno = GetFigureSysNoID(vdf);                   

                    if (select_sysno == sysnoid)
                    {
                        AddToListView(baserow);
                        FigureCols.AddItem(vdf, true, vdSelection.AddItemCheck.Nochecking);
                    }
                }
            }
            return FigureCols;
        }
        //获取列表中点击的符号列表
        public vdSelection GetSysIDEntitySelection(int Index, string sysnoid)
        {
            ListViewItem listitem = ListvItem.Items[Index];
            GCLDataSet.UBaseDataRow rowtmp = (GCLDataSet.UBaseDataRow)listitem.Tag;
            int id = rowtmp.ID;

            // A figure is kept only if it has the clicked item's row ID and also the given SysNo.
            FigureCols.RemoveAll();
            foreach (vdFigure vdf in vDraw.ActiveDocument.ActiveLayOut.Entities)
            {
                if (vdf is BaseLine || vdf is PointClass || vdf is Bridge)
                {
                    GCLDataSet.UBaseDataRow tmpRow = GetUBaseRow(vdf);
                    if (tmpRow == null)
                    {
                        continue;
                    }
                    int Selectid = tmpRow.ID;
                    if (Selectid == id)
                    {
                        string select_sysno = GetFigureSysNoID(vdf);                 

                        if (select_sysno == sysnoid)
                        {
                            FigureCols.AddItem(vdf, true, vdSelection.AddItemCheck.Nochecking);
                        }

                    }
                }
            }
            vDraw.ActiveDocument.Redraw(true);
            if (FigureCols.Count > 0)
                pReSetFlag = true;
            else
                pReSetFlag = false;

            return FigureCols;
        }
        //只显示sysid对应的图元（sysid为gjopt的sysid）
        public void ShowSysNoEntity(string sysnoid)
        {
            string select_gjname;
            foreach (vdFigure vdf in vDraw.ActiveDocument.ActiveLayOut.Entities)
            {
                if (vdf is BaseLine || vdf is PointClass || vdf is Bridge)
                {                    
                    // Any exception here is swallowed: that figure keeps its previous visibility
                    // and the loop goes on.
                    try
                    {
                        select_gjname = GetFigureSysNoID(vdf);
                        
                        // Every figure whose SysNo text differs is hidden, even one without a data
                        // row; only equal text stays visible.
                        if (select_gjname != sysnoid)
                        {
                            vdf.visibility = vdFigure.VisibilityEnum.Invisible;
                        }
                        else
                        {                            
                            vdf.visibility = vdFigure.VisibilityEnum.Visible;                        
                        }
                    }
                    catch { }
                }
            }
            vDraw.ActiveDocument.Redraw(true);
        }

        //显示所有用户的构件
        public void ShowAllSysNoEntity()
        {
            foreach (vdFigure vdf in vDraw.ActiveDocument.ActiveLayOut.Entities)
            {
                if (vdf is BaseLine || vdf is PointClass || vdf is Bridge)
                {
                    try
                    {
                        vdf.visibility = vdFigure.VisibilityEnum.Visible;
                    }
                    catch { }
                }
            }
            vDraw.ActiveDocument.Redraw(true);
        }

        private GCLDataSet.UBaseDataRow GetUBaseRow(vdFigure vdf)
        {
            // Callers treat a null result as a figure to skip.
            return PelteDor.CommonMethod.GetUBaseRow(vdf);
        }
        private string GetFigureSysNoID(vdFigure vdf)
        {
            // For any other type this initial value is returned unchanged.
            string sysnoid = "";
            if (vdf is BaseLine)
            {
                sysnoid = ((BaseLine)vdf).SysNo.ToString();
            }
            else if (vdf is Bridge)
            {
                sysnoid = ((Bridge)vdf).SysNo.ToString();
            }
            else if (vdf is PointClass)
            {
                sysnoid = ((PointClass)vdf).SysNo.ToString();
            }
            return sysnoid;
        }

    }
}
