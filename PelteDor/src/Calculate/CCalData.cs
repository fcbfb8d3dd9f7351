/*
 * Builds a newline-separated block of "name=value" lines for one component's formula step,
 * choosing the variable names and their derivation by the component's template code. Four
 * properties (spec, heat thickness, coefficient, material) are read first. The spec is then
 * interpreted as plain digits, as a key into an outer-diameter table, or as "*"-separated
 * dimensions. Circumference-style values are concatenated into expression text, evaluated by the
 * instance's VBScript engine and rounded to four decimals. Separate helpers normalise connector
 * prefixes, reject non-numeric operands, and round a quantity, adding decimals until a non-zero
 * value no longer rounds to zero.
 */
using System;
using System.Globalization;
using static CGCLDataService.GCLDataSet;
using PelteDor;
using PelteDor.Calculate;
namespace PelteDor.Calculate
{
    /// <summary>
    /// 参数计算类
    /// </summary>
    public class CCalData
    {

        /// <summary>
        /// 几何工程量保留小数位数
        /// </summary>
        public int XSW
        {
            // Write-only: the value is stored in m_XSW and there is no getter.
            set { m_XSW = value; }
        }

        /// <summary>
        /// Two decimal places until XSW is assigned.
        /// </summary>
        private int m_XSW = 2;

        /// <summary>
        /// Appended to a spec-derived size so the script engine scales it by 0.001 inside the same
        /// expression, e.g. "200" becomes "200*0.001" = 0.2.
        /// </summary>
        private const string m_UnitChanged = "*0.001";
        /// <summary>
        /// Kept as a string because it is concatenated straight into VBScript expressions rather
        /// than computed in C#.
        /// </summary>
        private const string m_PI = "3.1415926";
        private CCalOperate calOperate;
        /// <summary>
        /// COM scripting engine whose Eval returns an object, which every caller here turns back
        /// into a number through ToString and double.Parse.
        /// </summary>
        private MSScriptControl.ScriptControlClass SControl;

        public CCalData()
        {
            // A single VBScript engine is created per instance and reused by every Eval in this
            // class.
            this.SControl = new MSScriptControl.ScriptControlClass();
            // This must be set before any Eval. Because the expressions are parsed as VBScript,
            // the "*", "+" and parentheses in the built strings follow VBScript arithmetic.
            SControl.Language = "VBScript";     //定义脚本语言类型
        }

