using System;
using System.Windows.Forms;

namespace QUARILIX.Trigger
{
    internal static class Program
    {
        /// <summary>
        ///  No arguments opens the programmer; "&lt;command&gt; [port]" sends the command to this machine.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new ProgrammerForm());
                return 0;
            }

            int port = args.Length > 1 ? int.Parse(args[1]) : 3056;
            TriggerResult result = TriggerClient.Send(args[0], "127.0.0.1", port, true);
            Console.WriteLine(result.Success ? result.Response : result.Error);
            return result.Success ? 0 : 1;
        }
    }
}
