// Stand-in for the maker's signed implementation and its boards: connected boards are kept in
// memory and every call is reported as a message.
using torneTec.RealTimeTesting.RealTimeTestManager.Core;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Contracts;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation
{
    /// <summary>
    /// Keeps connected board names in a set and records each access, connection and disconnection
    /// as a log message, raising the log event. Disconnecting an unknown name records and raises a
    /// code-checker message instead. A fetched control lists only the messages recorded before the
    /// fetch.
    /// </summary>
    public class Plugin : IPlugin
    {
        public void AccessBoard(string boardName, BoardType boardType)
        {
            Log(String.Format("Accessed {0} ({1})", boardName, boardType));
        }

        public void Connect(string boardName, BoardType boardType)
        {
            boards.Add(boardName);
            Log(String.Format("Connected {0} ({1})", boardName, boardType));
        }

        public void Disconnect(string boardName)
        {
            if (boards.Remove(boardName))
            {
                Log("Disconnected " + boardName);
                return;
            }
            string message = boardName + " is not connected";
            codeCheckerMessages.Add(message);
            if (NewCodeCheckerMessageEvent != null)
            {
                NewCodeCheckerMessageEvent(this, new CodeCheckerMessageEventArgs { Message = message });
            }
        }

        public UserControl GetUserControl(UserControlType userControlType)
        {
            ListBox list = new ListBox();
            list.Dock = DockStyle.Fill;
            list.Items.AddRange((userControlType == UserControlType.Log ? logMessages : codeCheckerMessages).ToArray());
            UserControl control = new UserControl();
            control.Controls.Add(list);
            return control;
        }

        public Version GetVersion()
        {
            return GetType().Assembly.GetName().Version;
        }

        private void Log(string message)
        {
            logMessages.Add(message);
            if (NewLogMessageEvent != null)
            {
                NewLogMessageEvent(this, new LogMessageEventArgs { Message = message });
            }
        }

        public event EventHandler<CodeCheckerMessageEventArgs> NewCodeCheckerMessageEvent;
        public event EventHandler<LogMessageEventArgs> NewLogMessageEvent;

        private HashSet<string> boards = new HashSet<string>();
        private List<string> logMessages = new List<string>();
        private List<string> codeCheckerMessages = new List<string>();
    }
}
