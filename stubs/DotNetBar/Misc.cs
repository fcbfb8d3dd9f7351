// Stand-in for the bar/menu library's colour-scheme classes: the schemes are looks, stored only.
namespace DevComponents.DotNetBar
{
    public class RibbonControl
    {
        public Rendering.eOffice2007ColorScheme Office2007ColorTable { get; set; }
    }
}

namespace DevComponents.DotNetBar.Rendering
{
    public class Office2007ColorTable
    {
        public Office2007ColorTable(eOffice2007ColorScheme scheme)
        {
        }
    }
}
