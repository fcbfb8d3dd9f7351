/*
 * Places vertical pipe segments one after another. Each ActionVecPipeClass previews a two-vertex
 * BaseLine whose vertices both sit on the cursor in plan and differ only in z when it is built
 * with start and end heights. CmdVecPipeClass runs one action per insertion. After each successful
 * pick it transforms the figure to world coordinates, adds it to the layout and draws it, then
 * starts a new action at the current cursor position, until a pick ends with another status.
 */
namespace CFigureBase
{
    /// <summary>
    /// 立管线
    /// </summary>
    public class ActionVecPipeClass:MiviTro.Professional.Actions.ActionEntity
    {
        /// <summary>
        /// Serves as both preview and result; this same object is added to the document when the
        /// action succeeds.
        /// </summary>
        private BaseLine figure;

        public ActionVecPipeClass(string blockName, string text,MiviTro.Professional.vdPrimaries.vdLayout layout, MiviTro.Geometry.gPoint refpoint,double textHeight,double size) : base(refpoint, layout)
        {
            // The action finishes with a point value.
            this.ValueTypeProp = MiviTro.Actions.BaseAction.valueType.Point;
            figure = new BaseLine();
            figure.SetUnRegisterDocument(layout.Document);
            figure.setDocumentDefaults();
            // Cleared first so the figure holds exactly the two vertices added next, whatever the
            // defaults put in the list.
            figure.VertexList.RemoveAll();
            figure.VertexList.Add(refpoint.Clone() as MiviTro.Geometry.gPoint);
            figure.VertexList.Add(refpoint.Clone() as MiviTro.Geometry.gPoint);
            // Text height comes from the global setting here, while the other constructor uses its
            // textHeight argument.
            figure.TextHeight = WelmeDex.GGlobal.TextHeight;
            figure.ShowLen = WelmeDex.GGlobal.IsShowLen;
            figure.ShowText = WelmeDex.GGlobal.IsShowText;
            figure.Text = text;
        }

        public ActionVecPipeClass(double StartZ,double EndZ,string text, MiviTro.Professional.vdPrimaries.vdLayout layout, MiviTro.Geometry.gPoint refpoint, double textHeight, double size) : base(refpoint, layout)
        {
            this.ValueTypeProp = MiviTro.Actions.BaseAction.valueType.Point;
            figure = new BaseLine();
            figure.SetUnRegisterDocument(layout.Document);
            figure.setDocumentDefaults();
            figure.VertexList.RemoveAll();
            figure.VertexList.Add(refpoint.Clone() as MiviTro.Geometry.gPoint);
            figure.VertexList.Add(refpoint.Clone() as MiviTro.Geometry.gPoint);
            // The heights go only into z, and the plan position stays in x and y, so the segment
            // is vertical: StartZ 0 and EndZ 3 give a segment 3 high.
            figure.VertexList[0].z = StartZ;
            figure.VertexList[1].z = EndZ;
            
            figure.TextHeight = textHeight;
            figure.ShowLen = WelmeDex.GGlobal.IsShowLen;
            figure.ShowText = WelmeDex.GGlobal.IsShowText;
            figure.Text = text;
        }

        public override bool HideRubberLine
        {
            get
            {
                return true;
            }
        }
        protected override void OnMyPositionChanged(MiviTro.Geometry.gPoint newPosition)
        {
            this.ReferencePoint = newPosition;


            // Only x and y follow the cursor, and each vertex keeps its own z, so a segment with
            // different heights stays vertical while it is moved.
            for (int i = 0; i < figure.VertexList.Count;i++)
            {
                MiviTro.Geometry.Vertex I = figure.VertexList[i];
                I.x = newPosition.x;
                I.y = newPosition.y;
                
            }
        }

        public override MiviTro.Professional.vdPrimaries.vdFigure Entity
        {
            get { return figure; }
        }

        /// <summary>
        /// 立管线输入
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="textHeight"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        public static bool CmdVecPipeClass(string blockName, string text, MiviTro.Professional.vdObjects.vdDocument doc, double textHeight, double size)
        {
            MiviTro.Actions.StatusCode sts = MiviTro.Actions.StatusCode.ActionSuccedded;
            doc.Prompt("请选择插入点:");
            var ent = new ActionVecPipeClass(blockName,text,doc.ActiveLayOut, doc.CCS_CursorPos(), textHeight, size);
            doc.ActionAdd(ent);
            sts = ent.WaitToFinish();
            doc.Prompt(null);
            // Ending the loop on any other status keeps every figure placed before it; the command
            // returns true even when nothing was placed.
            while (sts == MiviTro.Actions.StatusCode.ActionSuccedded)
            {
                ent.Entity.Transformby(doc.User2WorldMatrix);
                doc.ActionLayout.Entities.AddItem(ent.Entity);
                ent.Entity.Invalidate();
                doc.ActionDrawFigure(ent.Entity);

                doc.Prompt("请选择插入点:");
                ent = new ActionVecPipeClass(blockName, text, doc.ActiveLayOut, doc.CCS_CursorPos(), textHeight, size);
                doc.ActionAdd(ent);
                sts = ent.WaitToFinish();
                doc.Prompt(null);

            }
            doc.Prompt(null);
            return true;
        }

    }

}
