/*
 * Shows the parts of one component group as a two-level tree in gridProperty and keeps it in step
 * with the GCLDataSet rows behind it. Each Level 0 row holds a UCompGroupPropertyRow in UserData,
 * and each Level 1 child holds the name of the column it edits, so edits can be written back
 * through the parent. The CompGroup setter subscribes to the group's events: a change of current
 * group rebuilds the grid ordered by ordID, and a template add appends parts for a list of IDs.
 * Add, replace, delete and move actions change both the grid and the data rows, SetOrderID
 * rewrites ordID from sibling order, and UpdateGroupInPic runs CheckItemData before raising
 * OnUpdateGroupRedraw with the group ID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using CGCLDataService;
using WelmeDex;
using PelteDor.CompGroup;
using PelteDor.Component;

namespace PelteDor.CompGroup
{
    public partial class CCompGroupProperty : UserControl
    {

        /// <summary>
        /// Subscribers receive the group's ID as a string, taken from the UCompGroupRow behind
        /// compGroupNode in RedrawGroupItem.
        /// </summary>
        public delegate void UpdateGroupRedraw(string groupId);
        /// <summary>
        /// Handlers are stored in the private delegate g; RedrawGroupItem invokes g without a null
        /// check, so a handler must be attached before any path reaches UpdateGroupInPic with a
        /// passing check, or the call throws NullReferenceException.
        /// </summary>
        public event UpdateGroupRedraw OnUpdateGroupRedraw
        {
            add { g += value; }
            remove { g -= value; }
        }
        /// <summary>
        /// Caret-separated names of component properties left out of the description box.
        /// GetProperyDesc tests each name with IndexOf on this whole string, so a name matches if
        /// it appears anywhere inside it: "ppSize" matches, and so would any shorter name contained
        /// in the text, such as "Size".
        /// </summary>
        string PropertyCodes = "propLength^propLenExp^propEdit^propEditExp^ppLineWidth^ppSize^ppColor";
        UpdateGroupRedraw g =null;
        public CCompGroupProperty()
        {
            InitializeComponent();
            // Column 0 is a narrow 8-pixel column, column 1 holds the tree and part names (the
            // designer sets Tree.Column to 1), and column 2 holds the editable values.
            gridProperty.Rows.Count = 2;
            gridProperty.Cols.Count = 3;
            gridProperty.Cols[0].Width = 8;
        }
        private CCompGroup cCompGroup = null;
        /// <summary>
        /// Assigning the instance already held does nothing, so handlers are never attached twice;
        /// otherwise the old group's handlers are detached before the new group's are attached, so
        /// events from a previous group stop reaching this control.
        /// </summary>
        public CCompGroup CompGroup
        {
            get { return cCompGroup; }
            set
            {
                if (cCompGroup != value)
                {
                    if (cCompGroup != null)
                    {
                        // Removal with a new delegate works because delegate equality compares
                        // target and method, not instance identity.
                        cCompGroup.OnCurrentComponentGroupChanged -= new PelteDor.Component.CurrentComponentChanged(cCompGroup_OnCurrentComponentGroupChanged);
                        cCompGroup.OnAddTemplateGroup -= new CCompGroup.AddTemplateGroup(cCompGroup_OnAddTemplateGroup);
                    }
                    cCompGroup = value;
                    if (cCompGroup != null)
                    {
                        cCompGroup.OnCurrentComponentGroupChanged += new PelteDor.Component.CurrentComponentChanged(cCompGroup_OnCurrentComponentGroupChanged);
                        cCompGroup.OnAddTemplateGroup += new CCompGroup.AddTemplateGroup(cCompGroup_OnAddTemplateGroup);
                    }
                }
            }
        }
        /// <summary>
        /// 获取构件组属性数据,并将数据显示在构件组属性表格中
        /// </summary>
        TreeNode compGroupNode = null;
        /// <summary>
        /// Rebuilds the grid for the group held in curNode.Tag. It clears back to the header row,
        /// selects the group's UCompGroupPropertyRows sorted by ordID, and for each part adds a
        /// Level 0 name row and Level 1 property rows; which property rows appear depends on the
        /// first part's template shapeType and on the current part's own shapeType. A null node
        /// leaves only the header row and disables the toolbar and menu.
        /// </summary>
        void cCompGroup_OnCurrentComponentGroupChanged(TreeNode curNode)
        {
            // Kept for AddComp, AddCompDirect, ReplaceComp and RedrawGroupItem, which all read the
            // group row from this node's Tag.
            compGroupNode = curNode;
            // Setting Count to 1 removes every data row but keeps row 0, so row 1 is the first
            // part added below.
            gridProperty.Rows.Count = 1;
            gridProperty.Cols.Count = 3;
            if (curNode != null)
            {
                GCLDataSet.UCompGroupRow drCompGroup = curNode.Tag as GCLDataSet.UCompGroupRow;
                // The filter compares GroupID with the numeric ID and the sort by ordID gives the
                // order that SetOrderID last wrote; the result array is cast to the typed row
                // array.
                GCLDataSet.UCompGroupPropertyRow[] drCGPs = (drCompGroup.Table.DataSet as GCLDataSet).UCompGroupProperty.Select("GroupID=" + drCompGroup.ID, "ordID") as GCLDataSet.UCompGroupPropertyRow[];
                // Only a row with a base component can take the main slot: a skipped row leaves
                // isFirst true, so the next usable row becomes main.
                bool isFirst = true;
                int shapeType = 0;
                foreach (GCLDataSet.UCompGroupPropertyRow dr in drCGPs)
                {
                    GCLDataSet.UBaseDataRow drCOM = dr.UBaseDataRow;
                    // A relation whose component row is missing adds nothing to the grid, so it
                    // also gets no new ordID from SetOrderID.
                    if (drCOM == null) continue;
                    gridProperty.Rows.Count += 1;
                    // The "[主]" prefix is also read as a marker: gridProperty_BeforeEdit checks
                    // the parent's text with StartsWith("[主]") to choose the quantity choices.
                    gridProperty.SetData(gridProperty.Rows.Count - 1, 1, isFirst ? "[主]" + drCOM.Name : drCOM.Name);
                    // The relation row stored here is what DelComp deletes, SetOrderID renumbers,
                    // AfterEdit writes into and CheckItemData inspects.
                    gridProperty.Rows[gridProperty.Rows.Count - 1].UserData = dr;
                    gridProperty.Rows[gridProperty.Rows.Count - 1].IsNode = true;
                    gridProperty.Rows[gridProperty.Rows.Count - 1].Node.Level = 0;
                    if (!isFirst)
                    {
                        // RowQD and RowFB are named styles loaded from the grid's StyleInfo
                        // resource; the main part is drawn with RowFB and every other part with
                        // RowQD.
                        gridProperty.Rows[gridProperty.Rows.Count - 1].Style = gridProperty.Styles["RowQD"];
                    }
                    else
                    {
                        gridProperty.Rows[gridProperty.Rows.Count - 1].Style = gridProperty.Styles["RowFB"];
                    }
                    // Every part, main or not, gets a quantity child row.
                    gridProperty.Rows.Count += 1;
                    gridProperty.Rows[gridProperty.Rows.Count - 1].IsNode = true;
                    gridProperty.Rows[gridProperty.Rows.Count - 1].Node.Level = 1;
                    gridProperty.SetData(gridProperty.Rows.Count - 1, 1, "数量");
                    gridProperty.SetData(gridProperty.Rows.Count - 1, 2, dr.AMount);
                    // This string is a column name of UCompGroupPropertyRow; AfterEdit uses it as
                    // the column indexer key and BeforeEdit matches it in lower case.
                    gridProperty.Rows[gridProperty.Rows.Count - 1].UserData = "AMount";
                    // shn is the shape type of this part, while shapeType holds the shape type of
                    // the main part.
                    int shn = drCOM.CompTemplateRow.shapeType;
                    string code = drCOM.Code.ToString();
                    // The main part only fixes shapeType for the parts after it and gets no rows
                    // beyond its quantity.
                    if (isFirst)
                    {
                       
                        shapeType = shn;
                        isFirst = false;
                    }
                    else if (shapeType == 1)
                    {
                        // With a main part of shapeType 1, an attachment of shapeType 1 gets one
                        // 安装高度 row, and one of shapeType 2 gets start and end height rows plus,
                        // when IsAddYL passes, a reserved-length row. Any other combination of
                        // shape types gets only the quantity row.
                        if (shn == 1)
                        {
                            gridProperty.Rows.Count += 1;
                            gridProperty.Rows[gridProperty.Rows.Count - 1].IsNode = true;
                            gridProperty.Rows[gridProperty.Rows.Count - 1].Node.Level = 1;
                            gridProperty.SetData(gridProperty.Rows.Count - 1, 1, "安装高度");
                            gridProperty.SetData(gridProperty.Rows.Count - 1, 2, dr.Height);
                            gridProperty.Rows[gridProperty.Rows.Count - 1].UserData = "Height";
                        }
                        else if (shn == 2)
                        {
                            gridProperty.Rows.Count += 1;
                            gridProperty.Rows[gridProperty.Rows.Count - 1].IsNode = true;
                            gridProperty.Rows[gridProperty.Rows.Count - 1].Node.Level = 1;
                            gridProperty.SetData(gridProperty.Rows.Count - 1, 1, "起点标高(mm)");
                            gridProperty.SetData(gridProperty.Rows.Count - 1, 2, dr.Height);
                            gridProperty.Rows[gridProperty.Rows.Count - 1].UserData = "Height";
                            gridProperty.Rows.Count += 1;
                            gridProperty.Rows[gridProperty.Rows.Count - 1].IsNode = true;
                            gridProperty.Rows[gridProperty.Rows.Count - 1].Node.Level = 1;
                            gridProperty.SetData(gridProperty.Rows.Count - 1, 1, "终点标高(mm)");
                            gridProperty.SetData(gridProperty.Rows.Count - 1, 2, dr.EndHeight);
                            gridProperty.Rows[gridProperty.Rows.Count - 1].UserData = "EndHeight";
                            if (IsAddYL(code))  //只有电线支架需要增加一个预留长度属性,其他走线架之类的支架不需要
                            {
                                gridProperty.Rows.Count += 1;
                                gridProperty.Rows[gridProperty.Rows.Count - 1].IsNode = true;
                                gridProperty.Rows[gridProperty.Rows.Count - 1].Node.Level = 1;
                                gridProperty.SetData(gridProperty.Rows.Count - 1, 1, "预留长度(mm)");
                                gridProperty.SetData(gridProperty.Rows.Count - 1, 2, dr.YLLength);
                                gridProperty.Rows[gridProperty.Rows.Count - 1].UserData = "YLLength";
                            }
                        }
                    }
                    else if (shapeType == 2)
                    {
                        // With a main part of shapeType 2, an attachment of shapeType 1 gets 标高,
                        // 布置方式 and 重合处理 rows, while one of shapeType 2 gets only the
                        // reserved-length row and only when IsAddYL passes.
                        if (shn == 1)
                        {
                            gridProperty.Rows.Count += 1;
                            gridProperty.Rows[gridProperty.Rows.Count - 1].IsNode = true;
                            gridProperty.Rows[gridProperty.Rows.Count - 1].Node.Level = 1;
                            gridProperty.SetData(gridProperty.Rows.Count - 1, 1, "标高");
                            gridProperty.SetData(gridProperty.Rows.Count - 1, 2, dr.Height);
                            gridProperty.Rows[gridProperty.Rows.Count - 1].UserData = "Height";

                            gridProperty.Rows.Count += 1;
                            gridProperty.Rows[gridProperty.Rows.Count - 1].IsNode = true;
                            gridProperty.Rows[gridProperty.Rows.Count - 1].Node.Level = 1;
                            gridProperty.SetData(gridProperty.Rows.Count - 1, 1, "布置方式");
                            gridProperty.SetData(gridProperty.Rows.Count - 1, 2, dr.AddStyle);
                            gridProperty.Rows[gridProperty.Rows.Count - 1].UserData = "AddStyle";

                            gridProperty.Rows.Count += 1;
                            gridProperty.Rows[gridProperty.Rows.Count - 1].IsNode = true;
                            gridProperty.Rows[gridProperty.Rows.Count - 1].Node.Level = 1;
                            gridProperty.SetData(gridProperty.Rows.Count - 1, 1, "重合处理");
                            gridProperty.SetData(gridProperty.Rows.Count - 1, 2, dr.RepeatC);
                            gridProperty.Rows[gridProperty.Rows.Count - 1].UserData = "RepeatC";
                        }
                        else if (shn == 2)
                        {
                            if (IsAddYL(code))  //只有电线支架需要增加一个预留长度属性,其他走线架之类的支架不需要
                            {
                                gridProperty.Rows.Count += 1;
                                gridProperty.Rows[gridProperty.Rows.Count - 1].IsNode = true;
                                gridProperty.Rows[gridProperty.Rows.Count - 1].Node.Level = 1;
                                gridProperty.SetData(gridProperty.Rows.Count - 1, 1, "预留长度(mm)");
                                gridProperty.SetData(gridProperty.Rows.Count - 1, 2, dr.YLLength);
                                gridProperty.Rows[gridProperty.Rows.Count - 1].UserData = "YLLength";
                            }
                        }
                    }
                }
                // The toolbar is enabled whenever a group node is given, even if the group has no
                // parts.
                bar1.Enabled = true;
            }
            else
            {
                bar1.Enabled = false;
            }
            // The context menu is enabled or disabled as a whole to match the toolbar.
            contextMenuStrip1.Enabled = bar1.Enabled;
            // Going through -1 first makes the move to row 1 a real row change, because
            // gridProperty_AfterRowColChange returns when the row index is unchanged; this
            // refreshes the description and button states after every rebuild. With only the
            // header row, the selection stays at -1 and the description is cleared.
            gridProperty.Row = -1;
            if (gridProperty.Rows.Count > 1) gridProperty.Row = 1;
        }

        /// <summary>
        /// Appends the parts named in compIDList to the group held by curNode.
        /// </summary>
        void cCompGroup_OnAddTemplateGroup(TreeNode curNode, List<string> compIDList)
        {
            AddCompByTemplate(curNode, compIDList);
        }

        /// <summary>
        /// Sets the delete and move buttons from a state code: 1 disables all three (header or main
        /// part), 2 allows delete and move down but not up (the part right after the main part),
        /// and 3 allows all three. Any other value leaves the toolbar as it is but still copies its
        /// state to the menu. btnAdd is never changed here; mbtn_Add, which starts disabled, takes
        /// btnAdd's state on the first call.
        /// </summary>
        private void functionControl(int kind)
        {
            switch (kind)
            {
                case 1:
                    btnDel.Enabled = false;
                    btnUp.Enabled = false;
                    btnDown.Enabled = false;
                    break;
                case 2:
                    btnDel.Enabled = true;
                    btnUp.Enabled = false;
                    btnDown.Enabled = true;
                    break;
                case 3:
                    btnDel.Enabled = true;
                    btnUp.Enabled = true;
                    btnDown.Enabled = true;
                    break;
            }
            mbtn_Add.Enabled = btnAdd.Enabled;
            mbtn_Del.Enabled = btnDel.Enabled;
            mbtn_Up.Enabled = btnUp.Enabled;
            mbtn_Down.Enabled = btnDown.Enabled;
        }
        /// <summary>
        /// Modal add: opens frmComponentSelect in enumAddMode and, on OK, creates a relation row
        /// for the chosen component and appends its grid rows using the same shape-type rules as
        /// the rebuild. Cancelling changes nothing.
        /// </summary>
        private void AddComp()
        {
            if (compGroupNode == null) return;
            GCLDataSet.UCompGroupRow drCompGroup = compGroupNode.Tag as GCLDataSet.UCompGroupRow;
            GCLDataSet dataSet = drCompGroup.Table.DataSet as GCLDataSet;
            frmComponentSelect frmSel = new frmComponentSelect();
            frmSel.DataSet = dataSet;
            frmSel.FrmShowMode = frmComponentSelect.CompenntSelShowMode.enumAddMode;
            if (frmSel.ShowDialog() == DialogResult.OK)
            {
                GCLDataSet.UBaseDataRow drCOM = frmSel.SelectedComp;
                GCLDataSet.UCompGroupPropertyRow drRel = dataSet.UCompGroupProperty.NewUCompGroupPropertyRow();
                // The row joins the table before its fields are filled, so every assignment below
                // changes a row already in UCompGroupProperty.
                dataSet.UCompGroupProperty.Rows.Add(drRel);
                drRel.GroupID = drCompGroup.ID;
                drRel.CompID = drCOM.ID;
                drRel.Selected = true;
                // Values are stored as strings; these defaults stand for the main part and for
                // combinations with no special case, and are overwritten below for attachments.
                drRel.AMount = "1";
                drRel.Height = "0";
                drRel.EndHeight = "0";
                drRel.YLLength = "0";
                drRel.AddStyle = "";
                drRel.RepeatC = "";

                bool isMain = true;
                int shapeType = 0;
                // A grid holding only the header row means the new component becomes the main part
                // and its own shape type decides; otherwise the main part's shape type is read
                // from the relation row on row 1.
                if (gridProperty.Rows.Count == 1)
                {
                    isMain = true; //为第一个构件
                    shapeType = drCOM.CompTemplateRow.shapeType;
                }
                else
                {
                    isMain = false;
                    GCLDataSet.UCompGroupPropertyRow drCGP = gridProperty.Rows[1].UserData as GCLDataSet.UCompGroupPropertyRow;
                    shapeType = drCGP.UBaseDataRow.CompTemplateRow.shapeType;
                }

                gridProperty.Rows.Count += 1;
                gridProperty.SetData(gridProperty.Rows.Count - 1, 1, isMain ? "[主]" + drCOM.Name : drCOM.Name);
                gridProperty.Rows[gridProperty.Rows.Count - 1].UserData = drRel;
                gridProperty.Rows[gridProperty.Rows.Count - 1].IsNode = true;
                gridProperty.Rows[gridProperty.Rows.Count - 1].Node.Level = 0;
                if (!isMain)
                {
                    gridProperty.Rows[gridProperty.Rows.Count - 1].Style = gridProperty.Styles["RowQD"];
                }
                else
                {
                    gridProperty.Rows[gridProperty.Rows.Count - 1].Style = gridProperty.Styles["RowFB"];
                }

                drRel.AMount = "1";
                gridProperty.Rows.Count += 1;
                gridProperty.Rows[gridProperty.Rows.Count - 1].IsNode = true;
                gridProperty.Rows[gridProperty.Rows.Count - 1].Node.Level = 1;

                gridProperty.SetData(gridProperty.Rows.Count - 1, 1, "数量");
                gridProperty.SetData(gridProperty.Rows.Count - 1, 2, drRel.AMount);
                gridProperty.Rows[gridProperty.Rows.Count - 1].UserData = "AMount";

                int shn = drCOM.CompTemplateRow.shapeType;
                string code = drCOM.Code.ToString();
                // A new main part keeps the "0" defaults and shows only its quantity row.
                if (isMain)
                {

                }
                else if (shapeType == 1)
                {
                    // Attachment defaults for a main part of shapeType 1: a shapeType 1 part
                    // follows the main part's height ("依主构件"), while a shapeType 2 part runs from
                    // "本层底" to "本层顶". The three-argument AddComp uses "0" and "层高" for the latter
                    // case instead.
                    if (shn == 1)
                    {
                        drRel.Height = "依主构件";
                        gridProperty.Rows.Count += 1;
                        gridProperty.Rows[gridProperty.Rows.Count - 1].IsNode = true;
                        gridProperty.Rows[gridProperty.Rows.Count - 1].Node.Level = 1;
                        gridProperty.SetData(gridProperty.Rows.Count - 1, 1, "安装高度");
                        gridProperty.SetData(gridProperty.Rows.Count - 1, 2, drRel.Height);
                        gridProperty.Rows[gridProperty.Rows.Count - 1].UserData = "Height";
                    }
                    else if (shn == 2)
                    {
                        drRel.Height = "本层底";
                        drRel.EndHeight = "本层顶";
                        drRel.YLLength = "0";
                        gridProperty.Rows.Count += 1;
                        gridProperty.Rows[gridProperty.Rows.Count - 1].IsNode = true;
                        gridProperty.Rows[gridProperty.Rows.Count - 1].Node.Level = 1;
                        gridProperty.SetData(gridProperty.Rows.Count - 1, 1, "起点标高(mm)");
                        gridProperty.SetData(gridProperty.Rows.Count - 1, 2, drRel.Height);
                        gridProperty.Rows[gridProperty.Rows.Count - 1].UserData = "Height";

                        gridProperty.Rows.Count += 1;
                        gridProperty.Rows[gridProperty.Rows.Count - 1].IsNode = true;
                        gridProperty.Rows[gridProperty.Rows.Count - 1].Node.Level = 1;
                        gridProperty.SetData(gridProperty.Rows.Count - 1, 1, "终点标高(mm)");
                        gridProperty.SetData(gridProperty.Rows.Count - 1, 2, drRel.EndHeight);
                        gridProperty.Rows[gridProperty.Rows.Count - 1].UserData = "EndHeight";
                        if (IsAddYL(code))  //只有电线支架需要增加一个预留长度属性,其他走线架之类的支架不需要
                        {
                            gridProperty.Rows.Count += 1;
                            gridProperty.Rows[gridProperty.Rows.Count - 1].IsNode = true;
                            gridProperty.Rows[gridProperty.Rows.Count - 1].Node.Level = 1;
                            gridProperty.SetData(gridProperty.Rows.Count - 1, 1, "预留长度(mm)");
                            gridProperty.SetData(gridProperty.Rows.Count - 1, 2, drRel.YLLength);
                            gridProperty.Rows[gridProperty.Rows.Count - 1].UserData = "YLLength";
                        }
                    }
                }
                else if (shapeType == 2)
                {
                    // Attachment defaults for a main part of shapeType 2: a shapeType 1 part gets
                    // an automatic height, endpoint placement and automatic removal of overlaps.
                    if (shn == 1)
                    {
                        drRel.Height = "自动计算";
                        drRel.AddStyle = "端点布置";
                        drRel.RepeatC = "自动剔除";

                        gridProperty.Rows.Count += 1;
                        gridProperty.Rows[gridProperty.Rows.Count - 1].IsNode = true;
                        gridProperty.Rows[gridProperty.Rows.Count - 1].Node.Level = 1;
                        gridProperty.SetData(gridProperty.Rows.Count - 1, 1, "标高");
                        gridProperty.SetData(gridProperty.Rows.Count - 1, 2, drRel.Height);
                        gridProperty.Rows[gridProperty.Rows.Count - 1].UserData = "Height";

                        gridProperty.Rows.Count += 1;
                        gridProperty.Rows[gridProperty.Rows.Count - 1].IsNode = true;
                        gridProperty.Rows[gridProperty.Rows.Count - 1].Node.Level = 1;
                        gridProperty.SetData(gridProperty.Rows.Count - 1, 1, "布置方式");
                        gridProperty.SetData(gridProperty.Rows.Count - 1, 2, drRel.AddStyle);
                        gridProperty.Rows[gridProperty.Rows.Count - 1].UserData = "AddStyle";

                        gridProperty.Rows.Count += 1;
                        gridProperty.Rows[gridProperty.Rows.Count - 1].IsNode = true;
                        gridProperty.Rows[gridProperty.Rows.Count - 1].Node.Level = 1;
                        gridProperty.SetData(gridProperty.Rows.Count - 1, 1, "重合处理");
                        gridProperty.SetData(gridProperty.Rows.Count - 1, 2, drRel.RepeatC);
                        gridProperty.Rows[gridProperty.Rows.Count - 1].UserData = "RepeatC";
                    }
                    else if (shn == 2)
                    {
                        if (IsAddYL(code))  //只有电线支架需要增加一个预留长度属性,其他走线架之类的支架不需要
                        {
                            // Only parts passing IsAddYL get an automatic reserved length; others
                            // keep "0" and show no row for it.
                            drRel.YLLength = "自动计算";
                            gridProperty.Rows.Count += 1;
                            gridProperty.Rows[gridProperty.Rows.Count - 1].IsNode = true;
                            gridProperty.Rows[gridProperty.Rows.Count - 1].Node.Level = 1;
                            gridProperty.SetData(gridProperty.Rows.Count - 1, 1, "预留长度(mm)");
                            gridProperty.SetData(gridProperty.Rows.Count - 1, 2, drRel.YLLength);
                            gridProperty.Rows[gridProperty.Rows.Count - 1].UserData = "YLLength";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the part owning rowIndex. Indexes 1 and below return at once, which covers the
        /// header, the main part and an empty selection (-1). A child row is lifted to its parent,
        /// and if that parent is row 1 nothing happens. DataRow.Delete marks the relation row
        /// Deleted, or detaches it if it was only Added, and RemoveNode drops the part's row
        /// together with its children from the grid.
        /// </summary>
        private void DelComp(int rowIndex)
        {
            if (rowIndex <= 1) return;
            C1.Win.C1FlexGrid.Node nd = gridProperty.Rows[rowIndex].Node;
            if (nd.Level != 0) nd = nd.GetNode(C1.Win.C1FlexGrid.NodeTypeEnum.Parent);
            if (nd.Row.Index == 1) return; //主构件不可删除
            ((GCLDataSet.UCompGroupPropertyRow)nd.Row.UserData).Delete();
            nd.RemoveNode();
        }

        /// <summary>
        /// Adding goes through the modeless selection form, not the modal AddComp.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            AddCompDirect();
        }

        /// <summary>
        /// Public entry that runs the same check-and-redraw as the update button.
        /// </summary>
        public void AfterAddComp()
        {
            UpdateGroupInPic();
        }

          
        /// <summary>
        /// One selection form is kept and reused; a new one is created only when none exists or the
        /// last one was disposed.
        /// </summary>
        frmComponentSelect frmComponentSelect;
        /// <summary>
        /// Opens the selection form modelessly in enumContinuteAddMode and returns at once, adding
        /// no rows itself. The form is given the data set, the grid, the group and this control, so
        /// it works on them directly while it stays open. cCompGroup must be set, since its Major
        /// is read here.
        /// </summary>
        private void AddCompDirect()
        {
            if (compGroupNode == null) return;
            GCLDataSet.UCompGroupRow drCompGroup = compGroupNode.Tag as GCLDataSet.UCompGroupRow;
            GCLDataSet dataSet = drCompGroup.Table.DataSet as GCLDataSet;
            if (this.frmComponentSelect == null || this.frmComponentSelect.IsDisposed)
                this.frmComponentSelect = new frmComponentSelect();
            this.frmComponentSelect.Major = cCompGroup.Major;
            this.frmComponentSelect.DataSet = dataSet;
            this.frmComponentSelect.Grid = gridProperty;
            this.frmComponentSelect.FrmShowMode = frmComponentSelect.CompenntSelShowMode.enumContinuteAddMode;
            this.frmComponentSelect.CompGroup = cCompGroup;
            this.frmComponentSelect.CompGroupProp = this;
            this.frmComponentSelect.Show();
        }

        /// <summary>
        /// Renumbering follows the delete so ordID stays contiguous: main 1, A 2, B 3 becomes main
        /// 1, B 2 after A is removed. The redraw runs even when DelComp returned without deleting.
        /// </summary>
        private void btnDel_Click(object sender, EventArgs e)
        {
            DelComp(gridProperty.Row);
            SetOrderID();
            UpdateGroupInPic();
            
                       
        }

        /// <summary>
        /// Writes an edited value from column 2 back into the data set. Rows 1 and below return
        /// without a redraw; a Level 0 edit changes no data but still triggers a redraw. For a
        /// Level 1 row the child's UserData names the column: editing the 终点标高 row to "层高" sets the
        /// parent relation row's EndHeight to "层高".
        /// </summary>
        private void gridProperty_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            if (e.Row <= 1) return; //主构部品是不让修改数量的
            if (e.Col != 2) return;
            if (gridProperty.Rows[e.Row].Node.Level == 0)
            {
            }
            else
            {
                C1.Win.C1FlexGrid.Node nd = gridProperty.Rows[e.Row].Node.GetNode(C1.Win.C1FlexGrid.NodeTypeEnum.Parent);
                if (nd != null)
                {
                    // The field name comes from the child row, and the grid text is stored as a
                    // string, matching how the rows were filled.
                    string field = gridProperty.Rows[e.Row].UserData as string;
                    (nd.Row.UserData as GCLDataSet.UCompGroupPropertyRow)[field] = gridProperty.GetDataString(e.Row, e.Col);
                }
            }
            UpdateGroupInPic();
        }

        /// <summary>
        /// Sets the drop-down choices for column 2 just before an edit, based on the property the
        /// child row stands for. Level 0 rows and rows without a node get no list.
        /// </summary>
        private void gridProperty_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            C1.Win.C1FlexGrid.Node nd = gridProperty.Rows[e.Row].Node;
            if (nd != null && nd.Level == 1)
            {
                C1.Win.C1FlexGrid.Node ndP = nd.GetNode(C1.Win.C1FlexGrid.NodeTypeEnum.Parent);
                // The parent's name text tells whether this child belongs to the main part,
                // through the "[主]" prefix.
                string isM = gridProperty.GetDataString(ndP.Row.Index, 1);
                string field = gridProperty.Rows[e.Row].UserData as string;
                // Level 1 rows carry their field name as a string, and the lower-cased name
                // matches the cases below.
                switch (field.ToLower())
                {
                    case "amount":
                        // The main part's quantity is offered only "1", while attachments may also
                        // follow the main part's quantity.
                        if (isM.StartsWith("[主]"))
                        {
                            gridProperty.Cols[2].ComboList = "|1";
                        }
                        else
                        {
                            gridProperty.Cols[2].ComboList = "|主构件数量|1";
                        }
                        break;
                    case "height":
                            gridProperty.Cols[2].ComboList =  "|0|自动计算";
                        break;
                    case "endheight":
                        gridProperty.Cols[2].ComboList = "|0|层高|自动计算";
                        break;
                    case "yllength":
                        gridProperty.Cols[2].ComboList =   "|0|自动计算";
                        break;
                    case "addstyle":
                        gridProperty.Cols[2].ComboList =  "|端点布置|起点布置|终点布置";
                        break;
                    case "repeatc":
                        gridProperty.Cols[2].ComboList =   "|自动剔除|不处理";
                        break;                    
                    default:
                        gridProperty.Cols[2].ComboList = "";
                        break;
                }
            }
            else
            {
                gridProperty.Cols[2].ComboList = ""; //属性设置为不可更改
            }
            
        }

        /// <summary>
        /// Moves the selected part, or the part owning the selected child, one place up among the
        /// top-level nodes and renumbers ordID. It reads gridProperty.Row directly and relies on
        /// functionControl having disabled the button when no movable part is selected.
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            C1.Win.C1FlexGrid.Node nd = gridProperty.Rows[gridProperty.Row].Node;
            if (nd.Level == 1)
            {
                nd = nd.GetNode(C1.Win.C1FlexGrid.NodeTypeEnum.Parent);
            }
            if (nd == null) return;
            // Moving a node carries its child property rows with it.
            nd.Move(C1.Win.C1FlexGrid.NodeMoveEnum.MoveUp);
            SetOrderID();
        }

        /// <summary>
        /// Same as btnUp_Click but one place down; the button is left enabled for the last part,
        /// where the move has no sibling to pass.
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            C1.Win.C1FlexGrid.Node nd = gridProperty.Rows[gridProperty.Row].Node;
            if (nd.Level == 1)
            {
                nd = nd.GetNode(C1.Win.C1FlexGrid.NodeTypeEnum.Parent);
            }
            if (nd == null) return;
            nd.Move(C1.Win.C1FlexGrid.NodeMoveEnum.MoveDown);
            SetOrderID();
        }

        /// <summary>
        /// Walks the top-level nodes from row 1 through NextSibling, giving them ordID 1, 2, 3 in
        /// grid order. After moving B above A, the parts main, B, A get 1, 2, 3, so the next
        /// rebuild, which sorts by ordID, shows the same order. A grid with only the header returns
        /// at once; every top-level row must carry a relation row.
        /// </summary>
        private void SetOrderID()
        {
            if (gridProperty.Rows.Count < 2) return;
            int id = 1;
            C1.Win.C1FlexGrid.Node nd = gridProperty.Rows[1].Node;
            while (nd != null)
            {
                (nd.Row.UserData as GCLDataSet.UCompGroupPropertyRow).ordID = id;
                nd = nd.GetNode(C1.Win.C1FlexGrid.NodeTypeEnum.NextSibling);
                id++;
            }

        }

        /// <summary>
        /// Updates the description and button states when the selected row changes; column-only
        /// moves return early. Buttons are first reset to state 1, so the header and the main part
        /// end with delete and move disabled. For any other part, state 2 is used when its previous
        /// sibling is row 1 (it cannot move above the main part) and state 3 otherwise.
        /// </summary>
        private void gridProperty_AfterRowColChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            if (e.NewRange.r1 == e.OldRange.r1) return;
            functionControl(1);
            if (e.NewRange.r1 <= 0)
            {
                txt_PropertyDesc.Text = "";
            }
            else
            {
                C1.Win.C1FlexGrid.Node nd = gridProperty.Rows[gridProperty.Row].Node;
                // A child selection is described by its parent part.
                if (nd != null && nd.Level == 1) //子结点
                {
                    nd = nd.GetNode(C1.Win.C1FlexGrid.NodeTypeEnum.Parent);
                }
                if (nd == null)
                {
                    return;
                }
                txt_PropertyDesc.Text = "特征属性:" + GetProperyDesc(nd);
                if (nd.Row.Index == 1) return; //主结点
                // Any top-level node other than row 1 has a previous sibling, so this lookup has a
                // node to compare.
                if (nd.GetNode(C1.Win.C1FlexGrid.NodeTypeEnum.PreviousSibling).Row == gridProperty.Rows[1])
                {
                    functionControl(2);
                }
                else
                {
                    functionControl(3);
                }
            }
        }

        private void gridProperty_ValidateEdit(object sender, C1.Win.C1FlexGrid.ValidateEditEventArgs e)
        {
        }
        /// <summary>
        /// True only when the component code begins with "A02002"; it decides whether
        /// reserved-length rows appear for shapeType 2 attachments.
        /// </summary>
        private bool IsAddYL(string code)
        {
            if (code.StartsWith("A02002")) return true;  //桥架
            return false;
        }

        /// <summary>
        /// Builds the text shown after "特征属性:" by joining, with commas, the values of the
        /// component's properties other than ppName and any name found in PropertyCodes, in the
        /// order GetUCompPropertyRows returns them. Two kept properties with values "A" and "B"
        /// give "A,B"; none kept gives an empty string.
        /// </summary>
        private string GetProperyDesc(C1.Win.C1FlexGrid.Node cNode)
        {
            GCLDataSet.UCompGroupPropertyRow drCG = cNode.Row.UserData as GCLDataSet.UCompGroupPropertyRow;
            GCLDataSet.UBaseDataRow drCom = drCG.UBaseDataRow;
            
            string strProperty = "";
            GCLDataSet.UCompPropertyRow[] drCPs = drCom.GetUCompPropertyRows();

            foreach (GCLDataSet.UCompPropertyRow drCP in drCPs)
            {
                if (drCP.Name == "ppName") continue;
                if (PropertyCodes.IndexOf(drCP.Name.ToString()) < 0)
                {//构件组窗口不显示部分公共属性
                    if (strProperty == "") strProperty = drCP.Value.ToString();
                    else strProperty = strProperty + "," + drCP.Value.ToString();
                }
            }
            return strProperty;
        }

        /// <summary>
        /// Disposes any open continuous-add form before the modal replace dialog. The redraw runs
        /// whether the dialog was confirmed or cancelled.
        /// </summary>
        private void btn_Replace_Click(object sender, EventArgs e)
        {
            if (this.frmComponentSelect != null && !this.frmComponentSelect.IsDisposed) frmComponentSelect.Dispose();
            ReplaceComp(gridProperty.Row);
            UpdateGroupInPic();

                        
        }

        /// <summary>
        /// Swaps the component behind the selected part. Unlike DelComp, row 1 is accepted, so the
        /// main part can be replaced. On OK only CompID and the name cell change; the child
        /// property rows and their stored values stay as they were, even if the new component's
        /// template has another shape type.
        /// </summary>
        private void ReplaceComp(int rowIndex)
        {
            if (rowIndex < 1) return;
            C1.Win.C1FlexGrid.Node nd = gridProperty.Rows[rowIndex].Node;
            if (nd.Level != 0) nd = nd.GetNode(C1.Win.C1FlexGrid.NodeTypeEnum.Parent);

            GCLDataSet.UCompGroupPropertyRow cgp = nd.Row.UserData as GCLDataSet.UCompGroupPropertyRow;
            GCLDataSet.UBaseDataRow dr_oldCom = cgp.UBaseDataRow;
            // The selected part has already been read by this point; the group node is needed only
            // for the data set given to the dialog.
            if (compGroupNode == null) return;
            GCLDataSet.UCompGroupRow drCompGroup = compGroupNode.Tag as GCLDataSet.UCompGroupRow;
            GCLDataSet dataSet = drCompGroup.Table.DataSet as GCLDataSet;
            frmComponentSelect frmSel = new frmComponentSelect();
            // The old component is passed as SourceComp so the dialog knows what is being
            // replaced.
            frmSel.Major = cCompGroup.Major;  //设置正在编辑的主部品，方便替换用
            frmSel.DataSet = dataSet;
            frmSel.FrmShowMode = frmComponentSelect.CompenntSelShowMode.enumReplaceMode;
            frmSel.SourceComp = dr_oldCom;
            if (frmSel.ShowDialog() == DialogResult.OK)
            {
                GCLDataSet.UBaseDataRow drCOM = frmSel.SelectedComp;
                cgp.CompID = drCOM.ID;
                // Row 1 keeps its "[主]" prefix after a replace, so BeforeEdit still treats it as
                // the main part.
                if (nd.Row.Index == 1)
                    gridProperty.SetData(nd.Row.Index, 1, "[主]" + drCOM.Name.ToString());
                else
                    gridProperty.SetData(nd.Row.Index, 1, drCOM.Name.ToString());
            }
        }        
        /// <summary>
        /// Appends one part per ID in compIDList, in list order, to the grid currently shown, using
        /// the group row in curNode.Tag. When the grid holds only the header, the first component
        /// added becomes the main part.
        /// </summary>
        private void AddCompByTemplate(TreeNode curNode, List<string> compIDList)
        {
            if (curNode == null) return;
            GCLDataSet.UCompGroupRow drCompGroup = curNode.Tag as GCLDataSet.UCompGroupRow;
            GCLDataSet dataSet = drCompGroup.Table.DataSet as GCLDataSet;
            int groupID = -1;
            groupID = drCompGroup.ID;
            if (groupID == -1) return;

            GCLDataSet.UBaseDataRow drComp = null;
            foreach (string compID in compIDList)
            {
                // An ID that yields no row is skipped inside AddComp, adding nothing.
                drComp = CommonMethod.GetUBaseRow(compID);
                AddComp(drComp, groupID, dataSet);
                // Renumbering after each addition leaves ordID matching the grid order once the
                // loop ends.
                SetOrderID();
            }    
        }

        /// <summary>
        /// Adds one component without a dialog, with the same row layout and defaults as the modal
        /// AddComp except for shapeType 2 parts under a shapeType 1 main part, which start at "0"
        /// and end at "层高". Returns without changes when compRow is null or groupID is -1.
        /// </summary>
        private void AddComp(GCLDataSet.UBaseDataRow compRow, int groupID,GCLDataSet dataSet)
        {
            if (compRow == null) return;
            if (groupID == -1) return;
            GCLDataSet.UCompGroupPropertyRow drRel = dataSet.UCompGroupProperty.NewUCompGroupPropertyRow();
            dataSet.UCompGroupProperty.Rows.Add(drRel);
            drRel.GroupID = groupID;
            drRel.CompID = compRow.ID;
            drRel.Selected = true;
            drRel.AMount = "1";
            drRel.Height = "0";
            drRel.EndHeight = "0";
            drRel.YLLength = "0";
            drRel.AddStyle = "";
            drRel.RepeatC = "";

            bool isMain = true;
            int shapeType = 0;
            // As in the modal add, an empty grid makes this component the main part and its own
            // shape type decides.
            if (gridProperty.Rows.Count == 1)
            {
                isMain = true; //为第一个构件
                shapeType = compRow.CompTemplateRow.shapeType;
            }
            else
            {
                isMain = false;
                GCLDataSet.UCompGroupPropertyRow drCGP = gridProperty.Rows[1].UserData as GCLDataSet.UCompGroupPropertyRow;
                shapeType = drCGP.UBaseDataRow.CompTemplateRow.shapeType;
            }

            gridProperty.Rows.Count += 1;
            gridProperty.SetData(gridProperty.Rows.Count - 1, 1, isMain ? "[主]" + compRow.Name : compRow.Name);
            gridProperty.Rows[gridProperty.Rows.Count - 1].UserData = drRel;
            gridProperty.Rows[gridProperty.Rows.Count - 1].IsNode = true;
            gridProperty.Rows[gridProperty.Rows.Count - 1].Node.Level = 0;
            if (!isMain)
            {
                gridProperty.Rows[gridProperty.Rows.Count - 1].Style = gridProperty.Styles["RowQD"];
            }
            else
            {
                gridProperty.Rows[gridProperty.Rows.Count - 1].Style = gridProperty.Styles["RowFB"];
            }

            drRel.AMount = "1";
            gridProperty.Rows.Count += 1;
            gridProperty.Rows[gridProperty.Rows.Count - 1].IsNode = true;
            gridProperty.Rows[gridProperty.Rows.Count - 1].Node.Level = 1;

            gridProperty.SetData(gridProperty.Rows.Count - 1, 1, "数量");
            gridProperty.SetData(gridProperty.Rows.Count - 1, 2, drRel.AMount);
            gridProperty.Rows[gridProperty.Rows.Count - 1].UserData = "AMount";

            int shn = compRow.CompTemplateRow.shapeType;
            string code = compRow.Code.ToString();
            if (isMain)
            {

            }
            else if (shapeType == 1)
            {
                if (shn == 1)
                {
                    drRel.Height = "依主构件";
                    gridProperty.Rows.Count += 1;
                    gridProperty.Rows[gridProperty.Rows.Count - 1].IsNode = true;
                    gridProperty.Rows[gridProperty.Rows.Count - 1].Node.Level = 1;
                    gridProperty.SetData(gridProperty.Rows.Count - 1, 1, "安装高度");
                    gridProperty.SetData(gridProperty.Rows.Count - 1, 2, drRel.Height);
                    gridProperty.Rows[gridProperty.Rows.Count - 1].UserData = "Height";
                }
                else if (shn == 2)
                {
                    drRel.Height = "0";
                    drRel.EndHeight = "层高";
                    drRel.YLLength = "0";
                    gridProperty.Rows.Count += 1;
                    gridProperty.Rows[gridProperty.Rows.Count - 1].IsNode = true;
                    gridProperty.Rows[gridProperty.Rows.Count - 1].Node.Level = 1;
                    gridProperty.SetData(gridProperty.Rows.Count - 1, 1, "起点标高(mm)");
                    gridProperty.SetData(gridProperty.Rows.Count - 1, 2, drRel.Height);
                    gridProperty.Rows[gridProperty.Rows.Count - 1].UserData = "Height";

                    gridProperty.Rows.Count += 1;
                    gridProperty.Rows[gridProperty.Rows.Count - 1].IsNode = true;
                    gridProperty.Rows[gridProperty.Rows.Count - 1].Node.Level = 1;
                    gridProperty.SetData(gridProperty.Rows.Count - 1, 1, "终点标高(mm)");
                    gridProperty.SetData(gridProperty.Rows.Count - 1, 2, drRel.EndHeight);
                    gridProperty.Rows[gridProperty.Rows.Count - 1].UserData = "EndHeight";
                    if (IsAddYL(code))  //只有电线支架需要增加一个预留长度属性,其他走线架之类的支架不需要
                    {
                        gridProperty.Rows.Count += 1;
                        gridProperty.Rows[gridProperty.Rows.Count - 1].IsNode = true;
                        gridProperty.Rows[gridProperty.Rows.Count - 1].Node.Level = 1;
                        gridProperty.SetData(gridProperty.Rows.Count - 1, 1, "预留长度(mm)");
                        gridProperty.SetData(gridProperty.Rows.Count - 1, 2, drRel.YLLength);
                        gridProperty.Rows[gridProperty.Rows.Count - 1].UserData = "YLLength";
                    }
                }
            }
            else if (shapeType == 2)
            {
                if (shn == 1)
                {
                    drRel.Height = "自动计算";
                    drRel.AddStyle = "端点布置";
                    drRel.RepeatC = "自动剔除";

                    gridProperty.Rows.Count += 1;
                    gridProperty.Rows[gridProperty.Rows.Count - 1].IsNode = true;
                    gridProperty.Rows[gridProperty.Rows.Count - 1].Node.Level = 1;
                    gridProperty.SetData(gridProperty.Rows.Count - 1, 1, "标高");
                    gridProperty.SetData(gridProperty.Rows.Count - 1, 2, drRel.Height);
                    gridProperty.Rows[gridProperty.Rows.Count - 1].UserData = "Height";

                    gridProperty.Rows.Count += 1;
                    gridProperty.Rows[gridProperty.Rows.Count - 1].IsNode = true;
                    gridProperty.Rows[gridProperty.Rows.Count - 1].Node.Level = 1;
                    gridProperty.SetData(gridProperty.Rows.Count - 1, 1, "布置方式");
                    gridProperty.SetData(gridProperty.Rows.Count - 1, 2, drRel.AddStyle);
                    gridProperty.Rows[gridProperty.Rows.Count - 1].UserData = "AddStyle";

                    gridProperty.Rows.Count += 1;
                    gridProperty.Rows[gridProperty.Rows.Count - 1].IsNode = true;
                    gridProperty.Rows[gridProperty.Rows.Count - 1].Node.Level = 1;
                    gridProperty.SetData(gridProperty.Rows.Count - 1, 1, "重合处理");
                    gridProperty.SetData(gridProperty.Rows.Count - 1, 2, drRel.RepeatC);
                    gridProperty.Rows[gridProperty.Rows.Count - 1].UserData = "RepeatC";
                }
                else if (shn == 2)
                {
                    if (IsAddYL(code))  //只有电线支架需要增加一个预留长度属性,其他走线架之类的支架不需要
                    {
                        drRel.YLLength = "自动计算";
                        gridProperty.Rows.Count += 1;
                        gridProperty.Rows[gridProperty.Rows.Count - 1].IsNode = true;
                        gridProperty.Rows[gridProperty.Rows.Count - 1].Node.Level = 1;
                        gridProperty.SetData(gridProperty.Rows.Count - 1, 1, "预留长度(mm)");
                        gridProperty.SetData(gridProperty.Rows.Count - 1, 2, drRel.YLLength);
                        gridProperty.Rows[gridProperty.Rows.Count - 1].UserData = "YLLength";
                    }
                }
            }
        }

        /// <summary>
        /// Lets the user run the check-and-redraw by hand.
        /// </summary>
        private void btn_UpdateGroup_Click(object sender, EventArgs e)
        {
            UpdateGroupInPic();
        }

        

         /// <summary>
         /// 更新构件组图形
         /// </summary>
        private void UpdateGroupInPic()
        {
            //有些构件组定义错误,比如高度不可以为为"",必须有值,而且还要处理构件组中多个构件时,一定先要有一个线状构件,使用此方法检测
            if (!CheckItemData()) return;
            // Runs only after CheckItemData has returned true.
            RedrawGroupItem();
        }

        /// <summary>
        /// 检测节点数据是否合规
        /// </summary>
        /// <returns></returns>
        private bool CheckItemData()
        {
            // Returns true, allowing a redraw, in two cases only: the grid holds exactly one
            // top-level node, or some top-level node, row 1 included, belongs to a template with
            // shapeType 2. Only Level 0 rows count; their Level 1 children are skipped. Example: a
            // main part plus two attachments, one with shapeType 2, gives lvZero 3 and UnlawNode
            // 1, so the result is true.
            bool result = false;
            int lvZero = 0; //第一层节点数量
            int UnlawNode = 0; 
            // Row 0 is the header, so counting starts at row 1.
            for (int i = 1; i < gridProperty.Rows.Count; i++)
            {
                C1.Win.C1FlexGrid.Node nd = gridProperty.Rows[i].Node;
                if (nd.Level == 0)
                {
                    lvZero++;
                }
                else
                {
                    continue;
                }
                // Top-level rows carry a relation row, so its component and template can be read.
                GCLDataSet.UCompGroupPropertyRow cgp = nd.Row.UserData as GCLDataSet.UCompGroupPropertyRow;
                GCLDataSet.UBaseDataRow dr_Com = cgp.UBaseDataRow;
                if (dr_Com.CompTemplateRow.shapeType == 2)
                {
                    // Every top-level part with shapeType 2 is counted, including the main part
                    // on row 1.
                    UnlawNode++;
                }
            }
            // With no data rows both counters stay 0, so an empty group returns false and nothing
            // is redrawn.
            if (UnlawNode > 0)
                result = true;
            if (lvZero == 1)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Raises OnUpdateGroupRedraw with the ID of the group held in compGroupNode; without a
        /// group node nothing is raised.
        /// </summary>
        private void RedrawGroupItem()
        {
            if (compGroupNode == null) return;
            GCLDataSet.UCompGroupRow dr = compGroupNode.Tag as GCLDataSet.UCompGroupRow;
            g(dr.ID.ToString());
        }
    }
}
