/*
 * Defines a point-shaped building component that draws itself either as a 2D symbol with an
 * optional label or as a 3D solid. The symbol is a document block, a block loaded from a file, or
 * a fallback square. FillShapeEntities chooses the 2D or 3D path from the view mode and keeps the
 * produced entities for bounding-box computation. The 2D figure, the 3D figure and the bounding
 * box are cached in fields, and setters, grip edits and transforms clear or recompute these
 * caches. Custom attributes and a list of attached sub-items are persisted through
 * Serialize/DeSerialize; the attached items are packed into one delimited string.
 */
using System;
using System.Collections.Generic;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.Constants;
using MiviTro.Geometry;
using static MiviTro.Geometry.GpcWrapper;
using MiviTro.Render;
using MiviTro.Generics;
using System.ComponentModel;
using System.IO;
namespace CFigureBase
{
    /// <summary>
    /// 点状构件类。
    /// </summary>
    public class PointClass : vdShape
    {
        //构件附属工作
        vdEntities mEntities=null;
        /// <summary>
        /// Free-form note text; persisted under the "Memo" key.
        /// </summary>
        public string Memo { get { return m_Memo; } set { m_Memo = value; } }
        /// <summary>
        /// Attached sub-items (line and point items). A non-empty list makes this component a
        /// group, which changes how the label is drawn.
        /// </summary>
        public vdArray<XDItem> AttachedGJS
        {
            get { return m_AttachedGjs; }
            set { m_AttachedGjs = value; }
        }
        /// <summary>
        /// Type identifier, copied by MatchProperties and persisted under "TypeID".
        /// </summary>
        public string TypeID { get { return m_TypeID; } set { m_TypeID = value; } }
        /// <summary>
        /// Group identifier, persisted under "GroupID". It is independent of IsGroup, which depends
        /// only on AttachedGJS.
        /// </summary>
        public string GroupID { get { return m_GroupID; } set { m_GroupID = value; } }
        /// <summary>
        /// Count or number text, kept as a string and persisted under "Nums".
        /// </summary>
        public string Nums { get { return m_Nums; } set { m_Nums = value; } }
        /// <summary>
        /// System number string, persisted under "SysNo".
        /// </summary>
        public string SysNo { get { return m_SysNo; } set { m_SysNo = value; } }
        /// <summary>
        /// True only when the attached list exists and holds at least one item. It gives the same
        /// answer as the protected isGroup() method.
        /// </summary>
        public bool IsGroup 
        {
            get
            {
                if (!(m_AttachedGjs == null || m_AttachedGjs.Count == 0))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        //end
        private vdArray<XDItem> m_AttachedGjs = new vdArray<XDItem>();
        /// <summary>
        /// Backing fields default to empty strings, so that string comparisons against "" elsewhere
        /// work without null checks.
        /// </summary>
        private string m_SysNo="";
        private string m_Nums="";
        private string m_TypeID="";
        private string m_GroupID="";
        private string m_Memo = "";
        private vdTextstyle mTextStyle = null;   //文字显示样式
        private string mText = "";               //文字
        private string mGroupText = "";          //组名称
        /// <summary>
        /// Default label height and symbol size are both 75 drawing units. InitializeProperties
        /// restores these same values.
        /// </summary>
        private double mTextHeight = 75;         //文字显示高度
        private double mRadius = 75;             //半径
        /// <summary>
        /// Scale applied to the 3D block instead of mRadius when a block name is set (see
        /// Add3DFigure).
        /// </summary>
        private double mXDRadius = 75;           //构件属性中控制图形的缩放比例
		/// <summary>
		/// Full path of a block file. Its file name without extension is also used as the block's
		/// name in the document's block table.
		/// </summary>
		private String mBlockPath="";           //块图形名
        /// <summary>
        /// Read-only path taken from a global setting. Only its directory part is used to locate
        /// the "&lt;name&gt;3D.vdf" files.
        /// </summary>
        private string Block3DPath {
            get { return WelmeDex.GGlobal.Block3DPath; }
        } //3D块存放路径
        /// <summary>
        /// Selects between the 2D symbol and the 3D solid in FillShapeEntities. It is not written
        /// by Serialize.
        /// </summary>
        private ViewModal viewModal = ViewModal.NormalModal;  //显示模式
        private bool showText = true;           //是否显示文字
        /// <summary>
        /// Quantity-calculation flag. It is only stored and persisted here, and changing it does
        /// not redraw.
        /// </summary>
        private bool beCal = true;              //是否被计算  
        public PointClass()
        {
           
        }
        /// <summary>
        /// The setter calls Update after the base rotation changes, so that the label angle
        /// (derived from Rotation in AddText) is regenerated.
        /// </summary>
        [Description("旋转的度数，为弧度。"), Category("私有"), DisplayName("角度")]
        public override double Rotation
        {
            get
            {
                return base.Rotation;
            }
            set
            {
                base.Rotation = value;
                this.Update();
            }
        }
        [Category("私有"), DisplayName("中心点"), Description("点状构件的中心点。")]
        public override gPoint Origin
        {
            get
            {
                return base.Origin;
            }
            set
            {
                // Moving the origin forces Update so the symbol and label entities are rebuilt at
                // the new position.
                base.Origin = value;
                this.Update();
            }
        }
        [Description("所显示的文字内容。"), Category("私有"), DisplayName("文字")]
        public string TextString
        {
            get
            {
                return mText;
            }
            set
            {
                // AddHistory records the change before the field is assigned. No Update is called,
                // so the new text shows at the next regeneration.
                AddHistory("TextString", value);
                mText = value;
            }
        }
        [Description("构件是构件组的时候的名字。"),
         DisplayName("组名称")]
        public string GroupText
        {
            get
            {
                return mGroupText;
            }
            set
            {
                // Plain assignment with no undo history and no redraw. It only affects group
                // labels, i.e. when AttachedGJS is not empty.
                mGroupText = value;
            }
        }
        [Description("构件属性中控制图形的缩放比例。"),
         DisplayName("大小"), Category("私有")]
        public double XDRadius
        {
            get
            {
                return mXDRadius;
            }
            set
            {
                // Only Add3DFigure reads this value, and only when BlockName is non-empty. In 2D
                // mode changing it just triggers a redraw.
                AddHistory("XDRadius", value);
                mXDRadius = value;
                this.Update();
            }
        }
        //mRadius
        [Description("用来控制图形的缩放比例。"), Category("私有"), DisplayName("大小")]
        public double Radius
        {
            get
            {
                return mRadius;
            }
            set
            {
                // The size change is ignored whenever a block name is set. This also silently
                // ignores Radius changes made by Transformby and by dragging grip 1 on block-named
                // components.
                if (mbkName == "")
                {
                    AddHistory("Radius", value);
                    mRadius = value;
                    this.Update();
                }
            }
        }
        //mBlockPath
        [Description("要显示块的路径及文件名。"), Category("私有"), DisplayName("块文件")]
        public String BlockPath
        {
            get
            {
                return mBlockPath;
            }
            set
            {
                mBlockPath = value;
                // Clearing temp2dfigure drops the cached 2D figure so the next fill builds it from
                // the new path.
                temp2dfigure = null;
                this.Update();
            }
        }
        [DisplayName("文本样式"), Category("私有"), Description("文字的显示样式。")]
        public vdTextstyle TextStyle
        {
            get
            {
                return mTextStyle;
            }
            set
            {
                // Style changes are recorded for undo but do not call Update, unlike TextHeight.
                AddHistory("TextStyle", value);
                mTextStyle = value;
            }
        }
        [Description("文字的显示高度。"), DisplayName("字高"), Category("私有")]
        public double TextHeight
        {
            get
            {
                return mTextHeight;
            }
            set
            {
                AddHistory("TextHeight", value);
                mTextHeight = value;
                this.Update();

            }
        }
        [Description("表示正常显示，还是3D显示。"), Category("私有"), DisplayName("显示模式")]
        public ViewModal ViewModal
        {
            get
            {
                return viewModal;
            }
            set
            {
                // Switching mode clears both cached figures and recomputes the box before Update.
                // getbbox may still use the entities from the previous fill at this point.
                viewModal = value;
                temp2dfigure = null;
                temp3dFigure = null;
                bbox = getbbox();
                this.Update();
            }
        }
        [Description("是否显示构件的名称。"), DisplayName("显示名称"), Category("私有")]
        public bool ShowText
        {
            get
            {
                return showText;
            }
            set
            {
                showText = value;
                this.Update();
            }
        }
        [DisplayName("被计算"), Category("私有"), Description("是否计算此构件的工程量。")]
        public bool BeCal
        {
            get
            {
                return beCal;
            }
            set
            {
                // Stored only. No history entry is recorded and no redraw happens.
                beCal = value;
            }
        }
        //附属构件方法

        private string AttachedGJSToString()
        {
            // Joins each item's ToString() output with the fixed item separator. An empty list
            // yields "". A single item yields its text alone, because the separator is only added
            // before the second and later items.
            vdArray<XDItem> array = AttachedGJS;
            string s="";
            for (int i = 0; i < array.Count; i++)
            {
                XDItem item = array[i];
                if(s=="")
                {
                  s = item.ToString();
                }
                else
                {
                    s = s + "/1&@#$$%*&1/" + item.ToString();
                }
            }
            return s;
        }
        private void AttachedGJSFromString(string strIn)
        {
            // Null input leaves the current list untouched. Any non-null input first clears the
            // list.
            if(strIn==null) return;
            AttachedGJS.RemoveAll();
            string sep1 = "/1&@#$$%*&1/";
            // StringSplitOptions.None keeps empty pieces, so an empty string gives one empty piece
            // that matches neither item type and leaves the list empty.
            string[] strs1 = strIn.Split(new string[] { sep1 },StringSplitOptions.None);
            for (int i = 0; i < strs1.Length; i++)
            {
                string  item = strs1[i];
                string sep2 = "/&^%$#/";
                // Each item is split again on the field separator. Field 0 names the item kind,
                // and the remaining fields are read by fixed position.
                string[] strs = item.Split(new string[] { sep2 }, StringSplitOptions.None);
                // A line item carries six fields after the tag: start Z, end Z, length, type id,
                // number and memo.
                if (strs[0] == "LineItem")
                {
                    LineItem line = new LineItem();
                    line.Z_StartPT = strs[1];
                    line.Z_EndPT = strs[2];
                    line.m_YLLength = strs[3];
                    line.TypeID = strs[4];
                    line.Num = strs[5];
                    line.m_Memo = strs[6];
                    AttachedGJS.AddItem(line);
                }
                else if (strs[0] == "PointItem")
                {
                    PointItem point = new PointItem();
                    point.Z = strs[1];
                    point.TypeID = strs[2];
                    point.Num = strs[3];
                    point.m_Memo = strs[4];
                    AttachedGJS.AddItem(point);
                }
            }
            
        }
        //end
        /// <summary>
        /// 此方法用于支持VDIDE的序列化。
        /// </summary>
        /// <param name="serializer"></param>
        public override void Serialize(MiviTro.Serialize.Serializer serializer)
        {
            // The base fields are written first. Every key written below has a matching branch in
            // DeSerialize.
            base.Serialize(serializer);
            //覆盖时，把变量用添加到此处
            serializer.Serialize(mBlockPath, "BlockPath");
            serializer.Serialize(mbkName, "BlockName");
            serializer.Serialize(mRadius, "Radius");
            serializer.Serialize(mXDRadius,"XDRadius");
            serializer.Serialize(mText, "TextString");
            serializer.Serialize(mTextStyle, "TextStyle");
            serializer.Serialize(mTextHeight, "TextHeight");
            serializer.Serialize(beCal, "BeCal");
            serializer.Serialize(m_SysNo,"SysNo");
            serializer.Serialize(m_Nums, "Nums");
            serializer.Serialize(m_TypeID,"TypeID");
            serializer.Serialize(m_GroupID,"GroupID");
            serializer.Serialize(m_Memo,"Memo"); 
            // The attached list is written as one delimited string rather than as objects.
            // DeSerialize rebuilds it through AttachedGJSFromString.
            serializer.Serialize(AttachedGJSToString(), "AttachedGJS");
        }
        //end
        /// <summary>
        /// 此方法用于支持VDeskTop的反序列化。
        /// </summary>
        /// <param name="deserializer"></param>
        /// <param name="fieldname"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override bool DeSerialize(MiviTro.Serialize.DeSerializer deserializer, string fieldname, object value)
        {
            // Fields the base class recognises are consumed first. Only the remaining names reach
            // the chain of key checks below.
            if (base.DeSerialize(deserializer, fieldname, value))//反序列化，下面，把变量对应的值赋上
                return true;
            // Each known key is assigned with a direct cast to the field's type. The value passed
            // in must already be a string, double, bool or vdTextstyle to match.
            if (fieldname == "BlockPath")
                mBlockPath = (string)value;
            else
                if (fieldname == "BlockName")
                    mbkName = (string)value;
                else
                    if (fieldname == "Radius")
                        mRadius = (double)value;
                  
                else
                        if (fieldname == "XDRadius")
                            mXDRadius = (double)value;
                    else
                            if (fieldname == "TextString")
                                mText = (string)value;
                           
                    else
                                if (fieldname == "TextStyle")
                                    mTextStyle = (vdTextstyle)value;
                               
                    else
                                    if (fieldname == "TextHeight")
                                        mTextHeight = (double)value;
                                   
                    else
                                        if (fieldname == "BeCal")
                                            beCal = (bool)value;
                                       
                    else
                                            if (fieldname == "SysNo")
                                                m_SysNo = (string)value;
                                       
                    else
                                                if (fieldname == "Nums")
                                                    m_Nums = (string)value;
                                     
                    else
                                                    if (fieldname == "TypeID")
                                                        m_TypeID = (string)value;
                                       
                    else
                                                        if (fieldname == "GroupID")
                                                            m_GroupID = (string)value;
                                     
                    else
                                                            if (fieldname == "Memo")
                                                                m_Memo = (string)value;
                                         
                    else
                                                                if (fieldname == "AttachedGJS")
                                                                {
                                                                   // The packed string is parsed back into LineItem and
                                                                   // PointItem objects, replacing whatever the list
                                                                   // held before.
                                                                   AttachedGJSFromString((string)value);
                                                                }
                                            else
                                                                return false;

            // Reached only when one of the keys above matched. An unrecognised name returns false
            // before this line.
            return true;
        }
        //end
        // 以下开始为备注
        /**************************************************
         * 便利在自由曲线截面上的点，绘出一个表面
         * 则拉伸曲线轨迹，绘出一条私有侧面线
         * 该算法，移植自MiviTro SDK 3.7视频6.3.2
         * 参考文件Point3D学习分析.txt
         * 并对原算法进行了修改。
         * path表示拉伸曲线轨迹，参数类型vdFigure与SDK例题保持一致，以便移用
         * section表示截面闭合多线段，参数类型vdFigure与SDK例题保持一致，以便移用
         * SectionBasePoint表示参考点类型vdFigure与SDK例题保持一致，以便移用
         * CurveResolution、sectionscale IsClose的参数类型不发生变化，更容易移植
         * sectionscale为截面缩放比例
         * 采用类型int类型参数，便于本类文件的点状构件的使用
         * **********************************************/
        protected vdPolyface Generate3dPathSection(vdFigure path, vdFigure section, object SectionBasePoint, int CurveResolution, double sectionscale)
        {
            // Returns null when there is no document, when section or path is not a vdCurve, when
            // the section samples to fewer than two points, or when the path has no samples.
            // Callers receive null in these cases.
            if ((Document == null)) return null;//判空
            if ((!(section is vdCurve))) return null;//基础截面不是曲线（多段线）直接返回
            vdCurve s = (vdCurve)section;//将基础截面变为曲线（多段线）
            if ((!(path is vdCurve))) return null;//拉伸曲线轨迹不是曲线（多段线）直接返回
            vdCurve path1 = (vdCurve)path;//将拉伸曲线轨迹变为曲线（多段线）
            gPoints points = s.GetSamplePoints(CurveResolution, 0);//s.GetSamplePoints()获取此多边形段中以段之间来均匀的绘制此段的各个点。
            // At least two section samples are needed to form a profile to sweep.
            if ((points.Count < 2)) return null;
            gPoints points2 = path1.GetSamplePoints(CurveResolution, 0);
            if ((points2.Length() == 0)) return null;
            bool flag = false;//判断多段线在位置点法线点基础上向上还是向下。false表示向下，true表示向上
            flag = true;
            gPoint gp = (gPoint)SectionBasePoint;
            //记住注释，空间转换非常容易犯的一个错误
            //数据输入时的输入点需要转换坐标
            //需要和users的坐标进行对话
            //users坐标系将图形显示比例也考虑进去了
            gp = this.Document.User2WorldMatrix.Transform(gp);
            // After conversion to world coordinates, the inverse ECS brings the base point into
            // this shape's local frame. That is the frame the shape's own entities are built in.
            gp = ECSMatrix.GetInvertion().Transform(gp);
            // Globals.Lathe receives the sampled section, the local base point, the sampled path
            // with the path's ECS, the section scale and the flag. It returns vertices and a face
            // list.
            ClippingPolyFace pFace = Globals.Lathe(points, gp, points2, path1.ECSMatrix, sectionscale, flag);//实现表面构建
            vdPolyface newpoly = new vdPolyface();//生成面
            // The faces and vertices from the lathe result are copied into a new polyface, which
            // is what callers receive.
            newpoly.FaceList.AddRange(pFace.facelist);
            foreach (Vertex ver in pFace.vertices)
            {
                newpoly.VertexList.Add(ver.VertexPoint);
            }
            newpoly.ClearVerticies();
            return newpoly;
        }
        //判断是不是组
        protected bool isGroup()
        {
            // Same test as the IsGroup property: a null or empty attached list means not a group.
            if (!(m_AttachedGjs == null || m_AttachedGjs.Count == 0))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Builds the 2D label. It is rotated by the negated normalised Rotation and offset from
        /// the origin by Radius along the direction π/4 − angle, then scaled by the ECS scales.
        /// </summary>
        protected virtual void AddText(ref vdEntities entities)
        {
            vdText t = new vdText();
            entities.AddItem(t);
            t.MatchProperties(this, Document);
            Matrix mat = new Matrix();
            //求出文本中心相当于构件中心的位置，直接取separation=Radius=75的角度作为标准判断，由于在构件前部已经作了缩放，这里不用乘比值
            double angle = Globals.FixAngle(Rotation);
            mat.RotateZMatrix(-angle);//将文本设置到与构件相同角度
            // Example: Radius 75 and Rotation 0 give an offset of about (53.03, 53.03), which is
            // the upper-right corner of the fallback square built by AddFigure.
            mat.TranslateMatrix(Origin.Polar(Math.PI / 4 - angle, Radius) - Origin);//将文本转移到相对于构件合适的位置
            mat.ScaleMatrix(ECSMatrix.Properties.Scales.x, ECSMatrix.Properties.Scales.y, ECSMatrix.Properties.Scales.z);//文本随构件所有属性变化而变化
            t.Transformby(mat);
            t.Style =  TextStyle;
            // Group components get a "[组]" prefix followed by the group name, falling back to
            // TextString when the group name is empty.
            if (isGroup()==true)
            {
                if (mGroupText != "")
                    t.TextString = "[组]" + mGroupText;
                else
                    t.TextString = "[组]" + TextString;
            }
            else
                t.TextString = TextString;
            t.VerJustify = VdConstVerJust.VdTextBaseline;
            t.HorJustify = VdConstHorJust.VdTextLeft;
            t.Height = TextHeight;
        }
        /// <summary>
        /// 3D label variant. It uses only the fixed π/4 offset of length Radius, with no rotation
        /// and no ECS scaling, and the same group prefix rule as AddText.
        /// </summary>
        protected virtual void Add3DText(ref vdEntities entities)
        {
            vdText t = new vdText();
            entities.AddItem(t);
            t.MatchProperties(this, Document);
            Matrix mat = new Matrix();
            mat.TranslateMatrix(Origin.Polar(Math.PI / 4, Radius) - Origin);
            t.Transformby(mat);
            t.Style =  TextStyle;
            if (isGroup()==true)
            {
                if (mGroupText != "")
                    t.TextString = "[组]" + mGroupText;
                else
                    t.TextString = "[组]" + TextString;
            }
            else
                t.TextString = TextString;
            t.VerJustify = VdConstVerJust.VdTextBaseline;
            t.HorJustify = VdConstHorJust.VdTextLeft;
            t.Height = TextHeight;

        }
        //添加插入的组索引
        public string BlockName
        {
            // Name of a block in the document's block table. AddFigure tries it before BlockPath,
            // and a non-empty name also blocks Radius changes and switches Add3DFigure to XDRadius
            // scaling.
            get
            {
                return mbkName;
            }
            set
            {
                mbkName = value;
                temp2dfigure = null;
            }
        }

        /// <summary>
        /// 添加构件的正常显示模式的图形对象
        /// </summary>
        /// <param name="entities">图形集合</param>
        protected virtual void AddFigure(ref vdEntities entities)
        {
            Matrix mat;
            vdBlock bk;
            vdInsert ib;
            // The first branch inserts the named block only if the name is non-empty and the block
            // exists in the document; otherwise the method falls through to the path-based branch.
            if (mbkName != "" && Document.Blocks.FindName(mbkName) != null)
            {
                bk = Document.Blocks.FindName(mbkName);
                ib = new vdInsert();
                entities.AddItem(ib);
                ib.Block = bk;
                ib.MatchProperties(this, Document);//按比例缩放插入的块
                mat = new Matrix();
                // Blocks are scaled uniformly by Radius, so block geometry is treated as
                // unit-sized. Radius 75 scales the block 75 times.
                mat.ScaleMatrix(Radius, Radius, Radius);
                ib.Transformby(mat);
                temp2dfigure = ib;
            }
            else if (mBlockPath != "")
            {
                // File-based blocks are looked up by file name without extension, so the file is
                // read only the first time that name is missing from the block table.
                string temps = System.IO.Path.GetFileNameWithoutExtension(mBlockPath);
                bk = Document.Blocks.FindName(temps);
                if (bk == null)
                {
                    // If the file is missing, the method draws the fallback square and returns
                    // early, skipping the insert built below.
                    if (System.IO.File.Exists(mBlockPath))
                        bk = Document.Blocks.AddFromFile(mBlockPath, true);//将图形写入到文档的块中
                    else//上面没有指定块图形或者块图形文件不存在时，则构建一个矩形（与原基类画法一致）
                    {
                        vdRect rect = new vdRect ();
                        entities.AddItem(rect);
                        rect.MatchProperties(this, Document);
                        // The side is 2·R·sin(π/4) = R·√2, so the square's corners lie on a circle
                        // of radius R. R = 75 gives a side of about 106.07.
                        rect.Width  = 2 * (Radius) * Math.Sin(Math.PI / 4);
                        rect.Height = 2 * (Radius) * Math.Sin(Math.PI / 4);
                        mat = new Matrix();
                        // The translation by −R·(cos45°, sin45°), about (−53.03, −53.03) for R =
                        // 75, moves the square's lower-left corner there, which centres the square
                        // on the origin.
                        mat.TranslateMatrix(Origin - Origin.Polar(Math.PI / 4, Radius));
                        rect.Transformby(mat);
                        temp2dfigure = rect;
                        return ;
                    }
                }
                ib = new vdInsert();
                entities.AddItem(ib);
                ib.Block = bk;
                ib.MatchProperties(this, Document);//按比例缩放插入的块
                mat = new Matrix();
                mat.ScaleMatrix(Radius, Radius, Radius);
                ib.Transformby(mat);
                temp2dfigure = ib;
            }
            else//构建一个矩形
            {
                // Used when neither a block name nor a block path is set. It is the same centred
                // square as the missing-file fallback.
                vdRect rect=new vdRect ();
                entities.AddItem( rect);
                rect.MatchProperties(this, Document);
                rect.Width = 2 * (Radius) * Math.Sin(Math.PI / 4);
                rect.Height = 2 * (Radius) * Math.Sin(Math.PI / 4);
                mat = new Matrix();
                mat.TranslateMatrix(Origin - Origin.Polar(Math.PI / 4, Radius));
                rect.Transformby(mat);
                temp2dfigure = rect ;
            }
        }
        //end

        /// <summary>
        /// 添加构件的3D显示模式的图形对象
        /// </summary>
        /// <param name="entities">图形集合</param>
        protected virtual void Add3DFigure(ref vdEntities entities)
        {
            // The 3D figure is built once and reused until something clears temp3dFigure
            // (ViewModal, grip edits).
            if ((temp3dFigure == null))
            {
                String tmpStr = "";
                if (mBlockPath != "")
                    tmpStr = Path.GetDirectoryName(Block3DPath) + "\\" + Path.GetFileNameWithoutExtension(mBlockPath) + "3D.vdf";
                if (tmpStr != "" && File.Exists(tmpStr))
                {
                    vdBlock db;
                    string tempString = System.IO.Path.GetFileNameWithoutExtension(tmpStr);
                    // The block is looked up by the 3D file's own name, so a loaded 3D block is
                    // shared by every component that uses the same 2D file.
                    db = Document.Blocks.FindName(tempString);
                    if (db == null)
                    {
                        db = Document.Blocks.AddFromFile(tmpStr, true);
                        db.Update();
                    }
                    // Pen colours are rewritten on the shared block definition and on entities
                    // inside nested inserts, one level deep. This recolours the block for every
                    // insert of it in the document.
                    foreach (vdFigure fig in db.Entities)
                    {
                        if (fig.PenColor != Layer.PenColor)
                        {
                            fig.PenColor = Layer.PenColor;
                        }
                        if (fig is vdInsert)
                        {
                            vdInsert vdin = (vdInsert)fig;
                            foreach (vdFigure subfig in vdin.Block.Entities)
                            {
                                if (subfig.PenColor != Layer.PenColor)
                                {
                                    subfig.PenColor = Layer.PenColor;
                                }
                            }
                        }
                    }
                    vdInsert ib = new vdInsert();
                    entities.AddItem(ib);
                    ib.Block = db;
                    ib.MatchProperties(this, Document);//按比例缩放插入的块
                    ib.PenColor = Layer.PenColor;
                    Matrix mat = new Matrix();
                    // Without a block name the 3D block is scaled by Radius; with one it is scaled
                    // by XDRadius, since Radius cannot change in that case.
                    if (BlockName == "")
                        mat.ScaleMatrix(Radius, Radius, Radius);
                    else
                        mat.ScaleMatrix(XDRadius, XDRadius, XDRadius);
                    ib.Transformby(mat);
                    temp3dFigure = ib;
                }
                else
                {
                    // Fallback solid: the centred square is swept along a line of length equal to
                    // its side, running in +Y at z = −side/2. Generate3dPathSection turns this
                    // into a box-like polyface.
                    Matrix mat1 = new Matrix();
                    mat1.TranslateMatrix(Origin - Origin.Polar(Math.PI / 4, Radius));
                    vdRect r = new vdRect();
                    r.MatchProperties(this, Document);
                    r.Width = 2 * (Radius) * Math.Sin(Math.PI / 4);
                    r.Height = 2 * (Radius) * Math.Sin(Math.PI / 4);
                    r.Transformby(mat1);
                    vdLine l = new vdLine();
                    l.MatchProperties(this, Document);
                    l.StartPoint = new gPoint(0, 0, -r.Height / 2);
                    l.EndPoint = new gPoint(0, r.Height, -r.Height / 2);
                    l.Transformby(mat1);
                    // Resolution 0 and scale 1 are passed on to the curve sampling and to the
                    // lathe. The section base point is this shape's origin.
                    vdPolyface vpf = Generate3dPathSection(l, r, Origin, 0, 1);
                    vpf.MatchProperties(this, Document);
                    temp3dFigure = vpf;
                    entities.AddItem(vpf);
                }
            }
            else
            {
                // The cached figure is added as the same object instance on every fill.
                entities.AddItem(temp3dFigure);
            }
        }
        /// <summary>
        /// Prefers the base class's bounding box. If that box is empty, it unions the boxes of the
        /// entities from the last FillShapeEntities call and moves them by the ECS matrix into
        /// world space.
        /// </summary>
        private Box getbbox()
        {
            Box b = base.BoundingBox;
            if (b == null)
                b = new Box();
            if (b.IsEmpty && mEntities != null)
            {
                foreach (vdFigure fig in mEntities)
                {
                    b.AddBox(fig.BoundingBox);
                }
                b.TransformBy(mEcsMatrix);
            }
            // An empty result becomes null rather than an empty box. Otherwise a copy is returned,
            // so later edits to the cache do not affect the temporary box.
            if (b.IsEmpty)
                return null;
            return new Box(b);
        }
        public override Box BoundingBox
        {
            get
            {
                // Computed lazily and cached in bbox. ViewModal and MoveGripPointsAt refresh it,
                // and Transformby transforms the cached box in place.
                if (bbox == null)
                {
                    bbox = getbbox();
                }
                return bbox;
            }
        }
        public override void FillShapeEntities(ref vdEntities entities)
        {
            // Every mode other than ThreeDModal draws the 2D symbol. The label is drawn after the
            // figure, and only when showText is set.
            if (viewModal != ViewModal.ThreeDModal)
            {
                AddFigure(ref entities);
                if (showText)
                    AddText(ref entities);
            }
            else
            {
                Add3DFigure(ref entities);
                if (showText)
                    Add3DText(ref entities);
            }
            // Keeps a reference to the collection just filled so getbbox can measure these
            // entities later.
            mEntities = entities;
        }
        /// <summary>
        /// Cached 2D and 3D figures. Only the 3D cache is read back (in Add3DFigure); the 2D one is
        /// written by AddFigure and cleared by the setters.
        /// </summary>
        MiviTro.Professional.vdPrimaries.vdFigure temp2dfigure = null;
        MiviTro.Professional.vdPrimaries.vdFigure temp3dFigure = null;
        Box bbox = null;
        String mbkName = "";
        /// <summary>
        /// Drawing is delegated unchanged to the base shape, which renders the entities produced by
        /// FillShapeEntities.
        /// </summary>
        public override vdRender.DrawStatus Draw(vdRender render)
        {
            return base.Draw(render);
        }
        /// <summary>
        /// Builds an axis-aligned box with num × num2 × num3 extents from the local origin, as a
        /// polyface that is not registered in the document.
        /// </summary>
        private vdFigure drawBox3d(double num, double num2, double num3)
        {
            gPoint p = new gPoint();
            vdPolyface poly = new vdPolyface();
            poly.SetUnRegisterDocument(Document);
            poly.InitializeProperties();
            poly.setDocumentDefaults();
            poly.MatchProperties(this, Document);
            poly.VertexList.Add(p);//1
            poly.VertexList.Add(new gPoint(p.x + num, p.y, p.z));//2
            poly.VertexList.Add(new gPoint(p.x + num, p.y + num2, p.z));//3
            poly.VertexList.Add(new gPoint(p.x, p.y + num2, p.z));//4
            poly.VertexList.Add(new gPoint(p.x, p.y, p.z + num3));//5
            poly.VertexList.Add(new gPoint(p.x + num, p.y, p.z + num3));//6
            poly.VertexList.Add(new gPoint(p.x + num, p.y + num2, p.z + num3));//7
            poly.VertexList.Add(new gPoint(p.x, p.y + num2, p.z + num3));//8
            // Face indexes are 1-based, and each face is four vertex indexes ended by −1. The
            // first two faces are the bottom (1–4) and the top (5–8), and the last four are the
            // sides.
            poly.FaceList.AddItem(1);
            poly.FaceList.AddItem(2);
            poly.FaceList.AddItem(3);
            poly.FaceList.AddItem(4);
            poly.FaceList.AddItem(-1);
            poly.FaceList.AddItem(5);
            poly.FaceList.AddItem(6);
            poly.FaceList.AddItem(7);
            poly.FaceList.AddItem(8);
            poly.FaceList.AddItem(-1);
            poly.FaceList.AddItem(1);
            poly.FaceList.AddItem(2);
            poly.FaceList.AddItem(6);
            poly.FaceList.AddItem(5);
            poly.FaceList.AddItem(-1);
            poly.FaceList.AddItem(2);
            poly.FaceList.AddItem(3);
            poly.FaceList.AddItem(7);
            poly.FaceList.AddItem(6);
            poly.FaceList.AddItem(-1);
            poly.FaceList.AddItem(3);
            poly.FaceList.AddItem(4);
            poly.FaceList.AddItem(8);
            poly.FaceList.AddItem(7);
            poly.FaceList.AddItem(-1);
            poly.FaceList.AddItem(4);
            poly.FaceList.AddItem(1);
            poly.FaceList.AddItem(5);
            poly.FaceList.AddItem(8);
            poly.FaceList.AddItem(-1);
            return poly;
        }
        public override bool IntersectWith(vdFigure pEntity, VdConstInters intersectOption, gPoints intPoints)
        {
            vdEntities entities=new vdEntities ();
            // A newly created collection is empty, so this always fills it with the current 2D or
            // 3D entities of the shape.
            if (entities.Count <= 0!=false)
            {
                FillShapeEntities(ref entities);
            }
            bool result=false;
            foreach (vdFigure etyEnum in entities)
            {
                // The entities are built in local coordinates, so each is moved into world space
                // by the ECS matrix before testing. Intersection points from all entities
                // accumulate in intPoints.
                etyEnum.Transformby(this.ECSMatrix);
                // Once any entity reports an intersection the result stays true; later entities
                // only add points.
                result = (etyEnum.IntersectWith(pEntity, intersectOption, intPoints) ? true : result);
            }
            return result;
        }
        protected override void OnDocumentDefaults()
        {
            base.OnDocumentDefaults();
            // The document's active text style is used, with the standard style as the fallback
            // when none is active.
            mTextStyle = Document.ActiveTextStyle;
            if (mTextStyle == null)
                mTextStyle = Document.TextStyles.Standard;
        }
        public override void InitializeProperties()
        {
            // Resets text, block and size fields to their defaults before the base initialisation.
            // mXDRadius, showText, beCal and the ID and memo strings are not touched here.
            mBlockPath = "";
            mbkName = "";
            mText = "";
            mTextHeight = 75;
            mTextStyle = null;
            if (Document != null)
                mTextStyle = Document.TextStyles.Standard;
            mRadius = 75;
            viewModal = ViewModal.NormalModal;
            base.InitializeProperties();
        }
        public override void MatchProperties(vdPrimary _from, vdDocument thisdocument)
        {
            base.MatchProperties(_from, thisdocument);
            // Only the base properties are copied when the source is not a PointClass.
            PointClass pc = _from as PointClass;
            if (pc == null)
                return;
            // These copies go through the property setters, so they record undo history and
            // trigger redraws. BlockName and BlockPath also clear the 2D cache.
            this.TextString = pc.TextString;
            this.BlockName = pc.BlockName;
            this.BlockPath = pc.BlockPath;
            // The radius is assigned to the field directly, so the copy happens even when
            // BlockName is set, which the Radius setter would refuse.
            mRadius = pc.Radius;
            TextStyle = pc.TextStyle;
            TextHeight = pc.TextHeight;
            SysNo   = pc.SysNo ;
            Nums=pc.Nums;
            TypeID=pc.TypeID;
            Memo = pc.Memo;
            GroupID = pc.GroupID;
            // A new array is filled item by item, so adding to or removing from one component's
            // list later does not change the other's list.
            this.AttachedGJS = new vdArray<XDItem>();
            foreach (XDItem item in pc.AttachedGJS)
            {
                this.AttachedGJS.AddItem(item);
            }
        }
        public override void Transformby(Matrix mat)
        {
            // A null or identity matrix changes nothing and returns before any scaling.
            if (mat == null || mat.IsUnitMatrix())
                return;
            // The scale is measured on the new transform only, so the current ECS scale is not
            // applied again.
            MatrixProperties mp = mat.Properties;
            // Sizes are multiplied by the XY scale of the incoming matrix. A 2× scale turns Radius
            // 75 into 150, unless a block name is set and the Radius setter ignores it.
            Radius *= mp.GetScaleXY() ;
            TextHeight *= mp.GetScaleXY();
            if (BoundingBox != null) BoundingBox.TransformBy(mat);
            base.Transformby(mat);
        }
        public override gPoints GetGripPoints()
        {
            // Three grips in local coordinates: the centre, a size grip at distance Radius along
            // π/4, and a rotation grip at (Radius, 0, 0). For R = 75 these are (0,0), about
            // (53.03,53.03) and (75,0), before being moved into world space.
            gPoints gs = new gPoints();
            gPoint zero = new gPoint();
            gs.Add(zero);
            gs.Add(zero.Polar(Math.PI / 4, Radius));
            gs.Add(new gPoint(Radius, 0, 0));
            this.ECSMatrix.Transform(gs);
            return gs;

        }
        public override void MoveGripPointsAt(Int32Array Indexes, double dx, double dy, double dz)
        {
            // Returns immediately when there are no grip indexes or the move is zero. Only dx and
            // dy are used below; dz is ignored.
            if (Indexes == null || Indexes.Count == 0 || dx == 0 && dy == 0 && dz == 0)
                return;
            // The push/pop pair around the edits below brackets them in the undo history.
            Document.UndoHistory.PushEnable(true);
            Matrix mat = new Matrix();
            mat.TranslateMatrix(dx, dy, 0);
            gPoints gs = GetGripPoints();
            // GetGripPoints returns world points, so the inverse ECS brings them back to local
            // coordinates. Cases 1 and 2 transform them to world again before applying the move.
            this.ECSMatrix.GetInvertion().Transform(gs);
            // When every grip is selected the whole component is translated, instead of resizing
            // and rotating it.
            if (Indexes.Count == gs.Count)
            {
                Transformby(mat);
            }
            else
            {
                foreach (int i in Indexes)
                {
                    switch (i)
                    {
                        case 0:
                            Transformby(mat);
                            break;
                        case 1:
                            gPoint grip1 = new gPoint(gs[1]);
                            grip1 = this.ECSMatrix.Transform(grip1);
                            grip1 = grip1 + new gPoint(dx, dy, 0);
                            // The new size is the planar distance from the origin to the dragged
                            // grip. It has no effect when a block name is set.
                            Radius = gPoint.Distance2D(grip1,Origin);
                            break;
                        case 2:
                            gPoint grip = new gPoint(gs[2]);
                            grip = this.ECSMatrix.Transform(grip);
                            grip = grip + new gPoint(dx, dy, 0);

                            // The new rotation is the angle from the origin to the dragged
                            // rotation grip.
                            Rotation = Origin.GetAngle(grip);
                            break;

                    }
                }
            }
            Document.UndoHistory.PopEnable();
            // Both figure caches are cleared and the box is recomputed before Update, so the next
            // fill reflects the new position, size or angle.
            temp2dfigure = null;
            temp3dFigure = null;
            bbox = getbbox();
            this.Update();
        }

    }
}
