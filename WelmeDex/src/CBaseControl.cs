/*
 * Declares an internal class with only an empty parameterless constructor.
 */
namespace WelmeDex
{
    using System.Windows.Forms;
    internal class CBaseControl
    {
        public CBaseControl()
        {
            
        }

    }
}