        /// <summary>
        /// 根据构件类型的不同，为公式计算提供必须的数据
        /// </summary>
        /// <param name="pRow">某一构件的属性数据行</param>
        /// <returns></returns>
        private string GetCalVars(UCompPrivatePropertyRow pRow)
        {

            // The base row supplies both the property list and the template code that selects the
            // branch below.
            UBaseDataRow curRow = pRow.UBaseDataRow;
            //当前构件类型
            UCompPropertyRow[] curPropArray = curRow.GetUCompPropertyRows();
            // A code not listed in the switch below falls to default and leaves the result empty.
            string curCompCode = curRow.CompTemplateRow.Code;

            // All four start empty, so a property that is absent behaves the same as one whose
            // value is null.
            string ppSpec = "";     //规格
            string ppHeat = "";     //保温厚
            string ppXs = "";
            string ppMaterial = "";

            // Only these four names are captured. Later duplicates of the same name overwrite
            // earlier ones, and a null value becomes "".
            foreach (UCompPropertyRow curProp in curPropArray)
            {
                switch (curProp.Name)
                {
                    case "ppSpec":
                        ppSpec = (curProp.IsValueNull()) ? "" : curProp.Value;
                        break;
                    case "ppHeat":
                        ppHeat = (curProp.IsValueNull()) ? "" : curProp.Value;
                        break;
                    case "ppXs":
                        ppXs = (curProp.IsValueNull()) ? "" : curProp.Value;
                        break;
                    case "ppMat":
                        ppMaterial = (curProp.IsValueNull()) ? "" : curProp.Value;
                        break;
                    default:
                        break;
                }
            }

            // Returned unchanged for unknown codes, so callers get "" rather than an exception.
            string sRetVar = "";

            // Branches fall into three families: H1–H3 are evaluated circumference-style values,
            // the G* names are dimensions cut from the spec, and GZ, S, GY and GR carry the
            // coefficient text through.
            switch (curCompCode)
            {
                // H1 comes from the digits of the spec, e.g. DN200 gives 0.2 and H1 = π*0.2 =
                // 0.6283. ppHeat is used unscaled in H2 and H3.
                case "A01004003":
                case "A01004006":

                    // Rejects a non-numeric thickness before it is spliced into a script
                    // expression. An empty value is treated as 0.
                    ppHeat = NumericOperand(ppHeat);
                    // Every digit in the spec is concatenated, so a spec carrying a second number
                    // such as "DN200*6" becomes "2006" and then 2006*0.001 = 2.006.
                    string vParam11 = SplitFromSpecToVar(ppSpec) + m_UnitChanged;
                    string vh1 = SControl.Eval(m_PI + "*" + vParam11).ToString();
                    // Math.Round with no mode rounds midpoints to even; π*0.2 evaluates to
                    // 0.62831852, which gives 0.6283.
                    vh1 = Math.Round(double.Parse(vh1), 4).ToString();
                    // With DN200 and ppHeat 0.05: π*(0.2+0.05+0.00165)*(0.05+0.00165) =
                    // π*0.25165*0.05165 ≈ 0.0408.
                    string vh2 = SControl.Eval(m_PI + "*(" + vParam11
                        + "+" + ppHeat + "+" + ppHeat
                        + "*0.033)*(" + ppHeat + "+"
                        + ppHeat + "*0.033)").ToString();
                    vh2 = Math.Round(double.Parse(vh2), 4).ToString();
                    // With DN200 and ppHeat 0.05: π*(0.2+0.1+0.005+0.0032+0.005) = π*0.3132 ≈
                    // 0.9840.
                    string vh3 = SControl.Eval(m_PI + "*(" + vParam11
                        + "+2*" + ppHeat + "+2*"
                        + ppHeat + "*0.05+0.0032+0.005)"
                        ).ToString();
                    vh3 = Math.Round(double.Parse(vh3), 4).ToString();

                    // The three values are always emitted in the order H1, H2, H3.
                    sRetVar = "H1=" + vh1 + "\n";
                    sRetVar += "H2=" + vh2 + "\n";
                    sRetVar += "H3=" + vh3;
                    break;
                // The same formulas as above, but the size comes from the DN table, e.g. DN100
                // gives 114*0.001 and H1 = π*0.114 = 0.3581.
                case "A01004001":
                case "A01004002":
                case "A01004004":
                case "A01004005":
                case "A01004007":
                case "A01004013":

                    // Validated here because ppHeat is spliced into each of the three expressions
                    // below.
                    ppHeat = NumericOperand(ppHeat);
                    // A spec not in the table yields "0", so H1 is 0 and H2 and H3 depend only on
                    // ppHeat.
                    string vParam12 = Diameter(ppSpec) + m_UnitChanged;
                    string vth1 = SControl.Eval(m_PI + "*" + vParam12).ToString();
                    vth1 = Math.Round(double.Parse(vth1), 4).ToString();
                    // With DN100 and ppHeat 0.05: π*(0.114+0.05+0.00165)*(0.05+0.00165) =
                    // π*0.16565*0.05165 ≈ 0.0269.
                    string vth2 = SControl.Eval(m_PI + "*(" + vParam12
                        + "+" + ppHeat + "+" + ppHeat
                        + "*0.033)*(" + ppHeat + "+" + ppHeat
                        + "*0.033)").ToString();
                    vth2 = Math.Round(double.Parse(vth2), 4).ToString();
                    // With DN100 and ppHeat 0.05: π*(0.114+0.1+0.005+0.0032+0.005) = π*0.2272 ≈
                    // 0.7138.
                    string vth3 = SControl.Eval(m_PI + "*(" + vParam12
                        + "+2*" + ppHeat + "+2*" + ppHeat
                        + "*0.05+0.0032+0.005)"
                        ).ToString();
                    vth3 = Math.Round(double.Parse(vth3), 4).ToString();

                    sRetVar = "H1=" + vth1 + "\n";
                    sRetVar += "H2=" + vth2 + "\n";
                    sRetVar += "H3=" + vth3;
                    break;
                case "A01004008":
                case "A01004009":
                case "A01004010":
                case "A01004011":
                case "A01004012":

                    // Same formulas as the first group. The size is taken from the digits of the
                    // spec.
                    ppHeat = NumericOperand(ppHeat);
                    string vParam13 = SplitFromSpecToVar(ppSpec) + m_UnitChanged;
                    string vh11 = SControl.Eval(m_PI + "*" + vParam13 + "").ToString();
                    vh11 = Math.Round(double.Parse(vh11), 4).ToString();

					string vh12 = SControl.Eval(m_PI + "*(" + vParam13 + "+" + ppHeat + "+" + ppHeat + "*0.033)*(" + ppHeat + "+" + ppHeat + "*0.033)").ToString();
					vh12 = Math.Round(double.Parse(vh12), 4).ToString();
                   
					string vh13 = SControl.Eval(m_PI + "*(" + vParam13
                        + "+2*" + ppHeat + "+2*"
                        + ppHeat + "*0.05+0.0032+0.005)"
                        ).ToString();
                    vh13 = Math.Round(double.Parse(vh13), 4).ToString();

                    sRetVar = "H1=" + vh11 + "\n";
                    sRetVar += "H2=" + vh12 + "\n";
                    sRetVar += "H3=" + vh13;
                    break;
                // A spec like "DN50*6" gives GD=50 and GL=6. A spec without "*" gives 0 for both.
                // GS carries the raw ppHeat text.
                case "A01001004":
                    // The helper's result always contains a ';', and its diameter part holds only
                    // digits, so the split yields at least two parts and index 1 exists.
                    string vs1 = SplitFromSpecToDandL(ppSpec);
                    string[] vs2 = vs1.Split(';');
                    sRetVar = "GD=" + vs2[0] + "\nGL="
                        + vs2[1] + "\nGS=" + ppHeat;
                    break;
                // This code produces the same output as A01001004.
                case "A01001005":
                    string vcs1 = SplitFromSpecToDandL(ppSpec);
                    string[] vvs2 = vcs1.Split(';');
                    sRetVar = "GD=" + vvs2[0] + "\nGL="
                        + vvs2[1] + "\nGS=" + ppHeat;
                    break;
				// Same GD/GL split as the two codes above, but no GS line is added.
				case "A01008005":
                    string bcs1 = SplitFromSpecToDandL(ppSpec);
                    string[] bvs2 = bcs1.Split(';');
                    sRetVar = "GD=" + bvs2[0] + "\nGL="
                        + bvs2[1];
                    break;
                case "A03002001":

                    // GD and GX both receive the spec digits only.
                    string vss1 = SplitFromSpecToVar(ppSpec);
                    sRetVar = "GD=" + vss1 + "\nGX="
                        + vss1;
                    // GS is the raw thickness text, not validated; an empty thickness produces
                    // "GS=".
                    sRetVar = sRetVar + "\nGS=" + ppHeat;

                    break;
                // "H*W" is split into GH and GW, and GX keeps the whole original spec. Any other
                // shape gives zeros.
                case "A03002002":

                    // For example, "400*300" gives GH=400, GW=300 and GX=400*300. Exactly one '*'
                    // is required, because Length must be 2.
                    string vs3 = ppSpec;
                    string[] vs4 = vs3.Split('*');
                    if (vs4.Length == 2)
                    {
                        sRetVar = "GH=" + vs4[0].ToString() + "\nGW="
                           + vs4[1].ToString();
                        sRetVar = sRetVar + "\nGX=" + vs3;
                    }
                    else
                    {
                        sRetVar = "GH=0\nGW=0\nGX=0";
                    }
                    // GS is appended in both branches, so this code always emits four names.
                    sRetVar = sRetVar + "\nGS=" + ppHeat;
                    break;
                // Only a three-part "L*W*H" spec is used. Otherwise all three are 0.
                case "A03007003":
                    // For example, "1000*500*300" gives GL=1000, GW=500 and GH=300. Any other
                    // number of '*' separators gives zeros.
                    string spCode1 = ppSpec;
                    string[] vspCode2 = spCode1.Split('*');
                    if (vspCode2.Length == 3)
                    {
                        sRetVar = "GL=" + vspCode2[0].ToString() + "\nGW="
                           + vspCode2[1].ToString() + "\nGH="
                           + vspCode2[2].ToString();
                    }
                    else
                    {
                        sRetVar = "GL=0\nGW=0\nGH=0";
                    }
                    break;
                // This code uses the same three-part rule as A03007003.
                case "A01001003":
                    string spCode2 = ppSpec;
                    string[] vspCode3 = spCode2.Split('*');
                    if (vspCode3.Length == 3)
                    {
                        sRetVar = "GL=" + vspCode3[0].ToString() + "\nGW="
                           + vspCode3[1].ToString() + "\nGH="
                           + vspCode3[2].ToString();
                    }
                    else
                    {
                        sRetVar = "GL=0\nGW=0\nGH=0";
                    }
                    break;
                case "A03007004":
                    // For example, "400*200" gives GW=400, GH=200 and GD=0, while "DN100" gives
                    // GD=100, GW=0 and GH=0.
                    string svSpec1 = ppSpec;
                    // Specs that start with a digit are read as "W*H". Other specs are read as a
                    // diameter through their digits.
                    if (JudgeFirstCharIsDigit(svSpec1))
                    {
                        string[] vsvSpec2 = svSpec1.Split('*');
                        if (vsvSpec2.Length == 2)
                        {
                            sRetVar = "GW=" + vsvSpec2[0].ToString() + "\nGH="
                                + vsvSpec2[1].ToString() + "\nGD=0";
                        }
                        else
                        {
                            sRetVar = "GW=0\nGH=0\nGD=0";
                        }
                    }
                    else
                    {
                        string vvParam = SplitFromSpecToVar(svSpec1);
                        sRetVar = "GD=" + vvParam + "\nGW=0\nGH=0";
                    }
                    break;
                case "A03007009":
                    string svSpec2 = ppSpec;
                    // A spec that does not start with a digit always gives zero width and height
                    // here.
                    if (JudgeFirstCharIsDigit(svSpec2))
                    {
                        string[] vsvSpec3 = svSpec2.Split('*');
                        if (vsvSpec3.Length == 2)
                        {
                            sRetVar = "GW=" + vsvSpec3[0].ToString() + "\nGH="
                                + vsvSpec3[1].ToString();
                        }
                        else
                        {
                            sRetVar = "GW=0\nGH=0";
                        }
                    }
                    else
                    {
                        sRetVar = "GW=0\nGH=0";
                    }
                    break;
                // This code follows the same rules and output names as A03007004.
                case "A03007001":
                    string svSpec3 = ppSpec;
                    if (JudgeFirstCharIsDigit(svSpec3))
                    {
                        string[] vsvSpec4 = svSpec3.Split('*');
                        if (vsvSpec4.Length == 2)
                        {
                            sRetVar = "GW=" + vsvSpec4[0].ToString() + "\nGH="
                                + vsvSpec4[1].ToString() + "\nGD=0";
                        }
                        else
                        {
                            sRetVar = "GW=0\nGH=0\nGD=0";
                        }
                    }
                    else
                    {
                        string vvParam = SplitFromSpecToVar(svSpec3);
                        sRetVar = "GD=" + vvParam + "\nGW=0\nGH=0";
                    }
                    break;
                case "A01001001":
                case "A01001002":
                    string sSpec1 = ppSpec;
                    // A digit-first spec is "L*W*H". Otherwise it is a diameter;length pair from
                    // SplitFromSpecToDandL, emitted as GD and GH.
                    if (JudgeFirstCharIsDigit(sSpec1))
                    {
                        string[] sSpec2 = sSpec1.Split('*');
                        if (sSpec2.Length == 3)
                        {
                            sRetVar = "GL=" + sSpec2[0].ToString() + "\nGW="
                                + sSpec2[1].ToString() + "\nGH="
                                + sSpec2[2].ToString();

                        }
                        else
                        {
                            // The fallback lists the names in a different order from the success
                            // branch, but all three names are still present.
                            sRetVar = "GW=0\nGH=0\nGL=0";
                        }
                    }
                    else
                    {
                        // For example, "DN50*6" gives GD=50 and GH=6. A spec with no '*' gives
                        // GD=0 and GH=0.
                        string vvSpec2 = SplitFromSpecToDandL(sSpec1);
                        string[] dvalue = vvSpec2.Split(';');
                        sRetVar = "GD=" + dvalue[0].ToString()
                            + "\nGH=" + dvalue[1].ToString();
                    }
                    sRetVar = sRetVar + "\nGS=" + ppHeat;
                    // GT is always emitted as a fixed 0 for these two codes.
                    sRetVar += "\nGT=0";
                    // GC depends on ppMaterial. Neither material name matches an empty string, so
                    // an unset material gives GC=0.
                    if (ppMaterial == "钢板")
                    {
                        sRetVar += "\nGC=7.85";
                    }
                    else if (ppMaterial == "不锈钢板")
                    {
                        sRetVar += "\nGC=7.93";
                    }
                    else
                    {
                        sRetVar += "\nGC=0";
                    }
                    break;
                case "A01001006":
                    // The spec rules match A01001001, but the length part is emitted as GL, and no
                    // GS, GT or GC lines follow.
                    string sSpec3 = ppSpec;
                    if (JudgeFirstCharIsDigit(sSpec3))
                    {
                        string[] sSpec2 = sSpec3.Split('*');
                        if (sSpec2.Length == 3)
                        {
                            sRetVar = "GL=" + sSpec2[0].ToString() + "\nGW="
                                + sSpec2[1].ToString() + "\nGH="
                                + sSpec2[2].ToString();
                        }
                        else
                        {
                            sRetVar = "GW=0\nGH=0\nGL=0";
                        }
                    }
                    else
                    {
                        string vvSpec2 = SplitFromSpecToDandL(sSpec3);
                        string[] dvalue = vvSpec2.Split(';');
                        sRetVar = "GD=" + dvalue[0].ToString()
                            + "\nGL=" + dvalue[1].ToString();
                    }
                    break;
                case "A02004001":
                case "A02004002":
                case "A02004003":
                case "A02004004":
                case "A02004006":

                    // Connector prefixes are normalised to DN so the same outer-diameter table
                    // applies.
                    string sSpec5 = GetExtransChangeStr(ppSpec);
                    // For example, "TC25" becomes "DN25", which maps to 33.5*0.001; π*0.0335 ≈
                    // 0.1052. A normalised spec not in the table gives H1=0.
                    string vParam21 = Diameter(sSpec5) + m_UnitChanged;
                    string vh21 = SControl.Eval(m_PI + "*" + vParam21).ToString();
                    vh21 = Math.Round(double.Parse(vh21), 4).ToString();

                    sRetVar = "H1=" + vh21;
                    break;
                case "A02004005":

                    // Unlike the connector codes above, this code uses the spec's digits rather
                    // than the table, so "DN25" gives π*0.025 ≈ 0.0785.
                    string vParam22 = SplitFromSpecToVar(ppSpec) + m_UnitChanged;
                    string vh22 = SControl.Eval(m_PI + "*" + vParam22).ToString();
                    vh22 = Math.Round(double.Parse(vh22), 4).ToString();

                    sRetVar = "H1=" + vh22;
                    break;

                case "A01009005":
                case "A01009006":
                case "A02013004":
                case "A02013005":
                case "A02008007":
                case "A03007010":
                    // These codes pass the coefficient text through unchanged as GZ.
                    sRetVar = "GZ=" + ppXs;
                    break;
                case "A02008001":
                    // Fixed constants. The spec is not read for this code.
                    sRetVar = "GB1=0.6\nGB2=0.4\nGH=0.9";
                    break;
                case "A02008002":
                    // S is the raw coefficient text; an empty coefficient produces "S=".
                    sRetVar = "S=" + ppXs;
                    break;
                case "A02003001":
                case "A02003002":
                    // For example, "300*200" gives GW=300 and GH=200. Any other shape gives zeros.
                    string sSpec11 = ppSpec;

                    string[] sSpec12 = sSpec11.Split('*');
                    if (sSpec12.Length == 2)
                    {
                        sRetVar = "GW=" + sSpec12[0].ToString() + "\nGH="
                            + sSpec12[1].ToString();
                    }
                    else
                    {
                        sRetVar = "GW=0\nGH=0";
                    }
                    break;
                case "A01008001":
                    string pp2 = ppSpec;
                    // Only the digits are kept, so "2.5" becomes "25".
                    pp2 = SplitFromSpecToVar(pp2);
                    bool r1;
                    // GP is floored at 3: an empty value, "0" or anything below 3 is replaced by
                    // "3", e.g. "2" gives GP=3 and "8" gives GP=8.
                    if (pp2 != "" && pp2 != "0")
                    {
                        // pp2 holds only digit characters and is non-empty here, so this parse
                        // sees a plain unsigned integer string.
                        r1 = (double.Parse(pp2) < 3) ? false : true;
                    }
                    else
                    {
                        r1 = false;
                    }

                    if (!r1)
                    {
                        pp2 = "3";
                    }
                    // GR is the raw coefficient text, while GP is the digit string after the
                    // floor.
                    sRetVar = "GR=" + ppXs + "\nGP=" + pp2.ToString();

                    break;
                case "A02002001":
                case "A02002002":
                    sRetVar = "GY=" + ppXs;
                    break;
                default:
                    break;
            }

            // Each line is "name=value", separated by "\n", with no trailing newline.
            return sRetVar;

        }

