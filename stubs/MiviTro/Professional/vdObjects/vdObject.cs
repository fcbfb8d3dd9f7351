// Part of the engine stand-in (stubs/MiviTro): the base classes of the object model.
using MiviTro.Professional.vdCollections;

namespace MiviTro.Professional.vdObjects
{
    /// <summary>Anything that belongs to a document.</summary>
    public class vdBaseObject
    {
        private vdDocument mDocument;

        public virtual vdDocument Document { get { return mDocument; } }

        /// <summary>Makes <paramref name="document"/> the owner without registering a handle.</summary>
        public virtual void SetUnRegisterDocument(vdDocument document) { mDocument = document; }
    }

    /// <summary>An object with a handle.</summary>
    public class vdObject : vdBaseObject
    {
        private vdHandle mHandle = new vdHandle();

        public vdHandle Handle { get { return mHandle; } }
        public bool Deleted { get; set; }

        /// <summary>Gives the object <paramref name="handle"/> and registers it in <paramref name="document"/>.</summary>
        public void ModifyHandle(vdHandle handle, vdDocument document)
        {
            mHandle = handle;
            SetUnRegisterDocument(document);
            if (document != null) document.AddObjectHandleToTable(this);
        }
    }

    /// <summary>An object with a label and extended properties.</summary>
    public class vdPrimary : vdObject
    {
        private readonly vdXProperties mXProperties = new vdXProperties();

        public vdXProperties XProperties { get { return mXProperties; } }
        public string Label { get; set; } = "";

        public override void SetUnRegisterDocument(vdDocument document)
        {
            base.SetUnRegisterDocument(document);
            mXProperties.SetUnRegisterDocument(document);
        }

        /// <summary>Sets the document's current settings (layer, colour, line type...) on a new object.</summary>
        public virtual void setDocumentDefaults() { }

        /// <summary>Copies the common properties of <paramref name="from"/>.</summary>
        public virtual void MatchProperties(vdPrimary from, vdDocument thisdocument)
        {
            if (from == null) return;
            Label = from.Label;
            XProperties.RemoveAll();
            foreach (vdXProperty p in from.XProperties)
            {
                vdXProperty copy = XProperties.Add(p.Name);
                copy.PropValue = p.PropValue;
                copy.TransformID = p.TransformID;
            }
        }
    }

    /// <summary>A named object of a table (layers, blocks, styles...).</summary>
    public interface IvdNamed
    {
        string Name { get; set; }
    }
}
