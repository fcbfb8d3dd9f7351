/*
 * A dialog for picking one component from a component tree whose properties show in a side grid,
 * acting in one of three modes chosen through FrmShowMode. In replace mode OK accepts only a pick
 * that matches the source component's template shape type and agrees with it on the "A02002" code
 * prefix. In select mode the pick's code must start with SourceCode. Either way DialogResult
 * becomes OK and the caller reads SelectedComp. In continuous-add mode each click adds a
 * group-property row to the data set for the group selected in CompGroup, writes matching rows
 * into the external grid and renumbers order IDs; DataSet, Grid, CompGroup and CompGroupProp are
 * dereferenced on that path and on close, so callers set them first.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using DevComponents.DotNetBar;

using WelmeDex;
using CGCLDataService;
using PelteDor.PropertyClass;
using PelteDor.Component;

namespace PelteDor.CompGroup
{
	/// <summary>
	/// frmComponentSelect 的摘要说明。构件选择。
	/// </summary>
	public class frmComponentSelect : FormBase
	{
		/// <summary>
		/// Picks which of the three bottom-right buttons FrmShowMode makes visible.
		/// </summary>
		public enum CompenntSelShowMode  //构件的展示方式
		{
			enumContinuteAddMode = 0,  //构件组添加构件
			enumReplaceMode = 1,		   //构件替换方式
			enumAddMode = 2					//构件选择方式
		}

		private DevComponents.DotNetBar.ButtonX btnCancel;
        private DevComponents.DotNetBar.ButtonX btnOK;
		private CComponent cComponent1;
		private CCompPropertyGrid cCompPropertyGrid1;
		private ButtonX btn_ContinueAdd;
        private ButtonX btn_SelComp;
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public frmComponentSelect()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();

			// Set before the form is shown so the tree control comes up configured for selection
			// use.
			cComponent1.SetDelButtonInVisible = false;
			//将窗体的指针指向本应用程序中最先的Form对象
			this.Owner=Application.OpenForms[0];
            WelmeDex.clsIme.SetIme(this);
		}

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.btnCancel = new DevComponents.DotNetBar.ButtonX();
            this.btnOK = new DevComponents.DotNetBar.ButtonX();
            this.btn_ContinueAdd = new DevComponents.DotNetBar.ButtonX();
            this.cCompPropertyGrid1 = new PelteDor.PropertyClass.CCompPropertyGrid();
            this.cComponent1 = new PelteDor.Component.CComponent();
            this.btn_SelComp = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnCancel.Location = new System.Drawing.Point(358, 302);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "关闭";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnOK.Location = new System.Drawing.Point(277, 302);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "确定";
            this.btnOK.Visible = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btn_ContinueAdd
            // 
            this.btn_ContinueAdd.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_ContinueAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_ContinueAdd.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_ContinueAdd.Location = new System.Drawing.Point(129, 302);
            this.btn_ContinueAdd.Name = "btn_ContinueAdd";
            this.btn_ContinueAdd.Size = new System.Drawing.Size(92, 23);
            this.btn_ContinueAdd.TabIndex = 9;
            this.btn_ContinueAdd.Text = "添加到构件组";
            this.btn_ContinueAdd.Click += new System.EventHandler(this.btn_Selected_Click);
            // 
            // cCompPropertyGrid1
            // 
            this.cCompPropertyGrid1.Component = this.cComponent1;
            this.cCompPropertyGrid1.Location = new System.Drawing.Point(227, 12);
            this.cCompPropertyGrid1.Name = "cCompPropertyGrid1";
            this.cCompPropertyGrid1.Size = new System.Drawing.Size(206, 284);
            this.cCompPropertyGrid1.TabIndex = 8;
            // 
            // cComponent1
            // 
            this.cComponent1.CurUcompRow = null;
            this.cComponent1.DataSet = null;
            this.cComponent1.Filter = false;
            this.cComponent1.Location = new System.Drawing.Point(12, 12);
            this.cComponent1.Major = WelmeDex.enumMajor.enumPipe;
            this.cComponent1.Name = "cComponent1";
            this.cComponent1.Size = new System.Drawing.Size(209, 284);
            this.cComponent1.TabIndex = 7;
            this.cComponent1.OnCurrentComponentChanged += new PelteDor.Component.CurrentComponentChanged(this.cComponent1_OnCurrentComponentChanged);
            // 
            // btn_SelComp
            // 
            this.btn_SelComp.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_SelComp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_SelComp.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_SelComp.Location = new System.Drawing.Point(277, 302);
            this.btn_SelComp.Name = "btn_SelComp";
            this.btn_SelComp.Size = new System.Drawing.Size(75, 23);
            this.btn_SelComp.TabIndex = 10;
            this.btn_SelComp.Text = "确定";
            this.btn_SelComp.Visible = false;
            this.btn_SelComp.Click += new System.EventHandler(this.btn_SelComp_Click);
            // 
            // frmComponentSelect
            // 
            this.ClientSize = new System.Drawing.Size(445, 337);
            this.Controls.Add(this.btn_SelComp);
            this.Controls.Add(this.btn_ContinueAdd);
            this.Controls.Add(this.cCompPropertyGrid1);
            this.Controls.Add(this.cComponent1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmComponentSelect";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "构件选择";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmComponentSelect_FormClosed);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.cComponent1, 0);
            this.Controls.SetChildIndex(this.cCompPropertyGrid1, 0);
            this.Controls.SetChildIndex(this.btn_ContinueAdd, 0);
            this.Controls.SetChildIndex(this.btn_SelComp, 0);
            this.ResumeLayout(false);

		}

        /// <summary>
        /// Public event for callers to subscribe to; the handlers shown here do not raise it.
        /// </summary>
        public event CurrentComponentChanged AfterAddComponent;
        #endregion

        /// <summary>
        /// Initial value only: the designer shows just btn_ContinueAdd, so until FrmShowMode is
        /// assigned the visible buttons match continuous-add mode, not this value.
        /// </summary>
        private CompenntSelShowMode showMode = CompenntSelShowMode.enumAddMode;
        /// <summary>
        /// Code prefix that btn_SelComp_Click requires of the chosen component's code.
        /// </summary>
        private string sourceCode = "";
        /// <summary>
        /// Component being replaced; SelectedValid dereferences it, so replace mode needs
        /// SourceComp set.
        /// </summary>
        private GCLDataSet.UBaseDataRow sourceComp = null;
        /// <summary>
        /// External grid that AddComp appends rows to; row 0 is never treated as a component row.
        /// </summary>
        private CGridBase gridProperty = null;
        private GCLDataSet dataSet = null;
        private CCompGroup cCompGroup = null;
        private CCompGroupProperty cCompGroupProp = null;


        /// <summary>
        /// Write-only; btnOK and btn_SelComp sit at the same position, so exactly one of the three
        /// action buttons is shown after each assignment.
        /// </summary>
        public frmComponentSelect.CompenntSelShowMode FrmShowMode
        {
            set
            {
                showMode = value;
                switch (showMode)
                {
                    case CompenntSelShowMode.enumReplaceMode:
                        btnOK.Visible = true;
                        btn_ContinueAdd.Visible = false;
                        btn_SelComp.Visible = false;
                        break;
                    case CompenntSelShowMode.enumContinuteAddMode:
                        btnOK.Visible = false;
                        btn_ContinueAdd.Visible = true;
                        btn_SelComp.Visible = false;
                        break;
                    default://即enumAddMode
                        btnOK.Visible = false;
                        btn_ContinueAdd.Visible = false;
                        btn_SelComp.Visible = true;
                        break;
                }
            }
        }


        public string SourceCode
        {
            set { sourceCode = value; }
        }
        public GCLDataSet.UBaseDataRow SourceComp
        {
            set { sourceComp = value; }
        }
        public CGridBase Grid
        {
            set { gridProperty = value; }
        }

        /// <summary>
        /// Feeds the tree and turns on its Filter, and keeps the same set for AddComp to add
        /// group-property rows to.
        /// </summary>
        public GCLDataSet DataSet
        {
            set { cComponent1.DataSet = value; cComponent1.Filter = true; dataSet = value; }
        }

        public enumMajor Major
        {
            set { cComponent1.Major = value; }
        }

        /// <summary>
        /// Reads the UCompGroupRow stored in the Tag of the group tree's current node; -1 covers a
        /// missing group tree, no current node, or a Tag of another type, and AddComp refuses to
        /// add in that case.
        /// </summary>
        private int groupID
        {
            //如果返回-1 那么就代表没有找到组...
            get
            {
                if (cCompGroup != null)
                {
                    TreeNode curNode = cCompGroup.CurCompGroupNode;
                    if (curNode != null)
                    {
                        GCLDataSet.UCompGroupRow dr = curNode.Tag as GCLDataSet.UCompGroupRow;
                        if (dr != null)
                            return dr.ID;
                        else
                            return -1;
                    }
                    else
                        return -1;
                }
                else
                    return -1;
            }
        }

        public CCompGroup CompGroup
        {
            set { cCompGroup = value; }
        }

        public CCompGroupProperty CompGroupProp
        {
            set { cCompGroupProp = value; }
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Fired by the tree when its current node changes. OK and add-to-group follow whether a
        /// node exists, but selectedComp can still be null when the node's Tag is not a
        /// UBaseDataRow, so both actions recheck it.
        /// </summary>
        private void cComponent1_OnCurrentComponentChanged(TreeNode curNode)
        {
            btnOK.Enabled = curNode == null ? false : true;
            if (curNode != null)
                selectedComp = curNode.Tag as GCLDataSet.UBaseDataRow;
            else
                selectedComp = null;
            btn_ContinueAdd.Enabled = curNode == null ? false : true;
        }

        public GCLDataSet.UBaseDataRow SelectedComp
        {
            get { return selectedComp; }
        }
        /// <summary>
        /// Replace-mode confirmation; the dialog stays open on a rejected pick.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // OK can be pressed with no component picked, so that case is rejected along with a
            // mismatched pick.
            if (selectedComp == null || !SelectedValid())
            {
                MessageBox.Show("请选择同一构件类型！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// True only when both rows share the template shapeType and either both codes start with
        /// "A02002" or neither does. Example: source "A02002…" and pick "A01…" of the same shape
        /// type gives false.
        /// </summary>
        private bool SelectedValid()
        {
            if (selectedComp.CompTemplateRow.shapeType == sourceComp.CompTemplateRow.shapeType)
            {
                if (sourceComp.Code.StartsWith("A02002"))
                {
                    if (selectedComp.Code.StartsWith("A02002"))
                        return true;
                    else
                        return false;

                }
                else
                {
                    if (selectedComp.Code.StartsWith("A02002"))
                        return false;
                    else
                        return true;
                }
            }
            else
                return false;
        }
        /// <summary>
        /// Set by any add click and read on close to tell CompGroupProp that the group changed.
        /// </summary>
        bool isAdded = false;
        GCLDataSet.UBaseDataRow selectedComp = null;
        #region 连续添加

		/// <summary>
		/// Appends one component to the current group. It adds a UCompGroupPropertyRow to the data
		/// set, then a level-0 grid node for the component with a level-1 quantity row. Further
		/// level-1 rows follow, chosen by the main component's shape type and the new one's. It
		/// returns true only when this component became the group's main one. Null input or no
		/// current group adds nothing and returns false.
		/// </summary>
		private bool AddComp(GCLDataSet.UBaseDataRow compRow)
		{
            
            bool addedMainComp = false;
            if (compRow == null)
                return addedMainComp;
            if (groupID == -1)
                return addedMainComp;
            GCLDataSet.UCompGroupPropertyRow ugpr = dataSet.UCompGroupProperty.NewUCompGroupPropertyRow();
            // The row joins the table before its fields are filled, so the set holds it even if a
            // later grid step throws.
            dataSet.UCompGroupProperty.Rows.Add(ugpr);
            ugpr.GroupID = groupID;
            ugpr.CompID = compRow.ID;
            ugpr.Selected = true;
            ugpr.AMount = "1";
            ugpr.Height = "0";
            ugpr.EndHeight = "0";
            ugpr.YLLength = "0";
            ugpr.AddStyle = "";
            ugpr.RepeatC = "";
            
            #region 主构件和其他构件的布置与不同
            bool isMain = true;
            int mainCompShapeType = 0;
            // With only row 0 present the grid holds no component yet, so this one is main.
            // Otherwise the main shape type comes from row 1, whose UserData must be a
            // UCompGroupPropertyRow.
            if (gridProperty.Rows.Count == 1)
            {
                isMain = true;
                mainCompShapeType = compRow.CompTemplateRow.shapeType;
                addedMainComp = true;
            }
            else
            {
                isMain = false;
                mainCompShapeType = (gridProperty.Rows[1].UserData as GCLDataSet.UCompGroupPropertyRow).UBaseDataRow.CompTemplateRow.shapeType;
            }
            gridProperty.Rows.Count++;
            // Level-0 rows carry the data row in UserData, while level-1 rows carry the name of
            // the field they edit ("AMount", "Height" and so on), which lets edits be mapped back
            // to ugpr.
            gridProperty.SetData(gridProperty.Rows.Count - 1, 1, isMain ? "[主]" + compRow.Name : compRow.Name);
            gridProperty.Rows[gridProperty.Rows.Count - 1].UserData = ugpr;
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
            ugpr.AMount = "1";
            gridProperty.Rows.Count++;
            gridProperty.Rows[gridProperty.Rows.Count - 1].IsNode = true;
            gridProperty.Rows[gridProperty.Rows.Count - 1].Node.Level = 1;
            gridProperty.SetData(gridProperty.Rows.Count - 1, 1, "数量");
            gridProperty.SetData(gridProperty.Rows.Count - 1, 2, ugpr.AMount);
            gridProperty.Rows[gridProperty.Rows.Count - 1].UserData = "AMount";


            int curShapeType = compRow.CompTemplateRow.shapeType;
            string code = compRow.Code.ToString();
            #endregion

            #region 构件类型具体方式设定
            // The main component gets only its quantity row. Shape-type pairs other than 1 or 2
            // for both main and child also get only that row.
            if (isMain)
            {
                
            }
            else
            {
                if (mainCompShapeType == 1)
                {
                    // Example: an empty grid gets a point main component, giving rows 1 and 2 and
                    // Count 3. Adding a line component next (main 1, child 2) gives rows 3 and 4,
                    // start and end elevation at 5 and 6, and row 7 only for an "A02002" code.
                    if (curShapeType == 1)//主点位 子点位----------------标高--------------
                    {
                        ugpr.Height = "依主构件";
                        gridProperty.Rows.Count++;
                        gridProperty.Rows[gridProperty.Rows.Count - 1].IsNode = true;
                        gridProperty.Rows[gridProperty.Rows.Count - 1].Node.Level = 1;
                        gridProperty.SetData(gridProperty.Rows.Count - 1, 1, "安装高度");
                        gridProperty.SetData(gridProperty.Rows.Count - 1, 2, ugpr.Height);
                        gridProperty.Rows[gridProperty.Rows.Count - 1].UserData = "Height";
                    }
                    else if (curShapeType == 2)//主点位 子线位------------标高 长度-----------
                    {
                        
                        ugpr.Height = "0";
                        ugpr.EndHeight = "层高";
                        ugpr.YLLength = "0";
                        gridProperty.Rows.Count++;
                        gridProperty.Rows[gridProperty.Rows.Count - 1].IsNode = true;
                        gridProperty.Rows[gridProperty.Rows.Count - 1].Node.Level = 1;
                        gridProperty.SetData(gridProperty.Rows.Count - 1, 1, "起点标高(mm)");
                        gridProperty.SetData(gridProperty.Rows.Count - 1, 2, ugpr.Height);
                        gridProperty.Rows[gridProperty.Rows.Count - 1].UserData = "Height";

                        gridProperty.Rows.Count++;
                        gridProperty.Rows[gridProperty.Rows.Count - 1].IsNode = true;
                        gridProperty.Rows[gridProperty.Rows.Count - 1].Node.Level = 1;
                        gridProperty.SetData(gridProperty.Rows.Count - 1, 1, "终点标高(mm)");
                        gridProperty.SetData(gridProperty.Rows.Count - 1, 2, ugpr.EndHeight);
                        gridProperty.Rows[gridProperty.Rows.Count - 1].UserData = "EndHeight";


                        if (IsAddYL(code))
                        {
                            gridProperty.Rows.Count++;
                            gridProperty.Rows[gridProperty.Rows.Count - 1].IsNode = true;
                            gridProperty.Rows[gridProperty.Rows.Count - 1].Node.Level = 1;
                            gridProperty.SetData(gridProperty.Rows.Count - 1, 1, "预留长度(mm)");
                            gridProperty.SetData(gridProperty.Rows.Count - 1, 2, ugpr.YLLength);
                            gridProperty.Rows[gridProperty.Rows.Count - 1].UserData = "YLLength";
                        }
                    }
                }
                else if (mainCompShapeType == 2)
                {
                    // A point placed on a main line gets elevation, placement style and overlap
                    // handling, all preset to the fixed defaults written just above.
                    if (curShapeType == 1)//主线位 子点位---------------高度 布置方式  重合处理--------------
                    {
                        ugpr.Height = "自动计算";
                        ugpr.AddStyle = "端点布置";
                        ugpr.RepeatC = "自动剔除";
                        gridProperty.Rows.Count++;
                        gridProperty.Rows[gridProperty.Rows.Count - 1].IsNode = true;
                        gridProperty.Rows[gridProperty.Rows.Count - 1].Node.Level = 1;
                        gridProperty.SetData(gridProperty.Rows.Count - 1, 1, "标高");
                        gridProperty.SetData(gridProperty.Rows.Count - 1, 2, ugpr.Height);
                        gridProperty.Rows[gridProperty.Rows.Count - 1].UserData = "Height";
                        gridProperty.Rows.Count++;
                        gridProperty.Rows[gridProperty.Rows.Count - 1].IsNode = true;
                        gridProperty.Rows[gridProperty.Rows.Count - 1].Node.Level = 1;
                        gridProperty.SetData(gridProperty.Rows.Count - 1, 1, "布置方式");
                        gridProperty.SetData(gridProperty.Rows.Count - 1, 2, ugpr.AddStyle);
                        gridProperty.Rows[gridProperty.Rows.Count - 1].UserData = "AddStyle";
                        gridProperty.Rows.Count++;
                        gridProperty.Rows[gridProperty.Rows.Count - 1].IsNode = true;
                        gridProperty.Rows[gridProperty.Rows.Count - 1].Node.Level = 1;
                        gridProperty.SetData(gridProperty.Rows.Count - 1, 1, "重合处理");
                        gridProperty.SetData(gridProperty.Rows.Count - 1, 2, ugpr.RepeatC);
                        gridProperty.Rows[gridProperty.Rows.Count - 1].UserData = "RepeatC";
                    }
                    else if (curShapeType == 2)//主线位 子线位------------预留长度-----------
                    {
                        
                        if (IsAddYL(code))
                        {
                            ugpr.YLLength = "自动计算";
                            gridProperty.Rows.Count++;
                            gridProperty.Rows[gridProperty.Rows.Count - 1].IsNode = true;
                            gridProperty.Rows[gridProperty.Rows.Count - 1].Node.Level = 1;
                            gridProperty.SetData(gridProperty.Rows.Count - 1, 1, "预留长度(mm)");
                            gridProperty.SetData(gridProperty.Rows.Count - 1, 2, ugpr.YLLength);
                            gridProperty.Rows[gridProperty.Rows.Count - 1].UserData = "YLLength";
                        }
                    }
                }
            }
            
            return addedMainComp;
            #endregion
        }
		/// <summary>
		/// Walks the level-0 sibling chain from row 1's node and writes ordID 1, 2, 3… in grid
		/// order. Level-1 child rows are not in that chain, so they are skipped, and every level-0
		/// row must hold a UCompGroupPropertyRow.
		/// </summary>
		private void SetOrderID()
		{
            if (gridProperty.Rows.Count < 2) return;
            int order = 1;
            C1.Win.C1FlexGrid.Node node = gridProperty.Rows[1].Node;
            while (node != null)
            {
                (node.Row.UserData as CGCLDataService.GCLDataSet.UCompGroupPropertyRow).ordID = order;
                node = node.GetNode(C1.Win.C1FlexGrid.NodeTypeEnum.NextSibling);
                order++;
            }
		}
		#endregion
        /// <summary>
        /// isAdded is set even when AddComp added nothing, for example with no current group. The
        /// group tree is told only when the added component became main.
        /// </summary>
        private void btn_Selected_Click(object sender, System.EventArgs e)
        {
            bool isAddedMainComp = AddComp(selectedComp);
            SetOrderID();
            if (isAddedMainComp)
                cCompGroup.AfterAddNewMainComp(cCompGroup.CurCompGroupNode);
            isAdded = true;
        }

        /// <summary>
        /// Same prefix test that SelectedValid uses; it decides whether a line component gets a
        /// reserved-length row.
        /// </summary>
        private bool IsAddYL(string code)
        {
            if (code.StartsWith("A02002"))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Select-mode confirmation: the pick must exist and its code must begin with SourceCode.
        /// </summary>
        private void btn_SelComp_Click(object sender, EventArgs e)
        {
            if (selectedComp == null || !selectedComp.Code.StartsWith(sourceCode))
            {
                MessageBox.Show("请选择正确的构件类型！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Fires however the form closes, so one notification covers every add made during the
        /// session; CompGroupProp must be set if anything was added.
        /// </summary>
        private void frmComponentSelect_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (isAdded)
                cCompGroupProp.AfterAddComp();
        }
	}
}