        /// <summary>
        /// 确认参与表达式计算的参数为数值
        /// </summary>
        /// <param name="sValue">参数值</param>
        /// <returns></returns>
        private static string NumericOperand(string sValue)
        {
            // The input text is returned as given, not reformatted, so whatever passes here is
            // spliced verbatim into VBScript expressions.
            double dValue;
            if (string.IsNullOrEmpty(sValue))
            {
                return "0";
            }
            // NumberStyles.Float allows a sign, a decimal point, an exponent and surrounding
            // whitespace, but not thousands separators. So "0.05" and "5e-2" pass, while "1,5"
            // fails and throws. The NaN and infinity checks also reject text such as "NaN".
            if (double.TryParse(sValue, NumberStyles.Float, CultureInfo.InvariantCulture, out dValue)
                && !double.IsNaN(dValue) && !double.IsInfinity(dValue))
            {
                return sValue;
            }
            // The FormatException is not caught inside GetCalVars, so it propagates to GetCalVars'
            // caller.
            throw new FormatException("数值格式不正确: " + sValue);
        }

        /// <summary>
        /// 将DN格式的管径规格转换为外径值
        /// </summary>
        /// <param name="sCode">规格</param>
        /// <returns></returns>
        private string Diameter(string sCode)
        {
            // Lookup is by exact, case-sensitive match, so "dn100" or "DN100 " falls through and
            // returns "0". The caller appends the 0.001 scale.
            string sDiameter = "0";
            if (sCode == "" || sCode == null)
            {
                return "0";
            }
            switch (sCode)
            {
                case "DN6":
                    sDiameter = "10";
                    break;
                case "DN8":
                    sDiameter = "13.5";
                    break;
                case "DN10":
                    sDiameter = "17";
                    break;
                case "DN15":
                    sDiameter = "21.3";
                    break;
                case "DN20":
                    sDiameter = "26.8";
                    break;
                case "DN25":
                    sDiameter = "33.5";
                    break;
                case "DN32":
                    sDiameter = "42.3";
                    break;
                case "DN40":
                    sDiameter = "48";
                    break;
                case "DN50":
                    sDiameter = "60";
                    break;
                case "DN65":
                    sDiameter = "75.5";
                    break;
                // DN70 shares DN65's value.
                case "DN70":
                    sDiameter = "75.5";
                    break;
                case "DN80":
                    sDiameter = "88.5";
                    break;
                case "DN100":
                    sDiameter = "114";
                    break;
                case "DN125":
                    sDiameter = "140";
                    break;
                case "DN150":
                    sDiameter = "165";
                    break;
                case "DN200":
                    sDiameter = "219";
                    break;
                case "DN250":
                    sDiameter = "273";
                    break;
                case "DN300":
                    sDiameter = "325";
                    break;
                case "DN350":
                    sDiameter = "377";
                    break;
                case "DN400":
                    sDiameter = "426";
                    break;
                case "DN450":
                    sDiameter = "478";
                    break;
                case "DN500":
                    sDiameter = "529";
                    break;
                case "DN600":
                    sDiameter = "631";
                    break;
                case "DN700":
                    sDiameter = "720";
                    break;
            }
            return sDiameter;

        }

