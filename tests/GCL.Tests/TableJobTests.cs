/*
 * Tests that drive a drawing fixture through quantity calculation, the quantity list grid and
 * table input, then check the resulting data rows and grid cells. Each test builds components and
 * pipes in a StoryFixture, which is disposed at the end of the test. The calculation tests save
 * the drawing first and then run CCalculateDraw against the story's own CCalculate instance. The
 * UI tests call the story's handlers directly, and a dialog the handler opens is answered by a
 * callback registered beforehand.
 */
using System;
using System.Linq;
using CGCLDataService;
using PelteDor.Calculate;
using WelmeDex;
using Xunit;

namespace GCL.Tests
{
    /// <summary>Quantities of the project's drawings: 重新计算, the quantity list (工程量) and table input (表格输入).</summary>
    public class TableJobTests
    {
        [Fact]
        public void CalculatingAllDrawingsReadsTheSavedFiles()
        {
            using (StoryFixture f = new StoryFixture())
            {
                int supply = f.Component(3), duct = f.Component(18);   // 给水管, 管道长度 = L (m); 矩形风管 400*300, 风管面积 = (GW+GH)*2*0.001*L (m2)
                f.Pipe(supply, 0, 2500);
                f.Pipe(supply, 500, 1500);
                f.Pipe(duct, 1000, 5000);
                f.Story.SavePic();
                // This drawing row is added after SavePic, so it has no saved file; the final
                // assertion expects no amount rows for its ID.
                GCLDataSet.PicInfoRow unsaved = (GCLDataSet.PicInfoRow)f.Data.PicInfo.Rows.Add(null, f.Pic.FloorId, "图形-2", 1);
                // as btn_CalAll_Click does after SavePic; a second run replaces the drawing's rows
                CCalculateDraw calculate = new CCalculateDraw(f.Data, (CCalculate)ProgramFixture.Field(f.Story, "Calculate"));
                calculate.CalAllDraw();
                // Running the calculation a second time checks that rows are replaced. If they
                // accumulated, the assertion below would see four rows instead of two.
                calculate.CalAllDraw();
                // The two supply pipes sum to 2.5+1.5 = 4 m, and the 5000 mm duct gives
                // (300+400)*2*0.001*5 = 7 m2. Ordinal sorting makes the check independent of the
                // order Select returns rows in.
                Assert.Equal(new[] { "管道长度 m 2.5+1.5 = 4", "风管面积 m2 (300+400)*2*0.001*(5) = 7" }, f.Data.UCompAmount.Select("PicID=" + f.Pic.ID).Cast<GCLDataSet.UCompAmountRow>()
                    .Select(r => r.Name + " " + r.Unit + " " + r.ResultExp + " = " + r.Result).OrderBy(r => r, StringComparer.Ordinal));
                Assert.Empty(f.Data.UCompAmount.Select("PicID=" + unsaved.ID));
            }
        }

        [Fact]
        public void CalculatingAPipeWithoutInsulationThickness()
        {
            using (StoryFixture f = new StoryFixture())
            {
                int supply = f.Component(3);   // 给水管 with its 保温厚 cleared
                // With the thickness value emptied, the expected list holds only the length row of
                // 2.5. Calculation must neither fail nor add further rows.
                f.Data.UCompProperty.Select("CompID=" + supply + " AND Name='ppHeat'")[0]["Value"] = "";
                f.Pipe(supply, 0, 2500);
                f.Story.SavePic();
                new CCalculateDraw(f.Data, (CCalculate)ProgramFixture.Field(f.Story, "Calculate")).CalAllDraw();
                Assert.Equal(new[] { "管道长度 2.5" }, f.Data.UCompAmount.Select("PicID=" + f.Pic.ID).Cast<GCLDataSet.UCompAmountRow>().Select(r => r.Name + " " + r.Result));
            }
        }

