// Part of the engine stand-in (stubs/MiviTro): the engine's own drawing format (.vdml XML, .vdcl the same gzipped), written and read field by field.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml;
using MiviTro.Geometry;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;

namespace MiviTro.Serialize
{
    /// <summary>
    /// Writes a document as XML: each field is an element named after it, whose attribute t gives
    /// the kind of value: n null, s string, b bool, i int, l long, d double, e enum, p point,
    /// vc vector, x vertex, vx vertexes, ps points, ia int list, da double list, by bytes (hexadecimal),
    /// c colour, r a table entry by name (attribute k its class), o an object (attribute c its
    /// class) with its fields, ls a list of values, es a list of figures, tb a table.
    /// </summary>
    public partial class Serializer
    {
        private readonly XmlWriter mWriter;

        public Serializer(XmlWriter writer, vdDocument document)
        {
            mWriter = writer;
            Document = document;
        }

        public vdDocument Document { get; private set; }

        private static string Num(double v) { return v.ToString("R", CultureInfo.InvariantCulture); }

        private static string Nums(IEnumerable<double> values) { return string.Join(" ", values.Select(Num)); }

        private void Field(string name, string kind, string text, string table = null)
        {
            mWriter.WriteStartElement(XmlConvert.EncodeLocalName(name));
            mWriter.WriteAttributeString("t", kind);
            if (table != null) mWriter.WriteAttributeString("k", table);
            mWriter.WriteString(text);
            mWriter.WriteEndElement();
        }

        /// <summary>Writes <paramref name="value"/> as the field <paramref name="fieldname"/>; values of other kinds are left out.</summary>
        public void Serialize(object value, string fieldname)
        {
            if (value == null) { Field(fieldname, "n", ""); return; }
            if (value is string) Field(fieldname, "s", (string)value);
            else if (value is bool) Field(fieldname, "b", (bool)value ? "1" : "0");
            else if (value is Enum) Field(fieldname, "e", Convert.ToInt64(value).ToString(CultureInfo.InvariantCulture));
            else if (value is int || value is short || value is byte) Field(fieldname, "i", Convert.ToInt32(value).ToString(CultureInfo.InvariantCulture));
            else if (value is long) Field(fieldname, "l", ((long)value).ToString(CultureInfo.InvariantCulture));
            else if (value is double || value is float) Field(fieldname, "d", Num(Convert.ToDouble(value)));
            else if (value is Vertex) { Vertex v = (Vertex)value; Field(fieldname, "x", Nums(new[] { v.x, v.y, v.z, v.Bulge })); }
            else if (value is gPoint) { gPoint p = (gPoint)value; Field(fieldname, value is Vector ? "vc" : "p", Nums(new[] { p.x, p.y, p.z })); }
            else if (value is Vertexes) Field(fieldname, "vx", Nums(((Vertexes)value).SelectMany(v => new[] { v.x, v.y, v.z, v.Bulge })));
            else if (value is gPoints) Field(fieldname, "ps", Nums(((gPoints)value).SelectMany(p => new[] { p.x, p.y, p.z })));
            else if (value is Int32Array) Field(fieldname, "ia", string.Join(" ", (Int32Array)value));
            else if (value is DoubleArray) Field(fieldname, "da", Nums((DoubleArray)value));
            else if (value is ByteArray) Field(fieldname, "by", ((ByteArray)value).ToHexString());
            else if (value is vdColor) Field(fieldname, "c", ((vdColor)value).ToInt32().ToString(CultureInfo.InvariantCulture));
            else if (value is IvdNamed && value is vdPrimary && !(value is vdLayout)) Field(fieldname, "r", ((IvdNamed)value).Name, value.GetType().Name);
            else if (value is vdEntities)
            {
                mWriter.WriteStartElement(XmlConvert.EncodeLocalName(fieldname));
                mWriter.WriteAttributeString("t", "es");
                foreach (vdFigure f in (vdEntities)value) WriteObject("o", f);
                mWriter.WriteEndElement();
            }
            else if (value is IEnumerable && sContents.Contains(value.GetType()))
            {
                mWriter.WriteStartElement(XmlConvert.EncodeLocalName(fieldname));
                mWriter.WriteAttributeString("t", "ls");
                foreach (object item in (IEnumerable)value) Serialize(item, "i");
                mWriter.WriteEndElement();
            }
            else if (value.GetType().Assembly == typeof(Serializer).Assembly && value.GetType().GetConstructor(Type.EmptyTypes) != null) WriteObject(fieldname, value);
        }

