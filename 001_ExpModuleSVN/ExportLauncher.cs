/*
 * Starts the export application, with the static constructor creating a shared log4net logger
 * before Main runs; Main then sets up visual styles and runs an ExportOptionView form until it
 * closes.
 */
using System;

using System.Windows.Forms;
using System.Drawing.Design;
using System.Security.Cryptography.X509Certificates;
using Logger;
using log4net;
using ADExchangeManager;

namespace ExportModule
{
    internal class ExportLauncher
    {
        internal static ILog m_objLogFile;
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            // This must run before any window is created, or Windows Forms throws
            // InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new ExportOptionView(false,true));
        }
        static ExportLauncher()
        {
            m_objLogFile = LogManager.GetLogger("PST Reader Manager");
        }
    }

}
