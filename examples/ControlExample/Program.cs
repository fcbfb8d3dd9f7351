using System;
using System.Drawing;
using System.Windows.Forms;
using MiviTro.Professional.Control;

namespace ControlExample
{
    /// <summary>
    /// Hosts the drawing control in a form: opens the drawing named on the command line (.vdml,
    /// .vdcl, .vdf, .dxf), draws lines with the engine's line command (click the points; Esc or
    /// a right click ends it) and saves back to the same file (Save or Ctrl+S).
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            string file = args.Length > 0 ? args[0] : "drawing.vdcl";
            Application.EnableVisualStyles();
            MiviTroBaseControl draw = new MiviTroBaseControl { Dock = DockStyle.Fill };
            ToolStrip bar = new ToolStrip();
            ToolStripLabel status = new ToolStripLabel(file);
            // The command waits for its points in a message loop; it starts once the button's click is over.
            bar.Items.Add("Line", null, delegate
            {
                draw.BeginInvoke((MethodInvoker)delegate
                {
                    status.Text = "Line: click the points, Esc ends";
                    draw.Focus();
                    draw.ActiveDocument.CommandAction.CmdLine(null);
                    status.Text = file;
                });
            });
            bar.Items.Add("Zoom extents", null, delegate { draw.ActiveDocument.CommandAction.Zoom("E", null, null); });
            bar.Items.Add("Save", null, delegate { status.Text = draw.ActiveDocument.SaveAs(file) ? "Saved " + file : "Could not save " + file; });
            bar.Items.Add(status);
            Form form = new Form { Text = "ControlExample - " + file, Size = new Size(800, 600), KeyPreview = true };
            form.Controls.Add(draw);
            form.Controls.Add(bar);
            form.KeyDown += delegate (object sender, KeyEventArgs e) { if (e.Control && e.KeyCode == Keys.S) bar.Items[2].PerformClick(); };
            form.Shown += delegate
            {
                draw.EnsureDocument();
                draw.ActiveDocument.EnableAutoGripOn = true;
                if (System.IO.File.Exists(file) && !draw.ActiveDocument.Open(file)) status.Text = "Could not open " + file;
                draw.ActiveDocument.CommandAction.Zoom("E", null, null);
            };
            Application.Run(form);
        }
    }
}
