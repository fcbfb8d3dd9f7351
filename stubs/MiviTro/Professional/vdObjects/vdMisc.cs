// Part of the engine stand-in (stubs/MiviTro): section clips, file properties and the progress meter of a document.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using MiviTro.Geometry;
using MiviTro.Professional.vdCollections;
using MiviTro.Render;

namespace MiviTro.Professional.vdObjects
{
    /// <summary>A plane that cuts away what lies in front of it.</summary>
    public class vdSectionClip : vdBaseObject, IvdNamed
    {
        public string Name { get; set; } = "";
        public bool Deleted { get; set; }
        public bool Enable { get; set; }
        public gPoint OriginPoint { get; set; } = new gPoint();
        public Vector Direction { get; set; } = new Vector(0, 0, 1);
    }

    /// <summary>Drawing switches that apply to the whole document.</summary>
    public class GlobalRenderProperties
    {
        public bool ShowHatches { get; set; } = true;
        /// <summary>Half the side of the pick box, in pixels.</summary>
        public int PickSize { get; set; } = 4;
        /// <summary>True while the control shows the engine's cursor rather than a custom one.</summary>
        public bool ShowCursor { get; set; } = true;
        /// <summary>The pen grips are drawn with.</summary>
        public MiviTro.Render.vdGdiPenStyle GripColor { get; set; } = new MiviTro.Render.vdGdiPenStyle();
        /// <summary>The size of the cursor's cross in pixels, 0 for none (the stand-in draws no cross).</summary>
        public int AxisSize { get; set; } = 50;
        /// <summary>The render type the views use, empty for the default one (the stand-in always draws wire frames).</summary>
        public string CustomRenderTypeName { get; set; } = "";
    }

    /// <summary>The font and alignment of the figures' tool tips.</summary>
    public class ToolTipProperties
    {
        public System.Drawing.Font FontStyle { get; set; }
        public System.Drawing.StringAlignment ToolTipAligment { get; set; }
    }

    public class vdFileProperties : vdBaseObject
    {
        public vdFileProperties() { Reset(); }

        public bool SaveImagePreview { get; set; }
        public StringArray CustomProperties { get; } = new StringArray();
        public string ExternalFileVersion { get; set; } = "";
        public grTextStyle.VdConstCodePage DefaultDrawingCodePage { get; set; }

        public void Reset()
        {
            CustomProperties.RemoveAll();
            ExternalFileVersion = "";
            DefaultDrawingCodePage = grTextStyle.VdConstCodePage.ANSI_1252;
        }

        public void OnSaveUpdateTime() { }

        /// <summary>The preview as the bytes of a BMP file; the stand-in's preview is a blank picture.</summary>
        public ByteArray GetPreviewBitmapBytes()
        {
            using (Bitmap bmp = new Bitmap(64, 48))
            using (MemoryStream ms = new MemoryStream())
            {
                using (Graphics g = Graphics.FromImage(bmp)) g.Clear(Color.White);
                bmp.Save(ms, ImageFormat.Bmp);
                return new ByteArray(ms.ToArray());
            }
        }

        public string Title { get; set; } = "";
        public string Subject { get; set; } = "";
        public string Author { get; set; } = "";
        /// <summary>The number of decimals of numbers written to files.</summary>
        public int DoublePrecision { get; set; } = 15;
    }

    /// <summary>Counts the progress of long jobs (open, save).</summary>
    public class vdProgressMeter
    {
        private string mTitle;
        private long mTotal;
        private long mCurrent;
        private bool mRunning;

        /// <summary>Told the percent done and the job's title at each change.</summary>
        internal Action<long, string> Changed;

        private void Report() { if (Changed != null && mRunning) Changed(mTotal > 0 ? mCurrent * 100 / mTotal : 0, mTitle); }

        public void start(string title, long total)
        {
            mTitle = title;
            mTotal = total;
            mCurrent = 0;
            mRunning = true;
            Report();
        }

        public void Progress() { mCurrent++; Report(); }

        public void SetProgressBarPercent(double fraction) { mCurrent = (long)(fraction * mTotal); Report(); }

        public void stop() { mCurrent = mTotal; Report(); mRunning = false; }
    }
}
