/*
 * Expands a component group onto one drawn main figure, either a point figure or a line figure.
 * AddGroupItem reads the group's property rows and turns their text settings into numeric strings
 * with the Get… helpers, which resolve story keywords against the global story height. For each
 * selected sub-component it either appends a LineItem to the main figure's attached list or places
 * point figures through InsertPoint. On line figures, "automatic removal" first runs
 * CheckExistComp to look for a matching point nearby. The drawing control, the CompProperty helper
 * and the ManualDraw helper are shared by all these steps.
 */
using System.Data;
namespace PelteDor.Story
{
    public class CompGroupOp
    {
        /// <summary>
        /// Uses the global block folder when one is set and otherwise falls back to a fixed local
        /// folder; InsertPoint appends the block name and ".vdf" to it.
        /// </summary>
        private string BlockPath { get { if (WelmeDex.GGlobal.BlockPath == "") return @"D:\DoNet安装算量\bin\Block\"; else return WelmeDex.GGlobal.BlockPath; } }
        /// <summary>
        /// Both helpers are created from the same drawing control in the constructor, so point
        /// creation, sizing and layer colouring all act on the control that CheckExistComp
        /// searches.
        /// </summary>
        CompProperty compProperty = null;
        ManualDraw manualDraw = null;
        private MiviTro.Professional.Control.MiviTroBaseControl vDraw = null;
        public CompGroupOp(MiviTro.Professional.Control.MiviTroBaseControl vdraw)
        {
            vDraw = vdraw;
            compProperty = new CompProperty(vdraw);
            manualDraw = new ManualDraw(vdraw);
        }
        /// <summary>
        /// 起始层高
        /// </summary>
        public string StartStoryHeight
        {
            get { return WelmeDex.GGlobal.StoryHeight.ToString(); }
        }
        /// <summary>
        /// 结束层高
        /// </summary>
        public string EndStoryHeight
        {
            // Top of the current story is its bottom plus the vertical height, e.g. StoryHeight 3
            // and VerticalHeight 2.8 give "5.8".
            get { return (WelmeDex.GGlobal.StoryHeight + WelmeDex.GGlobal.VerticalHeight).ToString(); }
        }
        /// <summary>
        /// For each selected sub-component, point-shaped ones (shapeType 1) become new point
        /// figures in the drawing, and other ones (shapeType 2) become LineItem entries in the main
        /// figure's AttachedGJS. Any other object type, a null AttachedGJS, or a group with no
        /// property rows ends the call without changes.
        /// </summary>
        public void AddGroupItem(object obj, CGCLDataService.GCLDataSet.UCompGroupRow CurGroupRow)
        {
            if (obj == null) return;
            // Property rows of the current group, sorted by ordID; the loop below reads them in
            // this order.
            CGCLDataService.GCLDataSet.UCompGroupPropertyRow[] CompGroupPropertyRow = (CGCLDataService.GCLDataSet.UCompGroupPropertyRow[])(CurGroupRow.Table.DataSet as CGCLDataService.GCLDataSet).UCompGroupProperty.Select("GroupID=" + CurGroupRow.ID.ToString(), "ordID");
            if (CompGroupPropertyRow.Length == 0) return;
            MiviTro.Generics.vdArray<CFigureBase.XDItem> attachedgjs = null;
            //1:点构件  2：线构件
            int comptype = 0;
            string sysnoid = "";
            // Defaults used when the main figure is a point: a count of "1" for "main component
            // quantity" and the point's own z for "auto calculate".
            string xmlnum = "1";
            string mainheight = "0";
            if (obj is CFigureBase.PointClass)
            {
                attachedgjs = ((CFigureBase.PointClass)obj).AttachedGJS; comptype = 1;
            }
            else if (obj is CFigureBase.BaseLine)
            {
                attachedgjs = ((CFigureBase.BaseLine)obj).AttachedGJS; comptype = 2;
            }
            if (attachedgjs == null) return;
            if (comptype == 0) return;
            MiviTro.Geometry.gPoint start = null;
            MiviTro.Geometry.gPoint end = null;
            if (obj is CFigureBase.PointClass)
            {
                start = new MiviTro.Geometry.gPoint(((CFigureBase.PointClass)obj).Origin);
                sysnoid = ((CFigureBase.PointClass)obj).SysNo;
                mainheight = ((CFigureBase.PointClass)obj).Origin.z.ToString();
            }
            else if (obj is CFigureBase.BaseLine)
            {
                // The first and last vertices are copied into new points so that setting z below
                // does not move the line's own vertices.
                start = new MiviTro.Geometry.gPoint(((CFigureBase.BaseLine)obj).VertexList[0]);
                end = new MiviTro.Geometry.gPoint(((CFigureBase.BaseLine)obj).VertexList.Last());
                sysnoid = ((CFigureBase.BaseLine)obj).SysNo;
                xmlnum = ((CFigureBase.BaseLine)obj).Nums;
                // For a line, "auto calculate" heights take the z of the last vertex.
                mainheight = ((CFigureBase.BaseLine)obj).VertexList.Last().z.ToString();
            }
            //处理具体的子件信息
            for (int i = 1; i < CompGroupPropertyRow.Length; i++)
            {
                CGCLDataService.GCLDataSet.UCompGroupPropertyRow tmpRow = CompGroupPropertyRow[i];
                if (!tmpRow.Selected) continue;
                int Compid = tmpRow.CompID;
                CGCLDataService.GCLDataSet.UBaseDataRow BaseRow = tmpRow.UBaseDataRow;
                string Num = tmpRow.IsAMountNull() ? "1" : tmpRow.AMount.ToString();
                string Height = tmpRow.IsHeightNull() ? "0" : tmpRow.Height.ToString();
                string EndHeight = tmpRow.IsEndHeightNull() ? "0" : tmpRow.EndHeight.ToString();
                string YlLength = tmpRow.IsYLLengthNull() ? "0" : tmpRow.YLLength.ToString();
                string Repeat = tmpRow.IsRepeatCNull() ? "" : tmpRow.RepeatC.ToString();
                string AddStyle = tmpRow.IsAddStyleNull() ? "" : tmpRow.AddStyle.ToString();
                // After these calls Num, Height, EndHeight and YlLength hold numeric text, and
                // AddStyle and Repeat hold "1", "2", "3" or "".
                Num = GetNumValue(Num, xmlnum);
                Height = GetHeightValue(Height, mainheight);
                EndHeight = GetEndHeightValue(EndHeight, mainheight);
                YlLength = GetYlLen(YlLength);
                AddStyle = GetAddStyleValue(AddStyle);
                Repeat = GetRepeatDeal(Repeat);
                //构件类型 单构件还是组合件
                int shapetype = BaseRow.CompTemplateRow.shapeType;
                if (comptype == 1)
                {
                    // On a point main figure, a point sub-component is always inserted at the
                    // origin with the resolved height; placement style and overlap handling are
                    // not checked here.
                    if (shapetype == 1)
                    {
                        if (start != null)
                        {
                            start.z = double.Parse(Height);
                            InsertPoint(BaseRow, start, sysnoid);
                        }
                    }
                    else if (shapetype == 2)
                    {
                        // Line-shaped sub-components are not drawn; they are recorded on the main
                        // figure with the resolved heights, count and extension length.
                        CFigureBase.LineItem xditem1 = new CFigureBase.LineItem();
                        xditem1.TypeID = Compid.ToString();
                        xditem1.Z_StartPT = Height;
                        xditem1.Z_EndPT = EndHeight;
                        xditem1.Num = Num;
                        xditem1.m_YLLength = YlLength;
                        attachedgjs.AddItem(xditem1);
                    }
                }
                else if (comptype == 2)
                {
                    if (shapetype == 1)
                    {
                        //判断是否是端点布置
                        if (AddStyle == "1")
                        {
                            //判断是否删除重复物
                            if (Repeat == "1")
                            {
                                // The same start and end objects are reused for every
                                // sub-component; their z is reset before each use.
                                start.z = double.Parse(Height);
                                if (!CheckExistComp(start, BaseRow)) InsertPoint(BaseRow, start, sysnoid);
                                end.z = double.Parse(Height);
                                if (!CheckExistComp(end, BaseRow)) InsertPoint(BaseRow, end, sysnoid);
                            }
                            else
                            {
                                start.z = double.Parse(Height);
                                InsertPoint(BaseRow, start, sysnoid);
                                end.z = double.Parse(Height);
                                InsertPoint(BaseRow, end, sysnoid);
                            }

                        }
                        else if (AddStyle == "2")
                        {
                            if (Repeat == "1")
                            {
                                start.z = double.Parse(Height);
                                if (!CheckExistComp(start, BaseRow)) InsertPoint(BaseRow, start, sysnoid);
                            }
                            else
                            {
                                start.z = double.Parse(Height);
                                InsertPoint(BaseRow, start, sysnoid);
                            }
                        }
                        else if (AddStyle == "3")
                        {
                            if (Repeat == "1")
                            {
                                end.z = double.Parse(Height);
                                if (!CheckExistComp(end, BaseRow)) InsertPoint(BaseRow, end, sysnoid);
                            }
                            else
                            {
                                end.z = double.Parse(Height);
                                InsertPoint(BaseRow, end, sysnoid);
                            }
                        }
                    }
                    else if (shapetype == 2)
                    {
                        CFigureBase.LineItem xditem1 = new CFigureBase.LineItem();
                        xditem1.TypeID = Compid.ToString();
                        xditem1.Z_StartPT = Height;
                        xditem1.Z_EndPT = EndHeight;
                        xditem1.Num = Num;
                        xditem1.m_YLLength = YlLength;
                        attachedgjs.AddItem(xditem1);
                    }
                }
            }
        }
        //处理高度
        private string GetHeightValue(string height, string mainheight)
        {
            string Height = "0";
            double tmp;
            // Numeric text is returned as re-formatted, e.g. "3.50" becomes "3.5". Keywords map to
            // the story top, the story bottom, or the main figure's height. Any other text gives
            // "0".
            if (double.TryParse(height, out tmp)) return tmp.ToString();
            string tt1 = height;
            switch (tt1)
            {
                case "本层顶": Height = EndStoryHeight; break;
                case "本层底": Height = StartStoryHeight; break;
                case "自动计算": Height = mainheight; break;
                default: Height = "0"; break;
            }
            return Height;
        }
        //处理结束高度
        private string GetEndHeightValue(string height, string mainheight)
        {
            string EndHeight = "0";
            double tmp;
            if (double.TryParse(height, out tmp)) return tmp.ToString();
            string tt1 = height;
            switch (tt1)
            {
                case "本层顶": EndHeight = EndStoryHeight; break;
                case "本层底": EndHeight = StartStoryHeight; break;
                case "自动计算": EndHeight = mainheight; break;
                // "Story height" resolves to the story bottom, the same as the bottom keyword;
                // this keyword exists only for end heights.
                case "层高": EndHeight = StartStoryHeight; break;
                default: EndHeight = "0"; break;
            }
            return EndHeight;
        }
        //处理个数
        private string GetNumValue(string num, string mainnum)
        {
            string Num = "0";
            int tmp;
            // Only whole numbers pass int.TryParse, so "2.5" falls to the switch and becomes "1".
            // "Main component quantity" takes the line's Nums, or "1" for a point main figure.
            if (int.TryParse(num, out tmp)) return tmp.ToString();
            string tt1 = num;
            switch (tt1)
            {
                case "主构件数量": Num = mainnum; break;
                default: Num = "1"; break;
            }
            return Num;
        }
        /// <summary>
        /// 处理延伸
        /// </summary>
        /// <param name="yllen"></param>
        /// <returns></returns>
        private string GetYlLen(string yllen)
        {
            string YLLen = "0";
            double tmp;
            // Non-numeric extension text, including "auto calculate", always gives "0".
            if (double.TryParse(yllen, out tmp)) return tmp.ToString();
            string tt1 = yllen;
            switch (tt1)
            {
                case "自动计算": YLLen = "0"; break;
                default: YLLen = "0"; break;
            }
            return YLLen;
        }
        /// <summary>
        /// 处理附加方式
        /// </summary>
        /// <param name="addStyle"></param>
        /// <returns></returns>
        private string GetAddStyleValue(string addStyle)
        {
            string returnvalue = "";
            string tt1 = addStyle;
            //端点布置、起点布置、终点布置
            switch (tt1)
            {
                // Maps the placement text to the codes tested in AddGroupItem: endpoint "1", start
                // point "2", end point "3". Unknown text gives "", and for a line main figure that
                // means no point is placed.
                case "端点布置": returnvalue = "1"; break;
                case "起点布置": returnvalue = "2"; break;
                case "终点布置": returnvalue = "3"; break;
                default: returnvalue = ""; break;
            }
            return returnvalue;
        }
        /// <summary>
        /// 处理重叠方式
        /// </summary>
        /// <param name="repeat"></param>
        /// <returns></returns>
        private string GetRepeatDeal(string repeat)
        {
            string returnvalue = "";
            string tt1 = repeat;
            //自动剔除、不处理
            switch (tt1)
            {
                // "Automatic removal" gives "1", which enables the duplicate check in
                // AddGroupItem. "No handling" gives "2", which behaves like an unknown value.
                case "自动剔除": returnvalue = "1"; break;
                case "不处理": returnvalue = "2"; break;
                default: returnvalue = ""; break;
            }
            return returnvalue;
        }
        /// <summary>
        /// 创建插入点
        /// </summary>
        /// <param name="curComp"></param>
        /// <param name="pt"></param>
        /// <param name="sysnoid"></param>
        /// <returns></returns>
        private CFigureBase.PointClass InsertPoint(CGCLDataService.GCLDataSet.UBaseDataRow curComp, MiviTro.Geometry.gPoint pt, string sysnoid)
        {
            // The point is created first and then filled in. Layer colour and radius come from the
            // component row, and the block file path is the block folder, then the template's
            // block name, then ".vdf". The count is fixed at "1", and SysNo links the point to its
            // main figure. Update is called last, after every property is set.
            CFigureBase.PointClass point = manualDraw.InsertPoint();
            compProperty.SetLayerColor(point, curComp);
            string blockpath = BlockPath;
            point.Radius = compProperty.GetUCompSize(curComp, "ppSize");
            point.Origin = pt;
            point.BlockPath = blockpath + curComp.CompTemplateRow.BlockName.ToString() + ".vdf";
            point.TextString = curComp.Name.ToString();
            point.TypeID = curComp.ID.ToString();
            point.Nums = "1";
            point.SysNo = sysnoid;
            point.Update();
            return point;
        }
        /// <summary>
        /// 判断是否存在构件
        /// </summary>
        /// <param name="point"></param>
        /// <param name="baseRow"></param>
        /// <returns></returns>
        private bool CheckExistComp(MiviTro.Geometry.gPoint point, CGCLDataService.GCLDataSet.UBaseDataRow baseRow)
        {
            // A named temporary selection is added to the document; the finally block removes it
            // on every exit path, including the early return.
            MiviTro.Professional.vdCollections.vdSelection seltmp = vDraw.ActiveDocument.Selections.Add("tmpSel");
            try
            {
                // The search square spans point ± box in x and y. For example, with ppSize 0.2 and
                // a point at (5,5) the window is 4.8 to 5.2 on both axes.
                double box = compProperty.GetUCompSize(baseRow, "ppSize");
                MiviTro.Geometry.gPoints pts = new MiviTro.Geometry.gPoints();
                pts.Add(point - new MiviTro.Geometry.gPoint(box, box, 0));
                pts.Add(point - new MiviTro.Geometry.gPoint(box, -box, 0));
                pts.Add(point - new MiviTro.Geometry.gPoint(-box, -box, 0));
                pts.Add(point - new MiviTro.Geometry.gPoint(-box, box, 0));
                seltmp.Select(MiviTro.Render.RenderSelect.SelectingMode.WindowPolygon, pts);
                foreach (MiviTro.Professional.vdPrimaries.vdFigure fig in seltmp)
                {
                    if (fig is CFigureBase.PointClass)
                    {
                        // A hit needs the same component ID and a 3D distance of at most twice the
                        // size, e.g. 0.4 for size 0.2. The window only filters by x and y, so
                        // points at other heights are rejected by this distance check.
                        if (((CFigureBase.PointClass)fig).TypeID == baseRow.ID.ToString() && (point.Distance3D((fig as CFigureBase.PointClass).Origin) <= box * 2))
                            return true;
                    }
                }
                return false;
            }
            catch
            {
                // Any failure during the search counts as "not found", so the caller goes on to
                // insert the point.
                return false;
            }
            finally
            {
                vDraw.ActiveDocument.Selections.RemoveItem(seltmp);
            }
        }
    }
}
