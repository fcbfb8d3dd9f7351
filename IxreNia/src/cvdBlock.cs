/*
 * Wraps one drawing block for COM clients and exposes its entity list, origin, name and
 * external-reference settings through the VDrawI5.vdBlock interface. Every member reaches the
 * wrapped block through Wrapper, which casts the object stored by the constructor. Entity creation
 * and AddItem/RemoveItem go to one cvdEntities built over the same entity list. The indexer,
 * Count, the cursor properties and enumeration follow the document-wide IgnoreDeleted switch and
 * skip entries whose Deleted flag is set, while GetItemIndex, MoveAfter and MoveBefore work on raw
 * positions. Start, Next, Previous and Last share the entity list's position cursor, so each
 * result depends on the calls made before it.
 */
using System;			// fixes error CS0246: The type or namespace name 'Guid' could not be found (are you missing a using directive or an assembly reference?)
using System.Runtime.InteropServices;
using System.Collections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdCollections;

namespace IxreNia
{
    /// <summary>
    /// COM sees only the vdBlock interface as the default, no generated class interface, and a
    /// fixed GUID for registration.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.ComDefaultInterfaceAttribute(typeof(VDrawI5.vdBlock))]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.GuidAttribute("7C8AB0FF-2946-47ed-8955-967959668E5E")]
    public class cvdBlock : cvdPrimary, VDrawI5.vdBlock, System.Collections.IEnumerable
    {
        /// <summary>
        /// Helper created once per wrapper over this block's entity list. The Add methods,
        /// InsertBlock, AddItem and RemoveItem all go through it, so they change the same list that
        /// Count, the indexer and the cursor properties read.
        /// </summary>
        cvdEntities mEntities;

        #region c++ Constructor

        /// <summary>
        /// mObj must be assigned first, because Wrapper casts it and the next line builds the
        /// entity helper from Wrapper.Entities.
        /// </summary>
        internal cvdBlock(MiviTro.Professional.vdPrimaries.vdBlock wrapObj)
        {
            this.mObj = wrapObj;
            this.mEntities = new cvdEntities(this.Wrapper.Entities);
        }
        #endregion

