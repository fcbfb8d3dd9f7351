/*
 * Recalculates quantities for a project's drawings in one batch. Either every eligible drawing or
 * only those ticked in a tree dialog is collected as PicInfo rows and passed to CalDraws. CalDraws
 * loads each row's file into one hidden MiviTroBaseControl, or clears that control's document when
 * no file exists, then points the shared CCalculate at the row and control and calls CalDrawing.
 * The process-wide current directory changes for each file and is restored in a finally block,
 * where the progress form and hidden control are also disposed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CGCLDataService;
using CProjectManage;
using MiviTro.Professional.Control;

namespace PelteDor.Calculate
{
    /// <summary>
    /// 批量计算：逐张打开工程的图形文件，用CCalculate重算各图的工程量
    /// </summary>
    public class CCalculateDraw
    {
        /// <summary>
        /// Source of the Floor and PicInfo rows; this class only reads from it.
        /// </summary>
        private GCLDataSet userData = null;
        /// <summary>
        /// Shared by every drawing in a batch: its PicId and Vdbc are overwritten for each row, so
        /// after a batch they hold the last row's values.
        /// </summary>
        private CCalculate calculate = null;

        /// <summary>
        /// Neither argument is checked, so a null fails only when it is first used.
        /// </summary>
        public CCalculateDraw(GCLDataSet data, CCalculate cal)
        {
            userData = data;
            calculate = cal;
        }

        /// <summary>
        /// 计算所有图形
        /// </summary>
        public void CalAllDraw()
        {
            // Skips the dialog, so all eligible drawings are calculated in floor order.
            CalDraws(GetDrawRows());
        }

        /// <summary>
        /// 选择图形后计算；取消或未选图形时返回false
        /// </summary>
        public bool CalSelDraw()
        {
            // A null list means the dialog was cancelled; an empty list means OK was pressed with
            // nothing ticked.
            List<GCLDataSet.PicInfoRow> rows = SelectDraws();
            // In both cases no hidden control or progress form is created.
            if (rows == null || rows.Count == 0) return false;
            CalDraws(rows);
            return true;
        }

        /// <summary>
        /// 各楼层（按SortId）的图形，框架（Type=2）除外，与楼层树一致
        /// </summary>
        private List<GCLDataSet.PicInfoRow> GetDrawRows()
        {
            List<GCLDataSet.PicInfoRow> rows = new List<GCLDataSet.PicInfoRow>();
            // The empty filter selects every floor, sorted ascending by SortId; drawings within a
            // floor keep the order GetPicInfoRows returns them in.
            foreach (GCLDataSet.FloorRow floor in (GCLDataSet.FloorRow[])userData.Floor.Select("", "SortId"))
            {
                foreach (GCLDataSet.PicInfoRow pic in floor.GetPicInfoRows())
                {
                    if (pic.Type != 2) rows.Add(pic);
                }
            }
            return rows;
        }

        private void CalDraws(List<GCLDataSet.PicInfoRow> rows)
        {
            // The trailing backslash lets the file name be appended directly, e.g. ID 15 gives
            // ...\vdrawfile\vdrawpic\15 followed by m_FileType.
            string picPath = ProjectManage.ProjectNameWithPath + "\\vdrawfile\\vdrawpic\\";
            // Saved because the loop changes the process-wide current directory.
            string curDir = Environment.CurrentDirectory;
            frmProcess fp = new frmProcess();
            // Each row adds one to the bar, so it reaches Maximum after the last row; with zero
            // rows the form is shown and disposed without progress.
            fp.progressBar.Maximum = rows.Count;
            fp.Show();
            // 图形在不显示的控件中打开，当前显示的图形不受影响
            MiviTroBaseControl vdc = new MiviTroBaseControl();
            try
            {
                // One document is created at most and reused: each row's Open or ClearAll replaces
                // what the previous row left.
                if (vdc.ActiveDocument == null) vdc.EnsureDocument();
                foreach (GCLDataSet.PicInfoRow row in rows)
                {
                    string fileName = picPath + row.ID.ToString() + WelmeDex.GGlobal.m_FileType;
                    if (File.Exists(fileName))
                    {
                        // 外部参照的底图按图形目录的相对路径查找
                        Environment.CurrentDirectory = picPath;
                        vdc.ActiveDocument.Open(fileName);
                    }
                    else
                    {
                        // 未保存过的图形没有构件，计算后该图的工程量被清除
                        vdc.ActiveDocument.ClearAll();
                    }
                    // Both properties are set before CalDrawing is called for this row.
                    calculate.PicId = row.ID;
                    calculate.Vdbc = vdc;
                    calculate.CalDrawing();
                    fp.progressBar.Value++;
                    // Lets the progress form repaint between drawings, and also processes any
                    // other pending input.
                    Application.DoEvents();
                }
            }
            finally
            {
                // Runs even when Open or CalDrawing throws; the exception still reaches the caller
                // after cleanup.
                Environment.CurrentDirectory = curDir;
                fp.Dispose();
                vdc.Dispose();
            }
        }

        /// <summary>
        /// 选择要计算的图形（楼层-图形，勾选楼层即勾选其下所有图形）
        /// </summary>
        private List<GCLDataSet.PicInfoRow> SelectDraws()
        {
            // The using block disposes the form and its controls after the rows are read back; the
            // Tag objects are dataset rows, so they remain valid afterwards.
            using (Form frm = new Form())
            {
                TreeView tree = new TreeView();
                Button ok = new Button();
                Button cancel = new Button();
                frm.Text = "选择计算图形";
                frm.ClientSize = new Size(260, 320);
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                tree.CheckBoxes = true;
                tree.SetBounds(8, 8, 244, 270);
                ok.Text = "计算";
                // Setting DialogResult on the buttons closes the modal dialog with that result
                // without a click handler.
                ok.DialogResult = DialogResult.OK;
                ok.SetBounds(96, 287, 75, 25);
                cancel.Text = "取消";
                cancel.DialogResult = DialogResult.Cancel;
                cancel.SetBounds(177, 287, 75, 25);
                frm.Controls.AddRange(new Control[] { tree, ok, cancel });
                frm.AcceptButton = ok;
                // Enter triggers OK and Esc triggers Cancel.
                frm.CancelButton = cancel;

                foreach (GCLDataSet.PicInfoRow pic in GetDrawRows())
                {
                    // Looks the floor node up by key, so each floor gets one node on its first
                    // drawing; floors with no eligible drawings get no node.
                    TreeNode floorNode = tree.Nodes[pic.FloorId.ToString()];
                    if (floorNode == null)
                    {
                        floorNode = tree.Nodes.Add(pic.FloorId.ToString(), pic.FloorRow.Name);
                        // Everything starts ticked, so pressing OK straight away calculates the
                        // same set as CalAllDraw.
                        floorNode.Checked = true;
                    }
                    TreeNode picNode = floorNode.Nodes.Add(pic.ID.ToString(), pic.Name);
                    picNode.Tag = pic;
                    picNode.Checked = true;
                }
                tree.ExpandAll();
                // Attached after the tree is filled, so the initial Checked assignments do not
                // cascade.
                tree.AfterCheck += delegate(object sender, TreeViewEventArgs e)
                {
                    // Programmatic changes report TreeViewAction.Unknown, so the child assignments
                    // below do not cascade again; ticking a drawing leaves its floor node
                    // unchanged.
                    if (e.Action == TreeViewAction.Unknown) return;
                    foreach (TreeNode child in e.Node.Nodes) child.Checked = e.Node.Checked;
                };
                // Cancel, Esc or closing the window all give null.
                if (frm.ShowDialog() != DialogResult.OK) return null;

                List<GCLDataSet.PicInfoRow> rows = new List<GCLDataSet.PicInfoRow>();
                // Only drawing nodes decide: a floor's own tick is ignored, so a drawing ticked
                // under an unticked floor is still calculated.
                foreach (TreeNode floorNode in tree.Nodes)
                {
                    foreach (TreeNode picNode in floorNode.Nodes)
                    {
                        if (picNode.Checked) rows.Add((GCLDataSet.PicInfoRow)picNode.Tag);
                    }
                }
                return rows;
            }
        }
    }
}
