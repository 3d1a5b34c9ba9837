using System;
using System.Windows.Forms;
using PublicVariable;
using SystemVariable;

namespace Example
{
    /// <summary>
    /// 示例宿主: logs the user named on the command line in and shows the system-variable window.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            MainForm.YHM = args[0];
            GlobalProperty.GetInstance().AddGlobalProperty("USERNAME", args[0]);
            MainForm vMainForm = MainForm.GetIntance();
            // Closing only hides the window, so the loop ends when it is hidden.
            vMainForm.VisibleChanged += delegate
            {
                if (!vMainForm.Visible)
                {
                    Application.ExitThread();
                }
            };
            vMainForm.Show();
            Application.Run();
        }
    }
}