        /// <summary>The kinds of read-only properties whose contents are saved (read back into the object's own).</summary>
        private static readonly HashSet<Type> sContents = new HashSet<Type>
        {
            typeof(vdXProperties), typeof(MiviTro.Render.LineTypeSegments), typeof(vdAttribs), typeof(MiviTro.Render.grTextStyleExtra), typeof(ByteArray),
        };

        /// <summary>Writes a table with all its entries.</summary>
        public void SerializeTable<T>(vdNamedCollection<T> table, string fieldname) where T : class, IvdNamed
        {
            mWriter.WriteStartElement(fieldname);
            mWriter.WriteAttributeString("t", "tb");
            foreach (T item in table) WriteObject("o", item);
            mWriter.WriteEndElement();
        }

        internal void WriteObject(string element, object obj)
        {
            mWriter.WriteStartElement(XmlConvert.EncodeLocalName(element));
            mWriter.WriteAttributeString("t", "o");
            mWriter.WriteAttributeString("c", obj.GetType().FullName);
            if (obj is vdPrimary) ((vdPrimary)obj).Serialize(this);
            else SerializeEngineProperties(obj);
            mWriter.WriteEndElement();
        }

        private static readonly Dictionary<Type, PropertyInfo[]> sProperties = new Dictionary<Type, PropertyInfo[]>();

        /// <summary>The public read/write properties that the engine's own classes declare, their colours and the contents above.</summary>
        internal static PropertyInfo[] EngineProperties(Type type)
        {
            lock (sProperties)
            {
                PropertyInfo[] props;
                if (sProperties.TryGetValue(type, out props)) return props;
                List<PropertyInfo> list = new List<PropertyInfo>();
                foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    MethodInfo get = p.GetGetMethod();
                    if (get == null || p.GetIndexParameters().Length > 0) continue;
                    if (get.GetBaseDefinition().DeclaringType.Assembly != typeof(Serializer).Assembly) continue;
                    if (p.GetSetMethod() != null || p.PropertyType == typeof(vdColor) || sContents.Contains(p.PropertyType)) list.Add(p);
                }
                return sProperties[type] = list.ToArray();
            }
        }

        /// <summary>Writes the engine's own properties of <paramref name="obj"/> (vdPrimary.Serialize).</summary>
        public void SerializeEngineProperties(object obj)
        {
            foreach (PropertyInfo p in EngineProperties(obj.GetType()))
            {
                object v = p.GetValue(obj, null);
                if (v is vdPrimary && !(v is IvdNamed)) continue;
                Serialize(v, p.Name);
            }
        }

