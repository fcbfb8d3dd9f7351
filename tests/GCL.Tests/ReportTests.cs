using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CGCLDataService;
using CProjectManage;
using GCLControls;
using Xunit;

namespace GCL.Tests
{
    public class ReportTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "gcl" + Guid.NewGuid().ToString("N"));

        public ReportTests() { Directory.CreateDirectory(Path.Combine(root, "proj")); }

        public void Dispose() { Directory.Delete(root, true); }

        [Fact]
        public void SummaryReportShowsTheSavedAmounts()
        {
            // The templates ship in 007_GCL\report, next to GCL.exe.
            string exe = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(exe, "007_GCL", "report"))) exe = Path.GetDirectoryName(exe.TrimEnd('/'));
            ProjectManage.ExePath = Path.Combine(exe, "007_GCL");
            ProjectManage.ProjectName = root + "\\样板工程.gcl";
            ProjectManage.ProjectNameWithPath = root + "\\proj";
            File.WriteAllBytes(Path.Combine(root, "proj", "LANTALIN.mdb"), new byte[0]);

            // two lengths and a count (without unit) of a pipe on a floor built twice; saved as ActiveStory.SaveToReport does
            GCLDataSet ds = new GCLDataSet();
            GCLDataSet.FloorRow floor = (GCLDataSet.FloorRow)ds.Floor.Rows.Add(null, "1层", 3000, 0, 2);
            GCLDataSet.PicInfoRow pic = (GCLDataSet.PicInfoRow)ds.PicInfo.Rows.Add(null, floor.ID, "图形-1", 1);
            GCLDataSet.UBaseDataRow comp = (GCLDataSet.UBaseDataRow)ds.UBaseData.Rows.Add(null, 1, null, "给水管-1", "A01001001");
            GCLDataSet.UCompPrivatePropertyRow pp = (GCLDataSet.UCompPrivatePropertyRow)ds.UCompPrivateProperty.Rows.Add(null, comp.ID, pic.ID);
            ds.UCompAmount.Rows.Add(null, pp.ID, pic.ID, "DN100", "长度", "m", null, null, 1.5);
            ds.UCompAmount.Rows.Add(null, pp.ID, pic.ID, "DN100", "长度", "m", null, null, 2.25);
            ds.UCompAmount.Rows.Add(null, pp.ID, pic.ID, "DN100", "个数", null, null, null, 3.0);
            ds.SaveToAccess(ProjectManage.ProjectNameWithPath);

            // the report page (GCLPorject.ShowPage) on a shown form, then a click on the summary report
            using (Form form = new Form())
            {
                Reports reports = new Reports();
                form.Controls.Add(reports);
                form.Show();
                reports.DataSet = ds;
                reports.InitTree();
                TreeView tree = (TreeView)typeof(Reports).GetField("tree_Floors", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(reports);
                tree.SelectedNode = tree.Nodes["工程量汇总表"];

                AxCELL50Lib.AxCell cell = reports.ReportCell;
                Assert.Equal("工程名称：样板工程", cell.GetCellString(1, 3, 0));
                Assert.Equal(7, cell.GetRows(0));
                string[] rows = Enumerable.Range(5, 2).Select(r => string.Join("|", Enumerable.Range(2, 4).Select(c => cell.GetCellString(c, r, 0)))).ToArray();
                Assert.Equal(new[] { "个数|DN100||6", "长度|DN100|m|7.5" }, rows.OrderBy(r => r, StringComparer.Ordinal));
                Assert.Equal(new[] { "1", "2" }, new[] { cell.GetCellString(1, 5, 0), cell.GetCellString(1, 6, 0) });
            }
        }
    }
}
