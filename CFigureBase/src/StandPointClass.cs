/*
 * A riser segment figure built on PointClass that adds a start and an end height to the inherited
 * origin, radius, text and rotation. In plan it draws a circle at twice Radius with an offset
 * label. In the 3D view mode it sweeps a circle of Radius along a vertical path between the two
 * heights, or falls back to the plan circle when the heights are equal. The heights are carried
 * through MatchProperties and serialization under fixed field names. CmdStandPointClass places one
 * such figure at a picked point, converted to world coordinates.
 */
using System;
using System.ComponentModel;
using WelmeDex;
using MiviTro.Professional.ActionUtilities;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Geometry;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdObjects;

namespace CFigureBase
{
    /// <summary>
    /// 立管段类
    /// </summary>    
    public class StandPointClass : PointClass
    {
        private double mStartHeight = 0;
        [CategoryAttribute("私有"), Description("立管的起点标高。"), DisplayName("起点高度")]
        public double StartHeight
        {
            get
            {
                return mStartHeight;
            }
            set
            {
                mStartHeight = value;
                // Only the 3D drawing uses the heights, so the mode is reassigned only in the 3D
                // mode; in other modes the value is just stored.
                if (ViewModal == CFigureBase.ViewModal.ThreeDModal)// 设置自动刷新
                    this.ViewModal = this.ViewModal;

            }
        }
        private double mEndHeight = 0;
        [Description("立管的终点标高。"), DisplayName("终点高度"), CategoryAttribute("私有")]
        public double EndHeight
        {
            get
            {
                return mEndHeight;
            }
            set
            {
                mEndHeight = value;
                if (ViewModal == CFigureBase.ViewModal.ThreeDModal)// 设置自动刷新
                    this.ViewModal = this.ViewModal;

            }
        }
        /// <summary>
        ///单根长度
        /// </summary>
        [DisplayName("长度"), Description("单根长度。")]
        public virtual double Length
        {
            get
            {
                // The order of the heights does not matter: start 3 with end 0.5 gives 2.5, and so
                // does start 0.5 with end 3.
                return Math.Abs(mStartHeight - mEndHeight);
            }

        }

        protected override void Add3DText(ref vdEntities entities)
        {
            vdText lText = new vdText();
            entities.AddItem(lText);
            lText.MatchProperties(this, Document);

            Matrix lMatrix = new Matrix();
            // The offset is the vector from Origin to the point Radius away at 45 degrees, so the
            // text sits beside the pipe wall rather than on its axis.
            lMatrix.TranslateMatrix(this.Origin.Polar(System.Math.PI / 4, this.Radius) - this.Origin);
            // Half the signed rise lifts the label to mid-height: start 0 and end 3 give 1.5, and
            // a falling riser gives a negative lift.
            double lVec = (mEndHeight - mStartHeight) / 2;
            lMatrix.TranslateMatrix(new gPoint(0, 0, lVec));
            lText.Transformby(lMatrix);
            lText.Style = this.TextStyle;
            if (isGroup())
            {
                // A grouped figure shows its group text when that is not empty, otherwise its own
                // text, behind a group prefix.
                if (this.GroupText != "")
                    lText.TextString = "[组]" + this.GroupText;
                else lText.TextString = "[组]" + this.TextString;
            }
            else
                lText.TextString = this.TextString;
            lText.VerJustify = MiviTro.Professional.Constants.VdConstVerJust.VdvjMiddle;
            lText.HorJustify = MiviTro.Professional.Constants.VdConstHorJust.VdhjCenter;
            lText.Height = this.TextHeight;

        }
        protected override void Add3DFigure(ref MiviTro.Professional.vdCollections.vdEntities entities)
        {

            // Equal heights would give a zero-length path, so the plan circle is drawn instead.
            if (mStartHeight == mEndHeight)
            {
                AddFigure(ref entities);
            }
            else
            {

                Matrix lMatrix = new Matrix();
                lMatrix.TranslateMatrix(this.Origin);
                vdCircle pCircle = new vdCircle();
                pCircle.MatchProperties(this, Document);

                pCircle.Radius = this.Radius;

                // The path runs from z 0 up to the height difference, with Origin passed to
                // Generate3dPathSection alongside it; a negative difference points the path
                // downwards.
                vdLine line = new vdLine();
                line.MatchProperties(this, Document);
                line.StartPoint = new gPoint(0, 0, 0);
                line.EndPoint = new gPoint(0, 0, mEndHeight - mStartHeight);
                line.ExtrusionVector = new Vector(0, 0, 1);

                vdPolyface pFit = Generate3dPathSection(line, pCircle, this.Origin, 0, 1.0);
                pFit.MatchProperties(this, Document);
                entities.AddItem(pFit);

            }


        }