        /// <summary>Writes the whole document: settings, tables (blocks with their figures), the model and the paper layouts.</summary>
        public void SerializeDocument()
        {
            vdDocument d = Document;
            mWriter.WriteStartElement("vdml");
            mWriter.WriteAttributeString("version", "1");
            SerializeTable(d.LineTypes, "LineTypes");
            SerializeTable(d.Layers, "Layers");
            SerializeTable(d.TextStyles, "TextStyles");
            SerializeTable(d.DimStyles, "DimStyles");
            SerializeTable(d.Images, "Images");
            SerializeTable(d.Blocks, "Blocks");
            WriteObject("Model", d.Model);
            SerializeTable(d.LayOuts, "LayOuts");
            Serialize(d.ActiveLayer, "ActiveLayer");
            Serialize(d.ActiveLineType, "ActiveLineType");
            Serialize(d.ActiveTextStyle, "ActiveTextStyle");
            Serialize(d.ActiveDimStyle, "ActiveDimStyle");
            Serialize(d.LineTypeScale, "LineTypeScale");
            mWriter.WriteEndElement();
        }
    }

    /// <summary>Reads what <see cref="Serializer"/> wrote; objects are made from their class name and fed their fields through DeSerialize.</summary>
    public class DeSerializer
    {
        private static readonly Dictionary<string, Type> sTypes = new Dictionary<string, Type>();

        public DeSerializer(vdDocument document) { Document = document; }

        public vdDocument Document { get; private set; }

        private static double[] Nums(string text)
        {
            return text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
        }

        private static Type FindType(string name)
        {
            Type t;
            lock (sTypes)
            {
                if (sTypes.TryGetValue(name, out t)) return t;
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                    if ((t = a.GetType(name, false)) != null) break;
                if (t != null) sTypes[name] = t;
            }
            return t;
        }

        /// <summary>The value of a field element.</summary>
        public object ReadValue(XmlElement e)
        {
            string s = e.InnerText;
            double[] n;
            switch (e.GetAttribute("t"))
            {
                case "s": return s;
                case "b": return s == "1";
                case "i": return int.Parse(s, CultureInfo.InvariantCulture);
                case "e": return (int)long.Parse(s, CultureInfo.InvariantCulture);
                case "l": return long.Parse(s, CultureInfo.InvariantCulture);
                case "d": return double.Parse(s, CultureInfo.InvariantCulture);
                case "c": vdColor c = new vdColor(); c.SetUnRegisterDocument(Document); c.FromInt32(int.Parse(s, CultureInfo.InvariantCulture)); return c;
                case "p": n = Nums(s); return new gPoint(n[0], n[1], n[2]);
                case "vc": n = Nums(s); return new Vector(n[0], n[1], n[2]);
                case "x": n = Nums(s); return new Vertex(n[0], n[1], n[2], n[3]);
                case "vx":
                    n = Nums(s);
                    Vertexes vx = new Vertexes();
                    for (int i = 0; i + 3 < n.Length; i += 4) vx.Add(new Vertex(n[i], n[i + 1], n[i + 2], n[i + 3]));
                    return vx;
                case "ps":
                    n = Nums(s);
                    gPoints ps = new gPoints();
                    for (int i = 0; i + 2 < n.Length; i += 3) ps.Add(new gPoint(n[i], n[i + 1], n[i + 2]));
                    return ps;
                case "ia": Int32Array ia = new Int32Array(); ia.AddRange(Nums(s).Select(v => (int)v)); return ia;
                case "da": DoubleArray da = new DoubleArray(); da.AddRange(Nums(s)); return da;
                case "by": ByteArray by = new ByteArray(); by.AddHexString(s); return by;
                case "ls": return e.ChildNodes.OfType<XmlElement>().Select(ReadValue).ToList();
                case "r":
                    Func<vdDocument, string, object> entry;
                    return sTables.TryGetValue(e.GetAttribute("k"), out entry) ? entry(Document, s) : null;
                case "o": return ReadObject(e);
                case "es":
                    vdEntities es = new vdEntities();
                    foreach (XmlElement c2 in e.ChildNodes.OfType<XmlElement>())
                    {
                        vdFigure f = ReadObject(c2) as vdFigure;
                        if (f != null) es.AddItem(f);
                    }
                    return es;
                default: return null;
            }
        }

        private static readonly Dictionary<string, Func<vdDocument, string, object>> sTables = new Dictionary<string, Func<vdDocument, string, object>>
        {
            { typeof(vdLayer).Name, (d, n) => d.Layers.Add(n) },
            { typeof(vdLineType).Name, (d, n) => d.LineTypes.Add(n) },
            { typeof(vdTextstyle).Name, (d, n) => d.TextStyles.Add(n) },
            { typeof(vdDimstyle).Name, (d, n) => d.DimStyles.Add(n) },
            { typeof(vdBlock).Name, (d, n) => d.Blocks.Add(n) },
            { typeof(vdImageDef).Name, (d, n) => ((vdNamedCollection<vdImageDef>)d.Images).Add(n) },
            { typeof(vdHatchPattern).Name, (d, n) => d.HatchPatterns.Add(n) },
        };

        private object ReadObject(XmlElement e)
        {
            Type t = FindType(e.GetAttribute("c"));
            if (t == null) return null;
            object obj = System.Activator.CreateInstance(t);
            vdBaseObject bo = obj as vdBaseObject;
            if (bo != null) bo.SetUnRegisterDocument(Document);
            ReadFields(obj, e);
            return obj;
        }

        /// <summary>Feeds the fields of <paramref name="e"/> to <paramref name="obj"/>.</summary>
        public void ReadFields(object obj, XmlElement e)
        {
            foreach (XmlElement f in e.ChildNodes.OfType<XmlElement>())
            {
                string name = XmlConvert.DecodeName(f.Name);
                object value = ReadValue(f);
                vdPrimary p = obj as vdPrimary;
                if (p != null) p.DeSerialize(this, name, value);
                else SetEngineProperty(obj, name, value);
            }
        }

        /// <summary>Sets the engine's own property <paramref name="fieldname"/> of <paramref name="obj"/> (vdPrimary.DeSerialize).</summary>
        public bool SetEngineProperty(object obj, string fieldname, object value)
        {
            PropertyInfo p = Serializer.EngineProperties(obj.GetType()).FirstOrDefault(x => x.Name == fieldname);
            if (p == null) return false;
            if (p.GetSetMethod() == null)
            {
                object own = p.GetValue(obj, null);
                if (own is vdColor && value is vdColor) ((vdColor)own).FromInt32(((vdColor)value).ToInt32());
                else if (obj is vdImageDef && value is ByteArray) ((vdImageDef)obj).InternalSetBytes((ByteArray)value);
                else if (own is IEnumerable && value is List<object>)
                {
                    // The object's own list gets the items read, through its AddItem.
                    MethodInfo[] methods = own.GetType().GetMethods();
                    if (own is IList) ((IList)own).Clear();
                    else methods.First(m => m.Name == "RemoveAll" && m.GetParameters().Length == 0).Invoke(own, null);
                    foreach (object item in (List<object>)value)
                    {
                        MethodInfo add = methods.FirstOrDefault(m => m.Name == "AddItem" && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(item));
                        if (add != null) add.Invoke(own, new[] { item });
                    }
                }
                else if (own != null && value != null && own.GetType() == value.GetType())
                    foreach (PropertyInfo q in Serializer.EngineProperties(own.GetType()).Where(q => q.GetSetMethod() != null)) q.SetValue(own, q.GetValue(value, null), null);
                return true;
            }
            if (value != null && p.PropertyType.IsEnum) value = Enum.ToObject(p.PropertyType, value);
            if (value != null && !p.PropertyType.IsInstanceOfType(value))
            {
                if (!(value is IConvertible) || !typeof(IConvertible).IsAssignableFrom(p.PropertyType)) return true;
                value = Convert.ChangeType(value, p.PropertyType, CultureInfo.InvariantCulture);
            }
            if (value != null || !p.PropertyType.IsValueType) p.SetValue(obj, value, null);
            return true;
        }

        /// <summary>Reads a table, filling the entry of each name (made when missing).</summary>
        private void ReadTable<T>(vdNamedCollection<T> table, XmlElement e) where T : class, IvdNamed
        {
            if (e == null) return;
            foreach (XmlElement o in e.ChildNodes.OfType<XmlElement>())
            {
                XmlElement name = o["Name"];
                T item = name == null ? null : table.Add(name.InnerText);
                if (item != null) ReadFields(item, o);
            }
        }

        /// <summary>Reads a whole document written by <see cref="Serializer.SerializeDocument"/> into the emptied document.</summary>
        public void DeSerializeDocument(XmlDocument xml)
        {
            XmlElement root = xml.DocumentElement;
            if (root == null || root.Name != "vdml") throw new FormatException("Not a vdml drawing.");
            vdDocument d = Document;
            d.ClearAll();
            d.EnsureDefaults();
            ReadTable(d.LineTypes, root["LineTypes"]);
            ReadTable(d.Layers, root["Layers"]);
            ReadTable(d.TextStyles, root["TextStyles"]);
            ReadTable(d.DimStyles, root["DimStyles"]);
            ReadTable(d.Images, root["Images"]);
            ReadTable(d.Blocks, root["Blocks"]);
            if (root["Model"] != null) ReadFields(d.Model, root["Model"]);
            ReadTable(d.LayOuts, root["LayOuts"]);
            foreach (XmlElement f in root.ChildNodes.OfType<XmlElement>())
                if (f.GetAttribute("t") != "tb" && f.Name != "Model") SetEngineProperty(d, f.Name, ReadValue(f));
            d.EnsureDefaults();
        }
    }
}
