/*
 * Computes material quantities for the line and point entities of one drawing and stores them in
 * the GCLDataSet tables, evaluating its arithmetic through a VBScript script control. CalDrawing
 * reads the active layout and turns each entity and each of its attached items into a detached
 * property row. These rows carry length, height, count, edit and YL expressions scaled by 0.001.
 * The rows are then added to the table, or merged into a row with the same picture, component and
 * system number, and repeated length terms are collapsed. Finally the expressions and
 * per-component variables are substituted into each amount formula, which is evaluated, and each
 * related-info formula runs as a small script. CalTableGJ repeats the substitution and evaluation
 * for one row, and UserData, Vdbc and PicId must be set before CalDrawing runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using CGCLDataService;
using MSScriptControl;
using System.Windows.Forms;
using WelmeDex;
using MiviTro.Professional.Control;
using MiviTro.Professional.vdPrimaries;
using CFigureBase;
using MiviTro.Generics;
using MiviTro.Professional.vdObjects;
using MiviTro.Geometry;
using CGCLDataService.GCLDataSetTableAdapters;
using DevComponents.DotNetBar;

namespace PelteDor.Calculate
{
    /// <summary>
    /// 计算工具箱
    /// </summary>
    /// 

    public class CCalculate
    {
        #region 私有变量

        /// <summary>
        /// 数据集
        /// </summary>
        private GCLDataSet userData = null;

        /// <summary>
        /// 矢量图控件
        /// </summary>
        private MiviTroBaseControl m_Vdbc = null;

        /// <summary>
        /// 系统号标识
        /// </summary>
        private string m_SysNoId = "";

        /// <summary>
        /// 计算小数位数
        /// </summary>
        private int m_XSW { get { return GGlobal.CalDecimals; } }

        /// <summary>
        /// Appended as text to a number or expression so the script control multiplies it by 0.001;
        /// for example "1500" plus this text gives "1500*0.001", which evaluates to 1.5.
        /// </summary>
        private const string m_UnitChanged = "*0.001";

        /// <summary>
        /// Text form of pi that is pasted into script expressions, both in the H1 to H3 variables
        /// of GetCalVars and for the token "pi" in amount formulas.
        /// </summary>
        private const string m_PI = "3.1415926";

        /// <summary>
        /// 定义需要创建和刷新数据的分组物件名称
        /// </summary>
        private const string m_groupName = "fsgj-";

        /// <summary>
        /// 判断年改是否计算扣减
        /// </summary>
        private bool m_IsKJ = false;

        /// <summary>
        /// 是否显示计算过程
        /// </summary>
        private bool m_ShowProc = true;

        /// <summary>
        /// 当前图号
        /// </summary>
        private int m_PicId;

        /// <summary>
        /// 用来存放新创建的属性上的工料数据行
        /// </summary>
        private List<GCLDataSet.UCompPrivatePropertyRow> PropertyList = new List<GCLDataSet.UCompPrivatePropertyRow>();

        /// <summary>
        /// 用来计算表达式的控件
        /// </summary>
        private ScriptControlClass SControl;

        /// <summary>
        /// 处理计算关系
        /// </summary>
        private CCalOperate calOperate;
        #endregion

        #region 公共属性
        /// <summary>
        /// 数据集
        /// </summary>
        public GCLDataSet UserData
        {
            set
            {
                // Each assignment builds a new CCalOperate over the given data set. DeleteRows and
                // SaveRows call calOperate, so UserData has to be set before CalDrawing, and
                // assigning another data set replaces both together.
                userData = value;
                //定义计算关系
                calOperate = new CCalOperate(userData);
            }
        }

        /// <summary>
        /// 矢量图参数设置
        /// </summary>
        public MiviTroBaseControl Vdbc
        {
            set
            {
                m_Vdbc = value;
            }
        }

        /// <summary>
        /// 系统号标识
        /// </summary>
        public string SysNoId
        {
            set
            {
                m_SysNoId = value;
            }
        }

        /// <summary>
        /// 当前图号
        /// </summary>
        public int PicId
        {
            set
            {
                m_PicId = value;
            }
        }

        /// <summary>
        /// 判断年改章节是否计算扣减
        /// </summary>
        public bool IsKJ
        {
            set
            {
                m_IsKJ = value;
            }
        }

        /// <summary>
        /// 是否显示计算过程
        /// </summary>
        private bool ShowProc
        {
            set
            {
                m_ShowProc = value;
            }
        }
        #endregion


        /// <summary>
        /// 构造函数
        /// </summary>
        public CCalculate()
        {
            // This one script control evaluates every expression string in the class through Eval
            // and runs the related-info scripts through AddCode and Run. VBScript is the language
            // all formula texts are written in. UseSafeSubset is set here and set again after each
            // Reset in CalRelateInfoRow.
            SControl = new ScriptControlClass();
            SControl.Language = "VBScript";
            SControl.UseSafeSubset = true;
        }

        /// <summary>
        /// 进行工程量的计算（根据图形的实体）
        /// </summary>
        public void CalDrawing(string ddd)
        {
        }

        /// <summary>
        /// 进行工程量的计算（根据图形的实体）
        /// </summary>
        public void CalDrawing()
        {
            // PropertyList is cleared because it holds only the detached rows gathered in this
            // pass. The order matters. PrepareRows fills PropertyList, SaveRows adds or merges
            // those rows into the table, and DealLengthExpression collapses the merged length
            // sums. CalRows then needs those finished expressions to build and evaluate the amount
            // formulas.
            PropertyList.Clear();

            //1.整理记录
            PrepareRows();
            //2.删除私有属性表和工料明细表中原PicID的工料数据行
            DeleteRows();
            //3.保存记录
            SaveRows();
            //4.处理长度表达式
            DealLengthExpression();
            //5.重新计算PicID的数据
            CalRows();
        }

        /// <summary>
        /// 进行工程量的计算（根据工料数据表）
        /// </summary>
        public void CalTableGJ(GCLDataSet.UCompPrivatePropertyRow pRow)
        {
            //处理长度表达式
            DealLengthExpression(pRow);
            //处理替换变量
            DisplaceFormulaVars(pRow);
            //计算工料
            CalAmount(pRow);
        }

        /// <summary>
        /// 1.整理记录
        /// </summary>
        private void PrepareRows()
        {
            vdFigure vdFigureObj = null;

            // The entity count is read again on every pass of the loop. Deleted entities, and
            // anything that is neither a BaseLine nor a PointClass, produce no rows.
            for (int i = 0; i < m_Vdbc.ActiveDocument.ActionLayout.Entities.Count; i++)
            {
                vdFigureObj = m_Vdbc.ActiveDocument.ActionLayout.Entities[i];
                if (vdFigureObj.Deleted)
                {
                    continue;
                }
                if (!(vdFigureObj is BaseLine) && !(vdFigureObj is PointClass))
                {
                    continue;
                }

                // A kept entity may add one row for itself and one row per attached item, and all
                // of them stay detached from the table until SaveRows.
                CreatRow(vdFigureObj);
            }
        }

        /// <summary>
        /// 创建新的数据行
        /// </summary>
        /// <param name="curVdf"></param>
        private void CreatRow(vdFigure curVdf)
        {
            ////创建属性表的行
            SetPropertyValue(curVdf);

            ////在Property数据集中插入分组物件的工料属性和公式
            SetGroupPropertyValue(curVdf);
        }

        /// <summary>
        /// 2.删除私有属性表和工料明细表中原PicID的工料数据行
        /// </summary>
        private void DeleteRows()
        {
            calOperate.DeletePrivatePropertyRows(m_PicId);
        }

        /// <summary>
        /// 3.保存记录
        /// </summary>
        private void SaveRows()
        {
            // Moves each detached row from PropertyList into UCompPrivateProperty. If a Type 1 row
            // with the same PicID, CompID and SysNoID is already in the table, the new row is not
            // added; its expressions and values are added onto that row instead. Rows are added as
            // the loop goes, so two entities with the same component and system number in one pass
            // end up as a single row.
            GCLDataSet.UCompPrivatePropertyRow[] oldRows = null;
            int i = 0;
            string sLenExp = "";
            double dLenExpNum = 0;
            double dLenNum = 0;
            string sOldExpression = "0";
            string sNewExpression = "0";
            double dOldValue = 0;
            double dNewValue = 0;

            foreach (GCLDataSet.UCompPrivatePropertyRow pRow in PropertyList)
            {
                //将标题栏的数据行不添加到属性表中
                try
                {
                    // A row is skipped when its base record has an ID of zero or below, and also
                    // when reading UBaseDataRow or its ID throws.
                    if (pRow.UBaseDataRow.ID <= 0)
                    {
                        continue;
                    }
                }
                catch
                {
                    continue;
                }

                // The filter is built from the row's own values. Rows merge on picture, component,
                // system number and Type 1 only, so their length, height and other fields play no
                // part in the match.
                oldRows = (GCLDataSet.UCompPrivatePropertyRow[])userData.UCompPrivateProperty.Select("PicID=" + pRow.PicID.ToString() + " and CompID=" + pRow.CompID.ToString() + " and Type=1" + " and SysNoID=" + pRow.SysNoID.ToString());
                if (oldRows.Length == 0)
                {
                    //处理长度表达式
                    if (pRow.UBaseDataRow.CompTemplateRow.Code == "A02013006" || pRow.UBaseDataRow.CompTemplateRow.Code == "A03007001")
                    {
                        // For these two template codes the drawn length is replaced by the base
                        // record's ppXs property scaled by 0.001. For example ppXs "600" gives
                        // LengthExp "0.6". A ppXs that does not parse as a number leaves the drawn
                        // length expression as it was.
                        sLenExp = GetUCompPropertyValue(pRow.UBaseDataRow, "ppXs");
                        if (double.TryParse(sLenExp, out dLenExpNum))
                        {
                            dLenNum = GetRound(SControl.Eval(dLenExpNum.ToString() + m_UnitChanged).ToString(), m_XSW);
                            pRow.LengthExp = dLenNum.ToString();
                        }
                    }
                    //没有相同的行，直接添加
                    userData.UCompPrivateProperty.AddUCompPrivatePropertyRow(pRow);
                    // Amount and related-info rows are created only after the property row is in
                    // the table. A row that is merged into an existing one gets no new child rows
                    // here.
                    calOperate.AddAmountRows(pRow);
                    calOperate.AddRelateInfoRows(pRow);
                }
                else
                {
                    // Every matching existing row receives the additions. The ppXs length override
                    // is applied to the incoming row before its LengthExp is joined.
                    foreach (GCLDataSet.UCompPrivatePropertyRow opRow in oldRows)
                    {
                        //处理长度表达式
                        if (pRow.UBaseDataRow.CompTemplateRow.Code == "A02013006" || pRow.UBaseDataRow.CompTemplateRow.Code == "A03007001")
                        {
                            sLenExp = GetUCompPropertyValue(pRow.UBaseDataRow, "ppXs");
                            if (double.TryParse(sLenExp, out dLenExpNum))
                            {
                                dLenNum = GetRound(SControl.Eval(dLenExpNum.ToString() + m_UnitChanged).ToString(), m_XSW);
                                pRow.LengthExp = dLenNum.ToString();
                            }
                        }

                        // Expressions are joined as text through GetResult, and only when the
                        // incoming one is not "0", so the "0" default from InitPropertyValue adds
                        // nothing. Example: existing "1.5" and incoming "1.5*2" give "1.5+1.5*2".
                        // An existing "0" gives "0+1.5*2", and its zero term is stripped later
                        // when the formula is built.
                        sOldExpression = opRow.IsEditExpNull() ? "0" : opRow.EditExp;
                        sNewExpression = pRow.IsEditExpNull() ? "0" : pRow.EditExp;
                        if (sNewExpression != "0")
                            opRow.EditExp = GetResult(sOldExpression, sNewExpression);
                        dOldValue = opRow.IsEditValueNull() ? 0 : opRow.EditValue;
                        dNewValue = pRow.IsEditValueNull() ? 0 : pRow.EditValue;
                        // Numeric columns are summed, with a null side counting as 0, whether or
                        // not the matching expression was joined.
                        opRow.EditValue = dOldValue + dNewValue;

                        sOldExpression = opRow.IsHeightExpNull() ? "0" : opRow.HeightExp;
                        sNewExpression = pRow.IsHeightExpNull() ? "0" : pRow.HeightExp;
                        if (sNewExpression != "0")
                            opRow.HeightExp = GetResult(sOldExpression, sNewExpression);
                        dOldValue = opRow.IsHeightNull() ? 0 : opRow.Height;
                        dNewValue = pRow.IsHeightNull() ? 0 : pRow.Height;
                        opRow.Height = dOldValue + dNewValue;

                        sOldExpression = opRow.IsYLExpNull() ? "0" : opRow.YLExp;
                        sNewExpression = pRow.IsYLExpNull() ? "0" : pRow.YLExp;
                        if (sNewExpression != "0")
                            opRow.YLExp = GetResult(sOldExpression, sNewExpression);
                        dOldValue = opRow.IsYLExpNull() ? 0 : opRow.YLValue;
                        dNewValue = pRow.IsYLExpNull() ? 0 : pRow.YLValue;
                        opRow.YLValue = dOldValue + dNewValue;

                        sOldExpression = opRow.IsLengthExpNull() ? "0" : opRow.LengthExp;
                        sNewExpression = pRow.IsLengthExpNull() ? "0" : pRow.LengthExp;
                        if (sNewExpression != "0")
                            opRow.LengthExp = GetResult(sOldExpression, sNewExpression);
                        dOldValue = opRow.IsLengthNull() ? 0 : opRow.Length;
                        dNewValue = pRow.IsLengthNull() ? 0 : pRow.Length;
                        opRow.Length = dOldValue + dNewValue;

                        //生死开关（钢制盖板）
                        if (pRow.UBaseDataRow.CompTemplateRow.Code == "A03007001")
                        {
                            // For template code A03007001 the merged row's count is set back to 1
                            // instead of being summed.
                            opRow.Numb = 1;
                            opRow.NumbExp = "1";
                        }
                        else
                        {
                            // For other codes the counts are summed and NumbExp is rewritten as
                            // the plain sum, so an expression in the incoming NumbExp is replaced
                            // by its number. For example counts 2 and 3 give Numb 5 and NumbExp
                            // "5".
                            dOldValue = opRow.IsNumbNull() ? 0 : opRow.Numb;
                            dNewValue = pRow.IsNumbNull() ? 0 : pRow.Numb;
                            opRow.Numb = dOldValue + dNewValue;
                            opRow.NumbExp = opRow.Numb.ToString();
                        }
                    }

                }
            }
        }

        /// <summary>
        /// 4.处理长度表达式
        /// </summary>
        private void DealLengthExpression()
        {
            string sLenExp = "";
            // Works on every Type 1 row of the current picture that is in the table, so rows
            // merged during SaveRows are included.
            GCLDataSet.UCompPrivatePropertyRow[] rows = (GCLDataSet.UCompPrivatePropertyRow[])userData.UCompPrivateProperty.Select((("PicID=" + m_PicId.ToString()) + " and Type=1"));

            foreach (GCLDataSet.UCompPrivatePropertyRow pRow in rows)
            {
                DealLengthExpression(pRow);
            }
        }

        /// <summary>
        /// 处理长度表达式
        /// </summary>
        /// <param name="exp"></param>
        /// <returns></returns>
        private void DealLengthExpression(GCLDataSet.UCompPrivatePropertyRow pRow)
        {
            // A null or empty LengthExp is left unchanged. A single term without '+' also comes
            // back unchanged from ChangeLenExp.
            string sLenExp = pRow.IsLengthExpNull() ? "" : pRow.LengthExp;

            if (sLenExp == "")
                return;
            pRow.LengthExp = ChangeLenExp(sLenExp);
        }

        /// <summary>
        /// 5.重新计算PicID的数据
        /// </summary>
        private void CalRows()
        {
            // Only Type 1 rows of the current picture are recalculated. The three steps must keep
            // this order: CalAmount evaluates the ResultExp that DisplaceFormulaVars writes, and
            // CalRelateInfoRow reads the Result values that CalAmount writes.
            GCLDataSet.UCompPrivatePropertyRow[] rows = (GCLDataSet.UCompPrivatePropertyRow[])userData.UCompPrivateProperty.Select((("PicID=" + m_PicId.ToString()) + " and Type=1"));

            foreach (GCLDataSet.UCompPrivatePropertyRow pRow in rows)
            {
                //处理替换变量
                DisplaceFormulaVars(pRow);
                //计算工料
                CalAmount(pRow);
                //计算配合条件
                CalRelateInfoRow(pRow);
            }
        }

        /// <summary>
        /// 处理替换变量
        /// </summary>
        /// <returns></returns>
        private void DisplaceFormulaVars(GCLDataSet.UCompPrivatePropertyRow pRow)
        {
            GCLDataSet.UCompAmountRow[] amountRows;
            string sLengthExp, sHeightExp, sNumbExp, sYLExp, sEditExp;
            string[] sCalVars = null;
            // A null expression falls back to "0", and an empty one is set to "0" below, so every
            // token has text to substitute.
            sLengthExp = pRow.IsLengthExpNull() ? "0" : pRow.LengthExp;
            sHeightExp = pRow.IsHeightExpNull() ? "0" : pRow.HeightExp;
            sNumbExp = pRow.IsNumbExpNull() ? "0" : pRow.NumbExp;
            sYLExp = pRow.IsYLExpNull() ? "0" : pRow.YLExp;
            sEditExp = pRow.IsEditExpNull() ? "0" : pRow.EditExp;
            if (sLengthExp == "")
                sLengthExp = "0";
            // Only the height expression is evaluated to a number here. The length, count, YL and
            // edit expressions are substituted as text and evaluated later along with the whole
            // formula.
            if (sHeightExp == "")
                sHeightExp = "0";
            else
                sHeightExp = SControl.Eval("(" + sHeightExp + ")").ToString();
            if (sNumbExp == "")
                sNumbExp = "0";
            if (sYLExp == "")
                sYLExp = "0";
            if (sEditExp == "")
                sEditExp = "0";

            // An edit value is added to length or count only for a row linked to a real base
            // record. For template type 2 it is already in metres and is added to the length. For
            // type 1 it is added to the count as it is. An edit that evaluates to "0" is ignored.
            if (pRow.UBaseDataRow.ID != -1)
            {
                int iCompType = pRow.UBaseDataRow.CompTemplateRow.Type;
                if (SControl.Eval(sEditExp).ToString() != "0" && iCompType == 2)
                {
                    sLengthExp = sLengthExp + "+" + SControl.Eval("(" + sEditExp + ")").ToString();
                }
                else if (SControl.Eval(sEditExp).ToString() != "0" && iCompType == 1)
                {
                    sNumbExp = sNumbExp + "+" + sEditExp;
                }
            }

            // The component variables, such as H1 or GD, are substituted before the single-letter
            // tokens. That way a name like GL is replaced whole before the later Replace of "L"
            // can split it.
            string sKeyWords = GetCalVars(pRow);
            if (sKeyWords != "")
                sCalVars = sKeyWords.Split('\n');
            amountRows = pRow.GetUCompAmountRows();
            foreach (GCLDataSet.UCompAmountRow amountRow in amountRows)
            {
                string sCalFormula = amountRow.Formula;
                string[] s;
                if (sCalVars != null)
                {
                    for (int i = 0; i < sCalVars.Length; i++)
                    {
                        // Each entry has the form NAME=value, and the text after the '=' replaces
                        // every occurrence of NAME in the formula.
                        s = sCalVars[i].Split('=');
                        sCalFormula = sCalFormula.Replace(s[0], s[1]);
                    }
                }
                //2012.9.12 为解决括号。
                if (sCalFormula.Contains("*") || sCalFormula.Contains("/"))
                {
                    // When the formula multiplies or divides, each substituted expression is
                    // wrapped in parentheses so it binds as a unit. Formula "L*N" with L "1.5+0.8"
                    // and N "2" becomes "(1.5+0.8)*(2)" and not "1.5+0.8*2". Without * or / the
                    // text is inserted bare.
                    sCalFormula = sCalFormula.Replace("HL", "(" + sHeightExp + ")");
                    sCalFormula = sCalFormula.Replace("YL", "(" + sYLExp + ")");
                    sCalFormula = sCalFormula.Replace("pi", m_PI);
                    // HL and YL are replaced before L because both contain the letter L. In the
                    // other order, "HL" would become "H(" followed by the length expression.
                    sCalFormula = sCalFormula.Replace("L", "(" + sLengthExp + ")");
                    sCalFormula = sCalFormula.Replace("N", "(" + sNumbExp + ")");
                }
                else
                {
                    sCalFormula = sCalFormula.Replace("HL", sHeightExp);
                    sCalFormula = sCalFormula.Replace("YL", sYLExp);
                    sCalFormula = sCalFormula.Replace("pi", m_PI);
                    sCalFormula = sCalFormula.Replace("L", sLengthExp);
                    sCalFormula = sCalFormula.Replace("N", sNumbExp);
                }

                // Removes the zero terms left by the "0" defaults and by ChangeLenExp. Example:
                // "(0+0+1.5*2)*(1)" loses "+0+" and becomes "(0+1.5*2)*(1)", then "(0+" becomes
                // "(", giving "(1.5*2)*(1)". A leading "0+" and a trailing "+(0)" or "+0" are cut
                // in the same way.
                do
                {
                    sCalFormula = sCalFormula.Replace("+0+", "+");
                } while (sCalFormula.Contains("+0+"));
                if (sCalFormula.Contains("(0+"))
                    sCalFormula = sCalFormula.Replace("(0+", "(");
                if (sCalFormula.Contains("+0)"))
                    sCalFormula = sCalFormula.Replace("+0)", ")");
                if (sCalFormula.Contains("+(0))"))
                    sCalFormula = sCalFormula.Replace("+(0))", ")");
                if (sCalFormula.StartsWith("0+"))
                    sCalFormula = sCalFormula.Substring(2, sCalFormula.Length - 2);
                if (sCalFormula.EndsWith("+(0)"))
                    sCalFormula = sCalFormula.Substring(0, sCalFormula.Length - 4);
                if (sCalFormula.EndsWith("+0"))
                    sCalFormula = sCalFormula.Substring(0, sCalFormula.Length - 2);
                // A value starting with a minus sign that lands after a '+' in the formula, as in
                // "2+-0.5", is turned into "2-0.5".
                if (sCalFormula.Contains("+-"))
                    sCalFormula = sCalFormula.Replace("+-", "-");

                // ResultExp holds the fully substituted text that CalAmount evaluates. The amount
                // row's Formula itself stays unchanged.
                amountRow.ResultExp = sCalFormula;
            }
        }

        /// <summary>
        /// 处理长度表达式
        /// </summary>
        /// <param name="exp"></param>
        /// <returns></returns>
        private string ChangeLenExp(string expression)
        {
            string property = "";
            string result = "0";
            int count = 0;
            string[] values;

            // Collapses runs of identical, neighbouring '+' terms into one term times its count,
            // with a leading "0" term. Example: "1.5+1.5+2" gives "0+1.5*2+2". Only neighbouring
            // terms merge, so "1.5+2+1.5" gives "0+1.5+2+1.5". Input without '+' is returned
            // unchanged.
            values = expression.Split('+');
            if (values.Length == 1)
                return expression;
            for (int i = 0; i < values.Length; i++)
            {
                if (i == 0)
                {
                    property = values[0];
                    count = 1;
                }
                else
                {
                    // A term equal to the current run extends it. If it is also the last term, the
                    // run is written out here because no later term will flush it.
                    if (property == values[i])
                    {
                        count++;
                        if (i == values.Length - 1)
                        {
                            if (count > 1)
                                result = result + "+" + property + "*" + count;
                            else
                                result = result + "+" + property;
                        }
                    }
                    else
                    {
                        // A different term first writes out the finished run and then starts a new
                        // run of 1. That new run is written at once when it is the last term.
                        if (count > 1)
                            result = result + "+" + property + "*" + count;
                        else
                            result = result + "+" + property;
                        property = values[i];
                        count = 1;
                        if (i == values.Length - 1)
                        {
                            if (count > 1)
                                result = result + "+" + property + "*" + count;
                            else
                                result = result + "+" + property;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 初始化私有属性的行
        /// </summary>
        public void InitPropertyValue(GCLDataSet.UCompPrivatePropertyRow pRow)
        {
            // These defaults make an unset field neutral. Expressions start as "0" and the count
            // as "1", so SaveRows can join and sum them and DisplaceFormulaVars can strip the zero
            // terms.
            pRow.Height = 0.0;
            pRow.HeightExp = "0";
            pRow.Length = 0.0;
            pRow.LengthExp = "0";
            pRow.Numb = 1;
            pRow.NumbExp = "1";
            pRow.EditValue = 0;
            pRow.EditExp = "0";
            pRow.YLValue = 0;
            pRow.YLExp = "0";
        }


        /// <summary>
        /// 创建属性表的行
        /// </summary>
        /// <param name="curVdf"></param>
        private void SetPropertyValue(vdFigure curVdf)
        {
            GCLDataSet.UCompPrivatePropertyRow PropertyRow = null;
            // NewRow gives a row with the table's columns that is not yet in the table. SaveRows
            // decides later whether to add it or merge it into an existing row.
            PropertyRow = (GCLDataSet.UCompPrivatePropertyRow)userData.UCompPrivateProperty.NewRow();
            InitPropertyValue(PropertyRow);

            double dLength = 0.0;
            string sLength = "0";
            string sNum = "1";
            int iNum = 1;
            PropertyRow.PicID = m_PicId;
            PropertyRow.Type = 1;//1为分组，2为非分组

            int iTest = 0;
            double dTest;
            if (curVdf is BaseLine)
            {
                // A BaseLine whose TypeID is not an integer gets no row of its own, but CreatRow
                // still processes its attached items.
                if (!int.TryParse(((BaseLine)curVdf).TypeID, out iTest))
                    return;
                PropertyRow.CompID = int.Parse(((BaseLine)curVdf).TypeID);
                if (int.TryParse(((BaseLine)curVdf).SysNo, out iTest))
                    PropertyRow.SysNoID = iTest;
                else
                    PropertyRow.SysNoID = 0;
                // For a line the entity's count is not stored in Numb. Instead it multiplies each
                // expression below as "*count", and only when Nums parses as an integer greater
                // than 1.
                sNum = ((BaseLine)curVdf).Nums;
                if (int.TryParse(sNum, out iTest))
                    iNum = int.Parse(sNum);
                PropertyRow.NumbExp = "1";
                PropertyRow.Numb = 1;

                sLength = ((BaseLine)curVdf).Length.ToString();
                // The drawn length is scaled by 0.001 and rounded. With two or more calculation
                // decimals, Length 1500 and Nums "2" give LengthExp "1.5*2", and Nums "1" gives
                // just "1.5".
                dLength = GetRound(SControl.Eval(sLength + m_UnitChanged).ToString(), m_XSW);
                if (iNum > 1)
                    PropertyRow.LengthExp = dLength.ToString() + "*" + sNum;
                else
                    PropertyRow.LengthExp = dLength.ToString();
                // When IsKJ is set and KJValue is not "0", the scaled deduction is subtracted. For
                // example KJValue 200 turns "1.5*2" into "1.5*2-0.2*2".
                if (m_IsKJ)
                {
                    sLength = ((BaseLine)curVdf).KJValue.ToString();
                    if (sLength != "0")
                    {
                        dTest = GetRound(SControl.Eval(sLength + m_UnitChanged).ToString(), m_XSW);
                        if (iNum > 1)
                            PropertyRow.LengthExp = PropertyRow.LengthExp + "-" + dTest.ToString() + "*" + sNum;
                        else
                            PropertyRow.LengthExp = PropertyRow.LengthExp + "-" + dTest.ToString();
                    }
                }

                // YLLength, HeightValue and EditValue are text that is wrapped in parentheses and
                // scaled by 0.001 through GetRound, so each may hold an expression; "300+200"
                // gives 0.5. A value of exactly "0" keeps the "0" default from InitPropertyValue.
                sLength = ((BaseLine)curVdf).YLLength;
                if (sLength != "0")
                {
                    dLength = GetRound("(" + sLength + ")*0.001", m_XSW);
                    if (iNum > 1)
                        PropertyRow.YLExp = dLength.ToString() + "*" + sNum;
                    else
                        PropertyRow.YLExp = dLength.ToString();
                }

                sLength = ((BaseLine)curVdf).HeightValue;
                if (sLength != "0")
                {
                    dLength = GetRound("(" + sLength + ")*0.001", m_XSW);
                    if (iNum > 1)
                        PropertyRow.HeightExp = dLength.ToString() + "*" + sNum;
                    else
                        PropertyRow.HeightExp = dLength.ToString();
                }

                sLength = ((BaseLine)curVdf).EditValue;
                if (sLength != "0")
                {
                    dLength = GetRound("(" + sLength + ")*0.001", m_XSW);
                    if (iNum > 1)
                        PropertyRow.EditExp = dLength.ToString() + "*" + sNum;
                    else
                        PropertyRow.EditExp = dLength.ToString();
                }
            }
            else if (curVdf is PointClass)
            {
                // A PointClass gets no length, height, YL or edit value; only its component,
                // system number and count are set.
                if (!int.TryParse(((PointClass)curVdf).TypeID, out iTest))
                    return;
                PropertyRow.CompID = int.Parse(((PointClass)curVdf).TypeID);
                if (int.TryParse(((PointClass)curVdf).SysNo, out iTest))
                    PropertyRow.SysNoID = iTest;
                else
                    PropertyRow.SysNoID = 0;
                // Nums is kept as it stands in NumbExp. Numb gets its parsed value, or 1 when Nums
                // is not a number.
                PropertyRow.NumbExp = ((PointClass)curVdf).Nums;
                if (double.TryParse(((PointClass)curVdf).Nums, out dTest))
                    PropertyRow.Numb = double.Parse(((PointClass)curVdf).Nums);
                else
                    PropertyRow.Numb = 1;
            }
            // Only rows that passed the TypeID check are collected for SaveRows, and nothing is
            // written to the table here.
            PropertyList.Add(PropertyRow);
        }

        /// <summary>
        /// 在属性数据集中插入分组物件的工料属性和公式
        /// </summary>
        /// <param name="curVdf"></param>
        private void SetGroupPropertyValue(vdFigure curVdf)
        {
            vdArray<XDItem> csXdAs = null;
            int iSysNo = 0;
            int t = 0;
            int iType = 0;

            GCLDataSet.UCompPrivatePropertyRow PropertyRow = null;
            string sNum = "1";
            int iNum = 1;
            string sStartHeight = "0";//起始控高
            string sEndHeight = "0";
            string sYLLength = "0";
            double dStartHeight = 0.0;
            double dEndHeight = 0.0;
            double dHeightDiff = 0.0;
            double dLength = 0.0;
            string sLength = "0";
            string sKJLength = "0";

            if (curVdf is BaseLine)
            {
                // Each attached item becomes its own row with the entity's system number. The
                // entity kind decides how the item's length is found: 1 for a point, 3 for a line
                // with IsVecPipe set, and 2 for any other line.
                csXdAs = ((BaseLine)curVdf).AttachedGJS;
                if (int.TryParse(((BaseLine)curVdf).SysNo, out t))
                    iSysNo = t;
                if (((BaseLine)curVdf).IsVecPipe)
                    iType = 3;
                else
                    iType = 2;
                sLength = ((BaseLine)curVdf).Length.ToString();
                sKJLength = ((BaseLine)curVdf).Length.ToString();
            }
            else if (curVdf is PointClass)
            {
                csXdAs = ((PointClass)curVdf).AttachedGJS;
                if (int.TryParse(((PointClass)curVdf).SysNo, out t))
                    iSysNo = t;
                iType = 1;
            }
            // An entity without attached items creates no extra rows.
            if (csXdAs == null || csXdAs.Count == 0)
                return;
            // Each attached item is cast to LineItem as the loop enumerates it.
            foreach (LineItem csXd in csXdAs)
            {
                sStartHeight = csXd.Z_StartPT;
                sEndHeight = csXd.Z_EndPT;
                sNum = csXd.Num;
                sYLLength = csXd.m_YLLength;

                PropertyRow = (GCLDataSet.UCompPrivatePropertyRow)userData.UCompPrivateProperty.NewRow();
                InitPropertyValue(PropertyRow);
                PropertyRow.Type = 1;//1为分组，2为非分组
                PropertyRow.PicID = m_PicId;
                PropertyRow.SysNoID = iSysNo;
                // CompID comes from the item's own TypeID, not from the entity's.
                PropertyRow.CompID = int.Parse(csXd.TypeID);
                if (int.TryParse(sNum, out t))
                    iNum = int.Parse(sNum);
                dLength = 0;
                //如果是土建箱体、横向管线，则计算长度
                if (iType == 1 || iType == 3)
                {
                    // For points and IsVecPipe lines, the length is the absolute difference of the
                    // item's start and end Z text, scaled by 0.001. Start 1200 and end 300 give
                    // 0.9, multiplied by the count when it is above 1. Equal heights leave
                    // LengthExp at "0".
                    if (double.TryParse(sStartHeight, out dLength))
                    {
                        dStartHeight = double.Parse(sStartHeight);
                    }
                    if (double.TryParse(sEndHeight, out dLength))
                    {
                        dEndHeight = double.Parse(sEndHeight);
                    }

                    if (dStartHeight >= dEndHeight)
                        dHeightDiff = dStartHeight - dEndHeight;
                    else
                        dHeightDiff = dEndHeight - dStartHeight;
                    if (dHeightDiff > 0)
                    {
                        dHeightDiff = GetRound("(" + dHeightDiff.ToString() + ")*0.001", m_XSW);
                        if (iNum > 1)
                            PropertyRow.LengthExp = dHeightDiff.ToString() + "*" + sNum;
                        else
                            PropertyRow.LengthExp = dHeightDiff.ToString();
                    }
                }
                else if (iType == 2)
                {
                    // For any other line, each item takes the line's full Length scaled by 0.001.
                    dHeightDiff = GetRound("(" + sKJLength + ")*0.001", m_XSW);
                    if (iNum > 1)
                        PropertyRow.LengthExp = dHeightDiff.ToString() + "*" + sNum;
                    else
                        PropertyRow.LengthExp = dHeightDiff.ToString();
                }
                //添加引用表的公式（伸缩节）

                sYLLength = csXd.m_YLLength;
                // The item's YL length is scaled in the same way unless it is "0".
                if (sYLLength != "0")
                {
                    dHeightDiff = GetRound("(" + sYLLength + ")*0.001", m_XSW);
                    if (iNum > 1)
                        PropertyRow.YLExp = dHeightDiff.ToString() + "*" + sNum;
                    else
                        PropertyRow.YLExp = dHeightDiff.ToString();
                }
                PropertyList.Add(PropertyRow);
            }
        }

        /// <summary>
        /// 获取模板
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private GCLDataSet.UBaseDataRow GetUBaseDataRow(string id)
        {
            if (id == "")
                return null;
            GCLDataSet.UBaseDataRow[] rows = (GCLDataSet.UBaseDataRow[])userData.UBaseData.Select("ID=" + id);
            if (rows.Length == 0)
                return null;
            else
                return rows[0];
        }

        /// <summary>
        /// 获取当前组件须计算的变量
        /// </summary>
        /// <returns></returns>
        private string GetCalVars(GCLDataSet.UCompPrivatePropertyRow pRow)
        {
            // Builds the component's extra formula variables as newline-separated NAME=value
            // pairs. The template code chooses the pairs, and the values come from the ppSpec,
            // ppHeat, ppXs and ppMat properties. DisplaceFormulaVars splits the result on newlines
            // and '=' and substitutes each value into the amount formulas. A template code not
            // listed in any case returns "", and then no variables are substituted.
            GCLDataSet.UBaseDataRow basedataRow = pRow.UBaseDataRow;
            GCLDataSet.UCompPropertyRow[] properyRows = basedataRow.GetUCompPropertyRows();
            string sCompCode = basedataRow.CompTemplateRow.Code;
            string sSpec = "";
            string sHeat = "";
            string sXs = "";
            string sMaterial = "";
            foreach (GCLDataSet.UCompPropertyRow propertyRow in properyRows)
            {
                string sName = propertyRow.Name;
                if (sName == "ppSpec")
                    sSpec = propertyRow.IsValueNull() ? "" : propertyRow.Value;
                if (sName == "ppHeat")
                    sHeat = propertyRow.IsValueNull() ? "" : propertyRow.Value;
                if (sName == "ppXs")
                    sXs = propertyRow.IsValueNull() ? "" : propertyRow.Value;
                if (sName == "ppMat")
                    sMaterial = propertyRow.IsValueNull() ? "" : propertyRow.Value;
            }
            // The ppHeat value is treated as millimetres, and an empty value as 0. The unit suffix
            // turns it into an expression in metres, and that expression is substituted as text
            // into the formulas below.
            sHeat = ((sHeat == "") ? "0" : sHeat) + m_UnitChanged;

            string sRtValue = "";
            switch (sCompCode)
            {
                #region 异形件
                // H1 is pi times the spec's digits scaled by 0.001, and H2 and H3 also use the
                // scaled ppHeat value. Each is evaluated by the script control and rounded to 4
                // decimals. Example: spec "DN300" gives 300*0.001, so H1 = 3.1415926*0.3, which
                // rounds to 0.9425.
                case "A01004003":
                case "A01004006":
                    string sDtemp = SplitFromSpecToVar(sSpec) + m_UnitChanged;
                    string h1 = SControl.Eval(m_PI + "*" + sDtemp).ToString();
                    double dTemp = Math.Round(double.Parse(h1), 4);
                    h1 = dTemp.ToString();
                    string h2 = SControl.Eval(m_PI + "*(" + sDtemp + "+" + sHeat + "+" + sHeat + "*0.033)*(" + sHeat + "+" + sHeat + "*0.033)").ToString();
                    dTemp = Math.Round(double.Parse(h2), 4);
                    h2 = dTemp.ToString();
                    string h3 = SControl.Eval(m_PI + "*(" + sDtemp + "+2*" + sHeat + "+2*" + sHeat + "*0.05+0.0032+0.005)").ToString();
                    dTemp = Math.Round(double.Parse(h3), 4);
                    h3 = dTemp.ToString();
                    string sRT = "H1=" + h1 + "\n";
                    sRT = sRT + "H2=" + h2 + "\n";
                    sRT = sRT + "H3=" + h3;
                    sRtValue = sRT;
                    break;
                #endregion
                #region 水泥方(圆)管
                case "A01004001":
                case "A01004002":
                case "A01004004":
                case "A01004005":
                case "A01004007":
                case "A01004013":
                    // Here the spec is looked up in Diameter instead of being stripped to its
                    // digits. "DN100" uses the table value 114, so H1 = 3.1415926*0.114, which
                    // rounds to 0.3581. A spec not in the table gives 0, and so H1 is 0.
                    string sD = Diameter(sSpec) + m_UnitChanged;
                    string j1 = SControl.Eval(m_PI + "*" + sD).ToString();
                    double dJ1 = Math.Round(double.Parse(j1), 4);
                    j1 = dJ1.ToString();
                    string j2 = SControl.Eval(m_PI + "*(" + sD + "+" + sHeat + "+" + sHeat + "*0.033)*(" + sHeat + "+" + sHeat + "*0.033)").ToString();
                    dTemp = Math.Round(double.Parse(j2), 4);
                    j2 = dTemp.ToString();
                    string j3 = SControl.Eval(m_PI + "*(" + sD + "+2*" + sHeat + "+2*" + sHeat + "*0.05+0.0032+0.005)").ToString();
                    dTemp = Math.Round(double.Parse(j3), 4);
                    j3 = dTemp.ToString();
                    string sRT1 = "H1=" + j1 + "\n";
                    sRT1 = sRT1 + "H2=" + j2 + "\n";
                    sRT1 = sRT1 + "H3=" + j3;
                    sRtValue = sRT1;
                    break;
                case "A01004008":
                case "A01004009":
                case "A01004010":
                case "A01004011":
                case "A01004012":
                    // Same three variables as above, taken from the digits of the spec.
                    string sDtemp1 = SplitFromSpecToVar(sSpec) + m_UnitChanged;
                    string y1 = SControl.Eval(m_PI + "*" + sDtemp1).ToString();
                    double dTemp1 = Math.Round(double.Parse(y1), 4);
                    y1 = dTemp1.ToString();
                    string y2 = SControl.Eval(m_PI + "*(" + sDtemp1 + "+" + sHeat + "+" + sHeat + "*0.033)*(" + sHeat + "+" + sHeat + "*0.033)").ToString();
                    dTemp1 = Math.Round(double.Parse(y2), 4);
                    y2 = dTemp1.ToString();
                    string y3 = SControl.Eval(m_PI + "*(" + sDtemp1 + "+2*" + sHeat + "+2*" + sHeat + "*0.05+0.0032+0.005)").ToString();
                    dTemp1 = Math.Round(double.Parse(y3), 4);
                    y3 = dTemp1.ToString();
                    string sRT3 = "H1=" + y1 + "\n";
                    sRT3 = sRT3 + "H2=" + y2 + "\n";
                    sRT3 = sRT3 + "H3=" + y3;
                    sRtValue = sRT3;
                    break;
                #endregion
                #region 成品矩形平面暗沟(渠)
                case "A01001004":
                    // SplitFromSpecToDandL returns "D;L", so a spec like "DN300*2000" gives GD=300
                    // and GL=2000, and a spec without '*' gives 0 for both. GS holds the scaled
                    // ppHeat text, such as "50*0.001".
                    string DL1 = SplitFromSpecToDandL(sSpec);
                    string[] wDandL = DL1.Split(';');
                    string s1 = "GD=" + wDandL[0] + "\nGL=" + wDandL[1] + "\nGS=" + sHeat;
                    sRtValue = s1;
                    break;
                #endregion
                #region 成品矩形槽式管沟(渠)
                case "A01001005":
                    string DL2 = SplitFromSpecToDandL(sSpec);
                    string[] wDandL1 = DL2.Split(';');
                    string s2 = "GD=" + wDandL1[0] + "\nGL=" + wDandL1[1] + "\nGS=" + sHeat;
                    sRtValue = s2;
                    break;
                #endregion
                #region 成品单室矩形河沟(渠)
                case "A01008005":
                    string DL3 = SplitFromSpecToDandL(sSpec);
                    string[] wDandL2 = DL3.Split(';');
                    sRtValue = "GD=" + wDandL2[0] + "\nGL=" + wDandL2[1];
                    break;
                #endregion
                #region 成品盖板矩形沟（加盖矩形沟）

                // GD is the digits of the spec, GX the raw ppXs value and GS the scaled ppHeat
                // text.
                case "A03002001":
                    string sVar = SplitFromSpecToVar(sSpec);
                    string s3 = "GD=" + sVar;
                    sVar = sXs.ToString();
                    s3 = s3 + "\nGX=" + sVar;
                    s3 = s3 + "\nGS=" + sHeat;
                    sRtValue = s3;
                    break;
                case "A03002002":
                    // A spec of exactly two '*'-separated parts, such as "300*400", gives GH=300
                    // and GW=400; any other shape sets both to 0. The parts are used unscaled.
                    string[] DandL = sSpec.Split('*');
                    if (DandL.Length == 2)
                    {
                        string s4 = "GH=" + DandL[0].ToString() + "\nGW=" + DandL[1].ToString();
                        sVar = sXs.ToString();
                        s4 = s4 + "\nGX=" + sVar;
                        s4 += "\nGS=" + sHeat;
                        sRtValue = s4;
                    }
                    else
                    {
                        string s5 = "GH=0\nGW=0\nGX=0";
                        s5 = s5 + "\nGS=" + sHeat;
                        sRtValue = s5;
                    }
                    break;
                    #endregion
                    #region 成品排水沟（矩形）
                case "A03007003":
                    // Three '*' parts give GL, GW and GH in that order; otherwise all three are 0.
                    string[] DandLTemp = sSpec.Split('*');
                    if (DandLTemp.Length == 3)
                    {
                        string s5 = "GL=" + DandLTemp[0].ToString() + "\nGW=" + DandLTemp[1].ToString() + "\nGH=" + DandLTemp[2].ToString();
                        sRtValue = s5;
                    }
                    else
                    {
                        string s5 = "GL=0\nGW=0\nGH=0";
                        sRtValue = s5;
                    }
                    break;
                #endregion
                #region 成品矩形暗沟(渠)变形箱体
                case "A01001003":
                    string[] DandL2 = sSpec.Split('*');
                    if (DandL2.Length == 3)
                    {
                        string s6 = "GL=" + DandL2[0].ToString() + "\nGW=" + DandL2[1].ToString() + "\nGH=" + DandL2[2].ToString();
                        sRtValue = s6;
                    }
                    else
                    {
                        string s6 = "GL=0\nGW=0\nGH=0";
                        sRtValue = s6;
                    }
                    break;
                #endregion
                #region 成品排水沟（槽型）
                case "A03007004":
                    string sDandLTemp = sSpec;
                    // A spec starting with a digit is read as width*height with GD=0. One starting
                    // with any other character yields only GD from its digits, with GW and GH set
                    // to 0.
                    if (JudgeFirstCharIsDigit(sDandLTemp))
                    {
                        string[] sDandL = sDandLTemp.Split('*');
                        if (sDandL.Length == 2)
                        {
                            string s7 = "GW=" + sDandL[0].ToString() + "\nGH=" + sDandL[1].ToString() + "\nGD=0";
                            sRtValue = s7;
                        }
                        else
                        {
                            string s7 = "GW=0\nGH=0\nGD=0";
                            sRtValue = s7;
                        }
                    }
                    else
                    {
                        string sDValue = SplitFromSpecToVar(sDandLTemp);
                        string s7 = "GD=" + sDValue + "\nGW=0\nGH=0";
                        sRtValue = s7;
                    }
                    break;
                #endregion
                #region 吊装孔加强圈

                case "A03007009":
                    string sDandLTemp1 = sSpec;
                    if (JudgeFirstCharIsDigit(sDandLTemp1))
                    {
                        string[] sDandL1 = sDandLTemp1.Split('*');
                        if (sDandL1.Length == 2)
                        {
                            string s7 = "GW=" + sDandL1[0].ToString() + "\nGH=" + sDandL1[1].ToString();
                            sRtValue = s7;
                        }
                        else
                        {
                            string s7 = "GW=0\nGH=0";
                            sRtValue = s7;
                        }
                    }
                    else
                    {
                        string s7 = "GW=0\nGH=0";
                        sRtValue = s7;
                    }
                    break;
                case "A03007001":
                    string sDandLTemp2 = sSpec;
                    if (JudgeFirstCharIsDigit(sDandLTemp2))
                    {
                        string[] sDandL1 = sDandLTemp2.Split('*');
                        if (sDandL1.Length == 2)
                        {
                            string s7 = "GW=" + sDandL1[0].ToString() + "\nGH=" + sDandL1[1].ToString() + "\nGD=0";
                            sRtValue = s7;
                        }
                        else
                        {
                            string s7 = "GW=0\nGH=0\nGD=0";
                            sRtValue = s7;
                        }
                    }
                    else
                    {
                        string sDValue = SplitFromSpecToVar(sDandLTemp2);
                        string s7 = "GD=" + sDValue + "\nGW=0\nGH=0";
                        sRtValue = s7;
                    }
                    break;
                #endregion
                #region 水泥方(圆)沟(渠)
                case "A01001001":
                case "A01001002":
                    string sDandLTemp3 = sSpec;
                    // A spec starting with a digit needs three parts for GL, GW and GH. A spec
                    // starting with a letter, such as "DN300*400", gives GD=300 and GH=400.
                    if (JudgeFirstCharIsDigit(sDandLTemp3))
                    {
                        string[] sDandL = sDandLTemp3.Split('*');
                        if (sDandL.Length == 3)
                        {
                            string s5 = "GL=" + sDandL[0].ToString() + "\nGW=" + sDandL[1].ToString() + "\nGH=" + sDandL[2].ToString();
                            sRtValue = s5;
                        }
                        else
                        {
                            string s5 = "GW=0\nGH=0\nGL=0";
                            sRtValue = s5;
                        }
                    }
                    else
                    {
                        string[] sDandL = SplitFromSpecToDandL(sDandLTemp3).Split(';');
                        string s7 = "GD=" + sDandL[0].ToString() + "\nGH=" + sDandL[1].ToString();
                        sRtValue = s7;
                    }
                    // GS, GT and GC are appended whichever branch above ran, so these variables
                    // are always defined for these two codes.
                    sRtValue = sRtValue + "\nGS=" + sHeat;
                    sRtValue += "\nGT=0";
                    // GC is the density of the plate material; any other material gives 0.
                    if (sMaterial == "钢板")
                        sRtValue += "\nGC=7.85";
                    else if (sMaterial == "不锈钢板")
                        sRtValue += "\nGC=7.93";
                    else
                        sRtValue += "\nGC=0";

                    break;
                case "A01001006":
                    string sDandLTemp4 = sSpec;
                    if (JudgeFirstCharIsDigit(sDandLTemp4))
                    {
                        string[] sDandL = sDandLTemp4.Split('*');
                        if (sDandL.Length == 3)
                        {
                            string s5 = "GL=" + sDandL[0].ToString() + "\nGW=" + sDandL[1].ToString() + "\nGH=" + sDandL[2].ToString();
                            sRtValue = s5;
                        }
                        else
                        {
                            string s5 = "GW=0\nGH=0\nGL=0";
                            sRtValue = s5;
                        }
                    }
                    else
                    {
                        // Unlike the codes above, the second part of a letter-led spec becomes GL
                        // here, and no GS, GT or GC is added.
                        string[] sDandL = SplitFromSpecToDandL(sDandLTemp4).Split(';');
                        string s7 = "GD=" + sDandL[0].ToString() + "\nGL=" + sDandL[1].ToString();
                        sRtValue = s7;
                    }

                    break;
                #endregion
                #region 单层单室工字钢电缆沟支架
                case "A02004001":
                case "A02004002":
                case "A02004003":
                case "A02004004":
                case "A02004006":
                    // The spec's prefix is rewritten to DN before the Diameter lookup. "SC25"
                    // becomes "DN25", whose table value is 33.5, so H1 = 3.1415926*0.0335, which
                    // rounds to 0.1052.
                    string strs = GetExtransChangeStr(sSpec);
                    string wSpec = Diameter(strs) + m_UnitChanged;
                    string wH1 = SControl.Eval(m_PI + "*" + wSpec).ToString();
                    double wdH1 = Math.Round(double.Parse(wH1), 4);
                    wH1 = wdH1.ToString();
                    string s8 = "H1=" + wH1;
                    sRtValue = s8;
                    break;
                case "A02004005"://直角三角架
                    // This code skips the table lookup and uses the spec's digits directly.
                    string wSpec4 = SplitFromSpecToVar(sSpec) + m_UnitChanged;
                    string wH4 = SControl.Eval(m_PI + "*" + wSpec4).ToString();
                    double wdH4 = Math.Round(double.Parse(wH4), 4);
                    wH4 = wdH4.ToString();
                    string s9 = "H1=" + wH4;
                    sRtValue = s9;
                    break;
                    #endregion
                    #region 检查井类等计数的组件
                // These counted components pass ppXs through unchanged as GZ.
                case "A01009005":
                    string s10 = "GZ=" + sXs.ToString();
                    sRtValue = s10;
                    break;
                case "A01009006":
                    string s11 = "GZ=" + sXs.ToString();
                    sRtValue = s11;
                    break;
                case "A02013004":
                    string s12 = "GZ=" + sXs.ToString();
                    sRtValue = s12;
                    break;
                case "A02013005":
                    string s13 = "GZ=" + sXs.ToString();
                    sRtValue = s13;
                    break;
                case "A02008007":
                    string s14 = "GZ=" + sXs.ToString();
                    sRtValue = s14;
                    break;
                case "A03007010":
                    string s15 = "GZ=" + sXs.ToString();
                    sRtValue = s15;
                    break;
                #endregion
                #region 三角形铜排平行水平
                // Fixed values that do not depend on the component's properties.
                case "A02008001":
                    string sRt = "GB1=0.6\nGB2=0.4\nGH=0.9";
                    sRtValue = sRt;
                    break;
                #endregion
                #region 接地装置

                case "A02008002":
                    // ppXs is passed through unchanged as S.
                    string s16 = "S=" + sXs.ToString();
                    sRtValue = s16;
                    break;
                #endregion
                #region 补偿器外保护填充
                case "A02003001":
                case "A02003002":
                    // Two '*' parts give GW and GH; any other shape sets both to 0.
                    string[] wDLTemp = sSpec.Split('*');
                    if (wDLTemp.Length == 2)
                    {
                        string s17 = "GW=" + wDLTemp[0].ToString() + "\nGH=" + wDLTemp[1].ToString();
                        sRtValue = s17;
                    }
                    else
                    {
                        string s17 = "GW=0\nGH=0";
                        sRtValue = s17;
                    }
                    break;
                #endregion
                #region 哈弗接头
                case "A01008001":
                    // GP is the spec's digits with a floor of 3: "" or "0" gives 3, "2" gives 3,
                    // and "5" stays 5. GR is the raw ppXs value.
                    string wResult = SplitFromSpecToVar(sSpec);
                    if (wResult == "" || wResult == "0")
                        wResult = "3";
                    else
                    {
                        if (double.Parse(wResult) < 3)
                            wResult = "3";
                    }
                    string s18 = "GR=" + sXs.ToString() + "\nGP=" + wResult.ToString();
                    sRtValue = s18;
                    break;
                #endregion
                #region 支架、托盘、梯架的计算
                case "A02002001":
                case "A02002002":
                    // GY holds the raw ppXs value.
                    string s19 = "GY=" + sXs.ToString();
                    sRtValue = s19;
                    break;
                #endregion
            }
            // Returns "" when the code matched no case.
            return sRtValue;
        }

        /// <summary>
        /// 计算工料
        /// </summary>
        public void CalAmount(GCLDataSet.UCompPrivatePropertyRow pRow)
        {
            // Each amount row's Result is its evaluated ResultExp times the row's own Numb,
            // rounded with GetRound. For example ResultExp "(1.5*2)*(1)" and Numb 2 give 6. An
            // empty or null ResultExp counts as 0, and a null Numb sets Result to 0.
            GCLDataSet.UCompAmountRow[] amounts = pRow.GetUCompAmountRows();
            string sResultExp = "";
            foreach (GCLDataSet.UCompAmountRow amount in amounts)
            {
                sResultExp = amount.IsResultExpNull() ? "" : amount.ResultExp;
                if (sResultExp == "")
                    sResultExp = "0";
                if (sResultExp != null)
                {
                    if (!amount.IsNumbNull())
                    {
                        amount.Result = GetRound(double.Parse(SControl.Eval(sResultExp).ToString()) * amount.Numb, m_XSW);
                    }
                    else
                    {
                        amount.Result = 0;
                    }
                }
            }
        }

        /// <summary>
        /// 计算配合条件
        /// </summary>
        public void CalRelateInfoRow(GCLDataSet.UCompPrivatePropertyRow pRow)
        {
            string sFormula;
            // LengthExp, HeightExp, NumbExp and YLExp are used as raw expression text. The script
            // assigns them to L, HL, N and YL, so VBScript evaluates them as variables instead of
            // text being substituted into the formula.
            string sLength = pRow.LengthExp.ToString();
            string sHeight = pRow.HeightExp.ToString();
            string sNumb = pRow.NumbExp.ToString();
            string sYL = pRow.YLExp.ToString();

            GCLDataSet.UBaseDataRow baseRow = pRow.UBaseDataRow;
            GCLDataSet.RelateInfoRow[] relateRows = pRow.GetRelateInfoRows();
            GCLDataSet.UCompAmountRow[] amountRows = pRow.GetUCompAmountRows();

            // ppInter is inserted as whole lines of script code, so it can define further
            // variables before the formula runs.
            string sInter = GetUCompPropertyValue(baseRow, "ppInter");
            foreach (GCLDataSet.RelateInfoRow relateRow in relateRows)
            {
                sFormula = relateRow.IsFormulaNull() ? "0" : relateRow.Formula;
                if (sFormula != "0")
                {
                    // Reset drops the code added for the previous related row, so each formula
                    // runs in a fresh script, and UseSafeSubset is set again after the reset.
                    SControl.Reset();
                    SControl.UseSafeSubset = true;
                    StringBuilder strBu = new StringBuilder();
                    strBu.Append("function main()\n");
                    strBu.Append("L=" + sLength + "\n");
                    strBu.Append("HL=" + sHeight + "\n");
                    strBu.Append("N=" + sNumb + "\n");
                    strBu.Append("YL=" + sYL + "\n");
                    if (sInter != "")
                        strBu.Append(sInter + "\n");
                    foreach (GCLDataSet.UCompAmountRow amountRow in amountRows)
                    {
                        // Each amount's Result is made available under its expression's variable
                        // name, which is why CalAmount must run before this method.
                        strBu.Append(amountRow.UCompExpressionRow.ExpressionVar + "=" + amountRow.Result + "\n");
                    }
                    // The 0.0+ prefix makes the VBScript result a Double, which the (double)
                    // unboxing below needs.
                    strBu.Append("main=0.0+" + sFormula + "\n");
                    strBu.Append("end function");
                    SControl.AddCode(strBu.ToString());
                    object[] objs = new object[] { };
                    // For L "1.5" and formula "L*2", the generated script is function main() with
                    // the L, HL, N and YL assignments, then main=0.0+L*2, then end function. It
                    // returns 3.
                    object oret = SControl.Run("main", ref objs);
                    relateRow.Result = GetRound((double)oret, m_XSW);
                }
            }
        }


        /// <summary>
        /// 查找目录Map
        /// </summary>
        /// <param name="sCode"></param>
        /// <returns></returns>
        private string Diameter(string sCode)
        {
            // Exact, case-sensitive match of a DN code to the text value returned. DN65 and DN70
            // map to the same value. Any code not listed, and a null or empty one, returns "0".
            string Diameter = "0";
            if (sCode == "" || sCode == null)
            {
                return "0";
            }
            else if (sCode == "DN6")
            {
                Diameter = "10";
            }
            else if (sCode == "DN8")
            {
                Diameter = "13.5";
            }
            else if (sCode == "DN10")
            {
                Diameter = "17";
            }
            else if (sCode == "DN15")
            {
                Diameter = "21.3";
            }
            else if (sCode == "DN20")
            {
                Diameter = "26.8";
            }
            else if (sCode == "DN25")
            {
                Diameter = "33.5";
            }
            else if (sCode == "DN32")
            {
                Diameter = "42.3";
            }
            else if (sCode == "DN40")
            {
                Diameter = "48";
            }
            else if (sCode == "DN50")
            {
                Diameter = "60";
            }
            else if (sCode == "DN65" || sCode == "DN70")
            {
                Diameter = "75.5";
            }
            else if (sCode == "DN80")
            {
                Diameter = "88.5";
            }
            else if (sCode == "DN100")
            {
                Diameter = "114";
            }
            else if (sCode == "DN125")
            {
                Diameter = "140";
            }
            else if (sCode == "DN150")
            {
                Diameter = "165";
            }
            else if (sCode == "DN200")
            {
                Diameter = "219";
            }
            else if (sCode == "DN250")
            {
                Diameter = "273";
            }
            else if (sCode == "DN300")
            {
                Diameter = "325";
            }
            else if (sCode == "DN350")
            {
                Diameter = "377";
            }
            else if (sCode == "DN400")
            {
                Diameter = "426";
            }
            else if (sCode == "DN450")
            {
                Diameter = "478";
            }
            else if (sCode == "DN500")
            {
                Diameter = "529";
            }
            else if (sCode == "DN600")
            {
                Diameter = "631";
            }
            else if (sCode == "DN700")
            {
                Diameter = "720";
            }
            return Diameter;
        }

        /// <summary>
        /// 获取星号前的数据
        /// </summary>
        /// <param name="sSpec"></param>
        /// <returns></returns>
        private string SplitFromSpecToVar(string sSpec)
        {
            // Callers append m_UnitChanged or a separator to the result, so the returned text is
            // always a digit string, and an empty spec returns "0".
            string sValue = sSpec;
            string sResultValue = "";
            if (sSpec == "")
            {
                return "0";
            }
            else
            {
                sValue = sSpec;
                char temp;
                // Keeps only the digits and drops everything else, including a decimal point.
                // Example: "DN150" gives "150", "1.5" gives "15" and a spec without digits "0".
                foreach (char item in sValue.ToCharArray())
                {
                    temp = item;
                    if (char.IsDigit(temp))
                    {
                        sResultValue += temp.ToString();
                    }
                }
                if (sResultValue != "" || sResultValue != null)
                {
                    sValue = (sResultValue == "") ? "0" : sResultValue;
                }
                return sValue;
            }
        }

        /// <summary>
        /// 获取宽和高
        /// </summary>
        /// <param name="sSpec"></param>
        /// <returns></returns>
        private string SplitFromSpecToDandL(string sSpec)
        {
            // Returns "D;L", where D is the digits of the text before the first '*' and L is the
            // text after it, unchanged; "DN300*2000" gives "300;2000". Parts after a second '*'
            // are ignored. An empty spec or one without '*' gives "0;0", so callers can always
            // read both parts after splitting on ';'.
            if (sSpec == "" || !sSpec.Contains("*"))
            {
                return "0;0";
            }
            else
            {
                string[] value = sSpec.Split('*');
                string sD = SplitFromSpecToVar(value[0]);
                return sD + ";" + value[1];
            }
        }

        /// <summary>
        /// 获取四舍五入的结果
        /// </summary>
        /// <param name="sData"></param>
        /// <param name="sXsws"></param>
        /// <returns></returns>
        private double GetRound(string sData, int sXsws)
        {
            // The text is evaluated by the script control first, so expressions such as
            // "(300)*0.001" are accepted before rounding.
            double sData1 = double.Parse(SControl.Eval(sData).ToString());
            double dTemp;

            int i = sXsws;
            // Same rounding loop as the overload that takes a double.
            if (sData1 != 0)
            {
                do
                {
                    dTemp = Math.Round(sData1, i);
                    i = i + 1;
                }
                while (dTemp == 0);
            }
            else
            {
                return 0;
            }
            return dTemp;
        }

        /// <summary>
        /// 获取四舍五入的结果
        /// </summary>
        /// <param name="sData"></param>
        /// <param name="sXsws"></param>
        /// <returns></returns>
        private double GetRound(double sData, int sXsws)
        {
            double dTemp;

            int i = sXsws;
            // Rounds to sXsws decimals, but when that turns a non-zero value into 0 it adds one
            // decimal at a time until a non-zero digit survives. With 2 decimals, 0.0004 gives 0
            // at 2 and 3 decimals and 0.0004 at 4. Zero returns 0 at once. Math.Round here rounds
            // halves to the even digit.
            if (sData != 0)
            {
                do
                {
                    dTemp = Math.Round(sData, i);
                    i = i + 1;
                }
                while (dTemp == 0);
            }
            else
            {
                return 0;
            }
            return dTemp;
        }

        /// <summary>
        /// 判断字符串第一个字符是否为数字
        /// </summary>
        /// <param name="sOpString"></param>
        /// <returns></returns>
        private bool JudgeFirstCharIsDigit(string sOpString)
        {
            char[] wOpString;
            bool wResult = true;
            wOpString = sOpString.ToCharArray();
            // An empty string has no first character, so it counts as not starting with a digit.
            if (wOpString.Length > 0 && char.IsDigit(wOpString[0]))
                wResult = true;
            else
                wResult = false;
            return wResult;
        }

        /// <summary>
        /// 对字符串进行替换
        /// </summary>
        /// <param name="sOpString"></param>
        /// <returns></returns>
        private string GetExtransChangeStr(string sOpString)
        {
            // Rewrites a TC, SC, JDG or φ prefix to DN so that Diameter can look the spec up; only
            // the first prefix that matches, in this order, is handled, and the result is trimmed.
            // "JDG32" becomes "DN32".
            if (sOpString.StartsWith("TC", true, null))
            {
                sOpString = sOpString.Replace("TC", "DN");
            }
            else if (sOpString.StartsWith("SC", true, null))
            {
                sOpString = sOpString.Replace("SC", "DN");
            }
            else if (sOpString.StartsWith("JDG", true, null))
            {
                sOpString = sOpString.Replace("JDG", "DN");
            }
            else if (sOpString.StartsWith("φ", true, null))
            {
                sOpString = sOpString.Replace("φ", "DN");
            }
            return sOpString.Trim();
        }

        /// <summary>
        /// 处理完善的获取结果
        /// </summary>
        /// <param name="sOpString"></param>
        /// <returns></returns>
        private string GetResult(string fStr, string sStr)
        {
            // Joins two expression texts with '+' and drops an empty side: "1.5" and "0.8" give
            // "1.5+0.8", and "" with "0.8" gives "0.8".
            if (fStr == "" && sStr == "")
            {
                return "";
            }
            else if (fStr == "" && sStr != "")
            {
                return sStr;
            }
            else if (fStr != "" && sStr == "")
            {
                return fStr;
            }
            else if (fStr != "" && sStr != "")
            {
                return fStr + "+" + sStr;
            }
            else
            {
                return "";
            }
        }

        public string CalExpress(string exp, string num)
        {
            // Multiplies the parenthesised expression by num in a single script evaluation and
            // rounds the result; exp "1.5+0.5" with num "3" gives "6".
            string dTemp1 = SControl.Eval("(" + exp + ")*" + num).ToString();

            return GetRound(double.Parse(dTemp1), m_XSW).ToString();
        }

        private string GetUCompPropertyValue(GCLDataSet.UBaseDataRow baseRow, string propName)
        {
            // Used for ppXs in SaveRows and for ppInter in CalRelateInfoRow, and the property name
            // must match exactly.
            string retValue = "";
            GCLDataSet.UCompPropertyRow[] propRows = baseRow.GetUCompPropertyRows();
            foreach (GCLDataSet.UCompPropertyRow propRow in propRows)
            {
                // Returns the first property with the given name, or "" when there is none. A null
                // Value gives "".
                if (propRow.Name.ToString() == propName)
                {
                    retValue = propRow.IsValueNull() ? "" : propRow.Value.ToString();
                    break;
                }
            }
            return retValue;
        }
    }
}