        /// <summary>
        /// 从规格参数中解切出变量：DN200(直径＝200)
        /// </summary>
        /// <param name="sSpec"></param>
        /// <returns></returns>
        private string SplitFromSpecToVar(string sSpec)
        {
            string sReturn;
            string dotValue = "";
            // Only the empty string short-circuits; any other text is scanned character by
            // character.
            if (sSpec == "")
            {
                return "0";
            }
            sReturn = sSpec;
            //从DN200*6中取出字符和数字
            foreach (char curchar in sReturn.ToCharArray())
            {
                // Char.IsDigit ignores '.', letters and '*', so "DN2.5" yields "25" and "DN200*6"
                // yields "2006".
                if (Char.IsDigit(curchar))
                {
                    dotValue = dotValue + curchar;
                }
            }
            if (dotValue != "" || dotValue != null)
            {
                // A spec with no digits at all, such as "DN", returns "0".
                sReturn = (dotValue == "") ? "0" : dotValue;
            }
            return sReturn;
        }

        /// <summary>
        /// 解切矩形板材的规格为直径值与长度值
        /// </summary>
        /// <param name="sSpec">规格数据</param>
        /// <returns></returns>
        private string SplitFromSpecToDandL(string sSpec)
        {
            // A spec without '*' yields "0;0", so both callers emit zeros for GD and the length.
            if (sSpec == ""||!sSpec.Contains("*"))
            {
                return "0;0";
            }
            else
            {
                // Only the first two '*' parts are used, so "DN50*6*2" gives "50;6". The length
                // part is kept as written, while the diameter part keeps only its digits, and "*6"
                // gives "0;6".
                string[] retArray = sSpec.Split('*');
                string dString = SplitFromSpecToVar(retArray[0]);
                return dString + ";" + retArray[1];
            }
        }

