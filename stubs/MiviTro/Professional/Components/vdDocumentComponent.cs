// Part of the engine stand-in (stubs/MiviTro): a component that holds a document for a form.
using System.ComponentModel;
using MiviTro.Professional.vdObjects;

namespace MiviTro.Professional.Components
{
    public class vdDocumentComponent : Component
    {
        public vdDocumentComponent(IContainer container)
        {
            if (container != null) container.Add(this);
        }

        public vdDocument Document { get; } = new vdDocument();
    }
}