        #region Fix DispId Offset
        #region Methods
        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="M:VDrawI5.vdBlock.AddLine(System.Object,System.Object)"]/*'/>
        public VDrawI5.vdLine AddLine(object StartPoint, object EndPoint)
        {
            // This and the other Add methods pass their COM arguments unchanged to mEntities and
            // return its result as is; no checking or conversion happens in this class.
            return this.mEntities.AddLine(StartPoint, EndPoint);
        }

        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="M:VDrawI5.vdBlock.AddArc(System.Object,System.Double,System.Double,System.Double)"]/*'/>
        public VDrawI5.vdArc AddArc(object CenterPoint, double Radius, double StartAngle, double EndAngle)
        {
            return this.mEntities.AddArc(CenterPoint, Radius, StartAngle, EndAngle);
        }

        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="M:VDrawI5.vdBlock.AddAttrib(System.Boolean,System.String,System.String,System.String,System.Object,System.Double)"]/*'/>
        public VDrawI5.vdAttrib AddAttrib(bool InVisibleMode, string TagString, string PromptString, string ValueString, object InsPoint, double Height)
        {
            return this.mEntities.AddAttrib(InVisibleMode, TagString, PromptString, ValueString, InsPoint, Height);
        }
        

        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="M:VDrawI5.vdBlock.AddCircle(System.Object,System.Double)"]/*'/>
        public VDrawI5.vdCircle AddCircle(object CenterPoint, double Radius)
        {
            return this.mEntities.AddCircle(CenterPoint, Radius);
        }

        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="M:VDrawI5.vdBlock.AddDimAligned(System.Object,System.Object,System.Object)"]/*'/>
        public VDrawI5.vdDimension AddDimAligned(object ExtLine1Point, object ExtLine2Point, object LinePosition)
        {
            return this.mEntities.AddDimAligned(ExtLine1Point, ExtLine2Point, LinePosition);
        }
        
        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="M:VDrawI5.vdBlock.AddDimAngular(System.Object,System.Object,System.Object,System.Object)"]/*'/>
        public VDrawI5.vdDimension AddDimAngular(object AngleVertex, object FirstEndPoint, object SecondEndPoint, object LinePosition)
        {
            return this.mEntities.AddDimAngular(AngleVertex, FirstEndPoint, SecondEndPoint, LinePosition);
        }

        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="M:VDrawI5.vdBlock.AddDimDiameter(System.Object,System.Object)"]/*'/>
        public VDrawI5.vdDimension AddDimDiameter(object DefPoint1, object DefPoint2)
        {
            return this.mEntities.AddDimDiameter(DefPoint1, DefPoint2);
        }
        
        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="M:VDrawI5.vdBlock.AddDimRadial(System.Object,System.Object)"]/*'/>
        public VDrawI5.vdDimension AddDimRadial(object CenterPoint, object DefPoint2)
        {
            return this.mEntities.AddDimRadial(CenterPoint, DefPoint2);
        }

        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="M:VDrawI5.vdBlock.AddDimRotated(System.Object,System.Object,System.Object,System.Double)"]/*'/>
        public VDrawI5.vdDimension AddDimRotated(object ExtLine1Point, object ExtLine2Point, object LinePosition, double RotationAngle)
        {
            return this.mEntities.AddDimRotated(ExtLine1Point, ExtLine2Point, LinePosition, RotationAngle);
        }
        
        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="M:VDrawI5.vdBlock.AddEllipse(System.Object,System.Double,System.Double)"]/*'/>
        public VDrawI5.vdEllipse AddEllipse(object CenterPoint, double MajorLength, double MinorLength)
        {
            return this.mEntities.AddEllipse(CenterPoint, MajorLength, MinorLength);
        }

        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="M:VDrawI5.vdBlock.AddImage(System.String,System.Object,System.Double)"]/*'/>
        public VDrawI5.vdImage AddImage(string FileName, object InsertionPoint, double Scale)
        {
            return this.mEntities.AddImage(FileName, InsertionPoint, Scale);
        }
        
        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="M:VDrawI5.vdBlock.AddPoint(System.Object)"]/*'/>
        public VDrawI5.vdPoint AddPoint(object point)
        {
            return this.mEntities.AddPoint(point);
        }

        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="M:VDrawI5.vdBlock.AddPolyFace(System.Object,System.Object)"]/*'/>
        public VDrawI5.vdPolyface AddPolyFace(object VertexList, object FaceList)
        {
            return this.mEntities.AddPolyFace(VertexList, FaceList);
        }

        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="M:VDrawI5.vdBlock.AddPolyHatch"]/*'/>
        public VDrawI5.vdPolyhatch AddPolyHatch()
        {
            return this.mEntities.AddPolyHatch();
        }

        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="M:VDrawI5.vdBlock.AddPolyLine(System.Object)"]/*'/>
        public VDrawI5.vdPolyline AddPolyLine(object VertexArray)
        {
            return this.mEntities.AddPolyLine(VertexArray);
        }

        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="M:VDrawI5.vdBlock.Add3DFace(System.Object)"]/*'/>
        public VDrawI5.vd3DFace Add3DFace(object VertexList)
        {
            return this.mEntities.Add3DFace(VertexList);
        }


        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="M:VDrawI5.vdBlock.AddRect(System.Object,System.Double,System.Double)"]/*'/>
        public VDrawI5.vdRect AddRect(object InsertionPoint, double Width, double Height)
        {
            return this.mEntities.AddRect(InsertionPoint, Width, Height);
        }

        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="M:VDrawI5.vdBlock.AddText(System.String,System.Object,System.Double)"]/*'/>
        public VDrawI5.vdText AddText(string TextString, object InsertionPoint, double Height)
        {
            return this.mEntities.AddText(TextString, InsertionPoint, Height);
        }
        
        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="M:VDrawI5.vdBlock.AddViewPort(System.Object,System.Double,System.Double)"]/*'/>
        public VDrawI5.vdViewport AddViewPort(object CenterPoint, double Width, double Height)
        {
            return this.mEntities.AddViewPort(CenterPoint, Width, Height);
        }

        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="M:VDrawI5.vdBlock.InsertBlock(System.Object,System.String,System.Double,System.Double,System.Double)"]/*'/>
        public VDrawI5.vdInsert InsertBlock(object InsertionPoint, string Name, double Xscale, double Yscale, double Rotation)
        {
            // Name is handed on with the other arguments, so looking up the block to insert is
            // left to the entity helper.
            return this.mEntities.InsertBlock(InsertionPoint, Name, Xscale, Yscale, Rotation);
        }

        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="Method:VDrawI5.vdBlock.GetBoundingBox"]/*'/>
        public object GetBoundingBox()
        {
            // Starts from an empty box and unions each entity's own bounding box into it.
            // IgnoreDeleted is not consulted here, so deleted entries are included too.
            MiviTro.Geometry.Box myBox = new MiviTro.Geometry.Box();
            System.Collections.IEnumerator iEnumerator;
            iEnumerator = this.Wrapper.Entities.GetEnumerator();
            while (iEnumerator.MoveNext())
            {
                MiviTro.Professional.vdPrimaries.vdFigure fig;
                // Each item is cast to vdFigure, and an item of another type would throw
                // InvalidCastException.
                fig = (MiviTro.Professional.vdPrimaries.vdFigure)iEnumerator.Current;
                myBox.AddBox(fig.BoundingBox);
            }
            // The combined box is converted to a COM variant. With no entities, the untouched
            // empty box is what gets converted.
            object box = Variants.Box2variant(myBox);
            return box;
        }

        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="M:VDrawI5.vdBlock.XrefLayerControl"]/*'/>
        public void XrefLayerControl()
        {
            // Returns without doing anything unless the block is an external reference and its
            // linked document is loaded.
            if (this.XrefFlag == VDrawI5.VdConstXrefFlag.veXrefNone || this.Wrapper.ExternalReference == null)
                return;
            (new MiviTro.Professional.Dialogs.VdrawDialogs(this.Wrapper.ExternalReference, this.Wrapper.Document.ActionControl)).LayerControl();
        }



        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="M:VDrawI5.vdBlock.ChangeOrder(VDrawI5.vdFigure,System.Int16)"]/*'/>
        public void ChangeOrder(VDrawI5.vdFigure Object, short ToBack)
        {
            // Only a ToBack of exactly 1 sends true, and 0, -1 or any other value send false. The
            // COM figure is unwrapped with an as-cast, which yields null when the underlying
            // object is not a vdFigure.
            this.Wrapper.Entities.ChangeOrder(Object.WrapperObject as MiviTro.Professional.vdPrimaries.vdFigure, ToBack == 1 ? true : false);
        }

        #endregion
        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="Method:VDrawI5.vdBlock.AddItem"]/*'/>
        public bool AddItem(VDrawI5.vdFigure Object)
        {
            // Passed straight to the shared entity helper, so the figure lands in this block's
            // list.
            return this.mEntities.AddItem(Object);
        }

        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="Method:VDrawI5.vdBlock.RemoveItem"]/*'/>
        public bool RemoveItem(VDrawI5.vdFigure Object)
        {
            return this.mEntities.RemoveItem(Object);
        }

        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="Method:VDrawI5.vdBlock.RenderToBitmap"]/*'/>
        public object RenderToBitmap(int ImageWidth, int ImageHeight)
        {
            // Builds a selection holding every entity of this block, added without per-item
            // checks, so the image covers the whole block content including deleted entries.
            MiviTro.Professional.vdCollections.vdSelection selection = new MiviTro.Professional.vdCollections.vdSelection();
            selection.SetUnRegisterDocument(this.Wrapper.Entities.Document);
            selection.AddRange(this.Wrapper.Entities, vdSelection.AddItemCheck.Nochecking);
            // The image uses the active render's background colour and the requested pixel size,
            // for example 200 by 100 for ImageWidth 200 and ImageHeight 100.
            System.Drawing.Bitmap bmp = selection.ToImage(this.Wrapper.Document.ActiveRender.BkColor, null, new System.Drawing.Size(ImageWidth, ImageHeight), null);
            // A null bitmap gives null to the caller; otherwise the bitmap is converted to an
            // IPictureDisp that COM clients can hold.
            return (bmp != null)?STDOLE.Utilities.BitmapToIPictureDisp(bmp):null;
        }

        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="M:VDrawI5.vdBlock.SetPosition(VDrawI5.vdFigure)"]/*'/>
        public bool SetPosition(VDrawI5.vdFigure entity)
        {
            // Moves the shared cursor to the entity's underlying object, so a following Next or
            // Previous continues from there. The cursor's own result is returned.
            return this.Wrapper.Entities.ListPosition.SetPosition(entity.WrapperObject);
        }

        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="M:VDrawI5.vdBlock.XrefReLoad"]/*'/>
        public void XrefReLoad()
        {
            this.Wrapper.XrefReLoad();
        }
        #endregion
        #region Properties

        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="M:VDrawI5.vdBlock.get_Item(System.Int32)"]/*'/>
        public VDrawI5.vdFigure this[int Index]
        {
            get
            {
                // When deleted entries are counted, Index maps straight onto the raw list.
                if (this.IgnoreDeleted == false)
                    return cvdFigure.Create(this.Wrapper.Entities[Index]);
                // Otherwise j counts only live figures, so Index means the n-th non-deleted one.
                // Example: raw list [A deleted, B, C] with Index 1 skips A, gives B j 0 and C j 1,
                // and returns C.
                int j = 0;
                System.Collections.IEnumerator iEnumerator;
                iEnumerator = this.Wrapper.Entities.GetEnumerator();
                while (iEnumerator.MoveNext())
                {
                    MiviTro.Professional.vdPrimaries.vdFigure fig;
                    fig = (MiviTro.Professional.vdPrimaries.vdFigure)iEnumerator.Current;
                    if (fig.Deleted == true)
                        continue;
                    if (j == Index)
                        return cvdFigure.Create(fig);
                    j++;
                }
                // When Index is at or past the number of live figures, the raw list is indexed
                // with the same value and its own range rules apply.
                return cvdFigure.Create(this.Wrapper.Entities[Index]);
            }
        }

        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="P:VDrawI5.vdBlock.Count"]/*'/>
        public int Count
        {
            get
            {
                if (this.IgnoreDeleted == false)
                    return this.Wrapper.Entities.Count;
                // Walks the whole list on every read and counts only figures whose Deleted flag is
                // clear. For [A deleted, B, C] it returns 2 where the raw count is 3.
                int j = 0;
                System.Collections.IEnumerator iEnumerator;
                iEnumerator = this.Wrapper.Entities.GetEnumerator();
                while (iEnumerator.MoveNext())
                {
                    MiviTro.Professional.vdPrimaries.vdFigure fig;
                    fig = (MiviTro.Professional.vdPrimaries.vdFigure)iEnumerator.Current;
                    if (fig.Deleted == true)
                        continue;
                    j++;
                }
                return j;
            }
        }

        
        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="P:VDrawI5.vdBlock.Last"]/*'/>
        public VDrawI5.vdFigure Last
        {
            get
            {
                // Last moves the shared cursor to the end before anything else, so the cursor
                // changes even when null is returned.
                object obj = this.Wrapper.Entities.ListPosition.Last();
                if (this.IgnoreDeleted == false)
                    return (obj == null) ? null : cvdFigure.Create(obj as MiviTro.Professional.vdPrimaries.vdFigure);
                MiviTro.Professional.vdPrimaries.vdFigure fig;
                fig = obj as MiviTro.Professional.vdPrimaries.vdFigure;
                // Steps backward over deleted figures until a live one or null is reached. The
                // cursor is left where the walk stopped, so a later Previous continues from the
                // returned figure.
                while (fig != null && fig.Deleted == true)
                {
                    fig = this.Wrapper.Entities.ListPosition.Previous();
                }
                obj = fig;
                if (obj == null)
                    return null;

                return cvdFigure.Create(obj as MiviTro.Professional.vdPrimaries.vdFigure);
            }
        }

        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="P:VDrawI5.vdBlock.Name"]/*'/>
        public string Name
        {
            get
            {
                return this.Wrapper.Name;
            }
            set
            {
                // The comparison ignores case, so renaming Door to DOOR returns early and keeps
                // the stored spelling.
                if (string.Compare(value, this.Wrapper.Name, true) == 0)
                    return;
                // If another block in the document already has the new name, the set throws and
                // the name stays unchanged.
                if (this.Wrapper.Document.Blocks.FindName(value) != null)
                    throw new Exception("Name already exists.");
                this.Wrapper.Name = value;

            }
        }

        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="P:VDrawI5.vdBlock.Next"]/*'/>
        public VDrawI5.vdFigure Next
        {
            get
            {
                // Next advances the shared cursor first. When deleted entries are hidden, the loop
                // keeps advancing, so one call can move the cursor several places.
                object obj = this.Wrapper.Entities.ListPosition.Next();
                if (this.IgnoreDeleted == false)
                    return (obj == null) ? null : cvdFigure.Create(obj as MiviTro.Professional.vdPrimaries.vdFigure);
                MiviTro.Professional.vdPrimaries.vdFigure fig;
                fig = obj as MiviTro.Professional.vdPrimaries.vdFigure;
                while (fig != null && fig.Deleted == true)
                {
                    fig = this.Wrapper.Entities.ListPosition.Next();
                }
                obj = fig;
                if (obj == null)
                    return null;

                return cvdFigure.Create(obj as MiviTro.Professional.vdPrimaries.vdFigure);
            }
        }

        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="P:VDrawI5.vdBlock.origin"]/*'/>
        public object origin
        {
            get
            {

                // The origin lives on the wrapped block. Get and set only convert it to and from a
                // COM variant through Variants.
                return Variants.GPoint2Variant(this.Wrapper.Origin);
            }
            set
            {
                this.Wrapper.Origin = Variants.Variant2GPoint(value);
            }
        }
        
        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="P:VDrawI5.vdBlock.Previous"]/*'/>
        public VDrawI5.vdFigure Previous
        {
            get
            {
                // Previous moves the shared cursor back one place first and then keeps stepping
                // back past deleted figures when they are hidden.
                object obj = this.Wrapper.Entities.ListPosition.Previous();
                if (this.IgnoreDeleted == false)
                    return (obj == null) ? null : cvdFigure.Create(obj as MiviTro.Professional.vdPrimaries.vdFigure);
                MiviTro.Professional.vdPrimaries.vdFigure fig;
                fig = obj as MiviTro.Professional.vdPrimaries.vdFigure;
                while (fig != null && fig.Deleted == true)
                {
                    fig = this.Wrapper.Entities.ListPosition.Previous();
                }
                obj = fig;
                if (obj == null)
                    return null;

                return cvdFigure.Create(obj as MiviTro.Professional.vdPrimaries.vdFigure);
            }
        }

        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="P:VDrawI5.vdBlock.Start"]/*'/>
        public VDrawI5.vdFigure Start
        {
            get
            {
                // Start rewinds the cursor to the first figure. When deleted entries are hidden,
                // it then walks forward with Next, not Previous, until a live figure is reached.
                object obj = this.Wrapper.Entities.ListPosition.Start();
                if (this.IgnoreDeleted == false)
                    return (obj == null) ? null : cvdFigure.Create(obj as MiviTro.Professional.vdPrimaries.vdFigure);
                MiviTro.Professional.vdPrimaries.vdFigure fig;
                fig = obj as MiviTro.Professional.vdPrimaries.vdFigure;
                while (fig != null && fig.Deleted == true)
                {
                    fig = this.Wrapper.Entities.ListPosition.Next();
                }
                obj = fig;
                if (obj == null)
                    return null;

                return cvdFigure.Create(obj as MiviTro.Professional.vdPrimaries.vdFigure);
            }
        }

        internal MiviTro.Professional.vdPrimaries.vdBlock Wrapper
        {
            get
            {
                // Casts the object stored by the constructor. Every member of this class goes
                // through here to reach the block.
                return (MiviTro.Professional.vdPrimaries.vdBlock)this.mObj;
            }
        }
        
        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="P:VDrawI5.vdBlock.XrefDocument"]/*'/>
        public VDrawI5.vdDocument XrefDocument
        {
            get
            {
                if (this.Wrapper.IsXref == false || this.Wrapper.ExternalReference == null)
                    return null;
                // The flag and the linked document are checked before wrapping, so a block that is
                // not an external reference, or whose document is not loaded, gives null instead
                // of a wrapper around nothing.
                return new cvdDocument(this.Wrapper.ExternalReference);
            }
        }

        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="P:VDrawI5.vdBlock.XrefFlag"]/*'/>
        public VDrawI5.VdConstXrefFlag XrefFlag
        {
            get
            {
                // Only two values come out: veXrefExternal for any external-reference block and
                // veXrefNone for all others.
                if (this.Wrapper.IsXref == false)
                    return VDrawI5.VdConstXrefFlag.veXrefNone;
                return VDrawI5.VdConstXrefFlag.veXrefExternal;
            }
            set
            {
                this.Wrapper.ExternalReferencePath = "";
            }
        }
        
        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="P:VDrawI5.vdBlock.XrefLayers"]/*'/>
        public VDrawI5.vdLayers XrefLayers
        {
            get
            {
                // Uses the same guard as XrefDocument, and a new cvdLayers wrapper over the linked
                // document's layers is built on every read.
                if (this.Wrapper.IsXref == false || this.Wrapper.ExternalReference == null)
                    return null;
                return new cvdLayers(this.Wrapper.ExternalReference.Layers);
            }
        }

        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="P:VDrawI5.vdBlock.XrefPath"]/*'/>
        public string XrefPath
        {
            get
            {
                // The path is read and written straight on the wrapped block.
                return this.Wrapper.ExternalReferencePath;
            }
            set
            {
                this.Wrapper.ExternalReferencePath = value;
            }
        }

        private bool IgnoreDeleted
        {
            get
            {
                // Reads a static field of cvdDocument, so one switch governs every block and
                // collection wrapper and can change between two calls on the same object.
                return cvdDocument.mIgnoreDeleted;
            }
        }
        #endregion

        #region IEnumerable Members

        /// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="M:VDrawI5.vdBlock.GetEnumerator"]/*'/>
        public System.Collections.IEnumerator GetEnumerator()
        {
            // Fills an array sized by Count with a wrapper for each figure in list order; with
            // five entities of which two are deleted and hidden, it holds the three live ones. The
            // caller enumerates this filled array, so later changes to the block do not alter that
            // enumeration.
            int j = 0;
            Array arr = System.Array.CreateInstance(typeof(object),this.Count);
            System.Collections.IEnumerator iEnumerator;
            iEnumerator = this.Wrapper.Entities.GetEnumerator();
            while (iEnumerator.MoveNext())
            {
                MiviTro.Professional.vdPrimaries.vdFigure fig;
                fig = (MiviTro.Professional.vdPrimaries.vdFigure)iEnumerator.Current;
                // This skip test must match Count's rule, or SetValue would write past the end of
                // the array sized above.
                if (this.IgnoreDeleted == true && fig.Deleted == true)
                    continue;

				// The element is placed at j, the number of entries already kept, not at the raw
				// position.
				object obj = cvdFigure.Create(fig);
                arr.SetValue(obj,j);
                j++;
            }
            System.Collections.IEnumerator en;
            en = arr.GetEnumerator();
            return en;
        }

        #endregion
		#region Helper Functions

		/// <summary>
		/// Retrieves the index of an item in the collection.
		/// </summary>
		/// <param name="item">The item to retrieve the index of. May not be null.</param>
		/// <returns>The index of the item in the collection. Returns -1 if the item is not in the collection.</returns>
		private int GetItemIndex (VDrawI5.vdFigure item) {
			VDrawI5.vdFigure currentItem = item;
			int count = 0;
			// Compares each underlying object by reference across the raw list, so deleted entries
			// count toward the index and the result lines up with RemoveAt and InsertAt positions.
			foreach (object obj in this.Wrapper.Entities)
			{
				if (object.ReferenceEquals(obj, currentItem.WrapperObject))
					return count;
				count += 1;
			}
			// -1 comes back when no list entry is the same object as the figure's WrapperObject.
			return -1;
		}
		#endregion

		#region vdBlock Members

		/// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="M:VDrawI5.vdBlock.MoveAfter(VDrawI5.vdFigure,VDrawI5.vdFigure)"]/*'/>
		public bool MoveAfter(VDrawI5.vdFigure sourceObj, VDrawI5.vdFigure destObj)
		{
			VDrawI5.vdFigure obj = sourceObj;
			// The source is removed before the destination is looked up, because removal shifts
			// later indices. Example: [A, B, C, D] with MoveAfter(A, C) removes index 0 to give
			// [B, C, D], finds C at 1, inserts at 2 and gives [B, C, A, D].
			int i = this.GetItemIndex(sourceObj);
			this.Wrapper.Entities.RemoveAt(i);
			i = this.GetItemIndex(destObj);

			// Inserting one past the destination puts the source right after it.
			this.Wrapper.Entities.InsertAt(i+1,obj.WrapperObject);
			
			// Returns true whatever the list operations did.
			return true;
		}

		/// <include file='../COM/IntelliHelp_COM.xml' path='doc/members/member[@name="M:VDrawI5.vdBlock.MoveBefore(VDrawI5.vdFigure,VDrawI5.vdFigure)"]/*'/>
		public bool MoveBefore(VDrawI5.vdFigure sourceObj, VDrawI5.vdFigure destObj)
		{
			VDrawI5.vdFigure obj = sourceObj;
			// The same removal-first order applies. Example: [A, B, C, D] with MoveBefore(D, B)
			// removes index 3 to give [A, B, C], finds B at 1, inserts at 1 and gives [A, D, B,
			// C].
			int i = this.GetItemIndex(sourceObj);
			this.Wrapper.Entities.RemoveAt(i);
			int j = this.GetItemIndex(destObj);
			// Inserting at the destination's own index pushes the destination one place later,
			// leaving the source directly before it.
			this.Wrapper.Entities.InsertAt(j,obj.WrapperObject);

			return true;
		}

		#endregion
	}

}
