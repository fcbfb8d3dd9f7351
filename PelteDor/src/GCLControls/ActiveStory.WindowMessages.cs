/*
 * Turns custom window messages sent to the ActiveStory control into drawing and editing commands
 * on its vDraw CAD document. DefWndProc first makes sure a document exists. For each recognized
 * message it cancels the command in progress before starting the next one, so an interactive
 * command is not left running underneath a new one. Line-style drawing commands run only when the
 * current component row is set and its type is 2, and point placement runs only for type 1.
 * Unrecognized messages go to the base handler, and at the end the document's pick size is set to
 * 10, unless the point case returned early. ShowCommandText writes prompt text to the document
 * when one exists.
 */
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using C1.Win.C1FlexGrid;
using WelmeDex;
using CGCLDataService;
using MiviTro.Generics;
using MiviTro.Geometry;
using MiviTro.Professional.ActionUtilities;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdPrimaries;
using CFigureBase;
using CProjectManage;
using PelteDor.Story;
//元件移动、复制、阵列、镜像
using LayerTree = C1.Win.C1FlexGrid.Node;


namespace GCLControls
{
    public partial class ActiveStory : UserControl
    {
        public delegate void PicSelectedChanged(TreeNode node);
        /// <summary>
        /// Explicit values 0 to 3 pin each line kind to a fixed integer, so stored or compared
        /// numbers keep their meaning even if the members are reordered.
        /// </summary>
        private enum DrawLineType
        {
            SquarePige = 0,   //方形管
            CirclePige = 1,   //圆形管
            BridgePige = 2,   //桥架
            CustomPige = 3    //自定义
        }

