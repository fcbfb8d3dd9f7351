/*
 * Lets the user place a PointClass figure interactively: an ActionPointClass builds and holds the
 * figure, and the figure follows the cursor until a point is picked. CmdPointClass runs one pick
 * and returns the placed figure, or null if the action does not end with Done.
 * CmdContinuePointClass repeats picks, adding a new figure each time.
 */
using System.Windows.Forms;
using MiviTro.Geometry;
using MiviTro.Render;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.ComponentModel;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdCollections;
using MiviTro.Serialize;
using CFigureBase;

namespace CFigureBase
{
    /// <summary>
    /// 断电信号
    /// </summary>
    public class ActionPointClass : MiviTro.Professional.Actions.ActionEntity
    {
        /// <summary>
        /// Created in the constructor and exposed through Entity, so the same object is drawn as
        /// the preview and added to the layout.
        /// </summary>
        private PointClass figure;
        public ActionPointClass(string blockName, string text, vdLayout layout, MiviTro.Geometry.gPoint refpoint, double textHeight, double size)
            : base(refpoint, layout)
        {
            this.ValueTypeProp = valueType.free;

            this.figure = new PointClass();
            this.figure.SetUnRegisterDocument(layout.Document);
            this.figure.setDocumentDefaults();

            this.figure.TextString = text;
            this.figure.BlockPath = blockName;
            this.figure.TextHeight = textHeight;

            // Both radius properties take the same size value.
            this.figure.Radius = size;
            this.figure.XDRadius = size;
        }
        public override bool HideRubberLine
        {
            get
            {
                return true;
            }
        }
        protected override void OnMyPositionChanged(gPoint newPosition)
        {
            this.ReferencePoint = newPosition;
            // Updating the reference point and the figure origin together keeps the preview under
            // the cursor.
            this.figure.Origin = newPosition;
        }
        public override vdFigure Entity
        {
            get
            {
                return this.figure;
            }
        }

        /// <summary>
        /// 绘制断点PointClass,点后退出
        /// </summary>
        public static PointClass CmdPointClass(string blockName, string text, vdDocument doc, double textHeight, double size)
        {
            doc.Prompt("请选择插入点:");
            ActionPointClass rw = new ActionPointClass(blockName, text, doc.ActiveLayOut, doc.CCS_CursorPos(), textHeight, size);
            doc.ActionAdd(rw);
            // The figure is committed only when the status is Done; any other status returns null
            // and nothing is added.
            MiviTro.Actions.StatusCode res = rw.WaitToFinish();
            doc.Prompt(null);
            if (res == MiviTro.Actions.StatusCode.Done)
            {
                // The figure is transformed by User2WorldMatrix before it joins the layout's
                // entities.
                rw.Entity.Transformby(doc.User2WorldMatrix);
                doc.ActionLayout.Entities.AddItem(rw.Entity);
                doc.ActionDrawFigure(rw.Entity);
                return (PointClass)rw.Entity;
            }
            doc.Prompt(null);
            return null;
        }
        /// <summary>
        /// 绘制断点PointClass，点击后不退出，直到回车或空格
        /// </summary>
        public static bool CmdContinuePointClass(string blockName, string text, vdDocument doc, double textHeight, double size)
        {
            MiviTro.Actions.StatusCode res = MiviTro.Actions.StatusCode.Done;
            doc.Prompt("请选择插入点:");
            ActionPointClass rw = new ActionPointClass(blockName, text, doc.ActiveLayOut, doc.CCS_CursorPos(), textHeight, size);
            doc.ActionAdd(rw);
            res = rw.WaitToFinish();
            doc.Prompt(null);
            // Each committed pick starts a new action with a new PointClass, so every point is a
            // separate entity. The loop ends on the first status other than Done.
            while (res == MiviTro.Actions.StatusCode.Done)
            {
                rw.Entity.Transformby(doc.User2WorldMatrix);
                doc.ActionLayout.Entities.AddItem(rw.Entity);
                rw.Entity.Invalidate();
                doc.ActionDrawFigure(rw.Entity);

                doc.Prompt("请选择插入点:");
                rw = new ActionPointClass(blockName, text, doc.ActiveLayOut, doc.CCS_CursorPos(), textHeight, size);
                doc.ActionAdd(rw);
                res = rw.WaitToFinish();
                doc.Prompt(null);
            }
            doc.Prompt(null);
            // Returns true even when no point was placed.
            return true;
        }

    }
}
