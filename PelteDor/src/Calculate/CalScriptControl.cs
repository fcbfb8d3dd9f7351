/*
 * Evaluates a C# expression string at run time by wrapping it in a generated class, compiling that
 * source in memory with the CodeDom C# provider, and invoking the generated method through
 * reflection. Each call to Eval builds and compiles its own source, so calls share nothing.
 */
using System;
using System.Text;
using System.CodeDom.Compiler;
using System.Reflection;

namespace PelteDor.Calculate
{
    public class CalScriptControl
    {
        public object Eval(string expression)
        {
            // The generated source and the reflection lookup at the end both use these names, so
            // changing one without the other makes CreateInstance or GetMethod find nothing.
            String sClassName = "Calc";
            String sCodeMethodName = "Run";
                        
            Microsoft.CSharp.CSharpCodeProvider provider = new Microsoft.CSharp.CSharpCodeProvider();

            CompilerParameters pars = new CompilerParameters();
            // The expression can use types from these three assemblies. The using lines below add
            // namespaces but no further assemblies.
            pars.ReferencedAssemblies.Add("System.dll");
            pars.ReferencedAssemblies.Add("system.data.dll");
            pars.ReferencedAssemblies.Add("system.xml.dll");          
            pars.GenerateExecutable = false;
            // GenerateInMemory makes CompiledAssembly loadable without writing a DLL to disk.
            pars.GenerateInMemory = true;

            StringBuilder sbAllCode = new StringBuilder();
            sbAllCode.Append("using System; \n");
            sbAllCode.Append("using System.Text; \n");
            sbAllCode.Append("using System.Text.RegularExpressions; \n");
            sbAllCode.Append("using System.Collections; \n");
            sbAllCode.Append("using System.Collections.Generic; \n");
            sbAllCode.Append("using System.Collections.Specialized; \n");
            sbAllCode.Append("using System.Data; \n");
            sbAllCode.Append("using System.Xml; \n");

            sbAllCode.Append("public  class  " + sClassName + "\n");

            sbAllCode.Append("{\n");
            sbAllCode.Append("        public  object  " + sCodeMethodName + "()\n");
            sbAllCode.Append("        {\n");
            
            // The expression is pasted as-is into a return statement, so it must be one C#
            // expression that converts to object. For example, "1 + 2 * 3" gives "return 1 + 2 *
            // 3;", and Eval returns a boxed int 7. A trailing semicolon or a statement fails to
            // compile.
            sbAllCode.Append("                return  " + expression + ";\n");
            
            sbAllCode.Append("        }\n");
            sbAllCode.Append("}");
            
            CompilerResults cr = provider.CompileAssemblyFromSource(pars, new String[] { sbAllCode.ToString() });

            // Any compile error, including a syntax error in the expression, becomes a plain
            // Exception whose message lists each compiler error text on its own line.
            if (cr.Errors.HasErrors)
            {
                StringBuilder errText = new StringBuilder();
                errText.Append("Error Compiling Expression: ");
                foreach (CompilerError err in cr.Errors)
                {
                    errText.AppendFormat("{0}\n", err.ErrorText);
                }

                throw new Exception("Error Compiling Expression: " + errText.ToString());
            }

            Assembly cAssembly = cr.CompiledAssembly;
            // The bare class name works here because the generated class is declared outside any
            // namespace.
            object instance = cAssembly.CreateInstance(sClassName);
            MethodInfo method = instance.GetType().GetMethod(sCodeMethodName);

            // Run takes no arguments, hence the null argument array.
            return method.Invoke(instance, null);

        }
    }
}
