/*
 * Shared types: the two kinds of board, and event arguments that each carry one log or
 * code-checker message text.
 */
using System;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Core
{
    public enum BoardType { Hardware, Simulation }

    public class LogMessageEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class CodeCheckerMessageEventArgs : EventArgs
    {
        public string Message { get; set; }
    }
}