        [Fact]
        public void CalculatingAStainlessSteelPlateUsesItsDensity()
        {
            using (StoryFixture f = new StoryFixture())
            {
                // the duct template as a plate component (code A01001001, spec 长*宽*厚) of 不锈钢板, its amount GC*L
                ((GCLDataSet.CompTemplateRow)f.Data.CompTemplate.Select("ID=18")[0]).Code = "A01001001";
                // The spec string follows the 长*宽*厚 pattern, so this creates a plate of 100 by 50
                // by 3.
                int plate = StoryFixture.Component(f.Data, 18, "100*50*3").ID;
                f.Data.UCompProperty.Select("CompID=" + plate + " AND Name='ppMat'")[0]["Value"] = "不锈钢板";
                f.Data.UCompExpression.Select("CompID=" + plate)[0]["Expression"] = "GC*L";
                f.Pipe(plate, 0, 2000);
                f.Story.SavePic();
                new CCalculateDraw(f.Data, (CCalculate)ProgramFixture.Field(f.Story, "Calculate")).CalAllDraw();
                // A 2000 mm length gives L = 2, and GC evaluates to 7.93 for 不锈钢板, so GC*L gives
                // 7.93*2 = 15.86.
                Assert.Equal(new[] { "7.93*(2) = 15.86" }, f.Data.UCompAmount.Select("PicID=" + f.Pic.ID).Cast<GCLDataSet.UCompAmountRow>().Select(r => r.ResultExp + " = " + r.Result));
            }
        }

        [Fact]
        public void QuantityListShowsTheDrawingsAmounts()
        {
            using (StoryFixture f = new StoryFixture())
            {
                f.Pipe(f.Component(3), 0, 3000);
                ((DevComponents.DotNetBar.ButtonItem)ProgramFixture.Field(f.Story, "btn_ShowTable")).Checked = true;
                ProgramFixture.Click(f.Story, "btn_ShowTable_Click");  // 显示工程量
                CGridBase list = (CGridBase)ProgramFixture.Field(f.Story, "cGrid_List");
                // Row 0 is the grid header, so rows 1 to Count-1 are read, each joined from
                // columns 1 to 5.
                string[] rows = Enumerable.Range(1, list.Rows.Count - 1).Select(r => string.Join("|", Enumerable.Range(1, 5).Select(c => Convert.ToString(list.GetData(r, c))))).ToArray();
                // The component row leaves the unit and amount columns blank. The amount row shows
                // 3 m, from the 3000 mm pipe.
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
                // The answer is registered before the click that opens frmCompNum. The typed
                // expression 2+3.5 should give an amount of 5.5.
                ProgramFixture.Answer<PelteDor.Table.frmCompNum>(d =>
                {
                    ((System.Windows.Forms.TextBox)ProgramFixture.Field(d, "txt_Exp")).Text = "2+3.5";
                    ((System.Windows.Forms.Button)ProgramFixture.Field(d, "btn_Ok")).PerformClick();
                });
                ProgramFixture.Click(f.Story, "btn_AddComp_Click");    // 表格输入: 添加构件
                // Single also asserts that table input created exactly one Type=2 row on this
                // drawing.
                GCLDataSet.UCompPrivatePropertyRow p = f.Data.UCompPrivateProperty.Select("Type=2 AND PicID=" + f.Pic.ID).Cast<GCLDataSet.UCompPrivatePropertyRow>().Single();
                GCLDataSet.UCompAmountRow amount = p.GetUCompAmountRows().Single();
                Assert.Equal(new object[] { supply, "管道长度", 5.5 }, new object[] { p.CompID, amount.Name, amount.Result });
                CGridBase table = (CGridBase)ProgramFixture.Field(f.Story, "cGrid_TableList");
                // Row 0 is skipped as the header; the typed component must appear by name in the
                // table list.
                Assert.Contains(Enumerable.Range(1, table.Rows.Count - 1), r => Convert.ToString(table.GetData(r, 1)) == "给水管");
            }
        }
    }
}
