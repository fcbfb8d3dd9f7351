/*
 * Backs the batch-replace-by-system window. GetCollection lets the user pick an entity and reads
 * its system number. It then groups every non-deleted entity in the active layout that has that
 * number by figure kind, type ID and group ID, keeping each group's figures in figureSets and
 * showing one grid row per group. The source list goes into figureSets[1] and the target list into
 * figureSets[0], and grid rows find their figures through the IDStr column. Replace gives every
 * figure of each paired source group the component properties of the first figure of its target
 * group. Both lists must therefore be collected before it runs, and re-collecting a side discards
 * that side's groups.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MiviTro.Actions;
using MiviTro.Geometry;
using MiviTro.Professional.Control;
using MiviTro.Professional.vdPrimaries;
using CFigureBase;
using CGCLDataService;
using WelmeDex;
using PelteDor.Story;
using DevComponents.DotNetBar.Controls;

namespace PelteDor.Replace
{
    /// <summary>
    /// 按系统批量替换：拾取一个构件得到其系统编号，列出当前图中该系统的各种构件（系统1为源，系统2为目标）；
    /// 替换时把系统1中成对构件的构件类型、构件组和显示属性改为系统2中所配构件的，图形位置和系统编号不变。
    /// </summary>
    public class SysAllReplace
    {
        private MiviTroBaseControl vDraw = null;
        private ManualDrawEntity manualDrawEntity = null;
        private GCLDataSet userData = null;
        private frmSysAllReplace frmReplace = null;
        /// <summary>
        /// 列表每行对应的图形（[0]系统2，[1]系统1），键为行的IDStr
        /// </summary>
        private Dictionary<string, List<vdFigure>>[] figureSets = { new Dictionary<string, List<vdFigure>>(), new Dictionary<string, List<vdFigure>>() };

        public SysAllReplace(MiviTroBaseControl vdraw, ManualDrawEntity mDraw, GCLDataSet data)
        {
            vDraw = vdraw;
            manualDrawEntity = mDraw;
            userData = data;
        }

        /// <summary>
        /// 显示窗口
        /// </summary>
        public void ShowForm()
        {
            // One window is reused until it is closed and disposed; after that a new one is built.
            if (frmReplace == null || frmReplace.IsDisposed)
                frmReplace = new frmSysAllReplace(this, userData);
            frmReplace.Show();
        }

        /// <summary>
        /// 拾取构件，列出与其同系统编号的构件；isSource为1时填系统1（源）列表，为0时填系统2列表
        /// </summary>
        public void GetCollection(TextBoxX txtSysNo, CGridBase grid, Label labelSysNoId, int isSource)
        {
            vdFigure fg;
            gPoint pt;
            // A cancelled or failed pick, or no entity under it, ends silently.
            if (vDraw.ActiveDocument.ActionUtility.getUserEntity(out fg, out pt) != StatusCode.Success || fg == null) return;
            string sysNo = SysNoOf(fg);
            // A number of "0" counts as no system, the same as an empty one.
            if (sysNo == "" || sysNo == "0")
            {
                MessageBox.Show("所选构件没有系统编号！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The text box gets the readable path while the label keeps the raw ID.
            txtSysNo.Text = GetSysNoStr(sysNo);
            labelSysNoId.Text = sysNo;

            // isSource 1 selects figureSets[1]; any other value selects figureSets[0].
            Dictionary<string, List<vdFigure>> sets = figureSets[isSource == 1 ? 1 : 0];
            sets.Clear();
            grid.Rows.Count = 1;
            foreach (vdFigure f in vDraw.ActiveDocument.ActionLayout.Entities)
            {
                if (f.Deleted || SysNoOf(f) != sysNo) continue;
                // These casts only see BaseLine or PointClass figures: other figures give an empty
                // system number, which never equals the non-empty sysNo.
                string typeId = f is BaseLine ? ((BaseLine)f).TypeID : ((PointClass)f).TypeID;
                string groupId = f is BaseLine ? ((BaseLine)f).GroupID : ((PointClass)f).GroupID;
                string compType = CompTypeOf(f);
                // For example, a CLine with TypeID 12 and GroupID 3 gets the key "CLine|12|3"; the
                // same type in another group forms its own row.
                string key = compType + "|" + typeId + "|" + groupId;
                List<vdFigure> list;
                if (!sets.TryGetValue(key, out list))
                {
                    list = new List<vdFigure>();
                    sets.Add(key, list);
                    int r = grid.Rows.Add().Index;
                    string name = CompName(typeId, groupId);
                    if (isSource == 1)
                    {
                        grid.SetData(r, "SCompType", compType);
                        grid.SetData(r, "SComp", name);
                        grid.SetData(r, "RComp", "");
                        grid.SetData(r, "SGroupID", groupId);
                        grid.SetData(r, "RGroupID", "");
                        grid.SetData(r, "SCompID", typeId);
                        grid.SetData(r, "RCompID", "");
                        // A new source row has no replacement and no rIndex yet, and Replace skips
                        // it until those are filled in.
                        grid.SetData(r, "Replaced", "0");
                        grid.SetData(r, "IDStr", key);
                        grid.SetData(r, "rIndex", "");
                    }
                    else
                    {
                        grid.SetData(r, "CompType", compType);
                        grid.SetData(r, "Comp", name);
                        grid.SetData(r, "GroupID", groupId);
                        grid.SetData(r, "CompID", typeId);
                        grid.SetData(r, "IDStr", key);
                    }
                }
                list.Add(f);
            }
        }

        /// <summary>
        /// 按配对替换：源列表中填了替换构件的行，其全部图形取目标列表对应行的首个图形的构件属性
        /// </summary>
        public void Replace(CGridBase source, CGridBase target)
        {
            for (int i = 1; i < source.Rows.Count; i++)
            {
                // A row counts as paired if it has a replacement component ID or a replacement
                // group ID.
                if (source.GetDataString(i, "RCompID") == "" && source.GetDataString(i, "RGroupID") == "") continue;
                int rIndex;
                // rIndex must name a data row of the target grid: with a header and three rows,
                // Rows.Count is 4 and only 1 to 3 pass.
                if (!int.TryParse(source.GetDataString(i, "rIndex"), out rIndex) || rIndex < 1 || rIndex >= target.Rows.Count) continue;
                List<vdFigure> sourceFigs, targetFigs;
                if (!figureSets[1].TryGetValue(source.GetDataString(i, "IDStr"), out sourceFigs)) continue;
                // A source key missing from figureSets[1], or a target group with no figures,
                // skips the row without marking it replaced.
                if (!figureSets[0].TryGetValue(target.GetDataString(rIndex, "IDStr"), out targetFigs) || targetFigs.Count == 0) continue;
                foreach (vdFigure f in sourceFigs)
                    CopyComp(targetFigs[0], f);
                source.SetData(i, "Replaced", "1");
            }
            vDraw.Redraw();
        }

        /// <summary>
        /// 把构件类型、构件组、附属构件及显示属性从src复制到dst（两者为同一种图形）
        /// </summary>
        private void CopyComp(vdFigure src, vdFigure dst)
        {
            if (src is BaseLine)
            {
                // dst is cast to the same kind as src, so the pair must share a figure kind.
                BaseLine s = (BaseLine)src, d = (BaseLine)dst;
                d.TypeID = s.TypeID;
                d.GroupID = s.GroupID;
                d.Text = s.Text;
                d.PenWidth = s.PenWidth;
                d.AttachedGJS = s.AttachedGJS;
                // A CLine template also passes on its Width.
                if (src is CLine) ((CLine)d).Width = ((CLine)s).Width;
            }
            else
            {
                PointClass s = (PointClass)src, d = (PointClass)dst;
                d.TypeID = s.TypeID;
                d.GroupID = s.GroupID;
                d.XDRadius = s.XDRadius;
                d.Radius = s.Radius;
                d.BlockPath = s.BlockPath;
                d.TextString = s.TextString;
                d.AttachedGJS = s.AttachedGJS;
            }
            // The layer is copied too, so replaced figures move to the template's layer; position
            // and SysNo are not touched.
            dst.Layer = src.Layer;
            dst.Update();
        }

        /// <summary>
        /// 构件的系统编号；非构件图形为空
        /// </summary>
        private static string SysNoOf(vdFigure f)
        {
            if (f is BaseLine) return ((BaseLine)f).SysNo == null ? "" : ((BaseLine)f).SysNo;
            if (f is PointClass) return ((PointClass)f).SysNo == null ? "" : ((PointClass)f).SysNo;
            return "";
        }

        /// <summary>
        /// 图形种类：只有同种图形的构件可以相互替换
        /// </summary>
        private static string CompTypeOf(vdFigure f)
        {
            // Tests run in order, so a figure matching an earlier test gets that label; the final
            // cast assumes a BaseLine, which holds for the figures GetCollection passes.
            if (f is PointClass) return "PointClass";
            if (f is Bridge) return "Bridge";
            if (f is CLine) return "CLine";
            return ((BaseLine)f).IsVecPipe ? "VecPipe" : "BaseLine";
        }

        private string CompName(string typeId, string groupId)
        {
            GCLDataSet.UBaseDataRow row = CommonMethod.GetUBaseRow(typeId);
            string name = row == null ? "" : row.Name;
            int gid;
            // Only a positive numeric group ID adds a prefix: type name P in group 5 named G gives
            // "[G]P", while group "0" leaves "P".
            if (int.TryParse(groupId, out gid) && gid > 0)
            {
                GCLDataSet.UCompGroupRow[] groups = (GCLDataSet.UCompGroupRow[])userData.UCompGroup.Select("ID=" + gid.ToString());
                if (groups.Length > 0) name = "[" + groups[0].Name + "]" + name;
            }
            return name;
        }

        /// <summary>
        /// 系统编号的完整名称，如“给水系统/J-1”
        /// </summary>
        private string GetSysNoStr(string sysNoId)
        {
            string str = "";
            int id;
            // Walks up through PID, putting each parent's name in front. ID 7 named B has PID 3,
            // named A, whose PID is 0; this gives "B", then "A/B", and the walk stops at 0. A
            // missing row or a non-numeric ID also ends the walk.
            while (int.TryParse(sysNoId, out id) && id != 0)
            {
                GCLDataSet.SysCodeRow[] rows = (GCLDataSet.SysCodeRow[])userData.SysCode.Select("ID=" + id.ToString());
                if (rows.Length == 0) break;
                str = str == "" ? rows[0].Name : rows[0].Name + "/" + str;
                sysNoId = rows[0].PID.ToString();
            }
            return str;
        }
    }
}
