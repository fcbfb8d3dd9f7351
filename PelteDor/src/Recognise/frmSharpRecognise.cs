/*
 * Drives a floating tool window that finds every repeat of a template shape in the main drawing
 * and places a point component at each match. The user first extracts the template into the small
 * preview control, can set an insertion point and a search zone, then steps through matches or
 * places them one at a time or all at once. Template capture, match navigation and placement share
 * ModalFigures, BaseBox and shapeRec, so every action except extraction first checks that
 * ModalFigures is set. Placement goes through pClass, which also supplies the current data row
 * used to detect overlapping components of the same code.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.Control;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdPrimaries;
using static MiviTro.Render.RenderSelect;
using WelmeDex;
using CFigureBase;
using static CGCLDataService.GCLDataSet;

namespace PelteDor.Recognise
{
	public class frmSharpRecognise : FormBase
	{
		
		private MiviTro.Professional.Control.MiviTroBaseControl vDrawPic;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox comb_Height;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.CheckBox cbRedraw;
		private DevComponents.DotNetBar.ButtonX btn_RecAll;
		private DevComponents.DotNetBar.ButtonX btn_RecSingle;
		private DevComponents.DotNetBar.ButtonX btn_Next;
		private DevComponents.DotNetBar.ButtonX btn_Last;
		private DevComponents.DotNetBar.ButtonX btn_SelZone;
		private DevComponents.DotNetBar.ButtonX btn_SelPoint;
		private DevComponents.DotNetBar.ButtonX btn_SetPoint;
		private MiviTro.Professional.Control.MiviTroBaseControl vDraw;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Disposes the designer container only on an explicit dispose, then lets the base form
		/// release its own resources.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows 窗体设计器生成的代码

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			vDrawPic = new MiviTro.Professional.Control.MiviTroBaseControl();
			label2 = new System.Windows.Forms.Label();
			comb_Height = new System.Windows.Forms.ComboBox();
			progressBar = new System.Windows.Forms.ProgressBar();
			cbRedraw = new System.Windows.Forms.CheckBox();
			btn_RecAll = new DevComponents.DotNetBar.ButtonX();
			btn_RecSingle = new DevComponents.DotNetBar.ButtonX();
			btn_Next = new DevComponents.DotNetBar.ButtonX();
			btn_Last = new DevComponents.DotNetBar.ButtonX();
			btn_SelZone = new DevComponents.DotNetBar.ButtonX();
			btn_SelPoint = new DevComponents.DotNetBar.ButtonX();
			btn_SetPoint = new DevComponents.DotNetBar.ButtonX();
			SuspendLayout();
			// 
			// vDrawPic
			// 
			vDrawPic.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
			vDrawPic.AllowDrop = true;
			vDrawPic.Cursor = System.Windows.Forms.Cursors.Default;
			vDrawPic.DisableFenberelDxf = false;
			vDrawPic.EnableAutoGripOn = true;
			vDrawPic.Location = new System.Drawing.Point(138, 12);
			vDrawPic.Name = "vDrawPic";
			vDrawPic.Size = new System.Drawing.Size(62, 51);
			vDrawPic.TabIndex = 39;
			vDrawPic.vdMouseWheel += new MiviTro.Professional.Control.MouseWheelEventHandler(vDrawPic_vdMouseWheel);
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(10, 15);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(29, 12);
			label2.TabIndex = 38;
			label2.Text = "标高";
			// 
			// comb_Height
			// 
			comb_Height.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
			comb_Height.FormattingEnabled = true;
			comb_Height.Items.AddRange(new object[] {
            "2500"});
			comb_Height.Location = new System.Drawing.Point(40, 12);
			comb_Height.Name = "comb_Height";
			comb_Height.Size = new System.Drawing.Size(89, 20);
			comb_Height.TabIndex = 37;
			comb_Height.SelectedIndexChanged += new System.EventHandler(comb_Height_SelectedIndexChanged);
			comb_Height.TextChanged += new System.EventHandler(comb_Height_TextChanged);
			// 
			// progressBar
			// 
			progressBar.Location = new System.Drawing.Point(2, 113);
			progressBar.Name = "progressBar";
			progressBar.Size = new System.Drawing.Size(269, 10);
			progressBar.TabIndex = 34;
			progressBar.Visible = false;
			// 
			// cbRedraw
			// 
			cbRedraw.AutoSize = true;
			cbRedraw.Checked = true;
			cbRedraw.CheckState = System.Windows.Forms.CheckState.Checked;
			cbRedraw.Location = new System.Drawing.Point(22, 51);
			cbRedraw.Name = "cbRedraw";
			cbRedraw.Size = new System.Drawing.Size(72, 16);
			cbRedraw.TabIndex = 41;
			cbRedraw.Text = "原位重画";
			cbRedraw.UseVisualStyleBackColor = true;
			// 
			// btn_RecAll
			// 
			btn_RecAll.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			btn_RecAll.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			btn_RecAll.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btn_RecAll.Location = new System.Drawing.Point(208, 86);
			btn_RecAll.Name = "btn_RecAll";
			btn_RecAll.Size = new System.Drawing.Size(63, 23);
			btn_RecAll.TabIndex = 47;
			btn_RecAll.Text = "全部识别";
			btn_RecAll.Click += new System.EventHandler(btn_RecAll_Click);
			// 
			// btn_RecSingle
			// 
			btn_RecSingle.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			btn_RecSingle.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			btn_RecSingle.Location = new System.Drawing.Point(139, 86);
			btn_RecSingle.Name = "btn_RecSingle";
			btn_RecSingle.Size = new System.Drawing.Size(63, 23);
			btn_RecSingle.TabIndex = 46;
			btn_RecSingle.Text = "单个识别";
			btn_RecSingle.Click += new System.EventHandler(btn_RecSingle_Click);
			// 
			// btn_Next
			// 
			btn_Next.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			btn_Next.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			btn_Next.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btn_Next.Location = new System.Drawing.Point(70, 86);
			btn_Next.Name = "btn_Next";
			btn_Next.Size = new System.Drawing.Size(63, 23);
			btn_Next.TabIndex = 45;
			btn_Next.Text = "下一个";
			btn_Next.Click += new System.EventHandler(btn_Next_Click);
			// 
			// btn_Last
			// 
			btn_Last.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			btn_Last.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			btn_Last.Location = new System.Drawing.Point(2, 86);
			btn_Last.Name = "btn_Last";
			btn_Last.Size = new System.Drawing.Size(63, 23);
			btn_Last.TabIndex = 44;
			btn_Last.Text = "上一个";
			btn_Last.Click += new System.EventHandler(btn_Last_Click);
			// 
			// btn_SelZone
			// 
			btn_SelZone.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			btn_SelZone.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			btn_SelZone.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btn_SelZone.Location = new System.Drawing.Point(208, 32);
			btn_SelZone.Name = "btn_SelZone";
			btn_SelZone.Size = new System.Drawing.Size(63, 23);
			btn_SelZone.TabIndex = 43;
			btn_SelZone.Text = "选择区域";
			btn_SelZone.MouseDown += new System.Windows.Forms.MouseEventHandler(btn_SelZone_MouseDown);
			// 
			// btn_SelPoint
			// 
			btn_SelPoint.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			btn_SelPoint.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			btn_SelPoint.Location = new System.Drawing.Point(208, 5);
			btn_SelPoint.Name = "btn_SelPoint";
			btn_SelPoint.Size = new System.Drawing.Size(63, 23);
			btn_SelPoint.TabIndex = 42;
			btn_SelPoint.Text = "提取图形";
			btn_SelPoint.MouseDown += new System.Windows.Forms.MouseEventHandler(btn_SelPoint_MouseDown);
			// 
			// btn_SetPoint
			// 
			btn_SetPoint.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			btn_SetPoint.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			btn_SetPoint.Location = new System.Drawing.Point(208, 58);
			btn_SetPoint.Name = "btn_SetPoint";
			btn_SetPoint.Size = new System.Drawing.Size(63, 23);
			btn_SetPoint.TabIndex = 48;
			btn_SetPoint.Text = "插入点";
			btn_SetPoint.MouseDown += new System.Windows.Forms.MouseEventHandler(btn_SetPoint_MouseDown);
			// 
			// frmSharpRecognise
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(276, 124);
			Controls.Add(btn_SetPoint);
			Controls.Add(btn_RecAll);
			Controls.Add(btn_RecSingle);
			Controls.Add(btn_Next);
			Controls.Add(btn_Last);
			Controls.Add(btn_SelZone);
			Controls.Add(btn_SelPoint);
			Controls.Add(cbRedraw);
			Controls.Add(vDrawPic);
			Controls.Add(label2);
			Controls.Add(comb_Height);
			Controls.Add(progressBar);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "frmSharpRecognise";
			StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			Text = "图形识别";
			TopMost = true;
			FormClosed += new System.Windows.Forms.FormClosedEventHandler(frmSharpRecognise_FormClosed);
			Controls.SetChildIndex(progressBar, 0);
			Controls.SetChildIndex(comb_Height, 0);
			Controls.SetChildIndex(label2, 0);
			Controls.SetChildIndex(vDrawPic, 0);
			Controls.SetChildIndex(cbRedraw, 0);
			Controls.SetChildIndex(btn_SelPoint, 0);
			Controls.SetChildIndex(btn_SelZone, 0);
			Controls.SetChildIndex(btn_Last, 0);
			Controls.SetChildIndex(btn_Next, 0);
			Controls.SetChildIndex(btn_RecSingle, 0);
			Controls.SetChildIndex(btn_RecAll, 0);
			Controls.SetChildIndex(btn_SetPoint, 0);
			ResumeLayout(false);
			PerformLayout();

		}
		#endregion

        /// <summary>
        /// Passes straight through to pClass, so it reflects whatever row pClass currently holds;
        /// DelRepeatPointClass reads its Table, Code and ID.
        /// </summary>
        public UBaseDataRow CurRow
        {
            get { return pClass.CurRow; }
        }


		#region 辅助函数
		/// <summary>
        /// 查找选中的参照
        /// </summary>
        /// <returns></returns>
        private vdInsert GetBKDoc()
        {
            // Scans the main drawing's active layout and returns the first insert whose block
            // carries an external reference; inserts without a block or reference are skipped, and
            // null is returned when none qualifies.
            foreach (vdFigure fig in vDraw.ActiveDocument.ActionLayout.Entities)
            {
                if (fig is vdInsert)
                {
                    vdInsert insert = fig as vdInsert;
                    if ((insert.Block == null)
                        || (insert.Block.ExternalReference == null)) continue;
                    return insert;
                }
            }
            return null;
        }
		#endregion

		#region 类变量

		private ArrayList AllFigList = new ArrayList();
		private string layerName = null;
		private int NowIndex = -1;
		/// <summary>
		/// Re-entry guard for template extraction; it is true only while the extraction code is
		/// running.
		/// </summary>
		private bool IsPickup = false;
		private ShapeRecognize shapeRec = null;
		
		/// <summary>
		/// Null until a template has been extracted; every button other than extraction refuses to
		/// run while it is null.
		/// </summary>
		private vdFigure[] ModalFigures = null;
		/// <summary>
		/// Bounding box of the template as drawn in the preview; navigation copies it and maps it
		/// onto each match.
		/// </summary>
		private Box BaseBox = null;

		#endregion

		#region 业务类变量
		private PointRecognise pClass;

		/// <summary>
		/// 所有的供选择的图元
		/// </summary>
		private vdSelection AllFig;

		/// <summary>
		/// 选中的图元
		/// </summary>
		private vdSelection SelFigs;

		/// <summary>
		/// 选中的图元集
		/// </summary>
		private vdEntities SelEnts;
		#endregion

		public frmSharpRecognise(PointRecognise cpClass, MiviTroBaseControl Draw)
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			pClass = cpClass;
			// The main drawing control must be assigned before GetBKDoc and the ShapeRecognize
			// construction below, since both read its active document.
			vDraw = Draw;
			InitializeComponent();
			// Selects the first preset elevation, so the box starts with a value instead of empty
			// text.
			Init();
			// Hands the elevation box to pClass so it can read the same control.
			pClass.CombHeight = this.comb_Height;
			// Makes the application's first open form the owner, which requires at least one form
			// to be open already.
			this.Owner = Application.OpenForms[0];
			clsIme.SetIme(this);
			this.Left = 280;
			this.Top = 130;
			this.vDrawPic.EnsureDocument();
			this.vDrawPic.ActiveDocument.ShowUCSAxis = false;
			vdInsert bkDoc = GetBKDoc();
			vDrawPic.ActiveDocument.SupportPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + @"\fonts;";
			vDrawPic.ActiveDocument.FileProperties.DefaultDrawingCodePage = MiviTro.Render.grTextStyle.VdConstCodePage.VdCodeSimplifiedChinese;
			// A count of exactly one means the preview still holds only its default text style, so
			// the reference's styles are copied once: the standard style's fonts and width factor
			// overwrite the preview's standard style, and every other style is added by name.
			if (vDrawPic.ActiveDocument.TextStyles.Count == 1)
			{
				if (bkDoc != null && bkDoc.Block.ExternalReference != null)
				{
					foreach (vdTextstyle tst in bkDoc.Block.ExternalReference.TextStyles)
					{
						if (tst == bkDoc.Block.ExternalReference.TextStyles.Standard)
						{
							vDrawPic.ActiveDocument.TextStyles.Standard.FontFile = tst.FontFile;
							vDrawPic.ActiveDocument.TextStyles.Standard.BigFontFile = tst.BigFontFile;
							vDrawPic.ActiveDocument.TextStyles.Standard.WidthFactor = tst.WidthFactor;
						}
						else
						{
							vdTextstyle newtst = vDrawPic.ActiveDocument.TextStyles.Add(tst.Name);
							newtst.FontFile = tst.FontFile;
							newtst.BigFontFile = tst.BigFontFile;
							newtst.WidthFactor = tst.WidthFactor;
						}
					}
				}
			}
			// The recogniser searches the main document and receives the reference insert, which
			// may be null; RecProcess becomes its progress callback.
			shapeRec = new ShapeRecognize(vDraw.ActiveDocument, bkDoc);
			shapeRec.ProcessFigs = RecProcess;
		}
		private void Init()
		{
			if (comb_Height.Items.Count > 0) comb_Height.SelectedIndex = 0;			
		}
		/// <summary>
		/// Same steps as btn_SelPoint_MouseDown, which is the handler the button is wired to.
		/// </summary>
		private void bt_SelPoint_Click(object sender, System.EventArgs e)
		{
		    //图像识别
            if (IsPickup)
            {
                MessageBox.Show(this, @"[提取图形]命令还未结束，请先右键确认！", @"提示：",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                IsPickup = true;
                ModalFigures = shapeRec.GetModalShape(vDrawPic.ActiveDocument);
                BaseBox = null;
                if (vDrawPic.ActiveDocument == null) return;
                if (ModalFigures != null)
                {
                    vDrawPic.ActiveDocument.New();
                    vDrawPic.ActiveDocument.SupportPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + @"\fonts;";
                    vDrawPic.ActiveDocument.FileProperties.DefaultDrawingCodePage = MiviTro.Render.grTextStyle.VdConstCodePage.VdCodeSimplifiedChinese;
                    if (vDrawPic.ActiveDocument.TextStyles.Count == 1)
                    {
                        vdBlock bkblock = vDraw.ActiveDocument.Blocks.FindName("myblock");
                        if (bkblock != null && bkblock.ExternalReference != null)
                        {
                            foreach (vdTextstyle tst in bkblock.ExternalReference.TextStyles)
                            {
                                if (tst == bkblock.ExternalReference.TextStyles.Standard)
                                {
                                    vDrawPic.ActiveDocument.TextStyles.Standard.FontFile = tst.FontFile;
                                    vDrawPic.ActiveDocument.TextStyles.Standard.BigFontFile = tst.BigFontFile;
                                    vDrawPic.ActiveDocument.TextStyles.Standard.WidthFactor = tst.WidthFactor;
                                }
                                else
                                {
                                    vdTextstyle newtst = vDrawPic.ActiveDocument.TextStyles.Add(tst.Name);
                                    newtst.FontFile = tst.FontFile;
                                    newtst.BigFontFile = tst.BigFontFile;
                                    newtst.WidthFactor = tst.WidthFactor;
                                }
                            }
                        }
                    }
                    foreach (vdFigure fig in ModalFigures)
                    {
                        vDrawPic.ActiveDocument.ActionLayout.Entities.AddItem(fig);
                        fig.Update();
                    }
                    BaseBox = vDrawPic.ActiveDocument.ActionLayout.Entities.GetBoundingBox(true, true);
                    vDrawPic.ActiveDocument.CommandAction.Zoom("E", null, null);
                    vDrawPic.ActiveDocument.ViewSize *= 1.2;
                    vDrawPic.ActiveDocument.CommandAction.RegenAll();
                    vDrawPic.ActiveDocument.Redraw(true);
                }
                IsPickup = false;
            }
		}

        /// <summary>
        /// Maximum is set before Value so a larger total is accepted first; curIndex must stay
        /// within 0..AllCount because ProgressBar rejects values outside its range.
        /// </summary>
        private void RecProcess(int AllCount, int curIndex)
        {
            progressBar.Maximum = AllCount;
            progressBar.Value = curIndex;
            progressBar.Update();
        }

        /// <summary>
        /// Returns how many of the newly placed points in Objs were dropped, so the caller can
        /// subtract them from the reported total; it returns 0 when nothing overlaps or when
        /// existing components are deleted instead.
        /// </summary>
        private int DelRepeatPointClass(ArrayList Objs)
        {
            if (Objs.Count == 0) return 0;
            // 为提高删除重复检查速度，同类的放在一同检查
            UBaseDataRow[] rows = (UBaseDataRow[])CurRow.Table.Select("Code='" + CurRow.Code.ToString().Replace("'", "''") + "' and ID<>" + CurRow.ID.ToString());
            // With no other rows of the same code there is nothing that can count as a duplicate.
            if (rows.Length == 0) return 0;
            // Builds a comma-fenced list of those IDs, for example rows 7 and 12 give ",7,12,".
            // Searching for ",12," then matches, while ",1," does not falsely match 12.
            string strCode = ",";
            foreach (UBaseDataRow row in rows)
            {
                strCode += row.ID.ToString() + ",";
            }
            ArrayList arrExRepeat = new ArrayList();
            ArrayList arrShowQuestion = new ArrayList();
            // A temporary selection used for the window queries; it is removed from the document
            // after the loop.
            vdSelection vSel = vDraw.ActiveDocument.Selections.Add("ttttt");
            foreach (object obj in Objs)
            {
                PointClass pc = obj as PointClass;
                string pCode = pc.TypeID;
                bool st = pc.ShowText;
                // Text is hidden while the box is read, so the box is measured without it, and the
                // previous setting is restored straight afterwards.
                pc.ShowText = false;
                Box Bound = new Box(pc.BoundingBox);
                pc.ShowText = st;
                gPoints gPts = new gPoints();
                gPts.Add(Bound.Min);
                gPts.Add(Bound.LowerRight);
                gPts.Add(Bound.Max);
                gPts.Add(Bound.UpperLeft);
                vSel.RemoveAll();
                // The four corners of the new point's box form the selection window.
                vSel.Select(SelectingMode.WindowSelection, gPts);
                bool isExRepeat = false;
                foreach (vdFigure fig in vSel)
                {
                    // Only point components whose TypeID is one of the collected row IDs are
                    // tested for overlap.
                    if ((fig is PointClass) && strCode.IndexOf("," + ((PointClass)fig).TypeID.ToString() + ",") > -1)
                    {
                        st = (fig as PointClass).ShowText;
                        (fig as PointClass).ShowText = false;
                        // Counts as overlapping when either box contains the other's midpoint, so
                        // a smaller component inside a larger one is caught in both directions.
                        if (Bound.PointInBox(fig.BoundingBox.MidPoint)
                            || fig.BoundingBox.PointInBox(Bound.MidPoint))
                        {
                            arrExRepeat.Add(fig);
                            isExRepeat = true;
                        }
                        (fig as PointClass).ShowText = st;
                    }
                }
                if (isExRepeat)
                {
                    arrShowQuestion.Add(obj);
                }
            }
            vDraw.ActiveDocument.Selections.RemoveItem(vSel);
            if (arrExRepeat.Count == 0) return 0;
            switch (MessageBox.Show("在全部中发现了重叠的同类构件，是否要保留原有的同类构件？\n" +
                "    是：保留原有同类构件，在对应的位置不增加此构件。\n" +
                "    否：删除原有的同类构件，同时放置此构件。\n" +
                "    取消：忽略构件检查，直接放置此构件。", "提示", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
                // Yes keeps the existing components, marks each new point that overlapped as
                // deleted and reports how many were dropped.
                case DialogResult.Yes:
                    foreach (object obj in arrShowQuestion)
                    {
                        (obj as PointClass).Deleted = true;
                        (obj as PointClass).Update();
                    }
                    return arrShowQuestion.Count;
                // No deletes the existing overlapping components and keeps all new points, so
                // nothing is subtracted from the count.
                case DialogResult.No:
                    foreach (object obj in arrExRepeat)
                    {
                        (obj as PointClass).Deleted = true;
                        (obj as PointClass).Update();
                    }
                    return 0;
                // Cancel leaves both sets in place.
                default:
                    return 0;
            }
        }

        private PointClass InsertPointClass(ShapeRecognize.FindResult findResult)
        {
            // The template's insertion point, set through btn_SetPoint, is the base for every
            // placed component.
            gPoint insertPoint = shapeRec.InsertPoint;
            // For a mirrored match the point is flipped across the y axis before the match
            // transform is applied, for example (50, 20) becomes (-50, 20).
            if (findResult.IsMirror)
            {
                Matrix mirror = new Matrix();
                mirror.ScaleMatrix(-1, 1, 1);
                insertPoint = mirror.Transform(insertPoint);
            }
            PointClass newPoint = pClass.DrawPoint(insertPoint);
            if (newPoint != null)
            {
                // When redraw in place is ticked, the component takes the recogniser's block size
                // and a generated block name that depends on whether the match is mirrored.
                if (cbRedraw.Checked)
                {
                    newPoint.Radius = shapeRec.BlockSize;
                    newPoint.BlockName = shapeRec.NewBlockName(findResult.IsMirror);
                }
                newPoint.Transformby(findResult.ConvMatrix);
                // Elevation comes from the box text; the TextChanged handler keeps it numeric, and
                // callers reject the lone "-" it allows before reaching here.
                newPoint.Origin.z = double.Parse(comb_Height.Text.ToString());
                newPoint.Update();
            }
            return newPoint;
        }
		#region 事件函数
		// 事件函数
		private void comb_Height_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
		}

		private void comb_Height_TextChanged(object sender, System.EventArgs e)
		{
			string destring = comb_Height.Text;
			// Empty text is reset to the default; this assignment raises TextChanged again, and
			// the new text then passes the checks.
			if (destring == "")
			{
				comb_Height.Text = "2500";
				return;
			}
			// A lone minus sign is let through so a negative number can still be typed.
			if (destring == "-")
			{
				return;
			}
			if (!CheckIsNumb(destring))
			{
				MessageBox.Show("请输入数字!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
				comb_Height.Text = "2500";
			}
		}

		/// <summary>
		/// Any text that double.Parse accepts under the current culture counts as a number,
		/// including forms such as "1e3".
		/// </summary>
		private bool CheckIsNumb(string destring)
		{
			if (destring =="")
			{
				return false;
			}
			
			try
			{
				double d = double.Parse(destring);
				return true;
			}
			catch
			{
				return false;
			}
		}
		#endregion

        private void frmSharpRecognise_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing the window asks pClass to remove its rectangle, clear its text and cancel
            // its pending command.
            pClass.RemoveRect();
            pClass.ShowText("");
            pClass.DoCancel();
        }

        private void vDrawPic_vdMouseWheel(MouseEventArgs e, ref bool cancel)
        {
            // Cancelling the wheel event keeps the preview from zooming, so the template stays
            // framed as it was after extraction.
            cancel = true;
        }

        private void btn_Last_Click(object sender, EventArgs e)
        {
            if (ModalFigures == null)
            {
                MessageBox.Show("请先选择要识别的形状!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Steps the recogniser back one match; null means there is no earlier match.
            ShapeRecognize.FindResult res = shapeRec.FindPrev();
            if (res != null)
            {
                // The template box is copied so BaseBox stays unchanged, mirrored in the same way
                // as the insertion point, then moved by the match transform, and the result is
                // passed to pClass.MovePoint.
                Box newBox = new Box(BaseBox);
                if (res.IsMirror)
                {
                    Matrix mirror = new Matrix();
                    mirror.ScaleMatrix(-1, 1, 1);
                    newBox.TransformBy(mirror);
                }
                newBox.TransformBy(res.ConvMatrix);
                pClass.MovePoint(newBox);
            }
            else MessageBox.Show("已到达最前一个!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void btn_Next_Click(object sender, EventArgs e)
        {
            if (ModalFigures == null)
            {
                MessageBox.Show("请先选择要识别的形状!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Same mapping as btn_Last_Click, but stepping forward through the matches.
            ShapeRecognize.FindResult res = shapeRec.FindNext();
            if (res != null)
            {
                Box newBox = new Box(BaseBox);
                if (res.IsMirror)
                {
                    Matrix mirror = new Matrix();
                    mirror.ScaleMatrix(-1, 1, 1);
                    newBox.TransformBy(mirror);
                }
                newBox.TransformBy(res.ConvMatrix);
                pClass.MovePoint(newBox);
            }
            else MessageBox.Show("已到达最后一个!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);

        }

        private void btn_RecSingle_Click(object sender, EventArgs e)
        {
            if (ModalFigures == null)
            {
                MessageBox.Show("请先选择要识别的形状!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // With no current match yet, clicking Next locates the first one instead of placing
            // anything.
            if (shapeRec.CurFigures == null)
            {
                btn_Next.PerformClick();
                return;
            }
            if (comb_Height.Text == "" || comb_Height.Text == "-")
            {
                MessageBox.Show("请输入标高", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Places a component at the current match, redraws, then advances; at the final match,
            // Next shows its end message.
            PointClass newPoint = InsertPointClass(shapeRec.CurFigures);
            if (newPoint == null) return;
            vDraw.ActiveDocument.Redraw(true);
            btn_Next.PerformClick();
        }

        private void btn_RecAll_Click(object sender, EventArgs e)
        {
            bool IsSucceed = true;
            // Forces a garbage collection before the full search starts.
            GC.Collect(); //最好先回收一下，以便释放内存
            if (ModalFigures == null)
            {
                MessageBox.Show("请先选择要识别的形状!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (comb_Height.Text == "" || comb_Height.Text == "-")
            {
                MessageBox.Show("请输入标高", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            this.progressBar.Visible = true;
            ArrayList arrResult = shapeRec.FindAllShapes();
            // Undo recording is enabled and the placements and any deletions are bracketed between
            // begin and end, so one undo reverts the whole batch; the end and pop also run when
            // the loop breaks early.
            vDraw.ActiveDocument.UndoHistory.PushEnable(true);
            vDraw.ActiveDocument.CommandAction.Undo("begin");
            ArrayList pointClassList = new ArrayList();
            for (int i = 0; i < arrResult.Count; i++)
            {
                PointClass newPoint = InsertPointClass(arrResult[i] as ShapeRecognize.FindResult);
                // A null from pClass stops the batch, and the overlap check and count message are
                // then skipped.
                if (newPoint == null)
                {
                    IsSucceed = false;
                    break;
                }
                pointClassList.Add(newPoint);
            }
            if (IsSucceed)
            {
                int delCount = DelRepeatPointClass(pointClassList);
                // Reports matches found minus points dropped; for example, 10 found with 3 dropped
                // under Yes shows 7.
                MessageBox.Show("共识别出[" + (arrResult.Count - delCount).ToString() + "]个构件", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            vDraw.ActiveDocument.CommandAction.Undo("end");
            vDraw.ActiveDocument.UndoHistory.PopEnable();
            this.progressBar.Visible = false;
            vDraw.ActiveDocument.Redraw(true);
        }


        private void btn_SelPoint_MouseDown(object sender, MouseEventArgs e)
        {
            //图像识别
            if (IsPickup)
            {
                MessageBox.Show(this, @"[提取图形]命令还未结束，请先右键确认！", @"提示：",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                IsPickup = true;
                // The recogniser fills ModalFigures from the preview document; a null result
                // leaves the preview as it was.
                ModalFigures = shapeRec.GetModalShape(vDrawPic.ActiveDocument);
                BaseBox = null;
                if (vDrawPic.ActiveDocument == null) return;
                if (ModalFigures != null)
                {
                    // Clears the preview and restores its font search path and code page, because
                    // New resets the document.
                    vDrawPic.ActiveDocument.New();
                    vDrawPic.ActiveDocument.SupportPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + @"\fonts;";
                    vDrawPic.ActiveDocument.FileProperties.DefaultDrawingCodePage = MiviTro.Render.grTextStyle.VdConstCodePage.VdCodeSimplifiedChinese;
                    if (vDrawPic.ActiveDocument.TextStyles.Count == 1)
                    {
                        // Text styles come from the block named by this literal in the main
                        // document, and are copied only when that block has an external reference.
                        vdBlock bkblock = vDraw.ActiveDocument.Blocks.FindName("myblock");
                        if (bkblock != null && bkblock.ExternalReference != null)
                        {
                            foreach (vdTextstyle tst in bkblock.ExternalReference.TextStyles)
                            {
                                if (tst == bkblock.ExternalReference.TextStyles.Standard)
                                {
                                    vDrawPic.ActiveDocument.TextStyles.Standard.FontFile = tst.FontFile;
                                    vDrawPic.ActiveDocument.TextStyles.Standard.BigFontFile = tst.BigFontFile;
                                    vDrawPic.ActiveDocument.TextStyles.Standard.WidthFactor = tst.WidthFactor;
                                }
                                else
                                {
                                    vdTextstyle newtst = vDrawPic.ActiveDocument.TextStyles.Add(tst.Name);
                                    newtst.FontFile = tst.FontFile;
                                    newtst.BigFontFile = tst.BigFontFile;
                                    newtst.WidthFactor = tst.WidthFactor;
                                }
                            }
                        }
                    }
                    foreach (vdFigure fig in ModalFigures)
                    {
                        vDrawPic.ActiveDocument.ActionLayout.Entities.AddItem(fig);
                        fig.Update();
                    }
                    // The template box is taken before zooming, so it is in drawing coordinates
                    // rather than tied to the view.
                    BaseBox = vDrawPic.ActiveDocument.ActionLayout.Entities.GetBoundingBox(true, true);
                    vDrawPic.ActiveDocument.CommandAction.Zoom("E", null, null);
                    // Widens the view to leave a margin around the template, for example a view
                    // size of 100 becomes 120.
                    vDrawPic.ActiveDocument.ViewSize *= 1.2;
                    vDrawPic.ActiveDocument.CommandAction.RegenAll();
                    vDrawPic.ActiveDocument.Redraw(true);
                }
                IsPickup = false;
            }
        }

        private void btn_SelZone_MouseDown(object sender, MouseEventArgs e)
        {
            if (ModalFigures!=null) shapeRec.SetRecBox();
            else MessageBox.Show("请先选择要识别的形状!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void btn_SetPoint_MouseDown(object sender, MouseEventArgs e)
        {
            if (ModalFigures == null)
            {
                MessageBox.Show("请先选择要识别的形状!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Asks the user to pick a point in the preview; anything other than a gPoint, such as
            // a cancelled pick, changes nothing.
            object pt = vDrawPic.ActiveDocument.ActionUtility.getUserPoint();
            if (pt is gPoint)
            {
                shapeRec.InsertPoint = (gPoint) pt;
                // If the preview already has a point marker, the first one found is moved to the
                // new position and the method stops there.
                foreach (vdFigure fig in vDrawPic.ActiveDocument.ActionLayout.Entities)
                {
                    if(fig is vdPoint)
                    {
                        (fig as vdPoint).InsertionPoint = shapeRec.InsertPoint;
                        (fig as vdPoint).Update();
                        vDrawPic.ActiveDocument.Redraw(true);
                        return;
                    }
                }
               // Otherwise a new point is drawn, and the last entity in the layout is taken to be
               // that point and coloured red.
               vDrawPic.ActiveDocument.CommandAction.CmdPoint(pt);
               vDrawPic.ActiveDocument.ActionLayout.Entities[vDrawPic.ActiveDocument.ActionLayout.Entities.Count-1].PenColor.SystemColor=System.Drawing.Color.Red;
               vDrawPic.ActiveDocument.Redraw(true);
            }
        }
		
	}
}