        /// <summary>
        /// 进行工程量舍入，舍入规则是4位数除外，至少有一位小数
        /// </summary>
        /// <param name="sData"></param>
        /// <returns></returns>
        private double GetRound(string sData,int sXsws)
        {
            // The argument is expression text, evaluated by the script engine before rounding; the
            // double overload below takes an already computed value.
            double dData = double.Parse(SControl.Eval(sData).ToString());
            double dReturn;
            int iSxws = sXsws;
            if (dData != 0)
            {
                // Terminates for any finite non-zero value, e.g. 0.0004 with 2 decimals: 0 at 2, 0
                // at 3, then 0.0004 at 4.
                do
                {
                    // When the rounded value is non-zero on the first pass, it is returned
                    // directly, e.g. 1.234 with 2 decimals gives 1.23.
                    dReturn = Math.Round(dData, iSxws);
                    iSxws++;
                } while (dReturn == 0);
            }
            else
            {
                // A zero input returns 0 directly, because the loop would otherwise never end.
                return 0;
            }
            return dReturn;
        }

        /// <summary>
        /// 进行工程量舍入，舍入规则是4位数除外，至少有一位小数
        /// </summary>
        /// <param name="sData"></param>
        /// <returns></returns>
        private double GetRound(double sData, int sXsws)
        {
            // Same rule as the string overload, applied to a value that is already numeric.
            double dReturn;
            int iSxws = sXsws;
            if (sData != 0)
            {
                do
                {
                    // Math.Round accepts at most 15 decimals, so a value whose first non-zero
                    // digit lies beyond that causes an ArgumentOutOfRangeException instead of a
                    // return.
                    dReturn = Math.Round(sData, iSxws);
                    iSxws++;
                } while (dReturn == 0);
            }
            else
            {
                return 0;
            }
            return dReturn;
        }

