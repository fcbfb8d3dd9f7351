// Part of the engine stand-in (stubs/MiviTro): TrueType font file information.
using System.Drawing.Text;

namespace MiviTro.Fonts
{
    public static class ttf
    {
        /// <summary>The family name stored in a TrueType font file, or null when it cannot be read.</summary>
        public static string TTFFamilyName(string fileName)
        {
            try
            {
                using (PrivateFontCollection fonts = new PrivateFontCollection())
                {
                    fonts.AddFontFile(fileName);
                    return fonts.Families.Length > 0 ? fonts.Families[0].Name : null;
                }
            }
            catch (System.Exception)
            {
                return null;
            }
        }
    }
}
