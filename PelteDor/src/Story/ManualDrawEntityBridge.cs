/*
 * Lays cable lines along bridge runs found by LayBridge, and draws square pipe lines. DrawBridge
 * takes a picked point or the ends of a newly drawn line and asks AutoCreateLineOnBridge for a
 * vertex path and the ID of the run. It sums the first two parts of that run's ppSpec into a
 * reserve length, then inserts lines through the enclosing ManualDrawEntity. Depending on the
 * static LayStyle setting, each line's component row may be swapped for a copy laid "沿桥架、线槽敷设"
 * (along tray or trunking), either found among existing rows or cloned with its properties and
 * expressions. ManualDrawSquaPipe builds a CLine directly in the active layout and styles it from
 * a row looked up by ID.
 */
using System.Linq;
using MiviTro.Professional.Control;
using MiviTro.Professional.vdPrimaries;
using CGCLDataService;
using static CGCLDataService.GCLDataSet;
using MiviTro.Geometry;
using CFigureBase;


namespace PelteDor.Story
{
    public partial class ManualDrawEntity
    {
        #region DrawBridge
        /// <summary>
        /// Holds its own LayBridge and CompProperty for the same control and delegates figure
        /// insertion to the ManualDrawEntity passed in, so that entity's current row and group
        /// decide what is drawn.
        /// </summary>
        public class DrawBridge
        {
            MiviTroBaseControl vDraw = null;
            GCLDataSet userDataSet = null;
            LayBridge layBridge = null;
            CompProperty compProperty = null;
            ManualDrawEntity manualDraw= null;

            /// <summary>
            /// 桥架布线构造函数
            /// </summary>
            /// <param name="draw"></param>
            /// <param name="dataSet"></param>
            public DrawBridge(MiviTroBaseControl draw, GCLDataSet dataSet,ManualDrawEntity mdraw)
            {
                vDraw = draw;
                userDataSet = dataSet;
                layBridge = new LayBridge(vDraw);
                compProperty = new CompProperty(draw);
                manualDraw = mdraw;
            }

            #region Draw
            /// <summary>
            /// 绘制点型构件 ，自动创建线缆穿桥架线型构件
            /// </summary>
            public void DrawPointCreatLineByBridge()
            {
                // A null point means the pick was cancelled, and nothing is drawn.
                gPoint curPt = (gPoint)vDraw.ActiveDocument.ActionUtility.getUserPoint();
                if (curPt == null)
                    return;

                CreateLine(curPt);
            }

            /// <summary>
            /// 绘制线型构件 ，自动创建线缆穿桥架线型构件
            /// </summary>
            public void DrawLineCreatLineByBridge()
            {
 
            }

