/*
 * A user control that lists the property rows of the component tree node currently reported by the
 * attached CComponent, in a PropertyGrid. It also offers three toolbar buttons that act on that
 * node's data row. Setting Component moves the change subscription from the old object to the new
 * one. Each change refills the shared cClass from the node's UCompPropertyRow list and rebinds the
 * grid. Edits to "ppName" are copied into the node text and the row Name before
 * PropertyValueChanged passes the edit on, and the buttons are enabled or disabled according to
 * whether a node is current.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using PelteDor.Component;

namespace PelteDor.PropertyClass
{
    public class CCompPropertyGrid : UserControl
    {
        private System.Windows.Forms.PropertyGrid propertyGrid;
        private DevComponents.DotNetBar.Bar bar1;
        private DevComponents.DotNetBar.ButtonItem btnCreateName;
        private DevComponents.DotNetBar.ButtonItem btnQDDE;
        private DevComponents.DotNetBar.ButtonItem btnSCL;
        private System.ComponentModel.IContainer components = null;

        public delegate void CreateName(string ppName);
        public event CreateName CreateNameEvent;
        /// <summary>
        /// The single object the grid displays; it is cleared and refilled on every node change
        /// rather than replaced.
        /// </summary>
        CompClass cClass = new CompClass();
        /// <summary>
        /// 构件类，用于屏蔽基于构件的操作 
        /// </summary>
        private CComponent cComponent = null;
        /// <summary>
        /// 构件树节点
        /// </summary>
        TreeNode compNode = null;

        public CCompPropertyGrid()
        {
            InitializeComponent();
        }

        public CComponent Component
        {
            set
            {
                // Skipping an identical assignment keeps one object from being subscribed twice.
                // Unsubscribing the old object first stops it from driving this grid.
                if (cComponent != value)
                {
                    if (cComponent != null)
                    {
                        cComponent.OnCurrentComponentChanged -= new CurrentComponentChanged(cComponent_OnCurrentComponentChanged);
                    }

                    cComponent = value;
                    if (cComponent != null)
                    {
                        cComponent.OnCurrentComponentChanged += new CurrentComponentChanged(cComponent_OnCurrentComponentChanged);
                    }
                }
            }
            get
            {
                return cComponent;
            }
        }

        void cComponent_OnCurrentComponentChanged(TreeNode curNode)
        {
            compNode = curNode;
            if (curNode != null)
            {
                cClass.Clear();
                // The node's Tag is expected to hold a UBaseDataRow, whose child property rows
                // become cClass's entries.
                CGCLDataService.GCLDataSet.UBaseDataRow row = curNode.Tag as CGCLDataService.GCLDataSet.UBaseDataRow;
                CGCLDataService.GCLDataSet.UCompPropertyRow[] rows = row.GetUCompPropertyRows();
                foreach (CGCLDataService.GCLDataSet.UCompPropertyRow r in rows)
                {
                    cClass.Add(r);
                }
                // Because cClass is the same reference each time, clearing the selection first
                // makes the grid treat the reassignment as a new selection and reread the refilled
                // contents.
                propertyGrid.SelectedObject = null;
                propertyGrid.SelectedObject = cClass;
                functionControl(true);
            }
            else
            {
                propertyGrid.SelectedObject = null;
                functionControl(false);
            }

        }

        /// <summary>
        /// 构件属性列表功能按钮使能
        /// </summary>
        /// <param name="enable">true 使能 false 失效</param>
        private void functionControl(bool enable)
        {
            btnCreateName.Enabled = enable;
            btnSCL.Enabled = enable;
            btnQDDE.Enabled = enable;
        }

        private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // Only the "ppName" property is mirrored; the node text and the row Name both take the
            // new value as a string.
            if (e.ChangedItem.PropertyDescriptor.Name == "ppName" && compNode != null)
            {
                compNode.Text = e.ChangedItem.Value.ToString();
                (compNode.Tag as CGCLDataService.GCLDataSet.UBaseDataRow).Name = e.ChangedItem.Value.ToString();
            }
            // Subscribers are called after the mirroring, so they already see the updated node
            // text and row name.
            if (e_PropertyValueChanged != null)
            {
                e_PropertyValueChanged(s, e);
            }
        }

        /// <summary>
        /// 生成构件名称
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCreateName_Click(object sender, EventArgs e)
        {
            if (cComponent != null && compNode != null)
            {
                // The generated name is written to three places: the row Name, the node Text and
                // the first "ppName" property row (the break stops at the first match).
                string newName = cComponent.CreateAutoName(compNode.Tag as CGCLDataService.GCLDataSet.UBaseDataRow);
                (compNode.Tag as CGCLDataService.GCLDataSet.UBaseDataRow).Name = newName;
                compNode.Text = newName;
                CGCLDataService.GCLDataSet.UCompPropertyRow[] rows = (compNode.Tag as CGCLDataService.GCLDataSet.UBaseDataRow).GetUCompPropertyRows();
                foreach (CGCLDataService.GCLDataSet.UCompPropertyRow r in rows)
                {
                    if (r.Name == "ppName")
                    {
                        r.Value = newName;
                        break;
                    }
                }
                // Rebinding makes the grid redisplay the changed name.
                propertyGrid.SelectedObject = null;
                propertyGrid.SelectedObject = cClass;
                // Raised only after all three copies hold the new name.
                if (CreateNameEvent != null)
                    CreateNameEvent(newName);
            }
        }

        /// <summary>
        /// 设置构件输出量
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSCL_Click(object sender, EventArgs e)
        {
            if (cComponent != null && compNode != null)
            {
                cComponent.SetComponentSCL(compNode.Tag as CGCLDataService.GCLDataSet.UBaseDataRow);
            }
        }

        /// <summary>
        /// Handlers are kept in e_PropertyValueChanged and invoked from
        /// propertyGrid_PropertyValueChanged with the grid's sender and arguments.
        /// </summary>
        public event PropertyValueChangedEventHandler PropertyValueChanged
        {
            add
            {
                e_PropertyValueChanged += value;
            }

            remove
            {
                e_PropertyValueChanged -= value;
            }
        }

        PropertyValueChangedEventHandler e_PropertyValueChanged = null;
        /// <summary>
        /// 套定额
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnQDDE_Click(object sender, EventArgs e)
        {
            // Like btnSCL_Click, this does nothing unless both a component and a current node
            // exist.
            if(cComponent!=null&&compNode!=null)
                cComponent.SetGCLDE(compNode.Tag as CGCLDataService.GCLDataSet.UBaseDataRow);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// With NoSort, the grid lists properties in the order cClass reports them, and its toolbar
        /// and help pane are hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.btnCreateName = new DevComponents.DotNetBar.ButtonItem();
            this.btnSCL = new DevComponents.DotNetBar.ButtonItem();
            this.btnQDDE = new DevComponents.DotNetBar.ButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            this.SuspendLayout();
            // 
            // propertyGrid
            // 
            this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid.HelpVisible = false;
            this.propertyGrid.Location = new System.Drawing.Point(0, 25);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.propertyGrid.Size = new System.Drawing.Size(200, 288);
            this.propertyGrid.TabIndex = 0;
            this.propertyGrid.ToolbarVisible = false;
            this.propertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid_PropertyValueChanged);
            // 
            // bar1
            // 
            this.bar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnCreateName,
            this.btnSCL,
            this.btnQDDE});
            this.bar1.Location = new System.Drawing.Point(0, 0);
            this.bar1.Name = "bar1";
            this.bar1.Size = new System.Drawing.Size(200, 25);
            this.bar1.Stretch = true;
            this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.bar1.TabIndex = 1;
            this.bar1.TabStop = false;
            this.bar1.Text = "bar1";
            // 
            // btnCreateName
            // 
            this.btnCreateName.ImagePaddingHorizontal = 8;
            this.btnCreateName.Name = "btnCreateName";
            this.btnCreateName.Text = "生成构件名称";
            this.btnCreateName.Click += new System.EventHandler(this.btnCreateName_Click);
            // 
            // btnSCL
            // 
            this.btnSCL.BeginGroup = true;
            this.btnSCL.ImagePaddingHorizontal = 8;
            this.btnSCL.Name = "btnSCL";
            this.btnSCL.Text = "输出量";
            this.btnSCL.Click += new System.EventHandler(this.btnSCL_Click);
            // 
            // btnQDDE
            // 
            this.btnQDDE.ImagePaddingHorizontal = 8;
            this.btnQDDE.Name = "btnQDDE";
            this.btnQDDE.Text = "套清单定额";
            this.btnQDDE.Click += new System.EventHandler(this.btnQDDE_Click);
            // 
            // CCompPropertyGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.propertyGrid);
            this.Controls.Add(this.bar1);
            this.Name = "CCompPropertyGrid";
            this.Size = new System.Drawing.Size(200, 313);
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
