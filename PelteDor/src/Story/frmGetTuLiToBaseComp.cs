/*
 * A dialog for pulling a material table out of a drawing into a grid, reshaping that grid, and
 * turning each grid row into a new component in the shared data set. The pick button hides the
 * form while CTuLiToBComp fills the grid from the drawing. Row and column buttons then copy, merge
 * or delete cells. Cell buttons pick a component template or text for single cells. In row 1 the
 * user maps each extra column to a component property. The OK mouse-down handler must run
 * ReSetColName, CheckDataViald and CreatComponent in that order, and CreatComponent calls
 * NewComponent once per data row. Row 1 holds the property choices and data rows start at row 2;
 * every handler relies on this layout.
 */
using System;
using System.Data;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;

using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdCollections;
using MiviTro.Geometry;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.Constants;
using MiviTro.Generics;
using MiviTro.Actions;
using MiviTro.Serialize;
using MiviTro.Professional.Actions;

using MiviTro.Render;

using WelmeDex;
using CProjectManage;
using CFigureBase;
using CGCLDataService;

namespace PelteDor.Story
{
    public class frmGetTuLiToBaseComp : FormBase
    {
        /// <summary>
        /// Drawing control whose active document supplies the figures that CreatImage clones. Only
        /// the argument constructor sets it.
        /// </summary>
        private MiviTro.Professional.Control.MiviTroBaseControl vDraw;

        /// <summary>
        /// Data set that NewComponent reads templates from and writes new component rows into. The
        /// parameterless constructor leaves it null.
        /// </summary>
        private GCLDataSet userData = null;

        private WelmeDex.CGridBase cGridBase1;
        private DevComponents.DotNetBar.ButtonX btn_Close;
        private DevComponents.DotNetBar.ButtonX btn_DelCol;
        private DevComponents.DotNetBar.ButtonX btn_CombineCol;
        private DevComponents.DotNetBar.ButtonX btn_CopyCol;
        private DevComponents.DotNetBar.ButtonX btn_CopyRow;
        private DevComponents.DotNetBar.ButtonX btn_CombineRow;
        private DevComponents.DotNetBar.ButtonX btn_OK;
        private MiviTro.Professional.Control.MiviTroBaseControl vdrawPic;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// One picker form instance, reused every time a comptype cell button is clicked.
        /// </summary>
        private frmTuLiCompList tmpfrm = new frmTuLiCompList();
        private DevComponents.DotNetBar.ButtonX btn_RePickUp;
        /// <summary>
        /// Helper that does the picking in the drawing for the pick, text and block handlers. It
        /// stays null unless the argument constructor is used.
        /// </summary>
        private CTuLiToBaseComp CTuLiToBComp = null;
        private DevComponents.DotNetBar.ButtonX btn_DelRow;
        /// <summary>
        /// 表头数组
        /// </summary>
        private string tableHeadStr = "构件名称|规格|类型|型号|安装方式|备注";

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds only the controls and the base grid. No helper, data set or drawing is attached,
        /// so picking and OK need the other constructor.
        /// </summary>
        public frmGetTuLiToBaseComp()
        {
            InitializeComponent();

            InitGrid();
        }

        /// <summary>
        /// Main constructor: stores the picking helper, the data set and the drawing control, and
        /// prepares the small preview control.
        /// </summary>
        public frmGetTuLiToBaseComp(CTuLiToBaseComp cTuLi, GCLDataSet da, MiviTro.Professional.Control.MiviTroBaseControl Draw)
        {
            // This call is required by the designer.
            InitializeComponent();
            // Add any initialization after the InitializeComponent() call.
            CTuLiToBComp = cTuLi;
            // The first open form becomes the owner. It is also the parent passed to
            // tmpfrm.ShowDialog in SetCellComp.
            this.Owner = Application.OpenForms[0];
            clsIme.SetIme(this);
            // Screen position in pixels. The designer sets StartPosition to Manual, so these
            // values are used as given.
            this.Left = 290;
            this.Top = 150;
            InitGrid();
          

            this.userData = da;
            this.vDraw = Draw;

            // A document has to exist before ActiveDocument can be configured on the preview
            // control.
            vdrawPic.EnsureDocument();
            vdrawPic.ActiveDocument.ShowUCSAxis=false;
          
            // Puts the pick button back to its first caption. btn_RePickUp_MouseDown changes it
            // once rows have been picked.
            this.btn_RePickUp.Text = "提取材料表";
        }

        /// <summary>
        /// Lays out the grid: column 0 is left untouched, columns 1 to 4 get the names that every
        /// handler looks up, and two rows remain. Row 1 shows captions, and data rows are added
        /// from row 2 on.
        /// </summary>
        void InitGrid()
        {
            // Setting the count to 5 drops the extra columns that the designer's ColumnInfo
            // creates.
            cGridBase1.Cols.Count = 5;
            cGridBase1.Cols[1].Name = "rIndex";
            cGridBase1.Cols[1].TextAlign = TextAlignEnum.CenterCenter;
            cGridBase1.Cols[2].Name = "block";
            // The block and comptypeId columns are hidden. comptypeId holds the template ID that
            // CheckDataViald requires and CreatComponent reads.
            cGridBase1.Cols[2].Visible = false;
            cGridBase1.Cols[3].Name = "comptype";
            cGridBase1.Cols[4].Name = "comptypeId";
            cGridBase1.Cols[4].Visible = false;
            cGridBase1.Cols[1].Width = 40;
            cGridBase1.Cols[2].Width = 90;
            cGridBase1.Cols[3].Width = 120;
            cGridBase1.Cols[4].Width = 30;

            // Only row 0 and the caption row 1 remain, so a row count of 2 means "no data".
            // btn_RePickUp_MouseDown and CheckDataViald both test for it.
            cGridBase1.Rows.Count = 2;
            cGridBase1.Rows[1].Height = 32;
            cGridBase1.SetData(1, 1, "序号");
            cGridBase1.SetData(1, 2, "图例");
            cGridBase1.SetData(1, 3, "对应构件类型");
            cGridBase1.SetData(1, 4, "comptypeId");
        }
        #region 事件

