using System;
using System.Linq;
using System.Reflection;
using CGCLDataService;
using PelteDor.Calculate;
using WelmeDex;
using Xunit;

namespace GCL.Tests
{
    /// <summary>Quantities of the project's drawings: 重新计算, the quantity list (工程量) and table input (表格输入).</summary>
    public class TableJobTests
    {
        private static void Click(object story, string handler)
        {
            story.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(story, new object[] { null, EventArgs.Empty });
        }

        [Fact]
        public void CalculatingAllDrawingsReadsTheSavedFiles()
        {
            using (StoryFixture f = new StoryFixture())
            {
                int supply = f.Component(3);
                f.Pipe(supply, 0, 2500);
                f.Pipe(supply, 500, 1500);
                f.Story.SavePic();
                GCLDataSet.PicInfoRow unsaved = (GCLDataSet.PicInfoRow)f.Data.PicInfo.Rows.Add(null, f.Pic.FloorId, "图形-2", 1);
                // as btn_CalAll_Click does after SavePic
                new CCalculateDraw(f.Data, (CCalculate)StoryFixture.Field(f.Story, "Calculate")).CalAllDraw();
                GCLDataSet.UCompAmountRow row = f.Data.UCompAmount.Select("PicID=" + f.Pic.ID).Cast<GCLDataSet.UCompAmountRow>().Single();
                Assert.Equal(new object[] { "管道长度", 4.0 }, new object[] { row.Name, row.Result });
                Assert.Empty(f.Data.UCompAmount.Select("PicID=" + unsaved.ID));
            }
        }

        [Fact]
        public void QuantityListShowsTheDrawingsAmounts()
        {
            using (StoryFixture f = new StoryFixture())
            {
                f.Pipe(f.Component(3), 0, 3000);
                ((DevComponents.DotNetBar.ButtonItem)StoryFixture.Field(f.Story, "btn_ShowTable")).Checked = true;
                Click(f.Story, "btn_ShowTable_Click");                 // 显示工程量
                CGridBase list = (CGridBase)StoryFixture.Field(f.Story, "cGrid_List");
                string[] rows = Enumerable.Range(1, list.Rows.Count - 1).Select(r => string.Join("|", Enumerable.Range(1, 5).Select(c => Convert.ToString(list.GetData(r, c))))).ToArray();
                Assert.Equal(new[] { "给水管|镀锌钢管,DN25,0,|||", "管道长度|镀锌钢管,DN25,0,|m|3|3" }, rows);
            }
        }

        [Fact]
        public void TableInputAddsTheTypedAmount()
        {
            using (StoryFixture f = new StoryFixture())
            {
                int supply = f.Component(3);
                f.Story.CurBaseRow = (GCLDataSet.UBaseDataRow)f.Data.UBaseData.Select("ID=" + supply)[0];
                StoryFixture.OnDialog<PelteDor.Table.frmCompNum>(d =>
                {
                    ((System.Windows.Forms.TextBox)StoryFixture.Field(d, "txt_Exp")).Text = "2+3.5";
                    ((System.Windows.Forms.Button)StoryFixture.Field(d, "btn_Ok")).PerformClick();
                });
                Click(f.Story, "btn_AddComp_Click");                   // 表格输入: 添加构件
                GCLDataSet.UCompPrivatePropertyRow p = f.Data.UCompPrivateProperty.Select("Type=2 AND PicID=" + f.Pic.ID).Cast<GCLDataSet.UCompPrivatePropertyRow>().Single();
                GCLDataSet.UCompAmountRow amount = p.GetUCompAmountRows().Single();
                Assert.Equal(new object[] { supply, "管道长度", 5.5 }, new object[] { p.CompID, amount.Name, amount.Result });
                CGridBase table = (CGridBase)StoryFixture.Field(f.Story, "cGrid_TableList");
                Assert.Contains(Enumerable.Range(1, table.Rows.Count - 1), r => Convert.ToString(table.GetData(r, 1)) == "给水管");
            }
        }
    }
}
