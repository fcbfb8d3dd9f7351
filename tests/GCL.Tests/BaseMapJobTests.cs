/*
 * Drives the base-map features end to end: Import writes the Plan DXF into the fixture's project
 * folder, answers the 导入设计图 dialog with that file and a scale, and clicks the button. Each test
 * then reaches the imported drawing through BaseMap, which returns the external document behind
 * the block "myblock". The tests check how it is saved, hidden, faded, deleted and how its layers
 * are hidden. Import changes the process's current directory, and the dialog answer must be
 * registered before the click that opens the dialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GCLControls;
using MiviTro.Professional.Control;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using PelteDor.PicManage;
using Xunit;

namespace GCL.Tests
{
    /// <summary>A DXF base map imported into the open drawing (ActiveStory's 导入设计图), shown, faded, and its layers hidden.</summary>
    public class BaseMapJobTests
    {
        /// <summary>
        /// Water pipes (WATER, blue: a bend and a branch; the bend's first run labelled DN25), an electric line (ELEC), two walls (WALL), two basins
        /// (block BASIN on FIXTURE: a circle and a line), a sprinkler main with two branches to heads (SPRINKLER), a duct's two sides and its size (DUCT)
        /// and a legend (LEGEND: the basin symbol beside its name).
        /// </summary>
        public const string Plan =
            "0|SECTION|2|HEADER|9|$ACADVER|1|AC1015|0|ENDSEC|0|SECTION|2|TABLES|0|TABLE|2|LAYER|70|7" +
            "|0|LAYER|2|WATER|70|0|62|5|6|CONTINUOUS|0|LAYER|2|ELEC|70|0|62|1|6|CONTINUOUS|0|LAYER|2|WALL|70|0|62|8|6|CONTINUOUS" +
            "|0|LAYER|2|FIXTURE|70|0|62|3|6|CONTINUOUS|0|LAYER|2|SPRINKLER|70|0|62|6|6|CONTINUOUS|0|LAYER|2|DUCT|70|0|62|4|6|CONTINUOUS" +
            "|0|LAYER|2|LEGEND|70|0|62|7|6|CONTINUOUS|0|ENDTAB|0|ENDSEC" +
            "|0|SECTION|2|BLOCKS|0|BLOCK|8|0|2|BASIN|70|0|10|0|20|0|30|0|3|BASIN" +
            "|0|CIRCLE|8|0|10|0|20|0|30|0|40|200|0|LINE|8|0|10|-200|20|0|30|0|11|200|21|0|31|0|0|ENDBLK|8|0|0|ENDSEC" +
            "|0|SECTION|2|ENTITIES" +
            "|0|LWPOLYLINE|8|WATER|90|3|70|0|10|0|20|0|10|5000|20|0|10|5000|20|3000|0|LINE|8|WATER|10|2000|20|0|30|0|11|2000|21|1500|31|0|0|TEXT|8|0|10|1000|20|50|30|0|40|150|1|DN25" +
            "|0|LINE|8|ELEC|10|0|20|2000|30|0|11|4000|21|2000|31|0" +
            "|0|LINE|8|WALL|10|0|20|5000|30|0|11|6000|21|5000|31|0|0|LINE|8|WALL|10|0|20|5200|30|0|11|6000|21|5200|31|0" +
            "|0|INSERT|8|FIXTURE|2|BASIN|10|1000|20|1000|30|0|0|INSERT|8|FIXTURE|2|BASIN|10|3000|20|1000|30|0" +
            "|0|CIRCLE|8|SPRINKLER|10|2000|20|8400|30|0|40|50|0|CIRCLE|8|SPRINKLER|10|4000|20|8400|30|0|40|50|0|LINE|8|SPRINKLER|10|0|20|8000|30|0|11|6000|21|8000|31|0" +
            "|0|LINE|8|SPRINKLER|10|2000|20|8000|30|0|11|2000|21|8400|31|0|0|LINE|8|SPRINKLER|10|4000|20|8000|30|0|11|4000|21|8400|31|0" +
            "|0|LINE|8|DUCT|10|0|20|10000|30|0|11|6000|21|10000|31|0|0|LINE|8|DUCT|10|0|20|10400|30|0|11|6000|21|10400|31|0|0|TEXT|8|DUCT|10|5800|20|10150|30|0|40|200|1|400x300" +
            "|0|INSERT|8|LEGEND|2|BASIN|10|9000|20|1000|30|0|0|TEXT|8|LEGEND|10|9500|20|900|30|0|40|250|1|BASIN" +
            "|0|ENDSEC|0|EOF";

        /// <summary>Imports the plan through 导入设计图: the import dialog gets the DXF opened in its view, as its 导入 button does, and the scale, and is confirmed.</summary>
        public static void Import(StoryFixture f, string scale = "1")
        {
            // DXF is a list of group-code and value pairs, one per line, so each "|" in Plan
            // becomes a CRLF line break.
            string dxf = Path.Combine(f.Root, "plan.dxf");
            File.WriteAllText(dxf, Plan.Replace("|", "\r\n") + "\r\n");
            // The import's copy of the base map is later looked for in this folder, as a .vdcl
            // file with a GUID-shaped name.
            Directory.CreateDirectory(Path.Combine(f.Root, "vdrawfile", "refpic"));   // as 导入 makes it
            Environment.CurrentDirectory = f.Root;   // not the drawing folder of an earlier test's deleted project
            // Registered before the click below, so the answer is waiting when the import dialog
            // appears.
            ProgramFixture.Answer<frmDrawingImport>(d =>
            {
                // The dialog's own drawing control is private and is reached by reflection;
                // asserting Open fails the test here rather than later if the DXF does not load.
                Assert.True(((MiviTroBaseControl)ProgramFixture.Field(d, "vdraw")).ActiveDocument.Open(dxf));
                d.textBoxItem1.TextBox.Text = scale;                                  // the plan's scale, as 选择比例 writes it
                ((Button)ProgramFixture.Field(d, "btn_OK")).PerformClick();
            });
            // Invokes the panel's click handler by name, which opens the dialog answered above.
            ProgramFixture.Click(f.Story, "btn_导入设计图_Click");
        }

        /// <summary>
        /// The base map is not copied into the drawing; it stays the external reference of block
        /// "myblock", so its own layers and entities are read from this document.
        /// </summary>
        private static vdDocument BaseMap(StoryFixture f) { return f.VDraw.ActiveDocument.Blocks.FindName("myblock").ExternalReference; }

        [Fact]
        public void DxfBecomesTheLockedBaseMapOfTheSavedDrawing()
        {
            using (StoryFixture f = new StoryFixture())
            {
                Import(f);
                vdDocument doc = f.VDraw.ActiveDocument;
                // Single requires exactly one insert in the layout after import, the one that
                // places the base map.
                vdInsert ins = doc.ActiveLayOut.Entities.OfType<vdInsert>().Single();
                Assert.Equal(new object[] { "myblock", "底图", true }, new object[] { ins.Block.Name, ins.Layer.Name, ins.Layer.Lock });
                // Separators are normalised so that only the file name of the stored reference is
                // kept, and that name is then looked up in the project's refpic folder.
                string refpic = Path.Combine(f.Root, "vdrawfile", "refpic", Path.GetFileName(ins.Block.ExternalReferencePath.Replace('\\', '/')));
                // 36 characters of hex digits and hyphens fit a GUID in 8-4-4-4-12 form.
                Assert.Matches("^[0-9a-f-]{36}\\.vdcl$", Path.GetFileName(refpic));
                Assert.True(File.Exists(refpic));
                // The drawing itself is also saved, under vdrawpic, named by the picture's ID.
                Assert.True(File.Exists(Path.Combine(f.Root, "vdrawfile", "vdrawpic", f.Pic.ID + ".vdcl")));
                // Plan's ENTITIES section holds 3 water, 1 electric, 2 wall, 2 fixture, 5
                // sprinkler, 3 duct and 2 legend entities, so 18.
                Assert.Equal(18, BaseMap(f).ActiveLayOut.Entities.Count);
                // WATER's color is 5 in the DXF layer table, and the stored ColorIndex reads one
                // lower, hence the +1.
                Assert.Equal(5, BaseMap(f).Layers.FindName("WATER").PenColor.ColorIndex + 1);
            }
        }

        [Fact]
        public void BaseMapHidesShowsFadesAndComesBack()
        {
            using (StoryFixture f = new StoryFixture())
            {
                Import(f);
                vdLayer layer = f.VDraw.ActiveDocument.Layers.FindName("底图");
                // Hiding and showing freeze and thaw the outer 底图 layer that holds the insert.
                ProgramFixture.Click(f.Story, "btn_PicInVisible_Click");
                Assert.True(layer.Frozen);
                ProgramFixture.Click(f.Story, "btn_PicVisible_Click");
                Assert.False(layer.Frozen);
                vdLayer water = BaseMap(f).Layers.FindName("WATER");
                // The layer's color is captured before fading so that resuming can be compared
                // against it.
                System.Drawing.Color blue = water.PenColor.SystemColor;
                ProgramFixture.Click(f.Story, "btn_PicFade_Click");
                Assert.Equal(System.Drawing.Color.Gray.ToArgb(), water.PenColor.SystemColor.ToArgb());
                ProgramFixture.Click(f.Story, "btn_PicFadeResume_Click");
                Assert.Equal(blue.ToArgb(), water.PenColor.SystemColor.ToArgb());
            }
        }

        [Fact]
        public void BaseMapDeleted()
        {
            using (StoryFixture f = new StoryFixture())
            {
                Import(f);
                // OK is queued for the confirmation asked before deleting.
                ProgramFixture.Answer(DialogResult.OK);   // 是否删除底图？
                ProgramFixture.Click(f.Story, "btn_DelPic_Click");
                Assert.Empty(f.VDraw.ActiveDocument.ActiveLayOut.Entities.OfType<vdInsert>());
                // Deleting removes the insert and the 底图 layer itself as well.
                Assert.Null(f.VDraw.ActiveDocument.Layers.FindName("底图"));
            }
        }

        [Fact]
        public void BaseMapLayerHiddenInTheLayerDialog()
        {
            using (StoryFixture f = new StoryFixture())
            {
                Import(f);
                ProgramFixture.Answer<PelteDor.Story.frmLayer>(d =>
                {
                    WelmeDex.CGridBase grid = (WelmeDex.CGridBase)ProgramFixture.Field(d, "cGridBase_Layer");
                    // Row 0 is the grid's header, so data rows are searched from 1; Single also
                    // requires ELEC to be listed once.
                    int row = Enumerable.Range(1, grid.Rows.Count - 1).Single(r => grid.GetDataString(r, "Name") == "ELEC");
                    grid.SetData(row, "Hid", true);
                    ((Button)ProgramFixture.Field(d, "btn_Ok")).PerformClick();
                });
                ProgramFixture.Click(f.Story, "btn_DTLayerManage_Click");
                // Only ELEC is frozen inside the base map, so ticking Hid affects that layer alone
                // and leaves the other six visible.
                Assert.Equal(new[] { "ELEC" }, BaseMap(f).Layers.Cast<vdLayer>().Where(l => l.Frozen).Select(l => l.Name));
            }
        }
    }
}
