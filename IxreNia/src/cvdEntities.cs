/*
 * Exposes a drawing's entity collection to COM clients by wrapping a MiviTro vdEntities list. Most
 * Add methods create a native figure, bind it to the collection's document without registering it,
 * apply document defaults, and fill its geometry from variant inputs converted by the Variants
 * helpers. They then append the figure to the wrapped list and return a new COM wrapper around it.
 * Counting, indexing, enumeration and cursor navigation all read one static flag on cvdDocument to
 * decide whether entities marked Deleted are skipped. Start, Next, Previous, Last and SetPosition
 * share the wrapped list's ListPosition cursor, so each result depends on the calls made before
 * it.
 */
using System;
using System.Runtime.InteropServices;
using MiviTro.Professional;
using MiviTro.Professional.ComponentModel;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdObjects;
using VDrawI5;
using VdConstDimType = MiviTro.Professional.Constants.VdConstDimType;

namespace IxreNia
{
    /// <summary>
    /// COM-creatable class whose default interface is vdEntities. It is also enumerable, so COM and
    /// .NET clients can loop over the entities with foreach / For Each.
    /// </summary>
    [Guid("052568DB-8C1D-427e-9374-297E23BA9345")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(vdEntities))]
    public class cvdEntities : cvdObject, vdEntities, System.Collections.IEnumerable
    {
        /// <summary>
        /// Stores the native collection in the inherited mObj field. Every other member reaches it
        /// again through the Wrapper property.
        /// </summary>
        internal cvdEntities(MiviTro.Professional.vdCollections.vdEntities wrapObj)
        {
            this.mObj = wrapObj;
        }

        /// <summary>
        /// Builds the figure through cvdFigure.Create and appends it with AddItem. AddItem ignores
        /// a null argument, so if Create yields null nothing is added and null is returned.
        /// </summary>
        public vdFigure Add(string Name)
        {
            cvdFigure f = cvdFigure.Create(Name);
            this.AddItem(f);
            return f;
        }

        /// <summary>
        /// The vertex list is converted and its count checked before the face is appended. Any
        /// count other than 4, for example 3 points, throws and leaves the collection unchanged.
        /// </summary>
        public vd3DFace Add3DFace(object VertexList)
        {
            MiviTro.Professional.vdFigures.vd3DFace f = new MiviTro.Professional.vdFigures.vd3DFace();
            // Attaches the document without registering the figure. This happens before
            // setDocumentDefaults so the defaults are taken from this document.
            f.SetUnRegisterDocument(this.Wrapper.Document);
            f.setDocumentDefaults();

            f.VertexList = Variants.Variant2GPoints(VertexList);
            if (f.VertexList.Count != 4)
                throw new MiviTro.Professional.Exceptions.vdGeneralException("Wrong input value");

            this.Wrapper.AddItem(f);

            return new cvd3DFace(f);
        }

        /// <summary>
        /// The angles are stored exactly as passed; no unit conversion happens here.
        /// </summary>
        public vdArc AddArc(object CenterPoint, double Radius, double StartAngle, double EndAngle)
        {
            MiviTro.Professional.vdFigures.vdArc arc = new MiviTro.Professional.vdFigures.vdArc();
            arc.SetUnRegisterDocument(this.Wrapper.Document);
            arc.setDocumentDefaults();

            arc.Center = Variants.Variant2GPoint(CenterPoint);
            arc.Radius = Radius;
            arc.StartAngle = StartAngle;
            arc.EndAngle = EndAngle;

            this.Wrapper.AddItem(arc);

            return new cvdArc(arc);
        }

        /// <summary>
        /// Creates an attribute definition but returns it inside a cvdAttrib wrapper. The three
        /// strings are copied into new string instances through ToCharArray. A null string argument
        /// throws before anything is added.
        /// </summary>
        public vdAttrib AddAttrib(bool InVisibleMode, string TagString, string PromptString, string ValueString, object InsPoint, double Height)
        {
            MiviTro.Professional.vdFigures.vdAttribDef attribDef = new MiviTro.Professional.vdFigures.vdAttribDef();
            attribDef.SetUnRegisterDocument(this.Wrapper.Document);
            attribDef.setDocumentDefaults();

            attribDef.InVisibleMode = InVisibleMode;
            attribDef.TagString = new string(TagString.ToCharArray());
            attribDef.PromptString = new string(PromptString.ToCharArray());
            attribDef.ValueString = new string(ValueString.ToCharArray());
            attribDef.InsertionPoint = Variants.Variant2GPoint(InsPoint);
            attribDef.Height = Height;

            this.Wrapper.AddItem(attribDef);

            return new cvdAttrib(attribDef);
        }

        public vdCircle AddCircle(object CenterPoint, double Radius)
        {
            MiviTro.Professional.vdFigures.vdCircle circ = new MiviTro.Professional.vdFigures.vdCircle();
            circ.SetUnRegisterDocument(this.Wrapper.Document);
            circ.setDocumentDefaults();

            circ.Center = Variants.Variant2GPoint(CenterPoint);
            circ.Radius = Radius;

            this.Wrapper.AddItem(circ);

            return new cvdCircle(circ);
        }

        /// <summary>
        /// Aligned dimension: the two extension-line points go to DefPoint1 and DefPoint2, and
        /// LinePosition places the dimension line.
        /// </summary>
        public vdDimension AddDimAligned(object ExtLine1Point, object ExtLine2Point, object LinePosition)
        {
            MiviTro.Professional.vdFigures.vdDimension dim = new MiviTro.Professional.vdFigures.vdDimension();
            dim.SetUnRegisterDocument(this.Wrapper.Document);
            dim.setDocumentDefaults();

            dim.dimType = VdConstDimType.dim_Aligned;
            dim.DefPoint1 = Variants.Variant2GPoint(ExtLine1Point);
            dim.DefPoint2 = Variants.Variant2GPoint(ExtLine2Point);
            dim.LinePosition = Variants.Variant2GPoint(LinePosition);

            this.Wrapper.AddItem(dim);

            return new cvdDimension(dim);
        }

        /// <summary>
        /// Three-point angular dimension: the vertex is stored in DefPoint1 and the two end points
        /// in DefPoint3 and DefPoint4. DefPoint2 is left at its default.
        /// </summary>
        public vdDimension AddDimAngular(object AngleVertex, object FirstEndPoint, object SecondEndPoint, object LinePosition)
        {
            MiviTro.Professional.vdFigures.vdDimension dim = new MiviTro.Professional.vdFigures.vdDimension();
            dim.SetUnRegisterDocument(this.Wrapper.Document);
            dim.setDocumentDefaults();

            dim.dimType = VdConstDimType.dim_Angular3P;
            dim.DefPoint1 = Variants.Variant2GPoint(AngleVertex);
            dim.DefPoint3 = Variants.Variant2GPoint(FirstEndPoint);
            dim.DefPoint4 = Variants.Variant2GPoint(SecondEndPoint);
            dim.LinePosition = Variants.Variant2GPoint(LinePosition);

            this.Wrapper.AddItem(dim);

            return new cvdDimension(dim);
        }

        /// <summary>
        /// The second argument, although named DefPoint2, is stored as LinePosition; only DefPoint1
        /// receives a definition point.
        /// </summary>
        public vdDimension AddDimDiameter(object DefPoint1, object DefPoint2)
        {
            MiviTro.Professional.vdFigures.vdDimension dim = new MiviTro.Professional.vdFigures.vdDimension();
            dim.SetUnRegisterDocument(this.Wrapper.Document);
            dim.setDocumentDefaults();

            dim.dimType = VdConstDimType.dim_Diameter;
            dim.DefPoint1 = Variants.Variant2GPoint(DefPoint1);
            dim.LinePosition = Variants.Variant2GPoint(DefPoint2);

            this.Wrapper.AddItem(dim);

            return new cvdDimension(dim);
        }

        /// <summary>
        /// The arguments are stored crosswise: DefPoint2 goes to DefPoint1, and CenterPoint goes to
        /// LinePosition.
        /// </summary>
        public vdDimension AddDimRadial(object CenterPoint, object DefPoint2)
        {
            MiviTro.Professional.vdFigures.vdDimension dim = new MiviTro.Professional.vdFigures.vdDimension();
            dim.SetUnRegisterDocument(this.Wrapper.Document);
            dim.setDocumentDefaults();

            dim.dimType = VdConstDimType.dim_Radial;
            dim.DefPoint1 = Variants.Variant2GPoint(DefPoint2);
            dim.LinePosition = Variants.Variant2GPoint(CenterPoint);

            this.Wrapper.AddItem(dim);

            return new cvdDimension(dim);
        }

        /// <summary>
        /// Same point mapping as AddDimAligned, plus a rotation stored unchanged in Rotation.
        /// </summary>
        public vdDimension AddDimRotated(object ExtLine1Point, object ExtLine2Point, object LinePosition, double RotationAngle)
        {
            MiviTro.Professional.vdFigures.vdDimension dim = new MiviTro.Professional.vdFigures.vdDimension();
            dim.SetUnRegisterDocument(this.Wrapper.Document);
            dim.setDocumentDefaults();

            dim.dimType = VdConstDimType.dim_Rotated;
            dim.DefPoint1 = Variants.Variant2GPoint(ExtLine1Point);
            dim.DefPoint2 = Variants.Variant2GPoint(ExtLine2Point);
            dim.LinePosition = Variants.Variant2GPoint(LinePosition);
            dim.Rotation = RotationAngle;

            this.Wrapper.AddItem(dim);

            return new cvdDimension(dim);
        }

        /// <summary>
        /// Both axis lengths pass through Math.Abs, so a MajorLength of -5 is stored as 5.
        /// </summary>
        public vdEllipse AddEllipse(object CenterPoint, double MajorLength, double MinorLength)
        {
            MiviTro.Professional.vdFigures.vdEllipse ell = new MiviTro.Professional.vdFigures.vdEllipse();
            ell.SetUnRegisterDocument(this.Wrapper.Document);
            ell.setDocumentDefaults();

            ell.Center = Variants.Variant2GPoint(CenterPoint);
            ell.MajorLength = Math.Abs(MajorLength);
            ell.MinorLength = Math.Abs(MinorLength);

            this.Wrapper.AddItem(ell);

            return new cvdEllipse(ell);
        }

        /// <summary>
        /// The file is first registered as an image definition in the document's Images table. If
        /// that returns null, the method returns null before any figure is created, and the entity
        /// list is unchanged.
        /// </summary>
        public vdImage AddImage(string FileName, object InsertionPoint, double Scale)
        {
            MiviTro.Professional.vdPrimaries.vdImageDef IMGdef = this.Wrapper.Document.Images.Add(FileName);
            if (IMGdef == null)
                return null;

            MiviTro.Professional.vdFigures.vdImage img = new MiviTro.Professional.vdFigures.vdImage();
            img.SetUnRegisterDocument(this.Wrapper.Document);
            img.setDocumentDefaults();

            img.ImageDefinition = IMGdef;
            img.InsertionPoint = Variants.Variant2GPoint(InsertionPoint);
            img.ImageScale = Scale;

            this.Wrapper.AddItem(img);

            return new cvdImage(img);
        }

        /// <summary>
        /// Appends the native object behind the COM figure. The returned true only means the
        /// argument was not null; the result of the inner AddItem call is not checked.
        /// </summary>
        public bool AddItem(vdFigure Object)
        {
            if (Object == null)
                return false;

            Wrapper.AddItem(Object.WrapperObject);

            return true;
        }

        /// <summary>
        /// A line is defined by its two end points, each converted from a variant.
        /// </summary>
        public vdLine AddLine(object StartPoint, object EndPoint)
        {
            MiviTro.Professional.vdFigures.vdLine line = new MiviTro.Professional.vdFigures.vdLine();
            line.SetUnRegisterDocument(this.Wrapper.Document);
            line.setDocumentDefaults();

            line.StartPoint = Variants.Variant2GPoint(StartPoint);
            line.EndPoint = Variants.Variant2GPoint(EndPoint);

            this.Wrapper.AddItem(line);

            return new cvdLine(line);
        }

        /// <summary>
        /// A point entity only needs its insertion point.
        /// </summary>
        public vdPoint AddPoint(object point)
        {
            MiviTro.Professional.vdFigures.vdPoint pt = new MiviTro.Professional.vdFigures.vdPoint();
            pt.SetUnRegisterDocument(this.Wrapper.Document);
            pt.setDocumentDefaults();

            pt.InsertionPoint = Variants.Variant2GPoint(point);

            this.Wrapper.AddItem(pt);

            return new cvdPoint(pt);
        }

        /// <summary>
        /// The vertex and face variants are assigned through the cvdPolyface wrapper's properties,
        /// so that wrapper's conversion logic fills the native polyface. This is done before the
        /// polyface is appended.
        /// </summary>
        public vdPolyface AddPolyFace(object VertexList, object FaceList)
        {
            MiviTro.Professional.vdFigures.vdPolyface polyFace = new MiviTro.Professional.vdFigures.vdPolyface();
            polyFace.SetUnRegisterDocument(this.Wrapper.Document);
            polyFace.setDocumentDefaults();

            cvdPolyface cvdpolyface = new cvdPolyface(polyFace);
            cvdpolyface.VertexList = VertexList;
            cvdpolyface.FaceList = FaceList;
            this.Wrapper.AddItem(polyFace);

            return cvdpolyface;
        }

        /// <summary>
        /// Appends an empty hatch with document defaults; the caller fills its boundaries through
        /// the returned wrapper.
        /// </summary>
        public vdPolyhatch AddPolyHatch()
        {
            MiviTro.Professional.vdFigures.vdPolyhatch v = new MiviTro.Professional.vdFigures.vdPolyhatch();
            v.SetUnRegisterDocument(this.Wrapper.Document);
            v.setDocumentDefaults();

            this.Wrapper.AddItem(v);
            return new cvdPolyhatch(v);
        }

        /// <summary>
        /// Uses Variant2Vertexes rather than Variant2GPoints, so the polyline receives a vertex
        /// list, not a plain point list.
        /// </summary>
        public vdPolyline AddPolyLine(object VertexArray)
        {
            MiviTro.Professional.vdFigures.vdPolyline vect = new MiviTro.Professional.vdFigures.vdPolyline();
            vect.SetUnRegisterDocument(this.Wrapper.Document);
            vect.setDocumentDefaults();

            vect.VertexList = Variants.Variant2Vertexes(VertexArray);

            this.Wrapper.AddItem(vect);

            return new cvdPolyline(vect);
        }

        /// <summary>
        /// Width and Height are stored as passed, with no sign correction, unlike AddEllipse.
        /// </summary>
        public vdRect AddRect(object InsertionPoint, double Width, double Height)
        {
            MiviTro.Professional.vdFigures.vdRect rect = new MiviTro.Professional.vdFigures.vdRect();
            rect.SetUnRegisterDocument(this.Wrapper.Document);
            rect.setDocumentDefaults();

            rect.InsertionPoint = Variants.Variant2GPoint(InsertionPoint);
            rect.Width = Width;
            rect.Height = Height;

            this.Wrapper.AddItem(rect);

            return new cvdRect(rect);
        }

        /// <summary>
        /// The text is copied into a new string instance; a null TextString throws before the
        /// entity is appended.
        /// </summary>
        public vdText AddText(string TextString, object InsertionPoint, double Height)
        {
            MiviTro.Professional.vdFigures.vdText entText = new MiviTro.Professional.vdFigures.vdText();
            entText.SetUnRegisterDocument(this.Wrapper.Document);
            entText.setDocumentDefaults();

            entText.TextString = new string(TextString.ToCharArray());
            entText.InsertionPoint = Variants.Variant2GPoint(InsertionPoint);
            entText.Height = Height;

            Wrapper.AddItem(entText);

            return new cvdText(entText);
        }

        /// <summary>
        /// The viewport is positioned by its centre, not by a corner.
        /// </summary>
        public vdViewport AddViewPort(object CenterPoint, double Width, double Height)
        {
            MiviTro.Professional.vdFigures.vdViewport vp = new MiviTro.Professional.vdFigures.vdViewport();
            vp.SetUnRegisterDocument(this.Wrapper.Document);
            vp.setDocumentDefaults();

            vp.Center = Variants.Variant2GPoint(CenterPoint);
            vp.Width = Width;
            vp.Height = Height;

            this.Wrapper.AddItem(vp);

            return new cvdViewport(vp);
        }

        /// <summary>
        /// Only a ToBack value of exactly 1 sends the figure to the back. Any other value passes
        /// false, including -1, which is VB's True.
        /// </summary>
        public void ChangeOrder(vdFigure Object, short ToBack)
        {
            Wrapper.ChangeOrder(Object.WrapperObject as MiviTro.Professional.vdPrimaries.vdFigure, (ToBack == 1));
        }

        /// <summary>
        /// Resolves the block and builds an insert for it, but never appends the insert.
        /// InsertBlock does that. Returns null when no block is found, so the caller must handle
        /// null.
        /// </summary>
        internal vdInsert CreateInsertObject(object InsertionPoint, string Name, double Xscale, double Yscale, double Rotation)
        {
            bool External = false;
            string NewName = (string)Name.Clone();
            bool UnDo = false;

            //Check if Name has external format.
            if (this.Wrapper.Document.IsvalidOpenFormat(Name) == true)
            {
                // Names in a file format the document can open are loaded from disk as blocks
                // rather than looked up by name.
                External = true;

                //Check if Name starts with = char.External = true and UnDo mode ON!
                if (Name.StartsWith("=") == true)
                {
                    // For an external name with a leading '=', the flag passed to AddFromFile is
                    // set, and leading '=' and space characters are trimmed. For example, "= name"
                    // becomes "name". A non-external name is never trimmed.
                    UnDo = true;
                    NewName = NewName.TrimStart(new char[] { '=', ' ' });
                }
            }

            MiviTro.Professional.vdPrimaries.vdBlock block = null;
            if (External)
                block = this.Wrapper.Document.Blocks.AddFromFile(NewName, UnDo);
            else
                block = this.Wrapper.Document.Blocks.FindName(NewName);

            if (block == null)
                return null;

            MiviTro.Professional.vdFigures.vdInsert insert = new MiviTro.Professional.vdFigures.vdInsert();
            insert.SetUnRegisterDocument(this.Wrapper.Document);
            insert.setDocumentDefaults();

            insert.Block = block;
            insert.InsertionPoint = Variants.Variant2GPoint(InsertionPoint);
            insert.Xscale = Xscale;
            insert.Yscale = Yscale;
            insert.Rotation = Rotation;

            // Called after Block is assigned, because the default attributes are built for that
            // block.
            insert.CreateDefaultAttributes();
            return new cvdInsert(insert);
        }

        /// <summary>
        /// Marks every entity as Deleted instead of removing it. Wrapper.Count is unchanged, while
        /// Count reports 0 when deleted entities are ignored.
        /// </summary>
        public void EraseAll()
        {
            foreach (MiviTro.Professional.vdPrimaries.vdFigure f in Wrapper)
            {
                f.Deleted = true;
            }
        }

        /// <summary>
        /// Name is parsed as a handle, not a figure name. The document-wide match is accepted only
        /// if it also belongs to this collection, so a figure in another collection gives null.
        /// </summary>
        public vdFigure FindName(string Name)
        {
            MiviTro.Professional.vdObjects.vdHandle handle = new MiviTro.Professional.vdObjects.vdHandle(Name);
            MiviTro.Professional.vdObjects.vdObject obj = this.Wrapper.Document.FindFromHandle(handle, typeof(MiviTro.Professional.vdPrimaries.vdFigure));

            if (obj == null)
                return null;

            if (Wrapper.FindItem(obj as MiviTro.Professional.vdPrimaries.vdFigure) == false)
                return null;

            return cvdFigure.Create(obj as MiviTro.Professional.vdPrimaries.vdFigure);
        }

        /// <summary>
        /// Takes a snapshot. The array is sized from Count, which already excludes deleted entities
        /// when the flag is on, so the filtered loop fills it exactly. Later changes to the list do
        /// not affect an enumeration in progress, and each item is a newly created wrapper.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            int cnt = 0;
            Array items = System.Array.CreateInstance(typeof(object), this.Count);
            foreach (MiviTro.Professional.vdPrimaries.vdFigure entity in Wrapper)
            {
                if (IgnoreDeleted && entity.Deleted)
                    continue;

                object mObject = cvdFigure.Create(entity);
                items.SetValue(mObject, cnt);
                cnt++;
            }

            return items.GetEnumerator();
        }

        /// <summary>
        /// Finds the raw list position by reference identity with the native object, counting
        /// deleted entries too. That makes the result match the positions RemoveAt and InsertAt
        /// use. Returns -1 if the object is not in the list.
        /// </summary>
        int GetItemIndex(vdFigure item)
        {
            vdFigure f = item;
            int index = 0;

            foreach (MiviTro.Professional.vdPrimaries.vdFigure entity in Wrapper)
            {

                if (object.ReferenceEquals(entity, f.WrapperObject) == true)
                    return index;

                index++;
            }

            return -1;
        }

        public vdInsert InsertBlock(object InsertionPoint, string Name, double Xscale, double Yscale, double Rotation)
        {
            cvdInsert insert = (cvdInsert)CreateInsertObject(InsertionPoint, Name, Xscale, Yscale, Rotation);
            AddItem(insert);
            return insert;
        }

        /// <summary>
        /// The source is removed before the destination is located, so the destination index is
        /// read from the shortened list. For A B C D, moving A after C removes index 0 to give B C
        /// D, finds C at 1, and inserts at 2, giving B C A D.
        /// </summary>
        public bool MoveAfter(vdFigure sourceObj, vdFigure destObj)
        {
            vdFigure obj = sourceObj;
            int sourcePosition = this.GetItemIndex(sourceObj);
            Wrapper.RemoveAt(sourcePosition);
            int destPosition = this.GetItemIndex(destObj);
            Wrapper.InsertAt(destPosition + 1, obj.WrapperObject);

            return true;
        }

        /// <summary>
        /// Same removal-first order as MoveAfter, but the source is inserted at the destination's
        /// index. For A B C D, moving D before B gives A B C, finds B at 1, and inserts there,
        /// giving A D B C.
        /// </summary>
        public bool MoveBefore(vdFigure sourceObj, vdFigure destObj)
        {
            vdFigure obj = sourceObj;
            int sourcePosition = this.GetItemIndex(sourceObj);
            Wrapper.RemoveAt(sourcePosition);
            int destPosition = this.GetItemIndex(destObj);
            Wrapper.InsertAt(destPosition, obj.WrapperObject);

            return true;
        }

        /// <summary>
        /// Returns whatever the native collection reports for removing the underlying object.
        /// </summary>
        public bool RemoveItem(vdFigure Object)
        {
            return Wrapper.RemoveItem(Object.WrapperObject);
        }

        /// <summary>
        /// Moves the shared ListPosition cursor to this entity, so the next Next or Previous call
        /// continues from it.
        /// </summary>
        public bool SetPosition(vdFigure entity)
        {
            return Wrapper.ListPosition.SetPosition(entity.WrapperObject);
        }

        /// <summary>
        /// With the flag off this is the raw list count. With it on, the whole list is walked to
        /// count entities not marked Deleted.
        /// </summary>
        public int Count
        {
            get
            {
                if (!IgnoreDeleted)
                    return Wrapper.Count;

                int i = 0;
                foreach (MiviTro.Professional.vdPrimaries.vdFigure f in Wrapper)
                {
                    if (f.Deleted)
                        continue;

                    i++;
                }

                return i;
            }
        }

        /// <summary>
        /// Reads a static field of cvdDocument, so every collection instance sees the same setting
        /// at the same time.
        /// </summary>
        bool IgnoreDeleted
        {
            get
            {
                return cvdDocument.mIgnoreDeleted;
            }
        }

        /// <summary>
        /// When deleted entities are ignored, Index counts only live entities. For A(deleted) B C,
        /// index 0 returns B. With the flag off, Index is the raw list position.
        /// </summary>
        public vdFigure this[int Index]
        {
            get
            {
                if (IgnoreDeleted)
                {
                    int i = 0;
                    foreach (MiviTro.Professional.vdPrimaries.vdFigure f in Wrapper)
                    {
                        if (f.Deleted)
                            continue;
                        if (i == Index)
                            return cvdFigure.Create(f);
                        i++;
                    }
                }
                return cvdFigure.Create(Wrapper[Index]);
            }
        }

        /// <summary>
        /// Moves the cursor to the end and, if needed, steps backward past deleted entities. The
        /// cursor stays on the returned entity, so a following Previous continues from there.
        /// Returns null if nothing remains.
        /// </summary>
        public vdFigure Last
        {
            get
            {
                object obj = Wrapper.ListPosition.Last();


                if (IgnoreDeleted)
                {
                    while ((obj as MiviTro.Professional.vdPrimaries.vdFigure) != null && ((MiviTro.Professional.vdPrimaries.vdFigure)obj).Deleted)
                    {
                        obj = Wrapper.ListPosition.Previous();
                    }
                }

                if (obj == null)
                    return null;

                return cvdFigure.Create(obj as MiviTro.Professional.vdPrimaries.vdFigure);
            }
        }

        /// <summary>
        /// Advances the shared cursor, skipping deleted entities when the flag is set. Returns null
        /// once the cursor runs past the end.
        /// </summary>
        public vdFigure Next
        {
            get
            {
                object obj = Wrapper.ListPosition.Next();

                if (IgnoreDeleted)
                {
                    while ((obj as MiviTro.Professional.vdPrimaries.vdFigure) != null && ((MiviTro.Professional.vdPrimaries.vdFigure)obj).Deleted)
                    {
                        obj = Wrapper.ListPosition.Next();
                    }
                }

                if (obj == null)
                    return null;

                return cvdFigure.Create(obj as MiviTro.Professional.vdPrimaries.vdFigure);
            }
        }

        /// <summary>
        /// Steps the shared cursor backward, skipping deleted entities when the flag is set.
        /// Returns null past the beginning.
        /// </summary>
        public vdFigure Previous
        {
            get
            {
                object obj = Wrapper.ListPosition.Previous();

                if (IgnoreDeleted)
                {
                    while ((obj as MiviTro.Professional.vdPrimaries.vdFigure) != null && ((MiviTro.Professional.vdPrimaries.vdFigure)obj).Deleted)
                    {
                        obj = Wrapper.ListPosition.Previous();
                    }
                }

                if (obj == null)
                    return null;

                return cvdFigure.Create(obj as MiviTro.Professional.vdPrimaries.vdFigure);
            }
        }

        /// <summary>
        /// Resets the cursor to the first entity, then walks forward over deleted ones. It must be
        /// called before a Next loop so iteration begins at the head.
        /// </summary>
        public vdFigure Start
        {
            get
            {
                object obj = Wrapper.ListPosition.Start();

                if (IgnoreDeleted)
                {
                    while ((obj as MiviTro.Professional.vdPrimaries.vdFigure) != null && ((MiviTro.Professional.vdPrimaries.vdFigure)obj).Deleted)
                    {
                        obj = Wrapper.ListPosition.Next();
                    }
                }

                if (obj == null)
                    return null;

                return cvdFigure.Create(obj as MiviTro.Professional.vdPrimaries.vdFigure);
            }
        }

        /// <summary>
        /// Casts the stored mObj back to the native collection type; every member above works
        /// through this property.
        /// </summary>
        internal MiviTro.Professional.vdCollections.vdEntities Wrapper
        {
            get { return (MiviTro.Professional.vdCollections.vdEntities)mObj; }
        }
    }
}
