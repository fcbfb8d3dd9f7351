namespace WelmeDex
{
    using DevComponents.DotNetBar;
    using DevComponents.DotNetBar.Rendering;
    using System.Windows.Forms;

    /// <summary>
    /// The base of the program's forms. The colour scheme and the ribbon's colour table are looks:
    /// they are kept and change nothing on screen.
    /// </summary>
    public class FormBase : Form
    {
        public static eOffice2007ColorScheme ColorScheme { get; set; }

        public RibbonControl RibbonControl { get; } = new RibbonControl();
    }
}
