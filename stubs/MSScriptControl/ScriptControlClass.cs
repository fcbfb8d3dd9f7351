// Stand-in for the COM script control: runs the VBScript arithmetic the calculation builds (numbers, + - * /, parentheses, variables) through DataTable.Compute.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;

namespace MSScriptControl
{
    public class ScriptControlClass
    {
        private static readonly Regex Identifier = new Regex(@"(?<![\w.])[\p{L}_][\w]*");
        private static readonly Regex Assignment = new Regex(@"^\s*([\p{L}_][\w]*)\s*=(.*)$");
        private readonly DataTable table = new DataTable();
        private string code = "";

        public string Language { get; set; }

        public bool UseSafeSubset { get; set; }

        /// <summary>Drops the code added so far.</summary>
        public void Reset()
        {
            code = "";
        }

        public void AddCode(string Code)
        {
            code += Code + "\n";
        }

        /// <summary>
        /// Evaluates an expression to a Double. An undeclared name is Empty: 0 inside an expression,
        /// and the whole result is null (Empty) when the expression is that name alone.
        /// </summary>
        public object Eval(string Expression)
        {
            string trimmed = Expression.Trim();
            if (Identifier.Match(trimmed).Value == trimmed && trimmed != "")
                return null;
            return Compute(Expression, new Dictionary<string, double>(StringComparer.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Runs a parameterless function added by AddCode whose body is a list of assignments
        /// ("name=expression", one a line or separated by ':'); assigning to the function's own name
        /// sets the result. Returns that result, or null (Empty) when it is never assigned.
        /// </summary>
        public object Run(string ProcedureName, ref object[] Parameters)
        {
            Match function = Regex.Match(code, @"function\s+" + Regex.Escape(ProcedureName) + @"\s*\(\s*\)(.*?)end\s+function",
                RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (!function.Success)
                throw new MissingMethodException("ScriptControl", ProcedureName);
            Dictionary<string, double> variables = new Dictionary<string, double>(StringComparer.OrdinalIgnoreCase);
            foreach (string statement in function.Groups[1].Value.Split('\r', '\n', ':'))
            {
                if (statement.Trim() == "")
                    continue;
                Match assignment = Assignment.Match(statement);
                if (!assignment.Success)
                    throw new SyntaxErrorException("Unsupported statement: " + statement);
                variables[assignment.Groups[1].Value] = Compute(assignment.Groups[2].Value, variables);
            }
            double result;
            if (variables.TryGetValue(ProcedureName, out result))
                return result;
            return null;
        }

        private double Compute(string expression, Dictionary<string, double> variables)
        {
            string plain = Identifier.Replace(expression, m =>
            {
                double value;
                return variables.TryGetValue(m.Value, out value) ? "(" + value.ToString("R", CultureInfo.InvariantCulture) + ")" : "0";
            });
            double result = Convert.ToDouble(table.Compute(plain, ""), CultureInfo.InvariantCulture);
            if (double.IsInfinity(result) || double.IsNaN(result))
                throw new ArithmeticException("Division by zero or overflow: " + expression);
            return result;
        }
    }
}
