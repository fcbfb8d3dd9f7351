/*
 * Creates styled point and line figures from component data rows and, when the current operation
 * is a component group, attaches the group's secondary components to the figure just drawn.
 * DrawBaseLine and DrawPointClass check the current row, call the Insert methods to create and
 * style the figure, then pass it to AddGroupItem. AddGroupItem reads the group's ordered property
 * rows, inserts point components at the host's points, and records line components as LineItem
 * entries in the host's AttachedGJS. UpdateGroupRedrawEvent applies an edited group definition
 * again to every figure that already carries that group ID. The field m_ylLength is filled by
 * CalPDXYLLength before the per-item loops and is read by GetYlLen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiviTro.Professional.Control;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using CFigureBase;
using MiviTro.Geometry;
using System.Windows.Forms;
using CGCLDataService;
using static CGCLDataService.GCLDataSet;
using MiviTro.Professional.vdCollections;
using MiviTro.Generics;

namespace PelteDor.Story
{
    public partial class ManualDrawEntity
    {
        /// <summary>
        /// Supplies the current row and group, the story heights, the block path, the text height
        /// and the system number used to stamp every inserted figure.
        /// </summary>
        CommonControl commonControl;
        /// <summary>
        /// Creates the bare PointClass and BaseLine figures that the Insert methods then fill in.
        /// </summary>
        ManualDraw manualDraw ;
        CompProperty compProperty = null;
        MiviTroBaseControl vDraw = null;

        /// <summary>
        /// Reserve length returned when a group item's YLLength reads "自动计算" (auto calculate) and
        /// its code starts with A02002. CalPDXYLLength sets it from the group's main row before the
        /// items are processed, so it holds the value from the last group handled.
        /// </summary>
        private string m_ylLength = "0";

        public ManualDrawEntity(MiviTroBaseControl vdraw, CommonControl cControl)
        {
            vDraw = vdraw;
            compProperty = new CompProperty(vdraw);
            manualDraw = new ManualDraw(vdraw);
            commonControl = cControl;
        }

        /// <summary>
        /// Current component row as held by the CommonControl; DrawBaseLine and DrawPointClass
        /// check it for null before drawing.
        /// </summary>
        public UBaseDataRow CurRow
        {
            get
            {
                return commonControl.CurBaseRow;
            }
        }

        /// <summary>
        /// Private, but the nested DrawBridge class can read it and uses it to look up the group's
        /// property rows.
        /// </summary>
        private UCompGroupRow CurGroupRow
        {
            get
            {
                return commonControl.CurGroupRow;
            }
        }

        public bool IsGroup
        {
            get { return commonControl.CurOperateIsGroup; }
        }

        #region 申明对象
        /// <summary>
        /// Creates a point figure for baseRow at pt. Layer and color come from the row, both radii
        /// from its ppSize value, the block file from BlockPath plus the template's block name plus
        /// ".vdf", and the label from the row name. Nums starts at "1"; group drawing overwrites it
        /// afterwards and calls Update again.
        /// </summary>
        public PointClass InsertPoint(gPoint pt, UBaseDataRow baseRow)
        {
            PointClass curSPt = manualDraw.InsertPoint();
            compProperty.SetLayerColor(curSPt, baseRow);
            string blockPath = commonControl.BlockPath;
            double size = compProperty.GetUCompSize(baseRow, "ppSize");
            curSPt.XDRadius = size;
            curSPt.Radius = size;
            curSPt.Origin = pt;
            curSPt.BlockPath = blockPath + baseRow.CompTemplateRow.BlockName.ToString() + ".vdf";
            curSPt.TextString = baseRow.Name.ToString();
            curSPt.TextHeight = commonControl.TextHeight;
            curSPt.TypeID = baseRow.ID.ToString();
            curSPt.Nums = "1";
            curSPt.SysNo = commonControl.SysNo;
            curSPt.Update();
            return curSPt;
        }

        /// <summary>
        /// Creates a line from gps with no component styling, type ID or label.
        /// </summary>
        public BaseLine InsertInitBaseLine(gPoints gps)
        {
            BaseLine curLine = manualDraw.InsertBaseLine();
            curLine.VertexList.AddRange(gps);
            curLine.Update();
            return curLine;
        }

        /// <summary>
        /// Line counterpart of InsertPoint(gPoint, UBaseDataRow): styling, type ID, label and pen
        /// width (the row's PenWidth property) come from baseRow, and Nums starts at "1".
        /// </summary>
        public BaseLine InsertBaseLine(gPoints gps, UBaseDataRow baseRow)
        {
            BaseLine curLine = manualDraw.InsertBaseLine();
            compProperty.SetLayerColor(curLine, baseRow);
            curLine.VertexList.AddRange(gps);
            curLine.TypeID = baseRow.ID.ToString();
            curLine.Nums = "1";
            curLine.SysNo = commonControl.SysNo;
            curLine.Text = baseRow.Name.ToString();
            curLine.TextHeight = commonControl.TextHeight;

            curLine.PenWidth = compProperty.GetUCompPenWidth(baseRow, "PenWidth");
            curLine.Update();
            return curLine;
        }

        /// <summary>
        /// Same as InsertPoint(gPoint, UBaseDataRow), using commonControl.CurBaseRow as the row.
        /// That row must not be null, because its members are read directly.
        /// </summary>
        public PointClass InsertPoint(gPoint pt)
        {
            PointClass curSPt = manualDraw.InsertPoint();
            compProperty.SetLayerColor(curSPt, commonControl.CurBaseRow);
            string blockPath = commonControl.BlockPath;
            double size = compProperty.GetUCompSize(commonControl.CurBaseRow, "ppSize");
            curSPt.XDRadius = size;
            curSPt.Radius = size;
            curSPt.Origin = pt;
            curSPt.BlockPath = blockPath + commonControl.CurBaseRow.CompTemplateRow.BlockName.ToString() + ".vdf";
            curSPt.TextString = commonControl.CurBaseRow.Name.ToString();
            curSPt.TextHeight = commonControl.TextHeight;
            curSPt.TypeID = commonControl.CurBaseRow.ID.ToString();
            curSPt.Nums = "1";
            curSPt.SysNo = commonControl.SysNo;
            curSPt.Update();
            return curSPt;
        }

        /// <summary>
        /// Same as InsertBaseLine(gPoints, UBaseDataRow), using the current base row;
        /// DrawBridge.PointBridge draws through this overload.
        /// </summary>
        public BaseLine InsertBaseLine(gPoints gps)
        {
            BaseLine curLine = manualDraw.InsertBaseLine();
            compProperty.SetLayerColor(curLine, commonControl.CurBaseRow);
            curLine.VertexList.AddRange(gps);
            curLine.TypeID = commonControl.CurBaseRow.ID.ToString();
            curLine.Nums = "1";
            curLine.SysNo = commonControl.SysNo;
            curLine.Text = commonControl.CurBaseRow.Name.ToString();
            curLine.TextHeight = commonControl.TextHeight;

            curLine.PenWidth = compProperty.GetUCompPenWidth(commonControl.CurBaseRow, "PenWidth");
            curLine.Update();
            return curLine;
        }

        /// <summary>
        /// 绘制线型构件
        /// </summary>
        /// <param name="gps"></param>
        /// <returns></returns>
        public BaseLine DrawBaseLine(gPoints gps)
        {
            // shapeType 1 marks a point component, so a missing row or a point row is refused with
            // a message and null is returned.
            if (CurRow == null||CurRow.CompTemplateRow.shapeType==1)
            {
                MessageBox.Show("请选择线型构件！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return null;
            }
            BaseLine curLine = InsertBaseLine(gps, CurRow);

            // In group mode the line takes the group's main quantity (the first property row's
            // AMount, or "1" when that is null). This must happen before AddGroupItem, which reads
            // Nums back as mainNum for items set to "主构件数量".
            if (IsGroup)
            {
                curLine.Nums = GetGroupMainCompNumb(CurGroupRow);
                curLine.GroupID = CurGroupRow.ID.ToString();
                AddGroupItem(curLine, CurGroupRow);
            }
            return curLine;
        }

        /// <summary>
        /// 绘制点型构件
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public PointClass DrawPointClass(gPoint pt)
        {
            // shapeType 2 marks a line component, so the point draw refuses it and returns null
            // after the message.
            if (CurRow == null || CurRow.CompTemplateRow.shapeType == 2)
            {
                MessageBox.Show("请选择点型构件！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return null;
            }
            PointClass curSPoint = InsertPoint(pt, CurRow);

            // Same group handling as in DrawBaseLine: Nums must be set before AddGroupItem reads
            // it.
            if (IsGroup)
            {
                curSPoint.Nums = GetGroupMainCompNumb(CurGroupRow);
                curSPoint.GroupID = CurGroupRow.ID.ToString();
                AddGroupItem(curSPoint, CurGroupRow);
            }
            return curSPoint;
        }

        /// <summary>
        /// 在绘制之后添加组构件
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="CurGroupRow"></param>
        public void AddGroupItem(object obj, UCompGroupRow CurGroupRow)
        {
            if (obj == null)
                return;
            // Property rows of the group, sorted by ordID. Row 0 is the main component (the figure
            // already drawn) and the loop below starts at index 1, so a group with only its main
            // row adds nothing. The parameter CurGroupRow hides the property of the same name.
            UCompGroupPropertyRow[] gpRow = (UCompGroupPropertyRow[])((GCLDataSet)CurGroupRow.Table.DataSet).UCompGroupProperty.Select("GroupID=" + CurGroupRow.ID.ToString(), "ordID");
            if (gpRow.Length == 0)
                return;

            vdArray<XDItem> xdItems = null;
            // Host kind: 1 for a point, 2 for a line, 3 for a line whose IsVecPipe is set. Any
            // other object leaves 0 and the method returns.
            int items = 0;//0=none,1=point,2=Line,3=vecLine
            string startHeight = "";
            string mainNum = "1";
            string mainHeight = "0";
            string z_s = "0";
            string z_e = "0";
            PointClass newPoint = null;
            if (obj is PointClass)
            {
                xdItems = ((PointClass)obj).AttachedGJS;
                items = 1;
            }
            else if (obj is BaseLine)
            {
                // For a line host, the first and last vertex heights are kept; line items under a
                // type-3 host use them in place of their own heights.
                z_s = ((BaseLine)obj).VertexList[0].z.ToString();
                z_e = ((BaseLine)obj).VertexList.Last().z.ToString();
                xdItems = ((BaseLine)obj).AttachedGJS;
                if (((BaseLine)obj).IsVecPipe)
                    items = 3;
                else
                    items = 2;
            }

            if (xdItems == null)
                return;
            if (items == 0)
                return;

            // The reserve length is computed from the main row before the loop, so GetYlLen can
            // return it for auto-calculated items. Outside group mode m_ylLength keeps its
            // previous value.
            if (IsGroup)
            {
                m_ylLength = CalPDXYLLength(gpRow[0].UBaseDataRow);
            }

            gPoint startPoint = null;
            gPoint endPoint = null;
            if (obj is PointClass)
            {
                startPoint = new gPoint(((PointClass)obj).Origin);
                startHeight = ((PointClass)obj).SysNo;
                // For a point host, "自动计算" heights resolve to the origin's z; for a line host they
                // resolve to the last vertex's z, set in the branch below.
                mainHeight = ((PointClass)obj).Origin.z.ToString();
                mainNum = ((PointClass)obj).Nums;
            }
            else if (obj is BaseLine)
            {
                startPoint = new gPoint(((BaseLine)obj).VertexList[0]);
                endPoint = new gPoint(((BaseLine)obj).VertexList.Last());
                startHeight = ((BaseLine)obj).SysNo;
                mainNum = ((BaseLine)obj).Nums;
                mainHeight = ((BaseLine)obj).VertexList.Last().z.ToString();
            }

            for (int i = 1; i < gpRow.Length; i++)
            {
                UCompGroupPropertyRow grow = gpRow[i];
                // Members whose Selected flag is off are skipped.
                if (!grow.Selected)
                    continue;

                int compID = grow.CompID;

                UBaseDataRow baseRow = grow.UBaseDataRow;
                // Null columns fall back to defaults before the text is resolved: quantity "1",
                // heights "0", reserve length "0", and empty repeat and placement options.
                string num = grow.IsAMountNull() ? "1" : grow.AMount.ToString();
                string startH = grow.IsHeightNull() ? "0" : grow.Height.ToString();
                string endH = grow.IsEndHeightNull() ? "0" : grow.EndHeight.ToString();
                string ylen = grow.IsYLLengthNull() ? "0" : grow.YLLength.ToString();
                string repeatC = grow.IsRepeatCNull() ? "" : grow.RepeatC.ToString();
                string AddStyle = grow.IsAddStyleNull() ? "" : grow.AddStyle.ToString();

                // Each stored text is turned into a number string or a code; for example AddStyle
                // "起点布置" becomes "2" and RepeatC "自动剔除" becomes "1". ylen depends on m_ylLength
                // having been set above.
                num = GetNumValue(num, mainNum);
                startH = GetHeightValue(startH, mainHeight);
                endH = GetHeightValue(endH, mainHeight);
                ylen = GetYlLen(ylen,baseRow.Code.ToString());
                AddStyle = GetAddStyleValue(AddStyle);
                repeatC = GetRepeatDeal(repeatC);

                int shapType = baseRow.CompTemplateRow.shapeType;
                // Point host: a point member is inserted at the host's origin, raised to startH. A
                // line member is only recorded as a LineItem in the host's AttachedGJS and is not
                // drawn.
                if (items == 1)
                {
                    if (shapType == 1)
                    {
                        if (startPoint != null)
                        {
                            startPoint.z = double.Parse(startH);
                            newPoint = InsertPoint(startPoint, baseRow);
                            newPoint.Nums = num;
                            newPoint.Update();
                        }
                    }
                    else if (shapType == 2)
                    {
                        LineItem xditem = new LineItem();
                        xditem.TypeID = compID.ToString();
                        xditem.Z_StartPT = startH;
                        xditem.Z_EndPT = endH;
                        xditem.Num = num;
                       
                        xditem.m_YLLength = ylen;
                        xdItems.AddItem(xditem);
                    }
                }
                else if (items == 2 || items == 3)
                {
                    // Line host: point members are placed by AddStyle, "1" at both ends, "2" at
                    // the start, "3" at the end; any other value places nothing. Both ends use
                    // startH as their z, and EndHeight is not used for points. With repeatC "1" a
                    // point is skipped when CheckExistComp finds the same component already there.
                    if (shapType == 1)
                    {
                        if (AddStyle == "1")
                        {
                            if (repeatC == "1")
                            {
                                startPoint.z = double.Parse(startH);
                                if (!CheckExistComp(startPoint, baseRow))
                                {
                                    newPoint = InsertPoint(startPoint, baseRow);
                                    newPoint.Nums = num;
                                    newPoint.Update();
                                }
                              
                                endPoint.z = double.Parse(startH);
                                if (!CheckExistComp(endPoint, baseRow))
                                {
                                    newPoint = InsertPoint(endPoint, baseRow);
                                    newPoint.Nums = num;
                                    newPoint.Update();
                                }
                            }
                            else
                            {
                                // Without duplicate removal both end points are inserted even when
                                // points of that component already sit there.
                                startPoint.z = double.Parse(startH);
                                newPoint = InsertPoint(startPoint, baseRow);
                                newPoint.Nums = num;
                                newPoint.Update();
                                endPoint.z = double.Parse(startH);
                                newPoint = InsertPoint(endPoint, baseRow);
                                newPoint.Nums = num;
                                newPoint.Update();
                            }
                        }
                        else if (AddStyle == "2")
                        {
                            if (repeatC == "1")
                            {
                                startPoint.z = double.Parse(startH);
                                if (!CheckExistComp(startPoint, baseRow))
                                {
                                    newPoint = InsertPoint(startPoint, baseRow);
                                    newPoint.Nums = num;
                                    newPoint.Update();
                                }
                            }
                            else
                            {
                                startPoint.z = double.Parse(startH);
                                newPoint = InsertPoint(startPoint, baseRow);
                                newPoint.Nums = num;
                                newPoint.Update();
                            }
                        }
                        else if (AddStyle == "3")
                        {
                            if (repeatC == "1")
                            {

                                endPoint.z = double.Parse(startH);
                                if (!CheckExistComp(endPoint, baseRow))
                                {
                                    newPoint = InsertPoint(endPoint, baseRow);
                                    newPoint.Nums = num;
                                    newPoint.Update();
                                }
                            }
                            else
                            {
                                endPoint.z = double.Parse(startH);
                                newPoint = InsertPoint(endPoint, baseRow);
                                newPoint.Nums = num;
                                newPoint.Update();
                            }
                        }
                    }
                    else if (shapType == 2)
                    {
                        // Line members become LineItem entries. Under a type-3 host the item's
                        // heights are replaced by the host's own start and end vertex heights; for
                        // example, a host running from z 2.8 to 3.0 gives Z_StartPT "2.8" and
                        // Z_EndPT "3".
                        LineItem xditem = new LineItem();
                        xditem.TypeID = compID.ToString();
                        xditem.Z_StartPT = startH;
                        xditem.Z_EndPT = endH;
                        xditem.Num = num;
                        
                        xditem.m_YLLength = ylen;
                        if (items == 3)
                        {
                            xditem.Z_StartPT = z_s;
                            xditem.Z_EndPT = z_e;
                        }
                        xdItems.AddItem(xditem);
                    }
                }
            }

        }
        /// <summary>
        /// Rebuilds the attached item list of every figure in groupId from pRows and restyles those
        /// figures to the main row pRows[0]. Does nothing when pRows is empty or no figure carries
        /// the ID.
        /// </summary>
        public void UpdateGroupRedrawEvent(string groupId, UCompGroupPropertyRow[] pRows)
        {
            // mainheight stays "0", so any height set to "自动计算" resolves to "0" here, whereas in
            // AddGroupItem it follows the host figure.
            string mainheight = "0"; string startH = "0", endH = "0";

            if (pRows.Length == 0)
                return;
            vdSelection ss = FindAllGroupByID(groupId);
            if (ss.Count == 0)
                return;
            // One list is built here and the same instance is assigned to every figure of the
            // group below.
            vdArray<XDItem> xDItems = new vdArray<XDItem>();
            //主构件
            UBaseDataRow mainRow = null;
            mainRow = pRows[0].UBaseDataRow;
            int mainType = mainRow.CompTemplateRow.shapeType;
            // A null AMount is treated as "1", as in AddGroupItem.
            string mainNum = pRows[0].IsAMountNull() ? "1" : pRows[0].AMount;
            m_ylLength = CalPDXYLLength(pRows[0].UBaseDataRow);
            for (int i = 1; i < pRows.Length; i++)
            {
                UCompGroupPropertyRow grow = pRows[i];

                int compID = grow.CompID;
                UBaseDataRow baseRow = grow.UBaseDataRow;
                int type = baseRow.CompTemplateRow.shapeType;
                // Point members are dropped whether the main component is a point or a line, so
                // only line members become LineItems. The Selected flag is not read here.
                if ((mainType == 1 && type == 1) || (mainType == 2 && type == 1))//种情况不予考虑
                {
                    continue;
                }
                string num = grow.IsAMountNull() ? "1" : grow.AMount.ToString();
                startH = grow.IsHeightNull() ? "0" : grow.Height.ToString();
                endH = grow.IsEndHeightNull() ? "0" : grow.EndHeight.ToString();
                string ylen = grow.IsYLLengthNull() ? "0" : grow.YLLength.ToString();
                string repeatH = grow.IsRepeatCNull() ? "" : grow.RepeatC.ToString();
                string addStyle = grow.IsAddStyleNull() ? "" : grow.AddStyle.ToString();

                num = GetNumValue(num, mainNum);
                startH = GetHeightValue(startH, mainheight);
                endH = GetHeightValue(endH, mainheight);
                ylen = GetYlLen(ylen, baseRow.Code.ToString());
                addStyle = GetAddStyleValue(addStyle);
                repeatH = GetRepeatDeal(repeatH);

                LineItem xditem = new LineItem();
                xditem.TypeID = compID.ToString();
                xditem.Z_StartPT = startH;
                xditem.Z_EndPT = endH;
                xditem.Num = num;
                xditem.m_YLLength = ylen;
                xDItems.AddItem(xditem);

            }
            // Each figure is restyled from the main row. Lines get its ID, name, ppLineWidth pen
            // width and quantity; points get its ID, a block file under
            // WelmeDex.GGlobal.BlockPath, its name and its quantity.
            foreach (vdFigure fig in ss)
            {
                if (mainRow != null)
                {
                    compProperty.SetLayerColor(fig, mainRow);
                    if (fig is BaseLine)
                    {
                        ((BaseLine)fig).TypeID = mainRow.ID.ToString();
                        ((BaseLine)fig).Text = mainRow.Name.ToString();
                        ((BaseLine)fig).PenWidth = compProperty.GetUCompPenWidth(mainRow, "ppLineWidth");
                        ((BaseLine)fig).Nums = mainNum;
                    }
                    else if (fig is PointClass)
                    {
                        ((PointClass)fig).TypeID = mainRow.ID.ToString();
                        ((PointClass)fig).BlockPath = WelmeDex.GGlobal.BlockPath + mainRow.CompTemplateRow.BlockName + ".vdf";
                        ((PointClass)fig).TextString = mainRow.Name.ToString();
                        ((PointClass)fig).Nums = mainNum;
                    }
                }
                if (fig is BaseLine)
                    ((BaseLine)fig).AttachedGJS = xDItems;
                else if (fig is PointClass)
                    ((PointClass)fig).AttachedGJS = xDItems;
            }

            // One redraw after all figures are updated makes the changes visible.
            vDraw.ActiveDocument.Redraw(true);

        }

        /// <summary>
        /// 查询所有该组构件
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        private vdSelection FindAllGroupByID(string groupId)
        {
            // Figures other than BaseLine and PointClass are skipped.
            vdSelection sel = new vdSelection();
            // A figure is collected only if its GroupID equals groupId. An empty GroupID is never
            // collected, so an empty groupId selects nothing.
            foreach (vdFigure fig in vDraw.ActiveDocument.ActionLayout.Entities)
            {
                if (fig is BaseLine)
                {
                    if (((BaseLine)fig).GroupID == "" || ((BaseLine)fig).GroupID != groupId)
                        continue;
                }
                else if (fig is PointClass)
                {
                    if (((PointClass)fig).GroupID == "" || ((PointClass)fig).GroupID != groupId)
                        continue;
                }
                else
                    continue;
                // Nochecking adds without a duplicate test; the entity loop visits each figure
                // once.
                sel.AddItem(fig, true, vdSelection.AddItemCheck.Nochecking);
            }
            return sel;
        }
        /// <summary>
        /// Resolves a stored height. Numeric text is returned reformatted through double (e.g.
        /// "3.50" → "3.5"). "本层顶" (top of story) gives the story end height, "本层底" (bottom of
        /// story) and "层高" (story height) both give the story start height, "自动计算" gives
        /// mainheight, and any other text gives "0".
        /// </summary>
        private string GetHeightValue(string height, string mainheight)
        {
            string endHeight = "0";
            double h = 0;
            if (double.TryParse(height, out h))
            {
                return h.ToString();
            }
            else
            {
                switch (height)
                {
                    case "本层顶":
                        endHeight = commonControl.EndStoryHeight;
                        break;
                    case "本层底":
                        endHeight = commonControl.StartStoryHeight;
                        break;
                    case "层高":
                        endHeight = commonControl.StartStoryHeight;
                        break;
                    case "自动计算":
                        endHeight = mainheight;
                        break;
                    default:
                        endHeight = "0";
                        break;
                }
            }
            return endHeight;
        }

        /// <summary>
        /// 未用到
        /// </summary>
        /// <param name="height"></param>
        /// <param name="mainheight"></param>
        /// <returns></returns>
        private string GetEndHeightValue(string height, string mainheight)
        {
            // Same mapping as GetHeightValue with the cases in a different order, so every input
            // gives the same result as there.
            string endHeight = "0";
            double h = 0;
            if (double.TryParse(height, out h))
            {
                return h.ToString();
            }
            else
            {
                switch (height)
                {
                    case "本层顶":
                        endHeight = commonControl.EndStoryHeight;
                        break;
                    case "本层底":
                        endHeight = commonControl.StartStoryHeight;
                        break;
                    case "自动计算":
                        endHeight = mainheight;
                        break;
                    case "层高":
                        endHeight = commonControl.StartStoryHeight;
                        break;
                    default:
                        endHeight = "0";
                        break;
                }
            }
            return endHeight;
        }

        /// <summary>
        /// Integer text is normalized through int (e.g. "02" → "2"). "主构件数量" (main component
        /// quantity) returns mainnum. Any other text, including decimals such as "1.5", gives "1".
        /// </summary>
        private string GetNumValue(string num, string mainnum)
        {
            string nums = "0";
            int n = 0;
            if (int.TryParse(num, out n))
            {
                return n.ToString();
            }
            else
            {
                switch (num)
                {
                    case "主构件数量":
                        nums = mainnum;
                        break;
                    default:
                        nums = "1";
                        break;
                }
            }
            return nums;
        }
        /// <summary>
        /// Numeric reserve lengths are normalized through double; every non-numeric value, "自动计算"
        /// included, yields "0".
        /// </summary>
        private string GetYlLen(string yllen)
        {
            string ylLength = "0";
            double l = 0;
            if (double.TryParse(yllen, out l))
                return l.ToString();
            else
            {
                switch (yllen)
                {
                    case "自动计算":
                        ylLength = "0";
                        break;
                    default:
                        ylLength = "0";
                        break;
                }
            }
            return ylLength;
        }

        /// <summary>
        /// Numeric text is used for any code. Otherwise only codes starting with A02002 map "自动计算"
        /// to m_ylLength; for example, a main spec of "200*100" makes it "300". Other codes fall
        /// through to the one-argument overload.
        /// </summary>
        private string GetYlLen(string yllen,string compCode )
        {
            string ylLength = "0";
            double l = 0;
            if (double.TryParse(yllen, out l))
                return l.ToString();
            else
            {
                if (compCode.StartsWith("A02002"))
                {
                    switch (yllen)
                    {
                        case "自动计算":
                            ylLength = m_ylLength;
                            break;
                        default:
                            ylLength = "0";
                            break;
                    }
                }
                else
                {
                    return GetYlLen(yllen);
                }
            }
            return ylLength;
        }

        /// <summary>
        /// Maps the placement text to the code AddGroupItem tests: "端点布置" (both ends) → "1", "起点布置"
        /// (start) → "2", "终点布置" (end) → "3". Unknown text gives "", which places no point.
        /// </summary>
        private string GetAddStyleValue(string addStyle)
        {
            string style = "";
            switch (addStyle)
            {
                case "端点布置":
                    style = "1";
                    break;
                case "起点布置":
                    style = "2";
                    break;
                case "终点布置":
                    style = "3";
                    break;
                default:
                    style = "";
                    break;
            }
            return style;
        }

        /// <summary>
        /// Duplicate handling: "自动剔除" (auto remove) → "1", which turns on the CheckExistComp test;
        /// "不处理" (no handling) → "2"; anything else → "".
        /// </summary>
        private string GetRepeatDeal(string repeat)
        {
            string repeatDeal = "";
            switch (repeat)
            {
                case "自动剔除":
                    repeatDeal = "1";
                    break;
                case "不处理":
                    repeatDeal = "2";
                    break;
            }
            return repeatDeal;
        }

        /// <summary>
        /// 是否已存在构件
        /// </summary>
        /// <param name="point"></param>
        /// <param name="baseRow"></param>
        /// <returns></returns>
        private bool CheckExistComp(gPoint point, UBaseDataRow baseRow)
        {
            // A named temporary selection holds the hit test. The finally block removes it on
            // every path, including after an exception.
            vdSelection sel = vDraw.ActiveDocument.Selections.Add("tmpSel");
            try
            {
                // The search window is a square of side 2*size around the point in plan; for
                // example, size 0.5 at (10,10) spans 9.5 to 10.5 on both axes. A crossing
                // selection also picks up figures that only touch it.
                double size = compProperty.GetUCompSize(baseRow, "ppSize");
                gPoints tmppts = new gPoints();
                tmppts.Add(point - new gPoint(size,size,0));
                tmppts.Add(point - new gPoint(size, 0 - size, 0));
                tmppts.Add(point - new gPoint(0 - size, 0 - size, 0));
                tmppts.Add(point - new gPoint(0 - size, size, 0));
                sel.Select(MiviTro.Render.RenderSelect.SelectingMode.CrossingWindowPolygon, tmppts);
                foreach (vdFigure fig in sel)
                {
                    if (fig is CFigureBase.PointClass)
                    {
                        // A hit counts only if it is a point of the same component row and its
                        // origin lies within 2*size in 3D, so a point at the same plan spot but
                        // more than 2*size higher or lower does not count.
                        if (((PointClass)fig).TypeID == baseRow.ID.ToString()
                            && point.Distance3D(((PointClass)fig).Origin) <= size*2)
                            return true;
                    }
                }
                return false;
            }
            catch
            {
                // Any failure reports no match, so the caller goes on to insert the point.
                return false;
            }
            finally
            {
                vDraw.ActiveDocument.Selections.RemoveItem(sel);
            }
        }

        /// <summary>
        /// 获取数量
        /// </summary>
        /// <param name="groupRow"></param>
        /// <returns></returns>
        private string GetGroupMainCompNumb(UCompGroupRow groupRow)
        {
            // Filters by groupRow.ID but reaches the data set through the CurGroupRow property, so
            // both must belong to the same data set. Returns the first row's AMount by ordID, or
            // "1" when there is no row or AMount is null.
            UCompGroupPropertyRow[] gpRow = (UCompGroupPropertyRow[])((GCLDataSet)CurGroupRow.Table.DataSet).UCompGroupProperty.Select("GroupID=" + groupRow.ID.ToString(), "ordID");
            if (gpRow.Length > 0)
            {
                UCompGroupPropertyRow r = gpRow[0];
                if (r != null && !r.IsAMountNull())
                    return r.AMount;
                else
                    return "1";
            }
            else
                return "1";
        }

        /// <summary>
        /// 计算桥架预留长度
        /// </summary>
        /// <returns></returns>
        private string CalPDXYLLength(UBaseDataRow baseRow)
        {
            // Only rows whose Code starts with A02001 produce a length. Their ppSpec is split on
            // '*' and the first two parts are summed: "200*100" → "300" and "200*100*50" → "300".
            // A spec with fewer than two parts or a non-numeric part yields "0".
            string ylLen = "0";
            if (baseRow == null)
                return ylLen;
            if (!baseRow.Code.StartsWith("A02001"))
                return ylLen;
            string spec =compProperty.GetUCompSpec(baseRow,"ppSpec");
            string[] specs=spec.Split(new char[] { '*' });
            double l=0;
            if (specs.Length >= 2)
            {
                try
                {
                    l = double.Parse(specs[0]) + double.Parse(specs[1]);
                }
                catch
                {
                }
            }
            ylLen = l.ToString();
            return ylLen;
        }
        #endregion
    }
}
