/*
 * Previews the active layout of an engine document for printing. The layout's bounding box is
 * measured once. The PrintPage handler scales that box into the page margins, keeping its aspect
 * ratio, centres it and renders it as a single page.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using MiviTro.Geometry;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;

namespace printPreview
{
    /// <summary>
    /// 打印预览：当前布局的全部图形按纸张可打印区域等比缩放后居中打印，图形较宽时横向打印
    /// </summary>
    public static class PrintPreviwShow
    {
        public static void Show(vdDocument doc)
        {
            // A null document returns without any message.
            if (doc == null) return;
            vdLayout layout = doc.ActiveLayOut;
            Box extents = layout.Entities.GetBoundingBox(false, false);
            // Only a box with both sides zero or less counts as empty, so a horizontal line of
            // zero height still prints.
            if (extents.Width <= 0 && extents.Height <= 0)
            {
                MessageBox.Show("当前图形中没有可打印的内容！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            using (PrintDocument printDoc = new PrintDocument())
            using (PrintPreviewDialog dlg = new PrintPreviewDialog())
            {
                printDoc.DocumentName = "图形打印";
                // The page turns landscape only when the box is strictly wider than it is tall; a
                // square box prints portrait.
                printDoc.DefaultPageSettings.Landscape = extents.Width > extents.Height;
                printDoc.PrintPage += delegate(object sender, PrintPageEventArgs e)
                {
                    Rectangle area = e.MarginBounds;
                    // The smaller ratio fits both sides, and the 1e-9 floor avoids dividing by
                    // zero for a flat box. With margins 900x650 and extents 200x100, the scale is
                    // min(4.5, 6.5) = 4.5.
                    double scale = Math.Min(area.Width / Math.Max(extents.Width, 1e-9), area.Height / Math.Max(extents.Height, 1e-9));
                    // That scale gives a drawing of 900x450; the 1 floor keeps a flat side at
                    // least one unit thick.
                    int width = Math.Max(1, (int)(extents.Width * scale));
                    int height = Math.Max(1, (int)(extents.Height * scale));
                    // The integer halves of the leftover space centre the drawing: 900x450 in
                    // 900x650 is shifted 0 across and 100 down from the margin corner.
                    e.Graphics.TranslateTransform(area.Left + (area.Width - width) / 2, area.Top + (area.Height - height) / 2);
                    layout.RenderToGraphics(e.Graphics, extents, width, height);
                    // Everything is drawn on one page.
                    e.HasMorePages = false;
                };
                dlg.Document = printDoc;
                dlg.WindowState = FormWindowState.Maximized;
                dlg.ShowDialog();
            }
        }
    }
}
