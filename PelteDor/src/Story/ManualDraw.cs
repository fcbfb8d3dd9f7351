/*
 * Creates drawing entities, one per call, and places them in the active layout of the control held
 * since construction. Each Insert method runs the same sequence: build the entity, label it, add
 * it to the layout's entities, pass it the active document through SetUnRegisterDocument, run
 * InitializeProperties and setDocumentDefaults, label it again, and return it for the caller to
 * finish.
 */
using MiviTro.Professional.Control;
using MiviTro.Geometry;
using C1.Win.C1FlexGrid;
using System.Windows.Forms;
using static CGCLDataService.GCLDataSet;

namespace PelteDor.Story
{
    /// <summary>
    /// Adds annotation entities to the active layout of the given MiviTro control. Every entity
    /// gets the label "otheradd", which distinguishes manually added items.
    /// </summary>
    public class ManualDraw
    {
        /// <summary>
        /// Control supplied by the constructor. Every Insert reads its active document and layout
        /// when called, so a null control makes each call throw NullReferenceException.
        /// </summary>
        MiviTroBaseControl vDraw = null;
        public ManualDraw(MiviTroBaseControl vdraw)
        {
            vDraw = vdraw;
        }

        public CFigureBase.PointClass InsertPoint()
        {
            CFigureBase.PointClass pPoint = new CFigureBase.PointClass();
            pPoint.Label = "otheradd";
            vDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(pPoint);
            pPoint.SetUnRegisterDocument(vDraw.ActiveDocument);
            pPoint.InitializeProperties();
            pPoint.setDocumentDefaults();
            // The label is written again after the initialization calls, so the returned point
            // carries it whatever those calls set.
            pPoint.Label = "otheradd";
            return pPoint;

        }

        /// <summary>
        /// Builds the same BaseLine entity as InsertBaseLine, step for step.
        /// </summary>
        public CFigureBase.BaseLine InsertLg()
        {
            CFigureBase.BaseLine pPoint = new CFigureBase.BaseLine();
            pPoint.Label = "otheradd";
            vDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(pPoint);
            pPoint.SetUnRegisterDocument(vDraw.ActiveDocument);
            pPoint.InitializeProperties();
            pPoint.setDocumentDefaults();
            pPoint.Label = "otheradd";
            return pPoint;
        }

        public CFigureBase.BaseLine InsertBaseLine()
        {
            CFigureBase.BaseLine baseLine = new CFigureBase.BaseLine();
            baseLine.Label = "otheradd";
            vDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(baseLine);
            baseLine.SetUnRegisterDocument(vDraw.ActiveDocument);
            baseLine.InitializeProperties();
            baseLine.setDocumentDefaults();
            baseLine.Label = "otheradd";
            return baseLine;
        }

        /// <summary>
        /// Same sequence as InsertPoint, producing a Bridge.
        /// </summary>
        public CFigureBase.Bridge InsertBridge()
        {
            CFigureBase.Bridge pPoint = new CFigureBase.Bridge();
            pPoint.Label = "otheradd";
            vDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(pPoint);
            pPoint.SetUnRegisterDocument(vDraw.ActiveDocument);
            pPoint.InitializeProperties();
            pPoint.setDocumentDefaults();
            pPoint.Label = "otheradd";
            return pPoint;
        }

        /// <summary>
        /// Same sequence, producing a CLine.
        /// </summary>
        public CFigureBase.CLine InsertCLine()
        {
            CFigureBase.CLine baseLine = new CFigureBase.CLine();
            baseLine.Label = "otheradd";
            vDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(baseLine);
            baseLine.SetUnRegisterDocument(vDraw.ActiveDocument);
            baseLine.InitializeProperties();
            baseLine.setDocumentDefaults();
            baseLine.Label = "otheradd";
            return baseLine;
        }
    }
}
