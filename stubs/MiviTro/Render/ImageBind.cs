// Part of the engine stand-in (stubs/MiviTro): an image as a render draws it.
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace MiviTro.Render
{
    public class ImageBind
    {
        private readonly Image mImage;

        public ImageBind(Image image) { mImage = image; }

        public bool IsValid() { return mImage != null; }
        public Image Image { get { return mImage; } }

        /// <summary>Writes the image to <paramref name="file"/> in the format its extension names.</summary>
        public void Save(string file) { Save(file, RasterType(file), Color.White); }

        /// <summary>The raster format of a file name's extension (PNG for those it does not know).</summary>
        public static ImageFormat RasterType(string file)
        {
            switch (System.IO.Path.GetExtension(file ?? "").ToLowerInvariant())
            {
                case ".bmp": return ImageFormat.Bmp;
                case ".jpg": case ".jpeg": return ImageFormat.Jpeg;
                case ".gif": return ImageFormat.Gif;
                case ".tif": case ".tiff": return ImageFormat.Tiff;
                default: return ImageFormat.Png;
            }
        }
        public int Width { get { return mImage == null ? 0 : mImage.Width; } }
        public int Height { get { return mImage == null ? 0 : mImage.Height; } }

        public void Save(string file, ImageFormat format, Color background)
        {
            using (FileStream fs = File.Create(file)) Save(fs, format, background);
        }

        /// <summary>Saves the image over <paramref name="background"/>, which shows through transparent pixels.</summary>
        public void Save(Stream stream, ImageFormat format, Color background)
        {
            Export(stream, format, PixelFormat.Format32bppArgb, background);
        }

        public void Export(string file, ImageFormat format, PixelFormat pixelFormat, Color background)
        {
            using (FileStream fs = File.Create(file)) Export(fs, format, pixelFormat, background);
        }

        public void Export(Stream stream, ImageFormat format, PixelFormat pixelFormat, Color background)
        {
            using (Bitmap bmp = new Bitmap(Width, Height, pixelFormat))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(background);
                    g.DrawImage(mImage, 0, 0, Width, Height);
                }
                bmp.Save(stream, format);
            }
        }
    }
}
