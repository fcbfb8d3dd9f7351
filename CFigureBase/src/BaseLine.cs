/*
 * Implements a drawing figure built on a vertex list whose segments are straight or, through a
 * vertex bulge, circular arcs. It can be drawn as one or several parallel lines with a text label
 * per segment, or, in the 3D view mode, as a swept tube. When every vertex shares the first
 * vertex's x and y it is treated as a vertical pipe and shown as a scaled circle block insert plus
 * a separate text entity. Sampled 2D lines, the tube mesh and the bounding box are cached in
 * fields; the VertexList and ViewModal setters clear them, and Update, Draw and GetBox rebuild
 * them. Attached XDItem entries are flattened to one delimited string for serialization and parsed
 * back on load. Static Cmd methods run interactive picking loops that create new instances in the
 * document layouts.
 */
using System;
using System.Collections.Generic;
using MiviTro.Actions;
using MiviTro.Generics;
using WelmeDex;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Geometry;
using MiviTro.Professional.vdFigures;
using MiviTro.Serialize;
using MiviTro.Professional.Constants;
using MiviTro.Render;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.CommandActions;
using MiviTro.Professional.vdObjects;

namespace CFigureBase
{
    /// <summary>
    /// Proxy figure for one polyline. The geometry is VertexList, where a non-zero Bulge on a
    /// vertex turns the segment to the next vertex into an arc. Drawing switches between three
    /// paths: parallel 2D lines, a 3D tube, or the vertical pipe symbol.
    /// </summary>
    public class BaseLine : vdFigure, IvdProxyFigure
    {
        /// <summary>
        /// X and Y scale given to the vertical pipe insert. GetBlock builds the block as a circle
        /// of radius 1, so the drawn symbol is a circle of radius 80 drawing units.
        /// </summary>
        private const double vecPipeSize = 80;

        public string Memo
        {
            get { return m_Memo; }
            set { m_Memo = value; }
        }

        public vdText VecText
        {
            get { return m_VecText; }
            set { m_VecText = value; }
        }

        public string TypeID
        {
            get { return m_TypeID; }
            set { m_TypeID = value; }
        }

        public string GroupID
        {
            get { return m_GroupID; }
            set { m_GroupID = value; }
        }

        /// <summary>
        /// Nums and the numeric-looking values below are kept as strings with text defaults such as
        /// "1" and "0", and are serialized as strings.
        /// </summary>
        public string Nums
        {
            get { return m_Nums; }
            set { m_Nums = value; }
        }

        public string SysNo
        {
            get { return m_SysNo; }
            set { m_SysNo = value; }
        }

        public string YLLength
        {
            get { return m_YLLength; }
            set { m_YLLength = value; }
        }

        public string KJValue
        {
            get { return m_KJValue; }
            set { m_KJValue = value; }
        }

        public string HeightValue
        {
            get { return m_HeightValue; }
            set { m_HeightValue = value; }
        }

        public string EditValue
        {
            get { return m_EditValue; }
            set { m_EditValue = value; }
        }

