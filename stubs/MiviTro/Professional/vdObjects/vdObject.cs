// Part of the engine stand-in (stubs/MiviTro): the base classes of the object model.
using MiviTro.Professional.vdCollections;

namespace MiviTro.Professional.vdObjects
{
    /// <summary>Anything that belongs to a document.</summary>
    public class vdBaseObject
    {
        private vdDocument mDocument;

        public virtual vdDocument Document { get { return mDocument; } }
        /// <summary>The collection the object was last added to.</summary>
        public vdBaseObject Owner { get; internal set; }

        /// <summary>Makes <paramref name="document"/> the owner without registering a handle.</summary>
        public virtual void SetUnRegisterDocument(vdDocument document) { mDocument = document; }
    }

    /// <summary>An object with a handle.</summary>
    public class vdObject : vdBaseObject
    {
        private vdHandle mHandle = new vdHandle();

        public vdHandle Handle { get { return mHandle; } }
        /// <summary>The value of the handle, the same for one object wherever it is met.</summary>
        public ulong HandleId { get { return mHandle.Value; } }
        public int Id { get { return (int)mHandle.Value; } }
        private bool mDeleted;
        /// <summary>Erasing or restoring a figure of a document is an undo step.</summary>
        public bool Deleted
        {
            get { return mDeleted; }
            set
            {
                if (value != mDeleted && Document != null && this is vdPrimaries.vdFigure) Document.UndoHistory.Record(() => mDeleted = !value, () => mDeleted = value);
                mDeleted = value;
            }
        }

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

        /// <summary>Recomputes what the object derives from its properties; nothing by default.</summary>
        public virtual void Update() { }

        /// <summary>Writes the fields of the object: the engine's own properties; classes add theirs after calling this.</summary>
        public virtual void Serialize(MiviTro.Serialize.Serializer serializer) { serializer.SerializeEngineProperties(this); }

        /// <summary>Takes one field read from a file; false when the field is not one of this class.</summary>
        public virtual bool DeSerialize(MiviTro.Serialize.DeSerializer deserializer, string fieldname, object value)
        {
            return deserializer.SetEngineProperty(this, fieldname, value);
        }

        /// <summary>A copy of the object (through its fields) that belongs to <paramref name="document"/>.</summary>
        public virtual object Clone(vdDocument document)
        {
            System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
            using (System.Xml.XmlWriter w = xml.CreateNavigator().AppendChild())
                new MiviTro.Serialize.Serializer(w, Document).WriteObject("o", this);
            return new MiviTro.Serialize.DeSerializer(document ?? Document).ReadValue(xml.DocumentElement);
        }

        /// <summary>Records the change of <paramref name="propname"/> for undo; the stand-in's undo steps hold no property changes (see vdUndoHistory.Record).</summary>
        public void AddHistory(string propname, object value) { }
        public void AddHistoryEx(string propname, object value) { }

        /// <summary>Asks whether <paramref name="propname"/> may change; nothing here refuses.</summary>
        public bool RaiseOnBeforeModify(string propname, object value) { return true; }
        public void RaiseOnAfterModify(string propname) { }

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