            public void PointBridge()
            {
                DrawPointCreatLineByBridge();            
            }
            /// <summary>
            /// Variant with an explicit quantity. It accepts only a current line row whose code
            /// starts with A02002, and it draws through the current row with no group handling or
            /// row replacement. The spec must have exactly two '*' parts to give a reserve length;
            /// otherwise the length stays 0.
            /// </summary>
            public void PointBridge(string numb)
            {
                gPoint curPt = (gPoint)vDraw.ActiveDocument.ActionUtility.getUserPoint();
                if (curPt == null)
                    return;
                // pdxID receives the ID of the run the path follows; an empty ID or a null path
                // means no run was found at the point.
                string pdxID = "";
                gPoints gps=layBridge.AutoCreateLineOnBridge(curPt,ref pdxID);
                if (gps == null||pdxID=="")
                    return;
                string spec = GetPdxSpec(pdxID);
                string[] specs = spec.Split(new char[] { '*' });
                double l = 0;
                if (specs.Length == 2)
                {
                    try
                    {
                        l = double.Parse(specs[0]) + double.Parse(specs[1]);
                    }
                    catch
                    {

                    }
                }
                if (manualDraw.CurRow == null)
                    return;
                if (manualDraw.CurRow.CompTemplateRow.shapeType == 1)//点型构件
                {
                    System.Windows.Forms.MessageBox.Show("请选择线型构件！", "提示：", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    return;
                }
                if (!manualDraw.CurRow.Code.StartsWith("A02002"))
                {
                    System.Windows.Forms.MessageBox.Show("请选择线缆穿桥架！", "提示：", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    return;
                }
                BaseLine curLine = manualDraw.InsertBaseLine(gps);
                curLine.YLLength = l.ToString();
                curLine.Nums = numb;

            }

            /// <summary>
            /// 顺着桥架布置
            /// </summary>
            /// <param name="pt"></param>
            /// <returns></returns>
            private bool CreateLine(gPoint pt)
            {
                // Returns false when no run is found at pt, which lets CreatLineByBridge try the
                // other end; otherwise returns the result of DrawBaseLineByBridge. The reserve
                // length is the sum of the first two '*' parts of ppSpec (e.g. "100*50" → 150), or
                // 0 when parsing fails.
                string pdxID = "";
                gPoints gps = layBridge.AutoCreateLineOnBridge(pt, ref pdxID);
                if (gps == null || pdxID == "")
                    return false;
                string spec = GetPdxSpec(pdxID);
                string[] specs = spec.Split(new char[] { '*' });
                double l = 0;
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
                return DrawBaseLineByBridge(gps, l);
            }

            /// <summary>
            /// 绘制线型构件
            /// </summary>
            /// <param name="gps"></param>
            /// <param name="ylLength"></param>
            private bool DrawBaseLineByBridge(gPoints gps,double ylLength)
            {
                // A missing current row returns false with no message; a point row returns false
                // after a message.
                if (manualDraw.CurRow == null)
                    return false;

                if (manualDraw.CurRow.CompTemplateRow.shapeType == 1)
                {
                    System.Windows.Forms.MessageBox.Show("请选择线型构件！", "提示：", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    return false;
                }
                BaseLine curLine = null;

                UBaseDataRow curNewRow = null;//添加构防用

                // Group mode draws one line per selected property row on the same path gps, main
                // row included, since the loop starts at 0. With LayOperate "1" only rows coded
                // A02002 are drawn, and point rows are always skipped. Each row may be replaced by
                // GetBridgeLayComp before drawing, and its quantity is AMount or "1".
                if (manualDraw.IsGroup)//组构件绘制
                {
                    UCompGroupPropertyRow[] gpRow = (UCompGroupPropertyRow[])((GCLDataSet)manualDraw.CurGroupRow.Table.DataSet).UCompGroupProperty.Select("GroupID=" + manualDraw.CurGroupRow.ID.ToString(), "ordID");
                    if (gpRow.Length == 0)
                        return false;
                    for (int i = 0; i < gpRow.Length; i++)
                    {
                        UCompGroupPropertyRow grow = gpRow[i];
                        if (!grow.Selected)
                            continue;
                        curNewRow = grow.UBaseDataRow;
                        //自动创建的线缆只允许绘制在桥架上
                        if (LayOperate == "1" && !curNewRow.Code.StartsWith("A02002"))
                            continue;

                        if (curNewRow.CompTemplateRow.shapeType == 1)
                            continue;

                        curNewRow = GetBridgeLayComp(curNewRow);
                       
                           curLine = manualDraw.InsertBaseLine(gps, curNewRow);
                           curLine.Nums = grow.IsAMountNull() ? "1" : grow.AMount;
                           curLine.YLLength = ylLength.ToString();
                    }

                }
                else if (LayOperate != "1" || manualDraw.CurRow.Code.StartsWith("A02002"))//单构件绘制
                {
                    // Single mode draws only when LayOperate is not "1" or the current row's code
                    // starts with A02002; otherwise nothing is drawn.
                    curNewRow = GetBridgeLayComp(manualDraw.CurRow);
                    curLine = manualDraw.InsertBaseLine(gps, curNewRow);
                    curLine.YLLength = ylLength.ToString();
                }


                // True is returned once the checks pass, even if no line was drawn, so
                // CreatLineByBridge then does not try the last vertex.
                return true;
            }

            /// <summary>
            /// With LayStyle "0", a row whose ppLay is not "沿桥架、线槽敷设" is replaced by an equivalent
            /// row that has that laying. An existing row from GetSameCompRows is reused, or else a
            /// new one is cloned into userDataSet. With any other LayStyle the row is returned
            /// unchanged.
            /// </summary>
            private UBaseDataRow GetBridgeLayComp(UBaseDataRow curNewRow)
            {
                string lay = compProperty.GetUCompLay(curNewRow,"ppLay");
                if (LayStyle == "0")//创建不同构件
                {
                    if (lay != "沿桥架、线槽敷设")//创建沿桥架、线槽敷设构件
                    {

                        //查找沿桥架、线槽敷设构件
                        UBaseDataRow newrow = GetSameCompRows(curNewRow);
                        if (newrow == null)//不存在
                            curNewRow = CreatNewComponent(curNewRow);
                        else//存在
                            curNewRow = newrow;
                    }
                }
                return curNewRow;
            }

            /// <summary>
            /// 绘制桥架时，自动创建线缆穿桥架
            /// </summary>
            /// <param name="vdf"></param>
            public void CreatLineByBridge(vdFigure vdf, UBaseDataRow curRow)
            {
                bool rtn = false;
                // Only BaseLine figures are handled. The first vertex is tried, and the last
                // vertex only when the first finds no run or draws nothing.
                if (!(vdf is BaseLine))
                    return;
                gPoint pt = ((BaseLine)vdf).VertexList[0];
                rtn = CreateLine(pt);
                if (rtn)
                    return;
                pt = ((BaseLine)vdf).VertexList.Last();
                rtn = CreateLine(pt);
            }
            #endregion

            #region 公共方法
            /// <summary>
            /// Looks up the run's row by ID and returns its ppSpec. An unknown ID or any failure
            /// gives "", which splits into one part and so gives a reserve length of 0.
            /// </summary>
            private string GetPdxSpec(string compID)
            {
                string spec = "";
                try
                {
                    UBaseDataRow[] urows = (UBaseDataRow[])userDataSet.UBaseData.Select("ID=" + compID);
                    if (urows.Length == 0)
                        return "";
                    UBaseDataRow r = urows[0];
                    if (r != null)
                        spec = compProperty.GetUCompSpec(r, "ppSpec");
                }
                catch
                {
                }
                return spec;
            }

            /// <summary>
            /// Doubles single quotes so a value can sit inside a quoted DataTable filter literal;
            /// null becomes "".
            /// </summary>
            private static string EscapeFilterValue(string value)
            {
                return value == null ? "" : value.Replace("'", "''");
            }

            #region 构件处理

            /// <summary>
            /// 生成新行
            /// </summary>
            /// <param name="sourceComp"></param>
            /// <returns></returns>
            private UBaseDataRow CreatNewComponent(UBaseDataRow sourceComp)
            {
                // The row is added to the table before its fields are filled, and newRow.ID is
                // read afterwards as the CompID of the copied property and expression rows.
                UBaseDataRow newRow = userDataSet.UBaseData.NewUBaseDataRow();
                userDataSet.UBaseData.Rows.Add(newRow);

                newRow.Type = sourceComp.Type;
                newRow.RefID = sourceComp.RefID;
                newRow.Name = sourceComp.Name;
                newRow.Code = sourceComp.Code;

                // The final name comes from the template name, not the source row's name, and is
                // made unique among ppName values; it replaces the Name copied just above.
                string oldName = CreateNotRepeatName(sourceComp.CompTemplateRow.Name);

                newRow.Name = oldName;

                // Every property row is copied to the new ID. ppLay is forced to "沿桥架、线槽敷设" so
                // GetSameCompRows can find this copy next time, and ppName gets the unique name.
                UCompPropertyRow[] upRows = sourceComp.GetUCompPropertyRows();
                foreach (UCompPropertyRow pr in upRows)
                {
                    UCompPropertyRow newpropRow = userDataSet.UCompProperty.NewUCompPropertyRow();
                    userDataSet.UCompProperty.Rows.Add(newpropRow);
                    newpropRow.CompID = newRow.ID;
                    newpropRow.Name = pr.Name;
                    newpropRow.Value = pr.Value;
                    newpropRow.ModalID = pr.ModalID;

                    if (newpropRow.Name == "ppLay")
                        newpropRow.Value = "沿桥架、线槽敷设";

                    if (newpropRow.Name == "ppName")
                        newpropRow.Value = oldName;
                }

                // Expression rows are copied too, and each copy is marked Selected whatever the
                // source value.
                UCompExpressionRow[] uxRows = sourceComp.GetUCompExpressionRows();
                foreach (UCompExpressionRow pr in uxRows)
                {
                    UCompExpressionRow newpropRow = userDataSet.UCompExpression.NewUCompExpressionRow();
                    userDataSet.UCompExpression.Rows.Add(newpropRow);
                    newpropRow.CompID = newRow.ID;
                    newpropRow.Name = pr.Name;
                    newpropRow.Expression = pr.Expression;
                    newpropRow.Unit = pr.Unit;
                    newpropRow.ExpressionVar = pr.ExpressionVar;
                    newpropRow.ModalID = pr.ModalID;
                    newpropRow.Selected = true;
                }


                return newRow;
            }

            /// <summary>
            /// Appends "-1", "-2" and so on until no ppName property holds the name; with "Cable"
            /// and "Cable-1" taken the result is "Cable-2". Returns bName itself when it is free.
            /// Each try runs a full filter over UCompProperty.
            /// </summary>
            public string CreateNotRepeatName(string bName)
            {
                string newName = bName;
                int i = 0;
                System.Data.DataRow[] nrows = userDataSet.UCompProperty.Select("Name='ppName' and Value='" + EscapeFilterValue(newName) + "'");
                while (nrows.Length != 0)
                {
                    i++;
                    newName = bName + "-" + i.ToString();
                    nrows = userDataSet.UCompProperty.Select("Name='ppName' and Value='" + EscapeFilterValue(newName) + "'");
                }
                return newName;
            }

            private UBaseDataRow GetSameCompRows(UBaseDataRow sourceRow)
            {
                string taretStr = "";

                string modal = GetUCompPropertyValue(sourceRow, "ppModal");
                string compModal = modal;
                string spec = GetUCompPropertyValue(sourceRow, "ppSpec");
                string compSpec = spec;
                string mat = GetUCompPropertyValue(sourceRow, "ppMat");
                string compMat = mat;
                string lay = "";
                string targetLay = "";
                // Target key is the source's ppModal, ppSpec and ppMat joined to the laying text;
                // for example "M" + "2*1.5" + "Cu" gives "M2*1.5Cu沿桥架、线槽敷设".
                taretStr = modal + spec + mat + "沿桥架、线槽敷设";

                // Candidates are rows with the same Code, the source itself included; the first
                // whose joined modal, spec, material and lay equals the target is returned.
                UBaseDataRow[] trows = (UBaseDataRow[])userDataSet.UBaseData.Select("Code='" + EscapeFilterValue(sourceRow.Code.ToString()) + "'");

                foreach (UBaseDataRow row in trows)
                {
                    UCompPropertyRow[] proRows = row.GetUCompPropertyRows();
                    // The four values are not reset between candidates. A row lacking one of these
                    // properties is compared using the value left by the previous candidate, or
                    // the source's value for modal, spec and material.
                    foreach (UCompPropertyRow pr in proRows)
                    {
                        switch (pr.Name)
                        {
                            case "ppMat":
                                compMat = pr.Value.ToString();
                                break;
                            case "ppSpec":
                                compSpec = pr.Value.ToString();
                                break;
                            case "ppModal":
                                compModal = pr.Value.ToString();
                                break;
                            case "ppLay":
                                lay = pr.Value.ToString();
                                break;
                            default:
                                break;
                        }

                    }
                    
                    targetLay = compModal + compSpec + compMat + lay;
                    if (targetLay == taretStr)
                        return row;
                }
                return null;
            }

            /// <summary>
            /// Returns the value of the first property row named propName, or "" when the row has
            /// none.
            /// </summary>
            public string GetUCompPropertyValue(UBaseDataRow baseRow, string propName)
            {
                string code = "";
                UCompPropertyRow[] propRows = baseRow.GetUCompPropertyRows();
                foreach (UCompPropertyRow pr in propRows)
                {

                    if (pr.Name == propName)
                    {
                        code = pr.Value.ToString();
                        break;
                    }
                }
                return code;
            }
            #endregion 

            #endregion


            #region TagVal
            /// <summary>
            /// 布线样式
            /// 0不同构件布线，1沿桥架布线，
            /// </summary>
            public static string LayStyle = "0";
            /// <summary>
            /// These settings are static, so they apply to every DrawBridge instance; LayOperate
            /// "1" limits drawing to rows whose code starts with A02002.
            /// </summary>
            public static string LayOperate = "1";//操作类别：0放置于当前桥架，1.自动创建放置于其他桥架
            /// <summary>
            /// 显示 桥架布线设置  选项
            /// </summary>
            public static bool IsShowLayBridgeStyle = true;

            #endregion
        }
        #endregion 

        #region ManualDrawBridge

        public class ManualDrawBridge
        {
            public ManualDrawBridge()
            {
            }

        }
        #endregion

        #region ManualDrawSquaPipe
        public class ManualDrawSquaPipe
        {
            CommonControl commonControl;
            MiviTroBaseControl vDraw = null;
            CompProperty compProperty = null;
            public ManualDrawSquaPipe(MiviTroBaseControl draw, CommonControl cControl)
            {
                vDraw = draw;
                compProperty = new CompProperty(draw);
                commonControl = cControl;
            }

            /// <summary>
            /// 管道线
            /// </summary>
            /// <param name="pts"></param>
            /// <param name="spec"></param>
            /// <param name="width"></param>
            /// <param name="compId"></param>
            /// <returns></returns>
            public CLine DrawSquaPipe(gPoints pts, string spec, double width,string compId)
            {
                // An unknown compId returns null before anything is drawn.
                UBaseDataRow urow = CommonMethod.GetUBaseRow(compId);
                if (urow == null)
                    return null;
                CLine curLine = DrawSquaPipe(pts, width);
                compProperty.SetLayerColor(curLine, urow);
                curLine.TypeID =urow.ID.ToString();
                curLine.Nums = "1";
                curLine.SysNo = commonControl.SysNo;
                curLine.Text = urow.Name.ToString();
                curLine.TextHeight = commonControl.TextHeight;
                // Pen width comes from the row's ppLineWidth property, and Nums starts at "1".
                curLine.PenWidth = compProperty.GetUCompPenWidth(urow, "ppLineWidth");
                curLine.Update();
                return curLine;
            }
            private CLine DrawSquaPipe(gPoints pts, double width)
            {
                // The figure is added to the active layout before initialization. Label is
                // assigned both before and after InitializeProperties and setDocumentDefaults, so
                // it ends as "otheradd" whatever those calls set.
                CLine curLine = new CLine();
                curLine.Label = "otheradd";
                vDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(curLine);
                curLine.SetUnRegisterDocument(vDraw.ActiveDocument);
                curLine.InitializeProperties();
                curLine.setDocumentDefaults();
                curLine.Label = "otheradd";
                curLine.Width = width;
                curLine.VertexList.AddRange(pts);
                curLine.Update();
                return curLine;
            }
        }
    }

    #endregion
}
