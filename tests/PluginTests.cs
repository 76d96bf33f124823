/*
 * Exercises the plugin through its public calls. One test subscribes to both events and checks the
 * exact order and text of the messages, that every sender is an IPlugin, and the version. The
 * other test subscribes to nothing and reads the messages back from the returned controls.
 */
using torneTec.RealTimeTesting.RealTimeTestManager.Core;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Contracts;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    public class PluginTests
    {
        [Fact]
        public void BoardCallsReachTheHostFromTheImplementation()
        {
            Plugin plugin = new Plugin();
            List<object> senders = new List<object>();
            List<string> messages = new List<string>();
            plugin.NewLogMessageEvent += (s, e) => { senders.Add(s); messages.Add(e.Message); };
            plugin.NewCodeCheckerMessageEvent += (s, e) => { senders.Add(s); messages.Add("check: " + e.Message); };

            plugin.AccessBoard("B1", BoardType.Hardware);
            plugin.Connect("B1", BoardType.Simulation);
            plugin.Disconnect("B1");
            // B1 is no longer connected at this point, so this call yields a code-checker message
            // rather than a log message, and it comes last in the list.
            plugin.Disconnect("B1");

            Assert.Equal(new[] { "Accessed B1 (Hardware)", "Connected B1 (Simulation)", "Disconnected B1", "check: B1 is not connected" }, messages);
            Assert.All(senders, s => Assert.IsAssignableFrom<IPlugin>(s));
            Assert.Equal(new Version(1, 0, 0, 0), plugin.GetVersion());
        }

        [Fact]
        public void MessagesAreDroppedWithoutHandlerAndListed()
        {
            Plugin plugin = new Plugin();
            plugin.Connect("B2", BoardType.Hardware);
            // B3 was never connected, so this gives a code-checker message; with no handlers
            // attached, both messages must still be stored for the controls below.
            plugin.Disconnect("B3");

            ListBox log = (ListBox)plugin.GetUserControl(UserControlType.Log).Controls[0];
            ListBox checks = (ListBox)plugin.GetUserControl(UserControlType.CodeChecker).Controls[0];
            Assert.Equal("Connected B2 (Hardware)", Assert.Single(log.Items));
            Assert.Equal("B3 is not connected", Assert.Single(checks.Items));
        }
    }
}