        protected override void AddFigure(ref vdEntities entities)
        {
            vdCircle pCircle = new vdCircle();
            entities.AddItem(pCircle);
            pCircle.MatchProperties(this, Document);
            // The plan symbol uses twice Radius, so with the default 75 the drawn circle has
            // radius 150.
            pCircle.Radius = this.Radius * 2;
        }

        protected override void AddText(ref vdEntities entities)
        {

            vdText lText = new vdText();
            entities.AddItem(lText);

            lText.MatchProperties(this, Document);
            Matrix lMatrix = new Matrix();
            // Rotation is subtracted both from the text angle and from the offset angle.
            // 0.78539816339745 equals π/4 in value, so at zero rotation the label sits at 45
            // degrees from Origin at twice Radius, on the plan circle from AddFigure.
            lMatrix.RotateZMatrix(-Rotation);
            lMatrix.TranslateMatrix(this.Origin.Polar(0.78539816339745 - Rotation, this.Radius * 2) - this.Origin);
            lText.Transformby(lMatrix);
            lText.Style = this.TextStyle;
            if (isGroup())
            {
                if (this.GroupText != "")
                    lText.TextString = "[组立]" + this.GroupText;
                else lText.TextString = "[组立]" + this.TextString;
            }
            else
                lText.TextString = "[立]" + this.TextString;
            lText.VerJustify = MiviTro.Professional.Constants.VdConstVerJust.VdvjBaseLine;
            lText.HorJustify = MiviTro.Professional.Constants.VdConstHorJust.VdhjCenter;
            lText.Height = this.TextHeight;
        }

        protected override void OnDocumentDefaults()
        {
            base.OnDocumentDefaults();
            // Set after the base call so these values override the base defaults.
            mStartHeight = 0;
            mEndHeight = 0;
            Radius = 75;
        }

        public override void InitializeProperties()
        {
            // Heights are reset before the base call and Radius after it, so 75 replaces whatever
            // radius the base initialization sets.
            mStartHeight = 0;
            mEndHeight = 0;
            base.InitializeProperties();
            Radius = 75;
        }

        public override void MatchProperties(MiviTro.Professional.vdObjects.vdPrimary _from, MiviTro.Professional.vdObjects.vdDocument thisdocument)
        {
            base.MatchProperties(_from, thisdocument);
            StandPointClass _fromProp = _from as StandPointClass;
            // A source of another type leaves the heights unchanged, so only base properties are
            // copied.
            if (_fromProp == null) return;
            mStartHeight = _fromProp.StartHeight;
            mEndHeight = _fromProp.EndHeight;


        }

        public override void Serialize(MiviTro.Serialize.Serializer serializer)
        {
            base.Serialize(serializer);
            // These names must match those checked in DeSerialize.
            serializer.Serialize(mStartHeight, "StartHeight");
            serializer.Serialize(mEndHeight, "EndHeight");

        }

        public override bool DeSerialize(MiviTro.Serialize.DeSerializer deserializer, string fieldname, object value)
        {
            // Base fields are handled first, and false is returned for names neither level knows.
            // The cast expects a boxed double.
            if (base.DeSerialize(deserializer, fieldname, value)) return true;
            if (fieldname == "StartHeight")
                mStartHeight = (double)value;
            else if (fieldname == "EndHeight")
                mEndHeight = (double)value;
            else
                return false;
            return true;
        }

        /// <summary>
        /// 命令创建立管段图元
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static StandPointClass CmdStandPointClass(string blockName, string text, vdDocument doc)
        {
            doc.Prompt("请选择插入点:");
            MiviTro.Geometry.gPoint ent;
            object p = doc.ActionUtility.getUserPoint();
            doc.Prompt(null);
            if (p == null || !(p is MiviTro.Geometry.gPoint)) return null;
            ent = p as MiviTro.Geometry.gPoint;

            StandPointClass figure = new StandPointClass();
            figure.SetUnRegisterDocument(doc);
            // The figure joins the active layout before its properties are initialized. The picked
            // point is then converted from user to world coordinates before it becomes the Origin.
            doc.ActiveLayOut.Entities.AddItem(figure);
            figure.InitializeProperties();
            figure.setDocumentDefaults();

            ent = doc.User2WorldMatrix.Transform(ent);
            figure.Origin = ent;
            figure.TextString = text;
            doc.ActionDrawFigure(figure);
            return figure;
        }


    }
}
