// Part of the engine stand-in (stubs/MiviTro): named groups of figures.
using System.Collections;
using System.Collections.Generic;
using MiviTro.Professional.vdObjects;

namespace MiviTro.Professional.vdPrimaries
{
    /// <summary>A named set of figures of the document; the figures stay where they are.</summary>
    public class vdGroup : vdPrimary, IvdNamed, IEnumerable<vdFigure>
    {
        private readonly List<vdFigure> mItems = new List<vdFigure>();

        public string Name { get; set; } = "";
        public string Description { get; set; } = "";
        public bool Selectable { get; set; } = true;

        public void AddItem(vdFigure figure) { if (figure != null && !mItems.Contains(figure)) mItems.Add(figure); }

        public IEnumerator<vdFigure> GetEnumerator() { return mItems.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return mItems.GetEnumerator(); }
    }
}
