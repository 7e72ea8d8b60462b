using System;
using System.Windows.Forms;

namespace Utility
{
    static class Program
    {
        /// <summary>
        /// Runs the form named by the first argument, ApiData when none is given.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            string formName = args.Length > 0 ? args[0] : "ApiData";
            // The report screens read through the session ApiData opens; started alone, they open it here.
            if (formName.EndsWith("Report") && !GlobalFunctions.IsDatabaseActive())
                return;
            Application.Run((Form)Activator.CreateInstance(Type.GetType("Utility." + formName, true)));
        }
    }
}
