namespace WelmeDex.Properties
{
    using System.Drawing;

    /// <summary>The grid's pictures. The originals are not in the repository, so each is a blank placeholder.</summary>
    internal static class Resources
    {
        internal static Bitmap _fixed
        {
            get { return new Bitmap(100, 50); }
        }

        internal static Bitmap FixHighLight
        {
            get { return new Bitmap(90, 20); }
        }

        internal static Bitmap 合并
        {
            get { return new Bitmap(9, 9); }
        }

        internal static Bitmap 展开
        {
            get { return new Bitmap(9, 9); }
        }
    }
}
