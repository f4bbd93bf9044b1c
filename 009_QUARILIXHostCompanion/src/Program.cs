/*
 * Starts the Windows Forms app with visual styles on and runs HostCompanionForm on the STA main
 * thread until it closes.
 */
using System;
using System.Windows.Forms;

namespace QUARILIX.HostCompanion
{
    internal static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new HostCompanionForm());
        }
    }
}
