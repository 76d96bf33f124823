/*
 * Defines the plugin calls a host makes: accessing, connecting and disconnecting boards by name,
 * fetching a control for log or code-checker messages, reading the version, and subscribing to the
 * events that deliver those messages.
 */
using torneTec.RealTimeTesting.RealTimeTestManager.Core;
using System;
using System.Windows.Forms;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Contracts
{
    public enum UserControlType { Log, CodeChecker }

    public interface IPlugin
    {
        void AccessBoard(string boardName, BoardType boardType);
        void Connect(string boardName, BoardType boardType);
        void Disconnect(string boardName);
        UserControl GetUserControl(UserControlType userControlType);
        Version GetVersion();

        event EventHandler<CodeCheckerMessageEventArgs> NewCodeCheckerMessageEvent;
        event EventHandler<LogMessageEventArgs> NewLogMessageEvent;
    }
}
