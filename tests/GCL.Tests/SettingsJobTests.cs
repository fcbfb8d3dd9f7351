/*
 * Drives frmMain's settings, help, about and colour-scheme menu handlers and checks the static
 * globals and the saved project settings they change. Each test creates a project, opens the main
 * form and registers the dialog's answer with Answer before the Click that opens that dialog. Most
 * tests then call SaveProject and read the USysVars row back. The fields copy the globals when the
 * test class is created, and Dispose writes them back, so one test's choices do not reach the
 * next.
 */
using System;
using System.Windows.Forms;
using CProjectManage;
using DevComponents.DotNetBar.Rendering;
using WelmeDex;
using Xunit;

namespace GCL.Tests
{
    /// <summary>The settings, help and colour jobs of frmMain's menus; the globals they change are put back afterwards.</summary>
    public class SettingsJobTests : ProgramFixture
    {
        /// <summary>
        /// Field initializers run as xUnit creates the class for each test, so these hold the
        /// values from before that test.
        /// </summary>
        private readonly double width = GGlobal.WireDuctWidth, height = GGlobal.TextHeight;
        private readonly int axis = GGlobal.AxisSize, interval = GGlobal.SaveInterval, decimals = GGlobal.CalDecimals;
        private readonly bool text = GGlobal.IsShowText, info = GGlobal.IsShowGjInfo, len = GGlobal.IsShowLen, setHeight = GGlobal.IsShowSetHeight;
        private readonly eOffice2007ColorScheme scheme = FormBase.ColorScheme;

        /// <summary>
        /// Puts every global back first, then calls base.Dispose last.
        /// </summary>
        public override void Dispose()
        {
            GGlobal.WireDuctWidth = width; GGlobal.TextHeight = height; GGlobal.AxisSize = axis;
            GGlobal.SaveInterval = interval; GGlobal.CalDecimals = decimals;
            GGlobal.IsShowText = text; GGlobal.IsShowGjInfo = info; GGlobal.IsShowLen = len; GGlobal.IsShowSetHeight = setHeight;
            FormBase.ColorScheme = scheme;
            base.Dispose();
        }

        [Fact]
        public void SystemSettingsReachTheGlobalsAndTheSavedSysVars()
        {
            NewProject("工程一");
            using (frmMain main = Main())
            {
                Answer(f => { var d = (frmSysVars)f; d.WireDuctWidth = 80; d.TextHeight = 200; d.AxisSize = 70; f.DialogResult = DialogResult.OK; });
                Click(main, "mbtn_系统设置_Click");
                // 70.0 makes the expected array double[], so the other two values compare as
                // doubles too.
                Assert.Equal(new[] { 80, 200, 70.0 }, new[] { GGlobal.WireDuctWidth, GGlobal.TextHeight, GGlobal.AxisSize });
                // Saving copies the globals into the first USysVars row, which is checked next.
                Call(main, "SaveProject");
                var row = main.DataSet.USysVars[0];
                Assert.Equal(new[] { 80, 200, 70.0 }, new[] { row.WireDuctWidth, row.TextHeight, row.AxisSize });
            }
        }

        [Fact]
        public void ProjectSettingsSetTheAutoSaveTimerAndTheSavedSysVars()
        {
            NewProject("工程一");
            using (frmMain main = Main())
            {
                Answer(f => { var d = (frmProSetting)f; d.SaveInterval = 3; d.CalDecimals = 4; f.DialogResult = DialogResult.OK; });
                Click(main, "mbtn_工程设置_Click");
                Timer timer = (Timer)Field(main, "timer_SaveInterval");
                Assert.True(timer.Enabled);
                // A save interval of 3 becomes 3 × 60 × 1000 = 180000 ms.
                Assert.Equal(180000, timer.Interval);
                Assert.Equal(4, GGlobal.CalDecimals);
                Call(main, "SaveProject");
            }
            // Resetting the globals means that the values checked after reopening must come from
            // the saved project.
            GGlobal.SaveInterval = 10; GGlobal.CalDecimals = 2;   // as a new start of the program
            using (ProList list = new ProList())
            {
                Focus(list, "工程一");
                // Opening the project from the project list reloads its USysVars into the globals
                // before the next main form reads them.
                Click(list, "bt_Open_Click");
            }
            using (frmMain main = Main())
            {
                Assert.Equal(180000, ((Timer)Field(main, "timer_SaveInterval")).Interval);
                Assert.Equal(4, GGlobal.CalDecimals);
            }
        }

        [Fact]
        public void ViewSettingsShowTheGlobalsAndKeepTheChoices()
        {
            NewProject("工程一");
            using (frmMain main = Main())
            {
                bool shown = true;
                Answer(f =>
                {
                    var d = (frmViewSetting)f;
                    // Records what the dialog showed before it was changed, to check what a new
                    // project starts with.
                    shown = d.ShowText;
                    d.ShowText = false; d.ShowInfo = true; d.ShowLength = false; d.ShowSetHeight = false;
                    f.DialogResult = DialogResult.OK;
                });
                Click(main, "mbtn_ViewSet_Click");
                Assert.True(shown);   // a new project shows names
                Assert.Equal(new[] { false, true, false, false }, new[] { GGlobal.IsShowText, GGlobal.IsShowGjInfo, GGlobal.IsShowLen, GGlobal.IsShowSetHeight });
                Call(main, "SaveProject");
                var row = main.DataSet.USysVars[0];
                Assert.Equal(new[] { false, true, false, false }, new[] { row.ShowText, row.ShowInfo, row.ShowLen, row.ShowSetHeight });
            }
        }

        [Fact]
        public void HelpWithoutItsFileDoesNothingAndAboutShowsTheProgramName()
        {
            NewProject("工程一");
            using (frmMain main = Main())
            {
                Click(main, "mbtn_联机帮助_Click");   // neither 帮助.chm nor 帮助.doc in the program folder
                string caption = null, title = null;
                // The about dialog's caption label must repeat the main form's title.
                Answer(f => { caption = ((Label)Field(f, "label_Caption")).Text; title = f.Text; f.DialogResult = DialogResult.OK; });
                Click(main, "mbtn_关于_Click");
                Assert.Equal(main.Text, caption);
                Assert.Equal("关于", title);
            }
        }

        [Fact]
        public void SavedFormStyleAndTheStyleButtonsSetTheColourScheme()
        {
            // the FormStyle setting the style button's Tag is bound to
            var settings = (System.Configuration.ApplicationSettingsBase)typeof(frmMain).Assembly.GetType("GCL.Properties.Settings").GetProperty("Default").GetValue(null);
            object saved = settings["FormStyle"];
            try
            {
                NewProject("工程一");
                // A saved FormStyle of "1" starts the main form with the Black scheme.
                settings["FormStyle"] = "1";
                using (frmMain main = Main())
                {
                    Assert.Equal(eOffice2007ColorScheme.Black, FormBase.ColorScheme);
                    Click(main, "btn_Silver_Click");
                    Assert.Equal(eOffice2007ColorScheme.Silver, FormBase.ColorScheme);
                    // The style button changes the shared scheme and also the ribbon's own colour
                    // table.
                    Assert.Equal(eOffice2007ColorScheme.Silver, main.RibbonControl.Office2007ColorTable);
                }
            }
            finally { settings["FormStyle"] = saved; }
        }
    }
}
