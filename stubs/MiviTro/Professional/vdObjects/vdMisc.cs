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

    public class vdFileProperties : vdBaseObject
    {
        public vdFileProperties() { Reset(); }

        public bool SaveImagePreview { get; set; }
        public StringArray CustomProperties { get; } = new StringArray();
        public string ExternalFileVersion { get; set; } = "";
        public grTextStyle.VdConstCodePage DefaultDrawingCodePage { get; set; }
        private DateTime mLastSaveTime;

        public void Reset()
        {
            CustomProperties.RemoveAll();
            ExternalFileVersion = "";
            DefaultDrawingCodePage = grTextStyle.VdConstCodePage.ANSI_1252;
        }

        public void OnSaveUpdateTime() { mLastSaveTime = DateTime.Now; }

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
    }

    /// <summary>Counts the progress of long jobs (open, save).</summary>
    public class vdProgressMeter
    {
        private string mTitle;
        private long mTotal;
        private long mCurrent;
        private bool mRunning;

        public void start(string title, long total)
        {
            mTitle = title;
            mTotal = total;
            mCurrent = 0;
            mRunning = true;
        }

        public void Progress() { mCurrent++; }

        public void SetProgressBarPercent(double fraction) { mCurrent = (long)(fraction * mTotal); }

        public void stop() { mRunning = false; }
    }
}
