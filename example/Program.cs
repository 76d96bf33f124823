// Example host: board calls from the arguments, messages printed, the log in a window.
using torneTec.RealTimeTesting.RealTimeTestManager.Core;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Contracts;
using System;
using System.Windows.Forms;

namespace Example
{
    /// <summary>
    /// Reads each command-line argument as a board call: "name:Type" accesses and then connects
    /// that board, and anything else disconnects the board of that name. Console handlers are
    /// attached before any call, so messages raised during the calls are printed. The log control
    /// is then shown in a window until the window is closed.
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            using (Plugin plugin = new Plugin())
            {
                plugin.NewLogMessageEvent += (sender, e) => Console.WriteLine(e.Message);
                plugin.NewCodeCheckerMessageEvent += (sender, e) => Console.WriteLine("Code checker: " + e.Message);
                Console.WriteLine("Version " + plugin.GetVersion());
                foreach (string arg in args)
                {
                    string[] parts = arg.Split(':');
                    // Only an argument with exactly one colon makes a connection; "B1:Hardware:x"
                    // splits into three parts and is passed whole to Disconnect.
                    if (parts.Length == 2)
                    {
                        BoardType boardType = (BoardType)Enum.Parse(typeof(BoardType), parts[1]);
                        plugin.AccessBoard(parts[0], boardType);
                        plugin.Connect(parts[0], boardType);
                    }
                    else
                    {
                        plugin.Disconnect(arg);
                    }
                }
                UserControl log = plugin.GetUserControl(UserControlType.Log);
                log.Dock = DockStyle.Fill;
                Form form = new Form();
                form.Controls.Add(log);
                Application.Run(form);
            }
        }
    }
}