        /// <summary>
        /// True when at least one XDItem is attached. It uses the same test as isGroup(), which the
        /// label builders call to pick the group prefix.
        /// </summary>
        public bool IsGroup
        {
            get
            {
                if (!(m_AttachedGJs == null || m_AttachedGJs.Count == 0))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Compares only x and y, so z is ignored and a segment running purely along z counts as a
        /// vertical pipe. An empty list gives false, and a single vertex gives true because the
        /// loop never runs. The loop does not exit early, so every vertex is checked.
        /// </summary>
        public bool IsVecPipe
        {
            get
            {
                bool isVec = true;
                if (VertexList.Count == 0)
                    return false;
                double x = VertexList[0].x;
                double y = VertexList[0].y;
                for (int i = 1; i < VertexList.Count; i++)
                {
                    Vertex v = VertexList[i];
                    if (v.x != x || v.y != y)
                    {
                        isVec = false;
                    }
                }
                return isVec;
            }
        }

        /// <summary>
        /// The setter replaces the whole list. AttachedGJSToString and AttachedGJSFromString read
        /// and rebuild this list during Serialize and DeSerialize.
        /// </summary>
        public vdArray<XDItem> AttachedGJS
        {
            get { return m_AttachedGJs; }
            set { m_AttachedGJs = value; }
        }

        /// <summary>
        /// Returns null unless IsVecPipe holds, and creates the PointClass on first use. Every read
        /// resets BlockName, BlockPath and Layer, so values written to those members on a previous
        /// read do not survive the next read.
        /// </summary>
        public PointClass VecPipe
        {
            get
            {
                if (!IsVecPipe)
                    return null;
                if (m_VecPipe == null)
                    m_VecPipe = new PointClass();
                m_VecPipe.BlockName = "";
                m_VecPipe.BlockPath = "";
                m_VecPipe.Layer = null;
                return m_VecPipe;
            }
            set { m_VecPipe = value; }
        }

        /// <summary>
        /// Starts as an empty list, so IsGroup is false for a new figure.
        /// </summary>
        private vdArray<XDItem> m_AttachedGJs = new vdArray<XDItem>();
        private string m_SysNo = "";
        private string m_Nums = "1";
        private string m_TypeID = "";
        private string m_KJValue = "0";
        private string m_YLLength = "0";
        private string m_HeightValue = "0";
        private string m_EditValue = "0";
        private string m_GroupID = "";
        private string m_Memo = "";
        /// <summary>
        /// Label entity for the vertical pipe. UpdateVecPipe creates it, and Serialize also creates
        /// an empty one when none exists.
        /// </summary>
        private vdText m_VecText = null;

        protected int mLineAmount = 1;
        protected string mText = "";
        protected string mGroupText = "";
        /// <summary>
        /// Drawing height of label text. DrawText and DrawArcText divide it by the style's Ascent
        /// to get the scale from base text units.
        /// </summary>
        protected double mTextHeight = 1;
        protected double mDistance = 0.5;

        protected vdTextstyle mTextStyle = null;

        /// <summary>
        /// Backing store for VertexList. It may be null until the getter creates an empty list;
        /// IntersectWith and Serialize read the field directly.
        /// </summary>
        protected Vertexes mVertexes = null;

        private ViewModal viewModal = ViewModal.NormalModal;
        /// <summary>
        /// Drawing, GetBox and GetVecString read these two fields. The public ShowText and ShowLen
        /// getters return GGlobal.IsShowText and GGlobal.IsShowLen, while the setters write these
        /// fields.
        /// </summary>
        private bool showText = true;
        private bool showLen = false;
        private PointClass m_VecPipe = null;
        /// <summary>
        /// Cached bounding box used by BoundingBox for non-vertical figures. Setting it to null
        /// forces the next read to call GetBox.
        /// </summary>
        private Box bbox = null;

        /// <summary>
        /// Cached sampled 2D point lists, one per drawn line or more when an offset produces
        /// several curves. GetLine fills it on the first Draw after it has been emptied.
        /// </summary>
        private vdArray<gPoints> dlines = new vdArray<gPoints>();

        /// <summary>
        /// Cached tube mesh for the 3D view. It stays null until Draw3DLine builds it, and it stays
        /// null when Generate3dPathSection fails.
        /// </summary>
        private vdPolyface d3dlines = null;
        private vdInsert m_VecPipeInsert = null;

        /// <summary>
        /// Leaves every field at its initializer value. The Cmd methods call InitializeProperties
        /// and, in some cases, setDocumentDefaults after construction.
        /// </summary>
        public BaseLine()
        {
            
        }

        [System.ComponentModel.DisplayName("文字")]
        [System.ComponentModel.Description("显示文字内容。")]
        public string Text
        {
            get { return mText; }
            set { mText = value; }
        }

        /// <summary>
        /// Used in place of Text in a label when the label gets a group or marker prefix and this
        /// value is not empty.
        /// </summary>
        [System.ComponentModel.DisplayName("组名称")]
        [System.ComponentModel.Description("构件是构件组的时候的名字。")]
        public string GroupText
        {
            get { return mGroupText; }
            set { mGroupText = value; }
        }

        [System.ComponentModel.DisplayName("文字样式")]
        [System.ComponentModel.Description("显示文字的样式，默认为当前文档的样式。")]
        public vdTextstyle TextStyle
        {
            // On its first read it takes the document's active text style, so Document must be set
            // by then. After that the stored style stays even if the active style changes, until
            // the setter or InitializeProperties clears it.
            get
            { 
                if(mTextStyle == null)
                    mTextStyle = Document.ActiveTextStyle;
                return mTextStyle; }
            set { mTextStyle = value; }
        }

        [System.ComponentModel.DisplayName("文字高度")]
        [System.ComponentModel.Description("显示文字的高度。")]
        public double TextHeight
        {
            get { return mTextHeight; }
            set { mTextHeight = value; }
        }

        [System.ComponentModel.DisplayName("根数")]
        [System.ComponentModel.Description("线根数，默认为1根。")]
        public virtual int LineAmount
        {
            get { return mLineAmount; }
            set { mLineAmount = value; }
        }

        [System.ComponentModel.DisplayName("间距")]
        [System.ComponentModel.Description("多线，或多管之间的间距。")]
        public virtual double Distance
        {
            get { return mDistance; }
            set { mDistance = value; }
        }

        /// <summary>
        /// Adds the 3D chord length of each straight segment and radius times swept angle for each
        /// arc. An arc for which Bulge2Arc fails adds nothing, and the last vertex's bulge is
        /// ignored. Math.Round rounds halves to even, so the path (0,0)-(3,4) gives 5 and a raw
        /// total of 2.5 gives 2.
        /// </summary>
        [System.ComponentModel.DisplayName("长度")]
        [System.ComponentModel.Description("多线，或多管的单根长度。")]
        public virtual double Length
        {
            get
            {
                double length = 0;
                for (int i = 0; i < VertexList.Count - 1; i++)
                {
                    if (VertexList[i].Bulge == 0)
                    {
                        length += VertexList[i].Distance3D(VertexList[i + 1]);
                    }
                    else
                    {
                        gPoint center;
                        double radius, startAngle, EndAngle;
                        // Bulge2Arc turns the bulge into a center, radius and angles. FixAngle
                        // normalises the sweep before it is multiplied by the radius.
                        if (Globals.Bulge2Arc(VertexList[i], VertexList[i + 1], out center, out radius, out startAngle, out EndAngle))
                        {
                            length += radius * Globals.FixAngle(EndAngle - startAngle);
                        }
                    }
                }
                return Math.Round(length);
            }
        }

        [System.ComponentModel.DisplayName("顶点组")]
        [System.ComponentModel.Description("所有的顶点。。")]
        public virtual Vertexes VertexList
        {
            // Creates an empty list on first access, so callers can Add without a null check.
            // Edits made through the indexer or Add bypass the setter, leave the caches alone, and
            // need a later Update.
            get
            {
                if (mVertexes == null)
                {
                    mVertexes = new Vertexes();
                }
                return mVertexes;
            }
            set
            {
                // When a handler of the before-modify event returns false, nothing changes.
                // Otherwise the change is recorded in history, value.Clone() is stored instead of
                // the passed object, and the 2D lines, tube mesh and box caches are all cleared.
                if (RaiseOnBeforeModify("VertexList", value))
                {
                    AddHistory("VertexList", value);
                    mVertexes = (Vertexes)value.Clone();
                    dlines.RemoveAll();
                    d3dlines = null;
                    bbox = null;
                    RaiseOnAfterModify("VertexList");
                }
            }
        }

        [System.ComponentModel.Category("私有")]
        [System.ComponentModel.Description("表示正常显示，还是3D显示。")]
        [System.ComponentModel.DisplayName("显示模式")]
        public ViewModal ViewModal
        {
            get { return viewModal; }
            // Changing the mode clears both the 2D and the 3D caches and calls Update, so the next
            // Draw rebuilds geometry for the chosen mode.
            set
            {
                viewModal = value;
                dlines.RemoveAll();
                d3dlines = null;
                bbox = null;
                this.Update();
            }
        }

        [System.ComponentModel.Category("私有")]
        [System.ComponentModel.Description("是否显示构件的名称。")]
        [System.ComponentModel.DisplayName("显示名称")]
        public bool ShowText
        {
            // Reads the global flag. The setter stores into showText, which is what drawing uses,
            // and clears bbox so that label space is measured again.
            get { return GGlobal.IsShowText; }
            set
            {
                showText = value;
                bbox = null;
                this.Update();
            }
        }

        [System.ComponentModel.Category("私有")]
        [System.ComponentModel.Description("是否显示构件的长度。")]
        [System.ComponentModel.DisplayName("显示长度")]
        public bool ShowLen
        {
            // Reads the global flag. The setter stores into showLen and clears bbox before calling
            // Update.
            get {return GGlobal.IsShowLen ; }
            set
            {
                showLen = value;
                bbox = null;
                this.Update();
            }
        }

        /// <summary>
        /// Offsets a copy of the vertex path by offsetDist, with the side given by the sign. Each
        /// vertex list returned by OffsetStatic.Offset becomes a vdPolyline that copies this
        /// figure's properties. A null result from Offset gives an empty collection, and an
        /// exception gives null, which GetLine treats as nothing to draw.
        /// </summary>
        public vdCurves getOffsetCurve(double offsetDist)
        {
            vdCurves curves = new vdCurves();
            Vertexes vs = new Vertexes(VertexList);
            try
            {
                vdArray<Vertexes> vss = MiviTro.Geometry.Offset.OffsetStatic.Offset(vs, offsetDist);
                if (vss != null)
                {
                    foreach (Vertexes item in vss)
                    {
                        vdPolyline curve = new vdPolyline();
                        curve.MatchProperties(this, null);
                        curve.VertexList = item;
                        curves.AddItem(curve);
                    }
                }
                return curves;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Restores the drawing fields to the same values as their initializers. The string data
        /// fields, showText and showLen, the attached items and the caches are left as they are.
        /// </summary>
        public override void InitializeProperties()
        {
            base.InitializeProperties();
            mLineAmount = 1;
            mText = "";
            mGroupText = "";
            mTextHeight = 1;
            mDistance = 0.5;
            mTextStyle = null;
            mVertexes = null;
            viewModal = ViewModal.NormalModal;
        }

        public override Box BoundingBox
        {
            // A non-vertical figure computes the box once and reuses it until bbox is cleared. A
            // vertical pipe recomputes it from the insert and the text on every read, overwriting
            // bbox.
            get
            {
                if (IsVecPipe == false)
                {
                    if (bbox == null)
                    {
                        bbox = GetBox();
                    }
                }
                else
                {
                    bbox = GetVecBox();
                }
              

                return bbox;
            }
        }

        /// <summary>
        /// Rebuilds the base mBoundBox as the union of the insert's box and the text's box and
        /// returns a copy. When neither object exists yet the box is empty, and Update relies on
        /// that to call UpdateVecPipe.
        /// </summary>
        private Box GetVecBox()
        {
            mBoundBox = new Box();
            if (VecPipeInsert != null && VecPipeInsert.BoundingBox != null)
            {
                mBoundBox.AddBox(VecPipeInsert.BoundingBox);
            }
            if (m_VecText != null && m_VecText.BoundingBox != null )
            {
                mBoundBox.AddBox(m_VecText.BoundingBox);
            }
            return new Box(mBoundBox);
        }

        /// <summary>
        /// When mBoundBox already holds a non-empty box, a copy is returned without measuring
        /// again. Callers that change geometry, such as MoveGripPointsAt and CmdPointLine, set
        /// mBoundBox to null first to force a rebuild.
        /// </summary>
        private Box GetBox()
        {
            if (mBoundBox != null && mBoundBox.IsEmpty == false)
                return new Box(mBoundBox);
            if (mBoundBox == null)
                mBoundBox = new Box();
            for (int i = 0; i < VertexList.Count; i++)
            {
                Vertex v = VertexList[i];
                gPoint sp = v;
                mBoundBox.AddPoint(sp);
                // For an arc segment, the point at the middle of the arc is added, because the arc
                // can reach beyond both vertices.
                if (v.Bulge != 0 && i != VertexList.Count - 1)
                {
                    //增加圆弧中点
                    double s = v.Distance3D(VertexList[i + 1]) / 2 * v.Bulge;
                    // s is half the chord times the bulge, which is the arc's sagitta. For the
                    // chord (0,0)-(10,0) with bulge 1, s is 5 and the point lands at (5,-5), the
                    // far point of the counter-clockwise half circle.
                    gPoint mp = gPoint.MidPoint(v, VertexList[i + 1]).Polar(v.GetAngle(VertexList[i + 1]) + System.Math.PI * 0.5, -s);
                    mBoundBox.AddPoint(mp);

                    // Only arc segments get a measured text box here. Labels on straight segments
                    // are covered by the final AddWidth of mTextHeight.
                    if (showText == true || showLen == true)
                    {
                        vdTextstyle ts = TextStyle;
                        grTextStyle gts = ts.GrTextStyle;
                        double rs = mTextHeight / gts.Ascent;
                        Box txtBox;
                        if (showText == true && showLen == true)
                            txtBox = gts.GetBaseTextBox(mText + Length.ToString("(#)"), gts.Extra);
                        else if (showText == true)
                            txtBox = gts.GetBaseTextBox(mText, gts.Extra);
                        else
                            txtBox = gts.GetBaseTextBox(Length.ToString("(#)"), gts.Extra);
                        // The text box is scaled from base text units to mTextHeight, turned to
                        // the chord direction, and then moved so its center sits half a text
                        // height beyond the arc midpoint, along the perpendicular.
                        Matrix m = new Matrix();
                        m.ScaleMatrix(rs, rs, rs);
                        txtBox.TransformBy(m);
                        m = new Matrix();
                        m.RotateZMatrix(v.GetAngle(VertexList[i + 1]));
                        txtBox.TransformBy(m);
                        m = new Matrix();
                        m.TranslateMatrix(mp.Polar(v.GetAngle(VertexList[i + 1]) + Math.PI * 0.5, mTextHeight / 2) - txtBox.MidPoint);
                        txtBox.TransformBy(m);

                        mBoundBox.AddBox(txtBox);
                    }
                }
            }
            mBoundBox.AddWidth((mLineAmount - 1) * mDistance / 2 + PenWidth / 2);
            mBoundBox.AddWidth(mTextHeight);
            return new Box(mBoundBox);
        }

        /// <summary>
        /// Tests intersection on a temporary polyline whose first and last vertices are pushed
        /// outward by Distance along the first and last segments. A hit up to Distance beyond
        /// either end is still reported.
        /// </summary>
        public override bool IntersectWith(vdFigure pEntity, VdConstInters intersectOption, gPoints intPoints)
        {
            vdPolyline poly = new vdPolyline();
            poly.VertexList = this.mVertexes;
            if (poly.VertexList.Count > 1)
            {
                poly.VertexList[0] = new Vertex(poly.VertexList[0].Polar(poly.VertexList[0].GetAngle(poly.VertexList[1]), -Distance));
                poly.VertexList[poly.VertexList.Count - 1] = new Vertex(poly.VertexList[poly.VertexList.Count - 1].Polar(poly.VertexList[poly.VertexList.Count - 1].GetAngle(poly.VertexList[poly.VertexList.Count - 2]), -Distance));
            }
            return poly.IntersectWith(pEntity, intersectOption, intPoints);
        }

        /// <summary>
        /// Clears the sampled caches. A vertical pipe whose insert and text do not exist yet has an
        /// empty box, which triggers UpdateVecPipe to create them. The box is then recomputed, and
        /// base.Update runs last.
        /// </summary>
        public override void Update()
        {
            dlines.RemoveAll();
            d3dlines = null;
            if (IsVecPipe == true && BoundingBox.IsEmpty == true)
            {
                UpdateVecPipe();
                Invalidate();
            }
            bbox = GetBox();
            base.Update();
        }

        public override vdEntities Explode()
        {
            return base.Explode();
        }

        /// <summary>
        /// Joins each item's ToString output with a fixed separator literal, and an empty list
        /// gives an empty string. The field layout produced by the items' ToString has to match
        /// what AttachedGJSFromString splits.
        /// </summary>
        private string AttachedGJSToString()
        {
            vdArray<XDItem> linesDate = this.AttachedGJS;
            string sto = "";
            for (int i = 0; i < linesDate.Count; i++)
            {
                XDItem LD = linesDate[i];

                if (sto == "")
                {
                    sto = LD.ToString();
                }
                else
                {
                    sto = sto + "/1&@#$$%*&1/" + LD.ToString();
                }
            }
            return sto;
        }

        /// <summary>
        /// A null input leaves the current list untouched. Any other input clears the list first
        /// and then rebuilds it from the chunks.
        /// </summary>
        private void AttachedGJSFromString(string strIn)
        {
            if (strIn == null)
                return;
            AttachedGJS.RemoveAll();
            string a = "/1&@#$$%*&1/";
            string[] strArray = strIn.Split(new string[] { a }, StringSplitOptions.None);

            for (int i = 0; i < strArray.Length; i++)
            {
                string str = strArray[i];
                string b = "/&^%$#/";
                // Within a chunk, fields are split by a second literal, and field 0 names the item
                // kind. LineItem needs seven fields and PointItem five; a chunk with fewer fields
                // throws IndexOutOfRangeException, and other kinds, such as an empty chunk, are
                // skipped.
                string[] strData = str.Split(new string[] { b }, StringSplitOptions.None);
                if (strData[0] == "LineItem")
                {
                    LineItem li = new LineItem();
                    li.Z_StartPT = strData[1];
                    li.Z_EndPT = strData[2];
                    li.m_YLLength = strData[3];
                    li.TypeID = strData[4];
                    li.Num = strData[5];
                    li.m_Memo = strData[6];
                    AttachedGJS.AddItem(li);
                }
                else if (strData[0] == "PointItem")
                {
                    PointItem pi = new PointItem();
                    pi.Z = strData[1];
                    pi.TypeID = strData[2];
                    pi.Num = strData[3];
                    pi.m_Memo = strData[4];
                    AttachedGJS.AddItem(pi);
                }
            }
        }

        /// <summary>
        /// Each name written here must match a branch in DeSerialize. GroupText, the show flags and
        /// ViewModal are not written, so after loading they keep their defaults.
        /// </summary>
        public override void Serialize(Serializer serializer)
        {
            base.Serialize(serializer);
            serializer.Serialize(AttachedGJSToString(), "AttachedGJS");
            serializer.Serialize(mText, "Text");
            serializer.Serialize(mTextHeight, "TextHeight");
            serializer.Serialize(mLineAmount, "LineAmount");
            serializer.Serialize(mDistance, "Distance");
            serializer.Serialize(mVertexes, "VertexList");
            serializer.Serialize(m_SysNo, "SysNo");
            serializer.Serialize(m_Nums, "Nums");
            serializer.Serialize(m_TypeID, "TypeID");
            serializer.Serialize(m_KJValue, "KJValue");
            serializer.Serialize(m_HeightValue, "HeightValue");
            serializer.Serialize(m_EditValue, "EditValue");
            serializer.Serialize(m_Memo, "Memo");
            serializer.Serialize(m_GroupID, "GroupID");
            // Creates an empty text when none exists, so a VecText entry is always written. As a
            // side effect, m_VecText is non-null after any save.
            m_VecText = m_VecText == null ? new vdText() : m_VecText;
            serializer.Serialize(m_VecText, "VecText");
        }

        /// <summary>
        /// The base class gets each field first. The method returns true only for a name that it or
        /// the base handles, and each cast assumes the value was stored with the type Serialize
        /// wrote.
        /// </summary>
        public override bool DeSerialize(DeSerializer deserializer, string fieldname, object value)
        {
            if (base.DeSerialize(deserializer, fieldname, value))
                return true;
            if (fieldname == "Text")
                mText = (string)value;
            else if (fieldname == "TextHeight")
                mTextHeight = (double)value;
            else if (fieldname == "LineAmount")
                mLineAmount = (int)value;
            else if (fieldname == "Distance")
                mDistance = (double)value;
            else if (fieldname == "VertexList")
                mVertexes = (Vertexes)value;
            else if (fieldname == "SysNo")
                m_SysNo = (string)value;
            else if (fieldname == "Nums")
                m_Nums = (string)value;
            else if (fieldname == "TypeID")
                m_TypeID = (string)value;
            else if (fieldname == "KJValue")
                m_KJValue = (string)value;
            else if (fieldname == "HeightValue")
                m_HeightValue = (string)value;
            else if (fieldname == "EditValue")
                m_EditValue = (string)value;
            else if (fieldname == "Memo")
                m_Memo = (string)value;
            else if (fieldname == "VecText")
                m_VecText = (vdText)value;
            else if (fieldname == "AttachedGJS")
            {
                // A null value keeps the current attached items, as AttachedGJSFromString returns
                // early on null.
                string str = (string)value;
                AttachedGJSFromString(str);
            }
            else if (fieldname == "GroupID")
            {
                m_GroupID =( string)value;
            }
            else
                return false;
            return true;
        }

        /// <summary>
        /// Transforms each vertex in place through the indexer, the cached box, and the vertical
        /// pipe insert and text, then calls the base. The dlines and d3dlines caches are not
        /// cleared here.
        /// </summary>
        public override void Transformby(Matrix mat)
        {
            for (int i = 0; i < VertexList.Count; i++)
            {
                VertexList[i] = mat.Transform(VertexList[i]);
            }
            if (bbox != null)
            {
                bbox.TransformBy(mat);
            }
            if (VecPipeInsert != null)
            {
                VecPipeInsert.Transformby(mat);
            }
            if (VecText != null)
            {
                VecText.Transformby(mat);
            }
            base.Transformby(mat);
        }

        /// <summary>
        /// Returns a text-style extra with no obliquing, bold or outline, and TextLine set to 0.
        /// </summary>
        public grTextStyleExtra CreateExtra()
        {
            grTextStyleExtra extra = new grTextStyleExtra();
            extra.ObliquingAngle = 0.0;
            extra.TextLine = 0;
            extra.Bold = false;
            extra.DrawOutline = false;
            return extra;
        }

        protected bool isGroup()
        {
            if (!(m_AttachedGJs == null || m_AttachedGJs.Count == 0))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Skips the label when the text would be less than four pixels tall. The angle is
        /// normalised to 0 to 2π, and a segment pointing leftward, between 90 and 270 degrees, has
        /// its ends swapped so text never reads upside down: (10,0) to (0,0) has angle π and is
        /// swapped.
        /// </summary>
        protected virtual void DrawText(vdRender render, gPoint mmStartPoint, gPoint mmEndPoint)
        {
            if (render.PixelSize * 4 > mTextHeight)
                return;
            gPoint p1 = new gPoint(mmStartPoint);
            gPoint p2 = new gPoint(mmEndPoint);
            double a = p1.GetAngle(p2);
            while (a > Math.PI * 2)
                a -= Math.PI * 2;
            while (a < 0)
                a += Math.PI * 2;
            if (a > Math.PI / 2 && a < Math.PI * 3 / 2)
            {
                gPoint p = p2;
                p2 = p1;
                p1 = p;
            }
            vdTextstyle ts = TextStyle;
            grTextStyle gts = ts.GrTextStyle;
            // Text space is built from the figure's ECS, a scale with x compressed to 0.8, a
            // rotation along the segment and a move to the segment midpoint. The push here is
            // matched by the final PopMatrix.
            Matrix m2 = new Matrix();
            m2.CopyFrom(ECSMatrix);
            double scale = mTextHeight / gts.Ascent;
            m2.ScaleMatrix(scale * 0.8, scale, scale);
            m2.RotateZMatrix(p1.GetAngle(p2));
            m2.TranslateMatrix((p1 + p2) / 2);
            render.PushMatrix(m2);

            Matrix m = new Matrix();
            string str = "";
            string strG = "";
            //计算长度用
            if (showText == true && showLen == true)
            {
                str = mText + Length.ToString("(#)");
                strG = mGroupText + Length.ToString("(#)");
            }
            else if (showText == true)
            {
                str = mText;
                strG = mGroupText;
            }
            else if (showLen == true)
            {
                str = Length.ToString("(#)");
                strG = Length.ToString("(#)");
            }

            string ss = "";
            // A marker is added when the segment's end z values differ by more than 0.01, and a
            // different marker is always added for a vertical pipe.
            if (this.IsVecPipe == false)
            {
                if (Math.Abs(mmStartPoint.z - mmEndPoint.z) > 0.01)
                    ss = "斜";
            }
            else
            {
                ss = "立";
            }

            // With attached items the prefix holds the group tag and the marker, even when the
            // marker is empty. Without them, a prefix appears only when a marker was set. In
            // either case GroupText replaces Text when it is not empty.
            if (isGroup())
            {
                if (mGroupText != "")
                    str = "[组" + ss + "]" + strG;
                else if (str != "")
                    str = "[组" + ss + "]" + str;
            }
            else
            {
                if (ss != "")
                {
                    if (mGroupText != "")
                        str = "[" + ss + "]" + strG;
                    else if (str != "")
                        str = "[" + ss + "]" + str;
                }
            }


            if (this.IsVecPipe == false)
            {
                // Offsets are in text units, hence the division by scale. The text center is
                // placed half a text height above the line plus half the line spread plus half the
                // pen width.
                m.TranslateMatrix(new gPoint(0, gts.GetBaseTextBox(str, gts.Extra).Height / 2 + (mLineAmount - 1) * mDistance / 2 / scale + PenWidth / 2 / scale, 0) - gts.GetBaseTextBox(str, gts.Extra).MidPoint);
            }
            else
            {
                // For a vertical pipe, the text's lower-left corner (Min) is placed at the segment
                // midpoint, one full text height plus the spread above it.
                m.TranslateMatrix(new gPoint(0, gts.GetBaseTextBox(str, gts.Extra).Height + (mLineAmount - 1) * mDistance / 2 / scale + PenWidth / 2 / scale, 0) - gts.GetBaseTextBox(str, gts.Extra).Min);
            }
        
            // The string is drawn with a pen of standard width 0 instead of the figure's pen.
            // Pushes are undone in reverse order so the render state is unchanged afterwards.
            vdGdiPenStyle ps = new vdGdiPenStyle(render.PenStyle);
            ps.SetStdWidth(0);
            render.PushPenstyle(ps);
            render.PushMatrix(m);
            render.DrawString(this, gts, gts.Extra, str);
            render.PopMatrix();
            render.PopPenstyle();

            render.PopMatrix();
        }

        protected virtual void DrawText_VecPipe(vdRender render, gPoint mmStartPoint, gPoint mmEndPoint)
        {
        }

        /// <summary>
        /// Arc version of DrawText with uniform scaling and no vertical-pipe marker. The label is
        /// also moved by the arc's sagitta so it clears the bulge instead of sitting over the
        /// chord.
        /// </summary>
        protected virtual void DrawArcText(vdRender render, Vertex mmStartPoint, Vertex mmEndPoint)
        {
            if (render.PixelSize * 4 > mTextHeight)
                return;
            Vertex p1 = new Vertex(mmStartPoint);
            Vertex p2 = new Vertex(mmEndPoint);
            bool isN = false;
            double a = p1.GetAngle(p2);
            while (a > Math.PI * 2)
                a -= Math.PI * 2;
            while (a < 0)
                a += Math.PI * 2;
            if (a > Math.PI / 2 && a < Math.PI * 3 / 2)
            {
                Vertex p = p2;
                p2 = p1;
                p1 = p;
                isN = true;
            }
            // Sagitta from chord length and bulge. A chord of 10 with bulge 1 gives 5; it is
            // divided by scale when used, because the offset is in text units.
            double tuzhou = p1.Distance3D(p2) / 2 * mmStartPoint.Bulge;
            vdTextstyle ts = TextStyle;
            grTextStyle gts = ts.GrTextStyle;
            Matrix m2 = new Matrix();
            m2.CopyFrom(ECSMatrix);
            double scale = mTextHeight / gts.Ascent;
            m2.ScaleMatrix(scale, scale, scale);
            m2.RotateZMatrix(p1.GetAngle(p2));
            m2.TranslateMatrix((p1 + p2) / 2);
            render.PushMatrix(m2);

            string str = "";
            string strG = "";
            //计算长度用
            if (showText == true && showLen == true)
            {
                str = mText + Length.ToString("(#)");
                strG = mGroupText + Length.ToString("(#)");
            }
            else if (showText == true)
            {
                str = mText;
                strG = mGroupText;
            }
            else if (showLen == true)
            {
                str = Length.ToString("(#)");
                strG = Length.ToString("(#)");
            }

            string ss = "";
            if (Math.Abs(mmStartPoint.z - mmEndPoint.z) > 0.01)
                ss = "斜";
            if (isGroup())
            {
                if (mGroupText != "")
                    str = "[组" + ss + "]" + strG;
                else if (str != "")
                    str = "[组" + ss + "]" + str;
            }
            else
            {
                if (ss != "")
                {
                    if (mGroupText != "")
                        str = "[" + ss + "]" + strG;
                    else if (str != "")
                        str = "[" + ss + "]" + str;
                }
            }


            // Starts at the same clearance as DrawText, flips it for a positive bulge so the label
            // goes to the bulge side, and then adds the sagitta.
            double a2 = gts.GetBaseTextBox(str, gts.Extra).Height / 2 + (mLineAmount - 1) * mDistance / 2 / scale + PenWidth / 2 / scale;
            if (mmStartPoint.Bulge > 0)
                a2 = -a2;
            a2 -= tuzhou / scale;
            // Swapping the ends reverses the rotated frame, so the sign is flipped again to keep
            // the label on the same physical side.
            if (isN)
                a2 = -a2;



            Matrix m = new Matrix();
            m.TranslateMatrix(new gPoint(0, a2, 0) - gts.GetBaseTextBox(str, gts.Extra).MidPoint);
            vdGdiPenStyle ps = new vdGdiPenStyle(render.PenStyle);
            ps.SetStdWidth(0);
            render.PushPenstyle(ps);
            render.PushMatrix(m);
            render.DrawString(this, gts, gts.Extra, str);
            render.PopMatrix();
            render.PopPenstyle();

            render.PopMatrix();
        }

        /// <summary>
        /// Samples the lines only when the cache is empty. Point lists with fewer than two points
        /// are skipped.
        /// </summary>
        protected virtual void DrawLine(vdRender render)
        {
            if (dlines.Count
                 == 0)
            {
                GetLine(render);
            }
            foreach (gPoints pts in dlines)
            {
                if (pts.Count > 1)
                    render.DrawPLine(this, pts);
            }
        }

        private void GetLine(vdRender render)
        {
            for (int j = 0; j < mLineAmount; j++)
            {
                if (mDistance * j - (mLineAmount - 1) * mDistance / 2 == 0)
                {
                    gPoints po = new gPoints();
                    po.SegmentPoints = new Int32Array();
                    // SegmentPoints records, for each arc sample, the index of the vertex that
                    // starts the arc.
                    for (int i = 0; i < VertexList.Count; i++)
                    {
                        Vertex v = VertexList[i];
                        // The last vertex is added as is; its bulge never describes a segment.
                        if (i == VertexList.Count - 1)
                        {
                            po.Add(v);
                            break;
                        }
                        // A bulge below 0.0001 is treated as straight, the same threshold Draw
                        // uses to choose between arc and straight labels.
                        if (Math.Abs(v.Bulge) < 0.0001)
                        {
                            po.Add(v);
                        }
                        else
                        {
                            gPoint center = new gPoint();

                            double radius = 0, startAngle = 0, endAngle = 0;
                            if (MiviTro.DrawElements.grBulgePline.bulge2Arc(v, VertexList[i + 1], ref center, ref radius, ref startAngle, ref endAngle))
                            {
                                int numSegment = render.CurveResolution;
                                // Pixel size is divided by the current matrix's y scale. When the
                                // render gives no resolution or no pixel size, the code uses 500
                                // and 1, or the active layout's values when a document exists.
                                double pixelSize = render.PixelSize / Math.Abs(render.CurrentMatrix.Properties.Scales.y);

                                int curveResolution = numSegment;
                                double pixelsize = pixelSize;

                                if (numSegment == 0 || pixelSize == 0)
                                {
                                    curveResolution = 500;
                                    pixelsize = 1;
                                    if (Document != null)
                                    {
                                        curveResolution = Document.ActiveLayOut.CurveResolution;
                                        pixelsize = Document.ActiveLayOut.PixelSize;
                                    }
                                }


                                // When the render has a resolution but no pixel size, the
                                // resolution is used directly as the segment count. Otherwise
                                // getArcNumSegments derives the count from resolution, pixel size,
                                // radius and sweep.
                                int segments = 8;
                                if (pixelSize == 0 && numSegment > 0)
                                {
                                    segments = numSegment;
                                }
                                else
                                {
                                    segments = Globals.getArcNumSegments(curveResolution, pixelsize, radius, endAngle - startAngle);
                                }
                                // Samples are made around the origin and the exact end point is
                                // appended. They are reversed for a negative (clockwise) bulge so
                                // they run from this vertex toward the next, and then moved to the
                                // arc center.
                                gPoints pts = Globals.GetArcSamplePoints(segments, radius, startAngle, endAngle);


                                pts.Add(gPoint.Polar(new gPoint(), endAngle, radius));
                                if (v.Bulge < 0)
                                {
                                    pts.Reverse();
                                }
                                Matrix mat = new Matrix();
                                mat.IdentityMatrix();
                                mat.TranslateMatrix(center.x, center.y, center.z);

                                // The final sample is left out because it equals the next vertex,
                                // which the next iteration adds. The vertex itself is not added in
                                // this branch; the first sample takes its place.
                                for (int k = 0; k < pts.Count - 1; k++)
                                {
                                    po.SegmentPoints.AddItem(i);
                                    po.Add(mat.Transform(pts[k]));
                                }
                            }
                            else
                            {
                                // When bulge2Arc fails, the segment falls back to a straight line
                                // from this vertex.
                                po.Add(v);
                            }
                        }
                    }
                    dlines.AddItem(po);
                }
                else
                {
                    // Curves from the offset are sampled with GetSamplePoints(0, 0), and empty
                    // samples are not cached.
                    vdCurves curves = getOffsetCurve(mDistance * j - (mLineAmount - 1) * mDistance / 2);
                    if (curves != null)
                    {
                        foreach (vdCurve item in curves)
                        {
                            gPoints samples = item.GetSamplePoints(0, 0);
                            if (samples.Count > 0)
                                dlines.AddItem(samples);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the mesh once and reuses it. Nothing is drawn when building fails, for example
        /// when the figure has no document.
        /// </summary>
        protected virtual void Draw3DLine(vdRender render)
        {
            if (d3dlines == null)
            {
                d3DLine(render);
            }
            if (d3dlines == null)
                return;
            render.DrawPolyface(this, d3dlines.FaceList, d3dlines.VertexList);
        }

        /// <summary>
        /// Sweeps a circle of radius half the pen width, or 15 when the pen width is zero, along a
        /// polyline built from a clone of the vertices.
        /// </summary>
        protected virtual void d3DLine(vdRender render)
        {
            vdCircle circle = new vdCircle();

            circle.Radius = PenWidth == 0 ? 15 : PenWidth / 2;

            vdPolyline pline = new vdPolyline();
            pline.VertexList.AddRange((Vertexes)VertexList.Clone());
            d3dlines = Generate3dPathSection(pline, circle, circle.Center, 0, 0);
        }

        public vdInsert VecPipeInsert
        {
            get { return m_VecPipeInsert; }
            set { m_VecPipeInsert = value; }
        }

        /// <summary>
        /// Returns the document's active text style, or the standard style when there is none. Only
        /// when both are null is a style named name added, with GGlobal.TextHeight and width factor
        /// 0.8.
        /// </summary>
        private vdTextstyle GetTextStyle(string name)
        {
            vdTextstyle ts = this.Document.TextStyles.FindName(name);
            ts = Document.ActiveTextStyle;
            if (ts == null)
                ts = Document.TextStyles.Standard;
            if (ts != null)
                return ts;
            ts = Document.TextStyles.Add(name);
            ts.Height = GGlobal.TextHeight;
            ts.WidthFactor = 0.8;
            return ts;
        }

        /// <summary>
        /// Needs a document and at least one vertex. The block name comes from TypeID, and the
        /// insert sits at the first vertex with its label 300 units higher in y. Block, scale and
        /// text style are set only when the objects are first created, so a later TypeID change
        /// keeps the old block.
        /// </summary>
        private void UpdateVecPipe()
        {
            string blockName = "VecPipe_" + TypeID.ToString();


            vdBlock block = GetBlock(blockName);
            if (m_VecPipeInsert == null)
            {
                m_VecPipeInsert = new vdInsert();
                m_VecPipeInsert.SetUnRegisterDocument(Document);
                m_VecPipeInsert.setDocumentDefaults();
                m_VecPipeInsert.Block = block;
                m_VecPipeInsert.Xscale = vecPipeSize;
                m_VecPipeInsert.Yscale = vecPipeSize;
                m_VecPipeInsert.InsertionPoint = VertexList[0].AsgPoint();
                m_VecPipeInsert.Layer = Layer;
                m_VecPipeInsert.Update();
            }
            else
            {
                m_VecPipeInsert.InsertionPoint = VertexList[0].AsgPoint();
                m_VecPipeInsert.Layer = Layer;
                m_VecPipeInsert.Update();
            }

            // The text style is looked up on every call but assigned only to a newly created text;
            // the else branch updates position, string, height and layer.
            vdTextstyle textStyle =GetTextStyle(blockName);
            if (m_VecText == null)
            {
                m_VecText = new vdText();
                m_VecText.SetUnRegisterDocument(Document);
                m_VecText.setDocumentDefaults();
                m_VecText.TextString =  GetVecString();
                m_VecText.Style = textStyle;
                m_VecText.Height = GGlobal.TextHeight;
                m_VecText.InsertionPoint = VertexList[0].AsgPoint() + new gPoint(0, 300);
                m_VecText.Layer = Layer;
                m_VecText.Update();
            }
            else
            {
                m_VecText.InsertionPoint = VertexList[0].AsgPoint() + new gPoint(0, 300);
                m_VecText.TextString = GetVecString();
                m_VecText.Height = GGlobal.TextHeight;
                m_VecText.Layer = Layer;
                m_VecText.Update();
            }


        }

        /// <summary>
        /// Applies the same label rules as DrawText, with two differences. When both flags are on
        /// and Length is 0, the length is left out, because "(#)" formats zero as "()". The marker
        /// is never empty here, so every non-empty label gets a prefix, as in "[marker]P1".
        /// </summary>
        private string GetVecString()
        {

            //计算长度用
            string a = "";
            string b = "";
            if (showText == true && showLen == true)
            {
                if (Length == 0)
                {
                    a = mText ;
                    b =mGroupText;
                }
                else
                {
                    a = mText + Length.ToString("(#)");
                    b = mGroupText + Length.ToString("(#)");
                }
            }
            else if (showText == true)
            {
                a = mText;
                b = mGroupText;
            }
            else if (showLen == true)
            {
                a = Length.ToString("(#)");
                b = Length.ToString("(#)");
            }

            string c = "";
            if (this.IsVecPipe == false)
            {
                c = "斜";
            }
            else
            {
                c = "立";
            }
            if (isGroup())
            {
                if (mGroupText != "")
                    a = "[组" + c + "]" + b;
                else if (a != "")
                    a = "[组" + c + "]" + a;
            }
            else
            {
                if (c != "")
                {
                    if (mGroupText != "")
                        a = "[" + c + "]" + b;
                    else if (a != "")
                        a = "[" + c + "]" + a;
                }
            }
            return a;
        }

        /// <summary>
        /// Reuses a block already registered under name. Otherwise it adds one holding a single
        /// radius-1 circle at the origin on this figure's layer, which the insert scales by
        /// vecPipeSize.
        /// </summary>
        private vdBlock GetBlock(string name)
        {
            vdBlock block = Document.Blocks.FindName(name);
            if (block != null)
                return block;
            block = Document.Blocks.Add(name);
            vdCircle circle = new vdCircle();
            circle.SetUnRegisterDocument(Document);
            circle.setDocumentDefaults();
            circle.Radius = 1;
            circle.Center = new gPoint(0, 0);
            block.Origin = new gPoint(0, 0);
           circle.Layer = Layer;
            block.Entities.AddItem(circle);
            return block;
        }
    
        public override void Invalidate()
        {
                base.Invalidate();
        }

        /// <summary>
        /// The base draws first. A vertical pipe refreshes its insert and text on every 2D draw and
        /// draws a clone of the text, or draws the tube in 3D. Other figures draw lines, or the
        /// tube, and labels only when the base draw succeeded. AfterDraw always runs, and the base
        /// status is returned.
        /// </summary>
        public override vdRender.DrawStatus Draw(vdRender render)
        {
            vdRender.DrawStatus status = base.Draw(render);
            if (IsVecPipe == true)
            {
                if (viewModal != ViewModal.ThreeDModal)
                {
                    UpdateVecPipe();
                    VecPipeInsert.Draw(render);
                    vdText text = m_VecText.Clone(Document) as vdText;
                    text.Draw(render);
                }
                else
                {
                    Draw3DLine(render);
                }
            }
            else
            {
                if (status == vdRender.DrawStatus.Successed)
                {
                    if (viewModal != ViewModal.ThreeDModal)
                    {
                        DrawLine(render);
                    }
                    else
                    {
                        Draw3DLine(render);
                    }
                    // One label per segment: DrawArcText for a bulge of at least 0.0001, DrawText
                    // otherwise.
                    if (showText == true || showLen == true)
                    {
                        for (int i = 0; i < VertexList.Count - 1; i++)
                        {
                            if (Math.Abs(VertexList[i].Bulge) >= 0.0001)
                            {
                                DrawArcText(render, VertexList[i], VertexList[i + 1]);
                            }
                            else
                            {
                                DrawText(render, VertexList[i], VertexList[i + 1]);
                            }
                        }
                    }
                }
            }
            AfterDraw(render);
            return status;
        }

        /// <summary>
        /// Grips are the vertices, unless an event handler supplied them, plus one extra grip at
        /// the center of their box that moves the whole figure. Vertices (0,0) and (10,0) give
        /// grips (0,0), (10,0) and (5,0). A vertical pipe has a single grip at its first vertex.
        /// </summary>
        public override gPoints GetGripPoints()
        {
            gPoints points = new gPoints();
            if (IsVecPipe == false)
            {
                if (!RaiseOnGetGripPoints(points))
                {
                    foreach (Vertex v in VertexList)
                    {
                        points.Add(new gPoint(v));
                    }

                }
                points.Add(points.GetBox().MidPoint);
            }
            else
            {
                points.Add(VertexList[0].AsgPoint());
            }
            return points;
        }

        /// <summary>
        /// Does nothing for no indexes or a zero move, and a handler may take over the move. When
        /// the first index is the last grip, the whole figure is translated in x and y and dz is
        /// ignored. A vertical pipe has only one grip, so dragging it always moves the whole
        /// figure.
        /// </summary>
        public override void MoveGripPointsAt(Int32Array Indexes, double dx, double dy, double dz)
        {
            if (Indexes == null || Indexes.Count == 0 || (dx == 0 && dy == 0 && dz == 0))
                return;
            if (RaiseOnMoveGripPointsAt(Indexes, dx, dy, dz))
                return;
            Document.UndoHistory.PushEnable(true);
            gPoints points = GetGripPoints();
            if (Indexes.Count > 0 && Indexes[0] == points.Count - 1)//整体移动
            {
                Matrix m = new Matrix();
                m.TranslateMatrix(dx, dy, 0);
                Transformby(m);
            }
            else
            {
                // Vertices move in x and y only. Indexes at or past the vertex count, such as the
                // center grip in a mixed selection, are skipped.
                if (RaiseOnBeforeModify("VertexList", VertexList))
                {
                    AddHistoryEx("VertexList", VertexList);
                    foreach (int i in Indexes)
                    {
                        if (i >= mVertexes.Count)
                            continue;
                        mVertexes[i].x += dx;
                        mVertexes[i].y += dy;
                    }
                    RaiseOnAfterModify("VertexList");
                }
            }
            Document.UndoHistory.PopEnable();
            // Clears the base box so GetBox measures the moved geometry instead of returning the
            // old copy, then refreshes the pipe objects and calls Update.
            mBoundBox = null;
            bbox = GetBox();

            if (m_VecText != null)
                m_VecText.Update();
            if (VecPipeInsert != null )
                VecPipeInsert.Update();
            Update();
        }

        public override void MatchProperties(vdPrimary _from, vdDocument thisdocument)
        {
            base.MatchProperties(_from, thisdocument);
            BaseLine st = _from as BaseLine;
            if (st == null)
                return;

            // Copies the drawing fields. VertexList goes through its setter, which records history
            // and clears the caches.
            mLineAmount = st.LineAmount;
            mText = st.Text;
            mTextHeight = st.TextHeight;
            mDistance = st.Distance;
            mTextStyle = st.TextStyle;

            this.VertexList = new Vertexes(st.VertexList);

            m_TypeID = st.m_TypeID;
            // showLen is copied from the source field, while showText comes from the source's
            // ShowText getter, which returns the global flag.
            showLen = st.showLen;
            showText = st.ShowText;
            m_GroupID = st.m_GroupID;
            VecPipe = st.VecPipe;
            if (st.VecPipeInsert != null)
            {
                // The pipe insert and text are cloned into thisdocument. A source without them
                // leaves this figure's current objects in place.
                m_VecPipeInsert = st.VecPipeInsert.Clone(thisdocument) as vdInsert;
            }

            if (st.VecText != null)
            {
                m_VecText = st.m_VecText.Clone(thisdocument) as vdText;
            }

            // The attached items are placed in a new list, so later additions to either figure's
            // list do not affect the other.
            AttachedGJS = new vdArray<XDItem>();//管件
            foreach (XDItem item in st.AttachedGJS)
            {
                AttachedGJS.AddItem(item);
            }

            // The cached box is copied only when the source has one.
            bbox = st.bbox == null ? null : new Box(st.bbox);
        }

        /// <summary>
        /// Delegates snapping to a temporary polyline over the same vertices. Any exception is
        /// reported as no snap points.
        /// </summary>
        public override bool getOsnapPoints(Matrix object2viewcs, OsnapMode mode, gPoint pickPoi, gPoint LastPoi, int SegCount, OsnapPoints osnaps)
        {
            vdPolyline poly = new vdPolyline();
            poly.VertexList = VertexList;
            try
            {
                return poly.getOsnapPoints(object2viewcs, mode, pickPoi, LastPoi, SegCount, osnaps);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns null when there is no document, when path or section is not a vdCurve, or when
        /// either gives fewer than two samples. Otherwise it builds a polyface from the mesh
        /// returned by Globals.Lathe.
        /// </summary>
        protected vdPolyface Generate3dPathSection(vdFigure path, vdFigure section, object SectionBasePoint, int CurveResolution, double sectionscale)
        {
            if (this.Document == null)
            {
                return null;
            }

            //Check the section type.
            if (!(section is vdCurve))
            {
                return null;
            }

            vdCurve secCurve = (vdCurve)section;

            //Check the path type.
            if (!(path is vdCurve))
            {
                return null;
            }

            vdCurve pathCurve = (vdCurve)path;

            //Construct the Generator parameters from the sample points of the profile.
            gPoints profileSample = secCurve.GetSamplePoints(CurveResolution, 0);

            if (profileSample.Count < 2)
            {
                return null;
            }

            gPoints pathSample = pathCurve.GetSamplePoints(CurveResolution, 0);

            if (pathSample.Count < 2)
            {
                return null;
            }

            bool isClosed = false;


            // The value passed to Lathe is always true.
            isClosed = true;

            //Transform the SectionBasePoint from layout user coordinate system to path entity's owener ECS.
            gPoint s = (gPoint)SectionBasePoint;
            s = this.Document.User2WorldMatrix.Transform(s);
            s = this.ECSMatrix.GetInvertion().Transform(s);

            //Generate the mesh.
            MiviTro.Geometry.GpcWrapper.ClippingPolyFace clip = Globals.Lathe(profileSample, s, pathSample, pathCurve.ECSMatrix, sectionscale, isClosed, null, null);

            vdPolyface res = new vdPolyface();
            res.FaceList.AddRange(clip.facelist);

            foreach (Vertex item in clip.vertices)
            {
                res.VertexList.Add(item.VertexPoint);
            }
            // The polyface is assembled from the clip's face list and vertex points before
            // ClearVerticies is called on it.
            res.ClearVerticies();
          
            return res;
        }

        /// <summary>
        /// Create a pipe fitting.
        /// </summary>
        /// <param name="document">The document to create the pipe fitting.</param>
        /// <returns></returns>
        public static bool CmdVecPipe(vdDocument document)
        {
            // Uses an empty block name and text, a text height of 300 and a size of 150.
            return CmdVecPipe("", "", document, 300, 150);
        }

        /// <summary>
        /// Create a pipe fitting.
        /// </summary>
        /// <param name="doc">The document to create the pipe fitting.</param>
        /// <returns></returns>
        public static bool CmdVecPipe(string blockName, string text, vdDocument doc, double textHeight,double size)
        {
            // Runs one placement action after another. Each successful action's entity is moved
            // from user to world coordinates, added to the action layout and drawn, and the loop
            // ends when an action returns anything other than success. The method returns true
            // even when the first pick is cancelled.
            StatusCode sc = StatusCode.Success;
            doc.Prompt("请选择插入点:");
            ActionVecPipeClass act_1 = new ActionVecPipeClass(blockName, text, doc.ActiveLayOut, doc.CCS_CursorPos(), textHeight,size);
            doc.ActionAdd(act_1);
            sc = act_1.WaitToFinish();
            doc.Prompt(null);
            while (sc == StatusCode.Success)
            {
                act_1.Entity.Transformby(doc.User2WorldMatrix);
                doc.ActionLayout.Entities.AddItem(act_1.Entity);
                act_1.Entity.Invalidate();
                doc.ActionDrawFigure(act_1.Entity);
                doc.Prompt("请选择插入点:");
                act_1 = new ActionVecPipeClass(blockName, text, doc.ActiveLayOut, doc.CCS_CursorPos(), textHeight,size);
                doc.ActionAdd(act_1);
                sc = act_1.WaitToFinish();
                doc.Prompt(null);
            }
            doc.Prompt(null);
            return true;
        }

        /// <summary>
        /// Same loop as the block-name overload, but each action is built from the start and end z
        /// values instead of a block name.
        /// </summary>
        public static bool CmdVecPipe(double StartZ,double EndZ,string text, vdDocument doc, double textHeight, double size)
        {
            StatusCode sc = StatusCode.Success;
            doc.Prompt("请选择插入点:");
            ActionVecPipeClass act_1 = new ActionVecPipeClass(StartZ, EndZ,text, doc.ActiveLayOut, doc.CCS_CursorPos(), textHeight, size);
            doc.ActionAdd(act_1);
            sc = act_1.WaitToFinish();
            doc.Prompt(null);
            while (sc == StatusCode.Success)
            {
                act_1.Entity.Transformby(doc.User2WorldMatrix);
                doc.ActionLayout.Entities.AddItem(act_1.Entity);
                act_1.Entity.Invalidate();
                doc.ActionDrawFigure(act_1.Entity);
                doc.Prompt("请选择插入点:");
                act_1 = new ActionVecPipeClass(StartZ, EndZ, text, doc.ActiveLayOut, doc.CCS_CursorPos(), textHeight, size);
                doc.ActionAdd(act_1);
                sc = act_1.WaitToFinish();
                doc.Prompt(null);
            }
            doc.Prompt(null);
            return true;
        }

        /// <summary>
        /// Uses pen width 0, empty text and text height 0.
        /// </summary>
        public static BaseLine CmdBaseLine(vdDocument document)
        {
            return CmdBaseLine(document, 0, "", 0);
        }

        /// <summary>
        /// Returns null, adding nothing, when the first pick is not a point. The figure joins the
        /// active layout before more points are picked, so it is drawn while it grows, and each
        /// picked point is converted from user to world coordinates.
        /// </summary>
        public static BaseLine CmdBaseLine(vdDocument document, double linw,string text, double textH)
        {
            document.Prompt("请选择第一个点:");
            gPoint tempInsp;

            object res = document.ActionUtility.getUserPoint();
            if (res == null || !(res is gPoint))
                return null;

            gPoint startP = res as gPoint;

            BaseLine b = new BaseLine();

            b.SetUnRegisterDocument(document);

            document.ActiveLayOut.Entities.AddItem(b);




            b.InitializeProperties();
            b.setDocumentDefaults();

            b.PenWidth = linw;
            b.Text = text;
            b.TextHeight = textH;

            startP = document.User2WorldMatrix.Transform(startP);

            b.VertexList.Add(startP);

            StatusCode sc = StatusCode.Success;

            while (sc == StatusCode.Success)
            {
                // Arc, Close and Undo are accepted as typed words at each prompt.
                document.ActionUtility.SetAcceptedStringValues(new string[] { "Arc;A;a", "Close;C;c", "Undo;U;u" }, null);




                document.Prompt("下一点:");

                object v = document.ActionUtility.getUserRefPointLine(startP);
                // A null pick cancels. tempInsp stays null, and because sc is no longer Success
                // the loop ends without adding a vertex.
                if (v == null)
                {
                    sc = StatusCode.Cancel;
                }

                tempInsp = null;

                if (v is gPoint)
                {
                    tempInsp = (gPoint)v;
                    sc = StatusCode.Success;
                }

                if (v is string)
                {
                    // For an arc, a middle reference point is picked, then an arc action on a
                    // user-space copy of the vertices gives the end vertex; its bulge is placed on
                    // the current last vertex.
                    if ((string)v == "Arc")
                    {
                        document.Prompt("请选择中间参考点:");
                        gPoint middle;
                        sc = document.ActionUtility.getUserRefPoint(startP, out middle);
                        if (sc == StatusCode.Success)
                        {

                            Vertexes vs = new Vertexes(b.VertexList);
                            document.World2UserMatrix.Transform(vs);
                            ActionPolyLineSecondArcPt apt = new ActionPolyLineSecondArcPt(startP, middle, vs, document.ActiveLayOut);

                            document.Prompt("下一点:");

                            document.ActionAdd(apt);
                            sc = apt.WaitToFinish();
                            if (sc == StatusCode.Success)
                            {
                                Vertex v2 = (Vertex)apt.Value;
                                b.VertexList.Last().Bulge = v2.Bulge;
                                tempInsp = new gPoint(v2);
                            }
                        }
                        
                    }
                    else
                    {
                        // Any word other than Arc, including Close and Undo, repeats the prompt
                        // without changing the figure.
                        continue;
                    }

                }



                document.Prompt(null);

         

                if (sc == StatusCode.Success)
                {
                    // The old drawing is invalidated before the new vertex is added, and again
                    // after Update, so the screen shows the grown figure.
                    if (b.VertexList.Count > 1) b.Invalidate();

                    tempInsp = document.User2WorldMatrix.Transform(tempInsp);

                    b.VertexList.Add(tempInsp);
                    startP.CopyFrom(tempInsp);

                    b.Update();
                    b.Invalidate();
                    document.Redraw(true);
                }
            }


            // A figure with fewer than two vertices is removed from the layout and null is
            // returned.
            if (b.VertexList.Count > 1)
            {
                b.Update();
                b.Invalidate();
                document.Redraw(true);
                return b;
            }
            else
            {
                document.ActiveLayOut.Entities.RemoveItem(b);
                return null;
            }


        }

        public static BaseLine CmdBaseLineSimple(vdDocument document)
        {
            return CmdBaseLineSimple(document, 0, "", 0);
        }

        /// <summary>
        /// Builds a single straight segment from two picks. A cancel at the second pick removes the
        /// figure from the layout and returns null.
        /// </summary>
        public static BaseLine CmdBaseLineSimple(vdDocument document, double linw, string text, double textH)
        {
            document.Prompt("请选择第一个点:");
            gPoint tempInsp;

            object res = document.ActionUtility.getUserPoint();
            document.Prompt(null);
            if (res == null || !(res is gPoint))
                return null;
            gPoint startP = res as gPoint;

            BaseLine b = new BaseLine();
            b.SetUnRegisterDocument(document);
            document.ActiveLayOut.Entities.AddItem(b);
            b.InitializeProperties();
            b.setDocumentDefaults();

            b.PenWidth = linw;
            b.Text = text;
            b.TextHeight = textH;

            startP = document.User2WorldMatrix.Transform(startP);

            b.VertexList.Add(startP);

            document.Prompt("请选择终点:");
            object v = document.ActionUtility.getUserRefPointLine(startP);
            if (v == null)
            {
                document.ActiveLayOut.Entities.RemoveItem(b);
                return null;
            }
            tempInsp = null;
            // If the pick is a keyword instead of a point, the figure is removed and null is
            // returned.
            if (v is gPoint)
            {
                tempInsp = (gPoint)v;
            }
            if (tempInsp == null)
            {
                document.ActiveLayOut.Entities.RemoveItem(b);
                return null;
            }

            document.Prompt(null);
            tempInsp = document.User2WorldMatrix.Transform(tempInsp);
            b.VertexList.Add(tempInsp);
            b.Update();
            b.Invalidate();
            document.Redraw(true);
            return b;
        }

        /// <summary>
        /// Builds one arc from a start pick, a middle reference pick and the end from the arc
        /// action. A cancel at either later step removes the figure and returns null.
        /// </summary>
        public static BaseLine CmdArcBaseLine(vdDocument document)
        {
            document.Prompt("请选择起始点:");
            gPoint tempInsp;

            object res = document.ActionUtility.getUserPoint();
            document.Prompt(null);
            if (res == null || !(res is gPoint))
                return null;
            gPoint startP = res as gPoint;

            BaseLine b = new BaseLine();
            b.SetUnRegisterDocument(document);
            document.ActiveLayOut.Entities.AddItem(b);
            b.InitializeProperties();
            b.setDocumentDefaults();

            startP = document.User2WorldMatrix.Transform(startP);

            b.VertexList.Add(startP);

            document.Prompt("请选择中间参考点:");
            gPoint middle;
            StatusCode sc = document.ActionUtility.getUserRefPoint(startP, out middle);
            if (sc == StatusCode.Success)
            {

                Vertexes vs = new Vertexes(b.VertexList);
                document.World2UserMatrix.Transform(vs);
                ActionPolyLineSecondArcPt apt = new ActionPolyLineSecondArcPt(startP, middle, vs, document.ActiveLayOut);

                document.Prompt("请选择终点:");

                document.ActionAdd(apt);
                sc = apt.WaitToFinish();
                if (sc == StatusCode.Success)
                {
                    Vertex v2 = (Vertex)apt.Value;
                    b.VertexList.Last().Bulge = v2.Bulge;
                    tempInsp = new gPoint(v2);
                    tempInsp = document.User2WorldMatrix.Transform(tempInsp);
                    b.VertexList.Add(tempInsp);
                }
                else
                {
                    document.ActiveLayOut.Entities.RemoveItem(b);
                    return null;
                }
            }
            else
            {
                document.ActiveLayOut.Entities.RemoveItem(b);
                return null;
            }

            b.Update();
            b.Invalidate();
            document.Redraw(true);
            return b;
        }

        public static bool CmdContinueLine(vdDocument document)
        {
            return CmdContinueLine(document, null);
        }

        /// <summary>
        /// Chains separate two-vertex BaseLines, each starting where the last ended, using the
        /// stack's top as that point. Each pick may be changed by chgPt, then has z set to 0 and is
        /// converted to world coordinates. The figures go to the action layout without
        /// setDocumentDefaults.
        /// </summary>
        public static bool CmdContinueLine(vdDocument document,ChangePointPos chgPt)
        {
            gPoint res = null;
            Stack<gPoint> vs = new Stack<gPoint>();

            document.Prompt("请输入起始点:");
            StatusCode sc = document.ActionUtility.getUserPoint(out res);
            document.Prompt(null);
            // A cancelled first pick returns false without creating anything.
            if (sc != StatusCode.Success)
            {
                document.Prompt(null);
                return false;
            }

            if (chgPt != null)
                chgPt(res);

            res.z = 0;

            res = document.User2WorldMatrix.Transform(res);
            gPoint newPT = res;

            vs.Push(new gPoint(res));

            while (sc == StatusCode.Success)
            {

                ActionLine act_1 = new ActionLine(vs.Peek(), document.ActiveLayOut);
                document.Prompt("下一个点:");
                document.ActionAdd(act_1);
                sc = act_1.WaitToFinish();
                document.Prompt(null);

                if (sc == StatusCode.Success)
                {
                    res = act_1.Value as gPoint;
                    // Close replaces the pick with the first point in user coordinates and sets sc
                    // to Error. The closing segment is still created in the else branch below, and
                    // then the loop ends.
                    if (act_1.Value is string && string.Compare((string)act_1.Value, "Close") == 0)
                    {
                        res = document.World2UserMatrix.Transform(newPT);
                        sc = StatusCode.Error;

                    }
                    // An empty string ends the chain without creating a segment.
                    if (act_1.Value is string && string.Compare((string)act_1.Value, "") == 0)
                    {
                        sc = StatusCode.Error;

                    }
                    else
                    {
                        if (chgPt != null)
                            chgPt(res);

                        res.z = 0;

                        res = document.User2WorldMatrix.Transform(res);
                        BaseLine b = new BaseLine();
                        b.InitializeProperties();
                       
                        b.VertexList.Add(vs.Peek());
                        b.VertexList.Add(res);
                        vs.Push(new gPoint(res));
                        document.ActionLayout.Entities.AddItem(b);
                        b.Invalidate();
                        document.ActionDrawFigure(b);
                    }
                }
            }
            document.Prompt(null);
            return true;
        }

        public static bool CmdBreakLine(vdDocument document)
        {
            return CmdBreakLine(document, null);
        }

        /// <summary>
        /// Each round takes a start pick and one next pick, makes one two-vertex line, and then
        /// asks for a fresh start. It returns false when a start pick is cancelled and true when a
        /// next pick ends with anything other than success.
        /// </summary>
        public static bool CmdBreakLine(vdDocument document, ChangePointPos chgPt)
        {
            while(true)
            {
                gPoint res = null;
                Stack<gPoint> vs = new Stack<gPoint>();

                document.Prompt("请输入起始点:");
                StatusCode sc = document.ActionUtility.getUserPoint(out res);
                document.Prompt(null);
                if (sc != StatusCode.Success)
                {
                    document.Prompt(null);
                    return false;
                }

                if (chgPt != null)
                    chgPt(res);

                res.z = 0;
                res = document.User2WorldMatrix.Transform(res);
                gPoint newPT = res;

                vs.Push(new gPoint(res));

                while (sc == StatusCode.Success)
                {

                    ActionLine act_1 = new ActionLine(vs.Peek(), document.ActiveLayOut);

                    document.Prompt("下一个点:");
                    document.ActionAdd(act_1);
                    sc = act_1.WaitToFinish();
                    document.Prompt(null);

                    if (sc == StatusCode.Success)
                    {
                        res = act_1.Value as gPoint;
                        if (act_1.Value is string && string.Compare((string)act_1.Value, "Close") == 0)
                        {
                            res = document.World2UserMatrix.Transform(newPT);
                            sc = StatusCode.Error;

                        }
                        if (act_1.Value is string && string.Compare((string)act_1.Value, "") == 0)
                        {
                            sc = StatusCode.Error;

                        }
                        else
                        {
                            if (chgPt != null)
                                chgPt(res);

                            res.z = 0;

                            res = document.User2WorldMatrix.Transform(res);
                            BaseLine b = new BaseLine();
                            b.InitializeProperties();

                            b.VertexList.Add(vs.Peek());
                            b.VertexList.Add(res);
                            vs.Clear();

                            document.ActionLayout.Entities.AddItem(b);
                            b.Invalidate();
                            document.ActionDrawFigure(b);
                            break;
                        }
                    }
                }
                // sc is still Success only after a plain segment, so the next round begins. After
                // Close or a cancelled next pick the method returns.
                if (sc == StatusCode.Success)
                    continue;
                document.Prompt(null);
                return true;
 
            }
        
        }



        /// <summary>
        /// Like CmdBreakLine, but the points stay in user coordinates until the whole figure is
        /// transformed. After drawing, a dialog shows the length and can set a new one.
        /// </summary>
        public static bool CmdPointLine(vdDocument document)
        {
            while(true)
            {
                gPoint res = null;
                Stack<gPoint> vs = new Stack<gPoint>();

                document.Prompt("请输入起始点:");
                StatusCode sc = document.ActionUtility.getUserPoint(out res);
                document.Prompt(null);
                if (sc != StatusCode.Success)
                {
                    document.Prompt(null);
                    return false;
                }
               
                gPoint newPT = res;

                vs.Push(new gPoint(res));

                while (sc == StatusCode.Success)
                {

                    ActionLine act_1 = new ActionLine(vs.Peek(), document.ActiveLayOut);

                    document.Prompt("下一个点:");
                    document.ActionAdd(act_1);
                    sc = act_1.WaitToFinish();
                    document.Prompt(null);

                    if (sc == StatusCode.Success)
                    {
                        res = act_1.Value as gPoint;
                        if (act_1.Value is string && string.Compare((string)act_1.Value, "Close") == 0)
                        {
                            res = (gPoint)newPT.Clone();
                            sc = StatusCode.Error;

                        }
                        if (act_1.Value is string && string.Compare((string)act_1.Value, "") == 0)
                        {
                            sc = StatusCode.Error;

                        }
                        else
                        {
                            BaseLine b = new BaseLine();
                            b.InitializeProperties();

                            b.VertexList.Add(vs.Peek());
                            b.VertexList.Add(res);
                            vs.Clear();
                            b.Transformby(document.User2WorldMatrix);
                            // The label marks the figure as temporary while the dialog is open.
                            // The figure is then removed and added again with an empty label.
                            b.Label = "otheradd";
                            document.ActionLayout.Entities.AddItem(b);
                            b.Invalidate();
                            document.ActionDrawFigure(b);

                            frmLength from = new frmLength();
                            from.Length = b.Length;
                            if (from.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {
                                double len = from.Length;
                                // The second vertex moves along the same direction to the entered
                                // length: (0,0)-(3,4) has length 5, and entering 10 moves the end
                                // to (6,8). mBoundBox is cleared so GetBox measures again.
                                gPoint pt = b.VertexList[0].Polar(b.VertexList[0].GetAngle(b.VertexList[1]), len);
                                b.VertexList[1].CopyFrom(pt);
                                b.mBoundBox = null;
                                b.Update();
                                b.Invalidate();
                            }
                            from.Dispose();
                            document.ActionLayout.Entities.RemoveItem(b);
                            b.Label = "";
                            document.ActionLayout.Entities.AddItem(b);
                            b.Update();
                            b.Invalidate();
                            break;
                        }
                    }
                }
                if (sc == StatusCode.Success)
                    continue;
                document.Prompt(null);
                return true;

            }
        
        }

        /// <summary>
        /// Repeats start, middle and end picks, adding one single-arc BaseLine to the active layout
        /// per round. A cancelled start returns false. A cancel at the middle or end step drops the
        /// unfinished figure without adding it and returns true.
        /// </summary>
        public static bool CmdContinueArc(vdDocument document)
        {
            while(true)
            {
                document.Prompt("请选择起始点:");
                object res = document.ActionUtility.getUserPoint();
                document.Prompt(null);
                if (res == null || !(res is gPoint))
                {
                    document.Prompt(null);
                    return false;

                }
            
                gPoint startP = res as gPoint;
                BaseLine b = new BaseLine();
                b.SetUnRegisterDocument(document);
                b.InitializeProperties();

                startP = document.User2WorldMatrix.Transform(startP);
                b.VertexList.Add(startP);

                document.Prompt("请选择中间参考点:");
                gPoint middle;
                StatusCode sc = document.ActionUtility.getUserRefPoint(startP, out middle);
                document.Prompt(null);  
                if (sc == StatusCode.Success)
                {
                    Vertexes vs = new Vertexes(b.VertexList);
                    document.World2UserMatrix.Transform(vs);
                    ActionPolyLineSecondArcPt apt = new ActionPolyLineSecondArcPt(startP, middle, vs, document.ActiveLayOut);
                    document.Prompt("请选择终点:");
                    document.ActionAdd(apt);
                    sc = apt.WaitToFinish();
                    document.Prompt(null);  
                    if (sc == StatusCode.Success)
                    {
                        Vertex v2 = (Vertex)apt.Value;
                        b.VertexList.Last().Bulge = v2.Bulge;
                        startP = new gPoint(v2);
                        startP = document.User2WorldMatrix.Transform(startP);
                        b.VertexList.Add(startP);
                    }
                    else
                    {
                        break;
                    }
                }
                else
                {
                    break;
                }

                document.ActiveLayOut.Entities.AddItem(b);
                b.Update();
                b.Invalidate();
                document.Prompt(null);  
            }
            document.Prompt(null);  
            return true;
        }

        /// <summary>
        /// Connects the origins of picked PointClass entities with two-vertex lines. A cancel at
        /// the first pick returns false. A miss or a different figure type restarts the command by
        /// calling it again and then returns true.
        /// </summary>
        public static bool CmdP2Line(vdDocument document)
        {
            gPoint res = null, res1 = null;
            vdFigure ent1 = null, ent2 = null;
            document.Prompt("请选择起始构件:");
            StatusCode sc = document.ActionUtility.getUserEntity(out ent1, out res);
            document.Prompt(null);
            if (sc == StatusCode.Cancel)
            {
                return false;
            }
            if (ent1 == null)
            {
                CmdP2Line(document);
                return true;
            }
            if (!(ent1 is PointClass))
            {
                CmdP2Line(document);
                return true;
            }

            res = ((PointClass)ent1).Origin;
            gPoints vs = new gPoints();
            vs.Add(res);
            while (sc == StatusCode.Success)
            {
                document.Prompt("请选择下一个构件:");
                sc = document.ActionUtility.getUserEntity(out ent2, out res1);
                document.Prompt(null);
                // Picks that are not a PointClass are ignored while picking still succeeds. Each
                // accepted origin becomes the start of the next line.
                if (ent2 != null && (ent2 is PointClass))
                {
                    res1 = ((PointClass)ent2).Origin;
                    vs.Add(res1);
                    BaseLine ls = new BaseLine();
                    ls.InitializeProperties();
                    ls.VertexList.AddRange(vs);
                    ls.Transformby(document.User2WorldMatrix);
                    document.ActionLayout.Entities.AddItem(ls);
                    ls.Invalidate();
                    document.ActionDrawFigure(ls);
                    vs.RemoveAll();
                    vs.Add(res1);
                    res = res1;
                }
            }
            document.Prompt(null);
            return true;
        }

        /// <summary>
        /// Callback given each picked gPoint in user coordinates before z is zeroed and the point
        /// is converted. Because the same object is used afterwards, changes it makes to the
        /// point's fields take effect.
        /// </summary>
        public delegate void ChangePointPos(gPoint curPoint);
    }
}