        private void btn_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 表格重设
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_RePickUp_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        { 
            // The form is hidden while the user picks an area in the drawing, then shown again
            // once GetZoneFigures has filled the grid.
            this.Visible=false;
            CTuLiToBComp.GetZoneFigures(cGridBase1);
            this.Visible=true;

            // More than two rows means at least one data row was picked, so the caption switches
            // to the "pick again" text.
            if(this.cGridBase1.Rows.Count>2)
                this.btn_RePickUp.Text = "再次提取";
           
           // Numbers the freshly picked rows 1..n in the rIndex column.
           ReSetGridIndex();

        }

        /// <summary>
        /// 删除行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_DelRow_Click(object sender, EventArgs e)
        {
            // Rows 0 and 1 are headers, so a selection above row 2 is ignored without a prompt.
            int rIndex = cGridBase1.RowSel;
            if (rIndex < 2)
                return; 
            if (MessageBox.Show("是否删除所选行？", "提示：", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;
            // The row is removed first and the rest are renumbered next, so rIndex stays a
            // gap-free 1..n.
            cGridBase1.Rows.Remove(rIndex);
            ReSetGridIndex();
        }
        /// <summary>
        /// 删除列
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_DelCol_Click(object sender, EventArgs e)
        {
            int cIndex = cGridBase1.ColSel;
            // Columns 0 to 2 are blocked by position, and the four base columns are blocked again
            // by name, wherever they have moved to.
            if (cIndex < 3)
                return;
            string colname = cGridBase1.Cols[cIndex].Name;
            switch (colname)
            {
                case "rIndex":
                case "block":
                case "comptype":
                case "comptypeId":
                    return;
                default:
                    break;
            }

            if (MessageBox.Show("是否删除所选列？", "提示：", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;
            cGridBase1.Cols.Remove(cIndex);

        }
        /// <summary>
        /// 复制行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_CopyRow_Click(object sender, EventArgs e)
        {
            int r = cGridBase1.RowSel;
            if (r < 2)
                return; 
            if (MessageBox.Show("是否复制所选行？", "提示：", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;

            Row fromRow = cGridBase1.Rows[r];
            // Insert(r) puts the new row at r and pushes the source down by one. fromRow still
            // refers to the source, so fromRow.Index gives its new position.
            Row toRow = cGridBase1.Rows.Insert(r);
            toRow.Height = fromRow.Height;

            string sdata = "";

            // Copies every column from 1 except column 2, the block column, so the copy has no
            // legend. The copied rIndex is overwritten by ReSetGridIndex.
            for (int i = 1; i < cGridBase1.Cols.Count; i++)
            {
                if (i == 2)
                {
                    continue;
                }

                // Null cells are written as empty strings, so every copied value is stored as
                // text.
                sdata = cGridBase1.GetData(fromRow.Index, i) == null ? "" : cGridBase1.GetData(fromRow.Index, i).ToString();
                cGridBase1.SetData(toRow.Index, i, sdata);
            }

            ReSetGridIndex();
        }
        /// <summary>
        /// 复制列
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_CopyCol_Click(object sender, EventArgs e)
        {
            // Same guards as column delete: positions below 3 and the four base column names are
            // refused.
            int cIndex = cGridBase1.ColSel;
            if (cIndex < 3)
                return;
            string colname = cGridBase1.Cols[cIndex].Name;
            switch (colname)
            {
                case "rIndex":
                case "block":
                case "comptype":
                case "comptypeId":
                    return;
                default:
                    break;
            }

            if (MessageBox.Show("是否复制所选列？", "提示：", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;

            Column fromCol = cGridBase1.Cols[cIndex];
            // The copy is inserted at cIndex, left of the source, and filled from row 2 down. Row
            // 1 is not copied, so the new column starts with no property chosen and no column
            // name.
            Column toCol = cGridBase1.Cols.Insert(cIndex);
            toCol.Width = fromCol.Width;
            string sdata = "";
            for (int i = 2; i < cGridBase1.Rows.Count; i++)
            {
                sdata = cGridBase1.GetData(i, fromCol.Index) == null ? "" : cGridBase1.GetData(i, fromCol.Index).ToString();
                cGridBase1.SetData(i, toCol.Index, sdata);
            }


        }
        /// <summary>
        /// 合并列
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_CombineCol_Click(object sender, EventArgs e)
        {
            int cIndex = cGridBase1.ColSel;
            // Index 4 is the lowest column allowed, because the selected column is merged into the
            // one on its left. The named base columns are refused below.
            if (cIndex < 4)
                return;

            string colname = cGridBase1.Cols[cIndex].Name;
            switch (colname)
            {
                case "rIndex":
                case "block":
                case "comptype":
                case "comptypeId":
                    return;
                default:
                    break;
            }

            if (MessageBox.Show("是否将所选列与前一列合并？", "提示：", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;

            Column currCol = cGridBase1.Cols[cIndex];
            Column preCol = cGridBase1.Cols[cIndex - 1];
            string sdata = ""; string preColData = "";
            for (int i = 2; i < cGridBase1.Rows.Count; i++)
            {
                sdata = cGridBase1.GetData(i, cIndex) == null ? "" : cGridBase1.GetData(i, cIndex).ToString();
                preColData = cGridBase1.GetData(i, cIndex - 1) == null ? "" : cGridBase1.GetData(i, cIndex - 1).ToString();
                // Each data row joins the two texts with a space. For example, "A" and "B" give "A
                // B", and two empty cells give a single space.
                cGridBase1.SetData(i, cIndex - 1, preColData + " " + sdata);
            }

            // The selected column is removed only after its text has been merged into the column
            // on its left.
            cGridBase1.Cols.Remove(cIndex);

        }
        /// <summary>
        /// 合并行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_CombineRow_Click(object sender, EventArgs e)
        {
            int rIndex = cGridBase1.RowSel;
            // Row 3 is the lowest allowed, because the previous row must itself be a data row (row
            // 2 or later).
            if (rIndex < 3)
                return;

            if (MessageBox.Show("是否将所选行与前一行合并？", "提示：", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;

            string sdata = ""; string preColData = "";

            // Starts at column 3 and skips comptype and comptypeId by name. The upper row keeps
            // its own number, legend and component choice.
            for (int i = 3; i < cGridBase1.Cols.Count; i++)
            {
                string colname = cGridBase1.Cols[i].Name;
                switch (colname)
                {
                    case "comptype":
                    case "comptypeId":
                        continue;
                }
                sdata = cGridBase1.GetData(rIndex, i) == null ? "" : cGridBase1.GetData(rIndex, i).ToString();
                preColData = cGridBase1.GetData(rIndex - 1, i) == null ? "" : cGridBase1.GetData(rIndex - 1, i).ToString();
                // The upper row's value becomes upper + " " + lower. For example, "10" over "mm"
                // gives "10 mm".
                cGridBase1.SetData(rIndex - 1, i, preColData + " " + sdata);
            }

            // The lower row is dropped after the merge, and the renumbering closes the gap.
            cGridBase1.Rows.Remove(rIndex);

            ReSetGridIndex();

        }
        /// <summary>
        /// 确定提取构件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_OK_MouseDown(object sender, MouseEventArgs e)
        {
            //重设
            ReSetColName(); 

            // ReSetColName must run first, because CreatComponent finds property columns by the
            // pp* names it assigns from row 1. Validation then stops the whole action before any
            // row is written.
            if (!CheckDataViald())
                return;

            CreatComponent();

            // Components are already in userData at this point. The form closes after the message.
            MessageBox.Show("已提取！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            this.Close();
        }

        /// <summary>
        /// Returns false when there are no data rows, with no message. It also fails when a checked
        /// column has no property chosen in row 1, or when a data row has no component type.
        /// </summary>
        private bool CheckDataViald()
        {
            string dataStr = "";
            string vStr = "";

            if (cGridBase1.Rows.Count == 2)
            {
                return false;
            }

            // Counts the columns beyond the five laid out by InitGrid, which are columns 0 to 4.
            int colCount = cGridBase1.Cols.Count - 5;

            string colName = "";
            string colId = "";


            if (colCount > 0)
            {
                // Checks the row-1 cells of columns 3 up to Cols.Count-3. For example, with 7
                // columns it checks columns 3 and 4.
                for (int i = 3; i < cGridBase1.Cols.Count-2; i++)
                {
                    colName = cGridBase1.GetData(1, i) == null ? "" : cGridBase1.GetData(1, i).ToString();
                    colId = cGridBase1.Cols[i].Name;

                    if (colName == "")
                    {
                        MessageBox.Show("请选择构件属性！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }

                }
            }

            // Every data row needs a template ID. The message quotes the row's displayed rIndex
            // rather than its grid index.
            for (int i = 2; i < cGridBase1.Rows.Count; i++)
            {
                dataStr = cGridBase1.GetData(i, "comptypeId") == null ? "" : cGridBase1.GetData(i, "comptypeId").ToString();
                vStr = cGridBase1.GetData(i, "rIndex") == null ? "" : cGridBase1.GetData(i, "rIndex").ToString();
                if (dataStr == "")
                {
                    MessageBox.Show("序号为：【" + vStr + "】行，请选择对应构件类型！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }

            }

            return true;
        }
        /// <summary>
        /// Renames each column from 3 on whose row-1 caption is one of the six tableHeadStr entries
        /// to the matching pp* name. Columns with any other caption keep their current name.
        /// </summary>
        private void ReSetColName()
        {
            string dataStr = "";
            string newName = "";
            bool yes = false;
            for (int i = 3; i < cGridBase1.Cols.Count; i++)
            {
                dataStr = cGridBase1.GetData(1, i) == null ? "" : cGridBase1.GetData(1, i).ToString();
                switch (dataStr)
                {
                    case "构件名称":
                        newName = "ppName";
                        yes = true;
                        break;
                    case "规格":
                        newName = "ppSpec";
                        yes = true;
                        break;
                    case "类型":
                        newName = "ppType";
                        yes = true;
                        break;
                    case "型号":
                        newName = "ppModal";
                        yes = true;
                        break;
                    case "安装方式":
                        newName = "ppInstall";
                        yes = true;
                        break;
                    case "备注":
                        newName = "ppRemark";
                        yes = true;
                        break;
                    default:
                        yes = false;
                        break;
                }
                if (yes)
                {
                    cGridBase1.Cols[i].Name = newName;
                }

            }
        }
        /// <summary>
        /// For each data row, reads the template ID and the values of the pp* columns, then creates
        /// one component. A property with no mapped column stays an empty string, which
        /// NewComponent treats as "use the template default".
        /// </summary>
        private void CreatComponent()
        {
            string compId = "";
            string ppName = "";
            string ppSpec = "";
            string ppRemark = "";
            string ppType = "";
            string ppModal = "";
            string ppInstall = "";
            Row ContentRow = null;
            for (int i = 2; i < cGridBase1.Rows.Count; i++)
            {
                //得出cell内容对应的构件ID
                ContentRow = cGridBase1.Rows[i];
                // CheckDataViald has already rejected rows with an empty comptypeId, so this value
                // is a template ID.
                compId = ContentRow["comptypeId"].ToString();
                    for (int j = 2; j < cGridBase1.Cols.Count; j++)
                    {
                        string colId2 = cGridBase1.Cols[j].Name;
                        switch (colId2)
                        {
                            case "ppName":
                                // Convert.ToString turns a null cell into an empty string.
                                ppName = Convert.ToString(ContentRow["ppName"]);
                                break;
                            case "ppSpec":
                                ppSpec = Convert.ToString(ContentRow["ppSpec"]);
                                break;
                            case "ppRemark":
                                ppRemark = Convert.ToString(ContentRow["ppRemark"]);
                                break;
                            case "ppType":
                                ppType = Convert.ToString(ContentRow["ppType"]);
                                break;
                            case "ppModal":
                                ppModal = Convert.ToString(ContentRow["ppModal"]);
                                break;
                            case "ppInstall":
                                ppInstall =Convert.ToString(ContentRow["ppInstall"]);
                                break;
                        }
                    }
                NewComponent(compId,ppName,ppSpec, ppRemark, ppType,ppModal,ppInstall);
            }
        }
        /// <summary>
        /// Looks up the template row by ID and adds a new UBaseData row. It then adds one
        /// UCompProperty row per template property and one UCompExpression row per template
        /// expression, each tied to the new row through CompID, and returns the new row.
        /// </summary>
        private GCLDataSet.UBaseDataRow NewComponent(string compId,string ppName, string ppSpec, string ppRemark, string ppType, string ppModal, string ppInstall)
        {
            // The ID is placed directly into a DataTable.Select filter expression, so it has to be
            // numeric text as written by SetCellComp.
            GCLDataSet.CompTemplateRow[] rows = (GCLDataSet.CompTemplateRow[])userData.CompTemplate.Select("ID=" + compId);
            GCLDataSet.CompTemplateRow row = rows[0];
            if (row == null)
                return null;

            GCLDataSet.UBaseDataRow ubdRow =userData.UBaseData.NewUBaseDataRow();
            // The row is added to the table before its fields are set. Its ID is then used as
            // CompID for every child row created below.
            userData.UBaseData.AddUBaseDataRow(ubdRow);
                 
            ubdRow.Type = 1;
            // RefID keeps the link back to the template, and Code is copied from it.
            // GetCompDefaultColor later reads this copied Code.
            ubdRow.RefID = row.ID;
            string name=ppName;
            // The name comes straight from the ppName column, even when empty. Unlike the other
            // mapped properties, it never falls back to a template default.
            ubdRow.Name = name;
            ubdRow.Code=row.Code ;

            CGCLDataService.GCLDataSet.CompPropertyRow[] propRows = row.GetCompPropertyRows();
            foreach (CGCLDataService.GCLDataSet.CompPropertyRow crow in propRows)
            {
                CGCLDataService.GCLDataSet.UCompPropertyRow p_UCompPropRow = userData.UCompProperty.NewUCompPropertyRow();
                userData.UCompProperty.AddUCompPropertyRow(p_UCompPropRow);
                p_UCompPropRow.CompID = ubdRow.ID;
                p_UCompPropRow.Name = crow.Name;

                // For spec, remark, type, model and install, the template default (or "" when
                // null) is set first and replaced only by a non-empty grid value. For example, a
                // default of "X" with an empty cell gives "X", and a cell of "Y" gives "Y".
                switch(p_UCompPropRow.Name)
                {
                    case "ppName":
                        p_UCompPropRow.Value = name;
                        break;
                    case "ppSpec":
                        p_UCompPropRow.Value =! crow.IsDefaultValueNull()? crow.DefaultValue:"";
                        if (ppSpec != "")
                        {
                            p_UCompPropRow.Value = ppSpec;
                        }
                        break;
                    case "ppRemark":
                        p_UCompPropRow.Value = !crow.IsDefaultValueNull() ? crow.DefaultValue : "";
                        if (ppRemark != "")
                        {
                            p_UCompPropRow.Value = ppRemark;
                        }
                        break;
                    case "ppType":
                        p_UCompPropRow.Value = !crow.IsDefaultValueNull() ? crow.DefaultValue : "";
                        if (ppType != "")
                        {
                            p_UCompPropRow.Value = ppType;
                        }
                        break;
                    case "ppModal":
                        p_UCompPropRow.Value = !crow.IsDefaultValueNull() ? crow.DefaultValue : "";
                        if (ppModal != "")
                        {
                            p_UCompPropRow.Value = ppModal;
                        }
                        break;
                    case "ppInstall":
                        p_UCompPropRow.Value = !crow.IsDefaultValueNull() ? crow.DefaultValue : "";
                        if (ppInstall != "")
                        {
                            p_UCompPropRow.Value = ppInstall;
                        }
                        break;
                    case "ppColor":
                        // The colour value is derived from the component code, not from the grid
                        // or the template default.
                        p_UCompPropRow.Value = GetCompDefaultColor(ubdRow.Code);
                        break;

                    default:
                        p_UCompPropRow.Value=crow.IsDefaultValueNull()?"":crow.DefaultValue;
                        break;
                     
                }
                // ModalID records which template property row this value came from.
                p_UCompPropRow.ModalID = crow.ID;
            }

            // Expressions are copied unchanged from the template, and each one is marked as
            // selected.
            CGCLDataService.GCLDataSet.CompExpressionRow[] propRows2 = row.GetCompExpressionRows();
            foreach (CGCLDataService.GCLDataSet.CompExpressionRow crow in propRows2)
            {
                CGCLDataService.GCLDataSet.UCompExpressionRow p_UCompPropRow = userData.UCompExpression.NewUCompExpressionRow();
                userData.UCompExpression.AddUCompExpressionRow(p_UCompPropRow);
                p_UCompPropRow.CompID = ubdRow.ID;
                p_UCompPropRow.Name = crow.Name;
                p_UCompPropRow.Expression = crow.Expression;
                p_UCompPropRow.Unit = crow.Unit;
                p_UCompPropRow.ExpressionVar = crow.ExpressionVar;
                p_UCompPropRow.ModalID = crow.ID;
                p_UCompPropRow.Selected = true;
            }

            return ubdRow;
        }
        /// <summary>
        /// 根据构件编码来获取默认色
        /// </summary>
        private string GetCompDefaultColor(string ppCode)
        {
            switch (ppCode[ppCode.Length - 4])
            {
                case '1':
                case '6':
                    return "65408";
                case '2':
                case '7':
                    return "16776960";
                case '3':
                case '8':
                    return "16711935";
                case '4':
                case '9':
                    return "33023";
                default:
                    return "255";
            }
        }
        /// <summary>
        /// This Click handler does nothing; the OK work runs in btn_OK_MouseDown.
        /// </summary>
        private void btn_OK_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Writes 1, 2, 3… into rIndex for the data rows in grid order. For example, data rows at
        /// grid rows 2, 3 and 4 get "1", "2" and "3".
        /// </summary>
        private void ReSetGridIndex()
        {
            int xIndex = 1;
            for (int r = 2; r < this.cGridBase1.Rows.Count; r++)
            {
                this.cGridBase1.SetData(r, "rIndex", xIndex.ToString());

                xIndex += 1;
            }

        }

        /// <summary>
        /// Handles the "..." buttons that cGridBase1_MouseDown puts on data rows. It chooses the
        /// action by column name, so it still works after columns move, and it ignores the caption
        /// row.
        /// </summary>
        private void cGridBase1_CellButtonClick(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            int rIndex = e.Row;
            int cIndex = e.Col;

            if (rIndex == 1)
                return;
            string col_Name = cGridBase1.Cols[cIndex].Name;
            switch (col_Name)
            {
                case "rIndex":
                    return;
                case "comptype":
                    SetCellComp(rIndex, cIndex);
                    break;
                case "block":
                    SetCellImage(rIndex, cIndex);
                    break;
                default:
                    SetCellText(rIndex, cIndex);
                    break;
            }

        }
        /// <summary>
        /// Places the picker above and to the left of the cursor when it fits on screen, otherwise
        /// at the cursor. For example, cursor Y 100 with height 300 gives Top 100. On OK it writes
        /// the template's name and ID into row r by column name.
        /// </summary>
        private void SetCellComp(int r, int c)
        {
            tmpfrm.DataSet = userData;
            tmpfrm.Top = System.Windows.Forms.Cursor.Position.Y - tmpfrm.Height > 0 ? System.Windows.Forms.Cursor.Position.Y - tmpfrm.Height : System.Windows.Forms.Cursor.Position.Y;
            tmpfrm.Left = System.Windows.Forms.Cursor.Position.X - tmpfrm.Width > 0 ? System.Windows.Forms.Cursor.Position.X - tmpfrm.Width : System.Windows.Forms.Cursor.Position.X;
            if (tmpfrm.ShowDialog(this.Owner) == DialogResult.OK)
            {
                TreeNode treenode = tmpfrm.CurSelectedNode;
                // The picker's tree nodes carry the template row in Tag.
                GCLDataSet.CompTemplateRow newurow = treenode.Tag as GCLDataSet.CompTemplateRow;

                cGridBase1.SetData(r, "comptype", newurow.Name.ToString());
                cGridBase1.SetData(r, "comptypeId", newurow.ID.ToString());

            }
        }
        /// <summary>
        /// Hides the form while text figures are picked, then joins the strings of the picked
        /// single-line and multi-line texts in pick order, with no separator. It leaves the cell
        /// unchanged when nothing was picked.
        /// </summary>
        private void SetCellText(int r, int c)
        {
           ArrayList figs= null;
           this.Visible=false;
            figs = CTuLiToBComp.GetTextFigures();
          this.Visible=true;
            if (figs == null ||figs.Count==0)
                return;
            
             string str = "";

             foreach (vdFigure f in figs)
             {
                 if (f is vdText) str += ((vdText)f).TextString; 
                 else if (f is vdMText) str += ((vdMText)f).TextString;

             }

             cGridBase1.SetData(r, c, str);
        }
        /// <summary>
        /// Hides the form while block figures are picked in the drawing, then shows it again.
        /// </summary>
        private void SetCellImage(int r, int c)
        {
            ArrayList figs = null;
            this.Visible = false;
              figs=  CTuLiToBComp.GetBlockFigures(); 
            this.Visible = true;
        }

        /// <summary>
        /// Clears the preview document and clones the given figures from vDraw's document into it.
        /// It zooms to the extents, widens the view by 1.2, and saves the result once as a bitmap,
        /// using the 64×64 image, and once as a JPEG.
        /// </summary>
        private void CreatImage(System.Collections.ArrayList res)
        {
            vdrawPic.ActiveDocument.New();

            if (res != null)
            {
                int i = 1;
                foreach (vdFigure f in res)
                {
                    // When the list has more than one figure, the first one is skipped. For
                    // example, 3 figures clone items 2 and 3, while a single figure is cloned
                    // itself.
                    if (res.Count > 1 && i == 1) { i++; continue; }
                    vdFigure c = (vdFigure)f.Clone(vDraw.ActiveDocument);
                    vdrawPic.ActiveDocument.ActionLayout.Entities.AddItem(c);
                    c.Update();
                    i++;
                }

            }
            vdrawPic.ActiveDocument.CommandAction.Zoom("E", null, null);
            vdrawPic.ActiveDocument.ViewSize  *= 1.2;

             Image loadImage = new Bitmap(64, 64);
             vdrawPic.ActiveDocument.SaveAs("c:\\tttt.bmp", loadImage);
             vdrawPic.ActiveDocument.SaveAs("c:\\tttt.jpg");
        }
        /// <summary>
        /// Reads a whole file into a byte array and decodes it with Image.FromStream. It returns
        /// null if decoding throws.
        /// </summary>
        private Image LoadImage()
        {
            string fileName = @"C:\Documents and Settings\Administrator.pc01.example\桌面\test.bmp";
            FileStream fs = new FileStream(fileName, FileMode.Open);
            int byteLength = (int)fs.Length;
            byte[] bytes = new byte[byteLength];
            int sum = fs.Read(bytes, 0, bytes.Length);

            Image loadImage = null;
            try
            {
                MemoryStream stream = new MemoryStream(bytes, 0, bytes.Length);
                //从流当中读取图像数据
                loadImage = Image.FromStream(stream);
            }
            catch { }

            return loadImage;

        }
        #endregion

        /// <summary>
        /// Sets the editor for the clicked row before editing starts. The settings go on the whole
        /// Row object, so they apply to every cell in that row until the next click changes them.
        /// </summary>
        private void cGridBase1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int cIndex = cGridBase1.ColSel;
            int rIndex = cGridBase1.RowSel;
            // Row 0 and column 0 are fixed headers, so nothing is configured for them.
            if (rIndex == 0 || cIndex == 0)
                return;

            string col_Name = cGridBase1.Cols[cIndex].Name;

            Row colRow = cGridBase1.Rows[rIndex];
            // In the caption row, the four base columns are read-only, and every other column gets
            // the tableHeadStr drop-down for choosing its property.
            if (rIndex == 1)
            {
                switch (col_Name)
                {
                    case "rIndex":
                    case "block":
                    case "comptype":
                    case "comptypeId":
                        colRow.DataType = typeof(string);
                        colRow.ComboList ="";
                        colRow.AllowEditing = false;
                        break;
                    default:
                        colRow.DataType = typeof(string);
                        colRow.AllowEditing = true;
                        colRow.ComboList = tableHeadStr;
                        break;
                }
            }
            else
            {
                switch (col_Name)
                {
                    case "rIndex":
                        colRow.DataType = typeof(string);
                        colRow.ComboList = "";
                        colRow.AllowEditing = false;
                        break;
                    case "block":
                        colRow.AllowEditing = true;
                        colRow.DataType = typeof(string);
                        // In C1FlexGrid, "..." shows an ellipsis button that raises
                        // CellButtonClick. A leading "|" also lets the cell be typed in, while
                        // comptype gets the button only.
                        colRow.ComboList = "|...";
                        break;
                    case "comptype":
                        colRow.AllowEditing = true;
                        colRow.DataType = typeof(string);
                        colRow.ComboList ="...";
                        break;
                    default:
                        colRow.AllowEditing = true;
                        colRow.DataType = typeof(string);
                        colRow.ComboList ="|...";
                        break;

                }

            }
            
        }

        private void cGridBase1_ComboCloseUp(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
        }

        /// <summary>
        /// Keeps each property choice unique across row 1. For example, if column 5 already says
        /// "规格" and the user picks "规格" in column 6, a message appears and column 6 is cleared.
        /// Empty captions are ignored.
        /// </summary>
        private void cGridBase1_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            int r = e.Row;
            int c = e.Col;

            string newCellstr = "";
            if (r == 1)
            {
                newCellstr = cGridBase1.GetData(r, c) == null ? "" : cGridBase1.GetData(r, c).ToString();
                if (newCellstr == "")
                    return;

                // Compares against every column from 2 on except the edited one, including the
                // fixed captions of the base columns.
                for (int i = 2; i < this.cGridBase1.Cols.Count; i++)
                {
                    if (i == c)
                        continue;

                    string colRowStr = cGridBase1.GetData(1, i) == null ? "" : cGridBase1.GetData(1, i).ToString();
                    if (colRowStr == "")
                        continue;

                    if (colRowStr == newCellstr)
                    {
                        MessageBox.Show("所选属性已经存在，请重新选择！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        cGridBase1.SetData(r, c, "");
                        return;
                    }
                }
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container along with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmGetTuLiToBaseComp));
            this.cGridBase1 = new WelmeDex.CGridBase(this.components);
            this.btn_Close = new DevComponents.DotNetBar.ButtonX();
            this.btn_DelCol = new DevComponents.DotNetBar.ButtonX();
            this.btn_CombineCol = new DevComponents.DotNetBar.ButtonX();
            this.btn_CopyCol = new DevComponents.DotNetBar.ButtonX();
            this.btn_CopyRow = new DevComponents.DotNetBar.ButtonX();
            this.btn_CombineRow = new DevComponents.DotNetBar.ButtonX();
            this.btn_OK = new DevComponents.DotNetBar.ButtonX();
            this.btn_RePickUp = new DevComponents.DotNetBar.ButtonX();
            this.btn_DelRow = new DevComponents.DotNetBar.ButtonX();
            this.vdrawPic = new MiviTro.Professional.Control.MiviTroBaseControl();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.cGridBase1)).BeginInit();
            this.SuspendLayout();
            // 
            // cGridBase1
            // 
            this.cGridBase1.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.cGridBase1.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.Both;
            this.cGridBase1.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.cGridBase1.ColumnInfo = "10,1,1,0,0,0,Columns:0{Width:15;AllowEditing:False;}\t1{Width:100;}\t2{Width:100;}\t" +
                "3{Width:100;}\t4{Width:100;}\t5{Width:100;}\t6{Width:100;}\t7{Width:100;}\t8{Wid" +
                "th:100;}\t9{Width:100;}\t";
            this.cGridBase1.DoubleValue = 0D;
            this.cGridBase1.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.cGridBase1.FixedColSelected = true;
            this.cGridBase1.HaveGuidCol = false;
            this.cGridBase1.IsModifyed = false;
            this.cGridBase1.Location = new System.Drawing.Point(2, 2);
            this.cGridBase1.Name = "cGridBase1";
            this.cGridBase1.Rows.DefaultSize = 18;
            this.cGridBase1.Rows.Frozen = 1;
            this.cGridBase1.Rows.MinSize = 21;
            this.cGridBase1.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.cGridBase1.ShowCellLabels = true;
            this.cGridBase1.Size = new System.Drawing.Size(651, 306);
            this.cGridBase1.StyleInfo = resources.GetString("cGridBase1.StyleInfo");
            this.cGridBase1.TabIndex = 1;
            this.cGridBase1.Text = "0";
            this.cGridBase1.Tree.NodeImageCollapsed = ((System.Drawing.Image)(resources.GetObject("cGridBase1.Tree.NodeImageCollapsed")));
            this.cGridBase1.Tree.NodeImageExpanded = ((System.Drawing.Image)(resources.GetObject("cGridBase1.Tree.NodeImageExpanded")));
            this.cGridBase1.ComboCloseUp += new C1.Win.C1FlexGrid.RowColEventHandler(this.cGridBase1_ComboCloseUp);
            this.cGridBase1.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.cGridBase1_AfterEdit);
            this.cGridBase1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cGridBase1_MouseDown);
            this.cGridBase1.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(this.cGridBase1_CellButtonClick);
            // 
            // btn_Close
            // 
            this.btn_Close.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Close.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Close.Location = new System.Drawing.Point(559, 376);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(61, 23);
            this.btn_Close.TabIndex = 17;
            this.btn_Close.Text = "关闭";
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // btn_DelCol
            // 
            this.btn_DelCol.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_DelCol.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_DelCol.Location = new System.Drawing.Point(304, 335);
            this.btn_DelCol.Name = "btn_DelCol";
            this.btn_DelCol.Size = new System.Drawing.Size(61, 23);
            this.btn_DelCol.TabIndex = 18;
            this.btn_DelCol.Text = "删除列";
            this.btn_DelCol.Click += new System.EventHandler(this.btn_DelCol_Click);
            // 
            // btn_CombineCol
            // 
            this.btn_CombineCol.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_CombineCol.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_CombineCol.Location = new System.Drawing.Point(505, 335);
            this.btn_CombineCol.Name = "btn_CombineCol";
            this.btn_CombineCol.Size = new System.Drawing.Size(61, 23);
            this.btn_CombineCol.TabIndex = 19;
            this.btn_CombineCol.Text = "合并列";
            this.btn_CombineCol.Click += new System.EventHandler(this.btn_CombineCol_Click);
            // 
            // btn_CopyCol
            // 
            this.btn_CopyCol.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_CopyCol.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_CopyCol.Location = new System.Drawing.Point(438, 335);
            this.btn_CopyCol.Name = "btn_CopyCol";
            this.btn_CopyCol.Size = new System.Drawing.Size(61, 23);
            this.btn_CopyCol.TabIndex = 20;
            this.btn_CopyCol.Text = "复制列";
            this.btn_CopyCol.Click += new System.EventHandler(this.btn_CopyCol_Click);
            // 
            // btn_CopyRow
            // 
            this.btn_CopyRow.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_CopyRow.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_CopyRow.Location = new System.Drawing.Point(371, 335);
            this.btn_CopyRow.Name = "btn_CopyRow";
            this.btn_CopyRow.Size = new System.Drawing.Size(61, 23);
            this.btn_CopyRow.TabIndex = 21;
            this.btn_CopyRow.Text = "复制行";
            this.btn_CopyRow.Click += new System.EventHandler(this.btn_CopyRow_Click);
            // 
            // btn_CombineRow
            // 
            this.btn_CombineRow.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_CombineRow.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_CombineRow.Location = new System.Drawing.Point(572, 335);
            this.btn_CombineRow.Name = "btn_CombineRow";
            this.btn_CombineRow.Size = new System.Drawing.Size(61, 23);
            this.btn_CombineRow.TabIndex = 22;
            this.btn_CombineRow.Text = "合并行";
            this.btn_CombineRow.Click += new System.EventHandler(this.btn_CombineRow_Click);
            // 
            // btn_OK
            // 
            this.btn_OK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_OK.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_OK.Location = new System.Drawing.Point(492, 376);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(61, 23);
            this.btn_OK.TabIndex = 23;
            this.btn_OK.Text = "确定";
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            this.btn_OK.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_OK_MouseDown);
            // 
            // btn_RePickUp
            // 
            this.btn_RePickUp.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_RePickUp.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_RePickUp.Location = new System.Drawing.Point(363, 376);
            this.btn_RePickUp.Name = "btn_RePickUp";
            this.btn_RePickUp.Size = new System.Drawing.Size(69, 23);
            this.btn_RePickUp.TabIndex = 24;
            this.btn_RePickUp.Text = "提取材料表";
            this.btn_RePickUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_RePickUp_MouseDown);
            // 
            // btn_DelRow
            // 
            this.btn_DelRow.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_DelRow.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_DelRow.Location = new System.Drawing.Point(237, 335);
            this.btn_DelRow.Name = "btn_DelRow";
            this.btn_DelRow.Size = new System.Drawing.Size(61, 23);
            this.btn_DelRow.TabIndex = 25;
            this.btn_DelRow.Text = "删除行";
            this.btn_DelRow.Click += new System.EventHandler(this.btn_DelRow_Click);
            // 
            // vdrawPic
            // 
            this.vdrawPic.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.vdrawPic.AllowDrop = true;
            this.vdrawPic.Cursor = System.Windows.Forms.Cursors.Default;
            this.vdrawPic.DisableFenberelDxf = false;
            this.vdrawPic.EnableAutoGripOn = true;
            this.vdrawPic.Location = new System.Drawing.Point(261, 464);
            this.vdrawPic.Name = "vdrawPic";
            this.vdrawPic.Size = new System.Drawing.Size(62, 51);
            this.vdrawPic.TabIndex = 41;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.label1.Location = new System.Drawing.Point(12, 311);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(275, 12);
            this.label1.TabIndex = 42;
            this.label1.Text = "*请在第一行的下拉框中选择该列所对应的构件属性";
            // 
            // frmGetTuLiToBaseComp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(655, 406);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.vdrawPic);
            this.Controls.Add(this.btn_DelRow);
            this.Controls.Add(this.btn_RePickUp);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.btn_CombineRow);
            this.Controls.Add(this.btn_CopyRow);
            this.Controls.Add(this.btn_CopyCol);
            this.Controls.Add(this.btn_CombineCol);
            this.Controls.Add(this.btn_DelCol);
            this.Controls.Add(this.btn_Close);
            this.Controls.Add(this.cGridBase1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGetTuLiToBaseComp";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "提取材料表";
            this.Controls.SetChildIndex(this.cGridBase1, 0);
            this.Controls.SetChildIndex(this.btn_Close, 0);
            this.Controls.SetChildIndex(this.btn_DelCol, 0);
            this.Controls.SetChildIndex(this.btn_CombineCol, 0);
            this.Controls.SetChildIndex(this.btn_CopyCol, 0);
            this.Controls.SetChildIndex(this.btn_CopyRow, 0);
            this.Controls.SetChildIndex(this.btn_CombineRow, 0);
            this.Controls.SetChildIndex(this.btn_OK, 0);
            this.Controls.SetChildIndex(this.btn_RePickUp, 0);
            this.Controls.SetChildIndex(this.btn_DelRow, 0);
            this.Controls.SetChildIndex(this.vdrawPic, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.cGridBase1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

       
    }
}
