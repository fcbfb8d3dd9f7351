// Part of the engine stand-in (stubs/MiviTro): dragging onto the drawing control; the stand-in has no drag source of its own, so nothing is accepted.
using System.Windows.Forms;
using MiviTro.Professional.vdPrimaries;

namespace MiviTro.Professional.DragDrop
{
    public static class DropTarget
    {
        /// <summary>What a drop on <paramref name="layout"/> would do: nothing.</summary>
        public static DragDropEffects GetDefualtEffect(DragEventArgs drgevent, vdLayout layout) { return DragDropEffects.None; }
    }
}