        /// <summary>
        /// 判断一个字符串的第一个字符是否为数字
        /// </summary>
        /// <param name="sOpString"></param>
        /// <returns></returns>
        private bool JudgeFirstCharIsDigit(string sOpString)
        {
            char[] cStrArray;
            bool bReturn = true;

            // An empty string yields an empty array and therefore false. A leading space or sign,
            // as in " 400*200", also gives false, because the text is not trimmed here.
            cStrArray = sOpString.ToCharArray();
            if (cStrArray.Length > 0 && Char.IsDigit(cStrArray[0]))
                bReturn = true;
            else
                bReturn = false;

            return bReturn;
        }

        /// <summary>
        /// 将连接件规格转为以DN开头的规格形式
        /// </summary>
        /// <param name="sOpString"></param>
        /// <returns></returns>
        private string GetExtransChangeStr(string sOpString)
        {
            // Only the first matching prefix branch runs. Replace swaps every occurrence of that
            // prefix text, not just the leading one, e.g. "SC20" becomes "DN20".
            if (sOpString.StartsWith("TC", true, null))
            {
                sOpString = sOpString.Replace("TC", "DN");    //屏蔽TC标识符
            }
            else if (sOpString.StartsWith("SC", true, null))
            {
                sOpString = sOpString.Replace("SC", "DN");    //屏蔽SC标识符
            }
            else if (sOpString.StartsWith("JDG", true, null))
            {
                sOpString = sOpString.Replace("JDG", "DN");    //屏蔽JDG标识符
            }
            else if (sOpString.StartsWith("φ", true, null))
            {
                sOpString = sOpString.Replace("φ", "DN");    //屏蔽φ标识符
            }

            // Trimming lets a spec with surrounding spaces, such as "DN20 ", still match the
            // exact-key table in Diameter.
            return sOpString.Trim();
        }

        /// <summary>
        /// 将两个字符串（前缀，后缀）合并到一起
        /// </summary>
        /// <param name="fStr">前缀字符</param>
        /// <param name="sStr">后缀字符</param>
        /// <returns></returns>
        private string GetResult(string fStr, string sStr)
        {
            // Joins two parts with "+" only when both are non-empty: ("a","b") gives "a+b",
            // ("","b") gives "b", and ("","") gives "".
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
            return "";

        }

    }
}
