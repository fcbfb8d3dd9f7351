using System;
using System.Windows.Forms;
using CProjectManage;

namespace GCL
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点：先在工程列表中打开或新建工程，再进入主窗体
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            ProjectManage.ExePath = Application.StartupPath;
            // The list opens on the root of the project folders, as selecting its root node does.
            ProjectManage.ProjectWorkPath = ProjectManage.ExePath + "\\工程目录";
            ProList proList = new ProList();
            proList.CaptionText = Properties.Settings.Default.Caption;
            // ProList only records the chosen project in ProjectManage; frmMain loads it when shown.
            if (proList.ShowDialog() == DialogResult.OK)
            {
                // Application.Exit called while a dialog runs its own loop (the licence check's refusal)
                // ends only that loop under Mono, and its quit for the main loop goes to the closed
                // main form; the program ends once no window is left.
                ApplicationContext context = new ApplicationContext(new frmMain());
                Application.Idle += delegate { if (Application.OpenForms.Count == 0) { context.MainForm = null; Application.ExitThread(); } };
                Application.Run(context);
            }
        }
    }
}