        protected override void DefWndProc(ref Message m)
        {
            // Ensuring a document here lets every case below use vDraw.ActiveDocument without its
            // own null check.
            if (vDraw.ActiveDocument == null)
                vDraw.EnsureDocument();

            switch (m.Msg)
            {
                // Unchecks the drawing buttons through the "Cancel" key, stops the active command
                // and resets the prompt line.
                case WM_DrawCancel:
                    SetDrawButtonChecked("Cancel");
                    vDraw.ActiveDocument.CommandAction.Cancel();
                    vDraw.ActiveDocument.Prompt("");
                    break;
                // Circle and square single lines share one break-line command. Nothing happens
                // unless a component row is selected and its type is 2.
                case WM_DrawCircleLine:
                case WM_DrawSquareLine:
                    if (CurBaseRow != null && CurCompType == 2)
                    {
                        SetDrawButtonChecked("Line");
                        vDraw.ActiveDocument.CommandAction.Cancel();
                        BaseLine.CmdBreakLine(vDraw.ActiveDocument);
                    }
                    break;
                case WM_DrawContinuePoint:
                    // The current row is reloaded first. If that fails, the method returns at
                    // once, so neither the base handler nor the pick-size reset at the end runs
                    // for this message.
                    if (!ReGetCurBaseRow())
                        return;
                    if (CurBaseRow != null && CurCompType == 1)
                    {
                        SetDrawButtonChecked("Point");
                        // The marker size comes from the row's "ppSize" property. The block file
                        // path is the block folder, then the template's BlockName, then ".vdf".
                        // For example, folder prefix P and BlockName N give "PN.vdf".
                        double size = compProperty.GetUCompSize(CurBaseRow, "ppSize");
                        vDraw.ActiveDocument.CommandAction.Cancel();
                        ActionPointClass.CmdContinuePointClass(m_blockPath + CurCompTemplateRow.BlockName + ".vdf", CurBaseRow.Name, vDraw.ActiveDocument, TextHeight, size);
                    }
                    break;
                case WM_DrawContinueCircleLine:
                    if (CurBaseRow != null && CurCompType == 2)
                    {
                        SetDrawButtonChecked("PLine");
                        vDraw.ActiveDocument.CommandAction.Cancel();
                        BaseLine.CmdContinueLine(vDraw.ActiveDocument);
                    }
                    break;
                case WM_DrawContinueSquareLine:
                    if (CurBaseRow != null && CurCompType == 2)
                    {
                        SetDrawButtonChecked("PLine");
                        vDraw.ActiveDocument.CommandAction.Cancel();
                        // A continuous square line is drawn as a bridge, using the row name, the
                        // text height and the global wire duct width, not the generic line
                        // command.
                        Bridge.CmdContinueBridge(vDraw.ActiveDocument, CurBaseRow.Name.ToString(), TextHeight, GGlobal.WireDuctWidth);
                    }
                    break;
                case WM_DrawContinueLg:
                    if (CurBaseRow != null && CurCompType == 2)
                    {
                        SetDrawButtonChecked("VerticalLine");
                        vDraw.ActiveDocument.CommandAction.Cancel();
                        // This call passes vDraw1's active document, an empty first argument, the
                        // row name and the constants 300 and 30.
                        BaseLine.CmdVecPipe("", CurBaseRow.Name, vDraw1.ActiveDocument, 300d, 30d);
                    }
                    break;
                case WM_DrawContinueArc:
                case WM_DrawContinueSquareArc:
                    if (CurBaseRow != null && CurCompType == 2)
                    {
                        SetDrawButtonChecked("Arc");
                        vDraw.ActiveDocument.CommandAction.Cancel();
                        BaseLine.CmdContinueArc(vDraw.ActiveDocument);
                    }
                    break;
                case WM_DrawPointCircleLine:
                case WM_DrawPointSquareLine:
                    if (CurBaseRow != null && CurCompType == 2)
                    {
                        SetDrawButtonChecked("PointLine");
                        vDraw.ActiveDocument.CommandAction.Cancel();
                        BaseLine.CmdPointLine(vDraw.ActiveDocument);
                    }
                    break;
                case WM_DrawP2CircleLine:
                case WM_DrawP2SquareLine:
                    if (CurBaseRow != null && CurCompType == 2)
                    {
                        SetDrawButtonChecked("P2Line");
                        vDraw.ActiveDocument.CommandAction.Cancel();
                        BaseLine.CmdP2Line(vDraw.ActiveDocument);
                    }
                    break;
                case WM_DrawContinueBridge:
                    if (CurBaseRow != null && CurCompType == 2)
                    {
                        SetDrawButtonChecked("Bridge");
                        vDraw.ActiveDocument.CommandAction.Cancel();
                        // The bridge-layer flag is raised only for the duration of the
                        // CmdContinueLine call and lowered right after it returns, so later
                        // commands see it as false.
                        IsBridgeLayer = true;
                        BaseLine.CmdContinueLine(vDraw.ActiveDocument);
                        IsBridgeLayer = false;
                    }
                    break;
                case WM_DrawContinueFG:
                    if (CurBaseRow != null && CurCompType == 2)
                    {
                        SetDrawButtonChecked("PLine");
                        vDraw.ActiveDocument.CommandAction.Cancel();
                        // The square pipe width is read from the current row through GetFGWidth.
                        // The single and arc variants below use the same width source.
                        CLine.CmdContinueSquaPipe(vDraw.ActiveDocument, CurBaseRow.Name.ToString(), TextHeight, compProperty.GetFGWidth(CurBaseRow));
                    }
                    break;
                case WM_DrawSingleFG:
                    if (CurBaseRow != null && CurCompType == 2)
                    {
                        SetDrawButtonChecked("Line");
                        vDraw.ActiveDocument.CommandAction.Cancel();
                        CLine.CmdBreakSquaPipe(vDraw.ActiveDocument, CurBaseRow.Name.ToString(), TextHeight, compProperty.GetFGWidth(CurBaseRow));
                    }
                    break;
                case WM_DrawContinueArcFG:
                    if (CurBaseRow != null && CurCompType == 2)
                    {
                        SetDrawButtonChecked("Arc");
                        vDraw.ActiveDocument.CommandAction.Cancel();
                        CLine.CmdContinueArc(vDraw.ActiveDocument, CurBaseRow.Name.ToString(), TextHeight, compProperty.GetFGWidth(CurBaseRow));
                    }
                    break;
                // The group variants only stop the active command and start nothing new.
                case WM_DrawCircleLineGroup:
                case WM_DrawSquareLineGroup:
                case WM_DrawContinuePointGroup:
                case WM_DrawContinueCircleLineGroup:
                case WM_DrawContinueSquareLineGroup:
                case WM_DrawContinueLgGroup:
                case WM_DrawContinueArcGroup:
                case WM_DrawContinueSquareArcGroup:
                case WM_DrawPointCircleLineGroup:
                case WM_DrawPointSquareLineGroup:
                    vDraw.ActiveDocument.CommandAction.Cancel();
                    break;
                // Reformats the entities through cadOperate, then redraws with true so the changed
                // entities appear immediately.
                case WM_DrawFormate:
                    vDraw.ActiveDocument.CommandAction.Cancel();
                    cadOperate.FormatEntity();
                    vDraw.ActiveDocument.Redraw(true);
                    break;
                // Layer visibility is changed through activeCommon, then the view is redrawn so
                // the shown and hidden layers update at once.
                case WM_ShowSelLayer:
                    vDraw.ActiveDocument.CommandAction.Cancel();
                    activeCommon.SetLayerVisible();
                    vDraw.ActiveDocument.Redraw(true);
                    break;
                case WM_HidLayer:
                    vDraw.ActiveDocument.CommandAction.Cancel();
                    activeCommon.SetLayerInVisible();
                    vDraw.ActiveDocument.Redraw(true);
                    break;
                // Each edit case stops the active command first, so the edit routine starts from
                // an idle document.
                case WM_MoveEntity:
                    vDraw.ActiveDocument.CommandAction.Cancel();
                    MoveComp();
                    break;
                case WM_CopyEntity:
                    vDraw.ActiveDocument.CommandAction.Cancel();
                    CopyComp();
                    break;
                case WM_DeleteEntity:
                    vDraw.ActiveDocument.CommandAction.Cancel();
                    DelComp();
                    break;
                case WM_Mirror:
                    vDraw.ActiveDocument.CommandAction.Cancel();
                    MirrorComp();
                    break;
                case WM_Array:
                    vDraw.ActiveDocument.CommandAction.Cancel();
                    ArrayComp();
                    break;
                case WM_Rotate:
                    vDraw.ActiveDocument.CommandAction.Cancel();
                    RotateComp();
                    break;
                // Panning is started through cadOperate after the active command is stopped.
                case WM_MovePic:
                    vDraw.ActiveDocument.CommandAction.Cancel();
                    cadOperate.Pan();
                    break;
                // Only messages not matched above reach the base window procedure. Handled
                // messages are consumed here and never passed on.
                default:
                    base.DefWndProc(ref m);
                    break;
            }

            // The document is checked for null again before the pick size is set to 10. This reset
            // runs after every message that reaches this point, handled or not.
            if (vDraw.ActiveDocument != null)
                vDraw.ActiveDocument.ActionLayout.Render.GlobalProperties.PickSize = 10;
        }

        /// <summary>
        /// Shows str on the document's prompt line, and does nothing when no document is active.
        /// </summary>
        private void ShowCommandText(string str)
        {
            if (vDraw.ActiveDocument != null)
                vDraw.ActiveDocument.Prompt(str);
        }
    }
}
