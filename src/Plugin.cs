/*
 * Loads a separate implementation assembly by its full strong-name identity and exposes it through
 * this fixed public class. The constructor builds the identity from a resource version, the
 * neutral culture and a pinned public key token, creates the implementation's Plugin type as an
 * IPlugin, and hooks its two events to proxies that re-raise them to this class's subscribers.
 * Each public board, control and version method forwards straight to that instance, so
 * construction must succeed before any call.
 */
using torneTec.RealTimeTesting.RealTimeTestManager.Core;
using torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Contracts;
using torneTec.SessionManager;
using torneTec.SessionManager.Initialization;
using torneTec.SessionManager.Interfaces;
using System;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin
{
    public class Plugin : IDisposable
    {
        public Plugin()
        {
            // resolve dependcies (avoid re-signing DLLs which are used by multiple assemblies)
            string assemblyName = "RealTimeTestManager.Plugin.Implementation";
            // The version string comes from embedded resources, and new Version throws if it is
            // not in major.minor[.build[.revision]] form.
            string assemblyVersion = Properties.Resources.IMPLEMENTATION_VERSION;

            AssemblyName assName = new AssemblyName();
            assName.Name = assemblyName;
            assName.Version = new Version(assemblyVersion);
            // An empty culture name gives the invariant culture, so binding looks for the
            // culture-neutral build of the assembly.
            assName.CultureInfo = new CultureInfo(string.Empty);
            // With name, version, culture and token all set, Assembly.Load accepts only an
            // assembly with exactly this strong-name identity and throws if none is found.
            assName.SetPublicKeyToken(new byte[] { 0xF9, 0x60, 0x48, 0x47, 0xD8, 0xAF, 0xBF, 0xBB });
            implAssembly = Assembly.Load(assName);

            // GetType returns null for an unknown type name, which makes CreateInstance throw, and
            // the cast throws if the created type does not implement IPlugin.
            Type t = implAssembly.GetType("torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation.Plugin");
            implementation = (IPlugin)Activator.CreateInstance(t);
            // Routing through proxies means handlers attached to this wrapper at any later time
            // receive the implementation's events, with its sender passed through unchanged.
            implementation.NewCodeCheckerMessageEvent += new EventHandler<CodeCheckerMessageEventArgs>(NewCodeCheckerMessageEventProxy);
            implementation.NewLogMessageEvent += new EventHandler<LogMessageEventArgs>(NewLogMessageEventProxy);

            // resolve dependencies
            AssemblyResolve.AddSessionManagerDirectory();
        }

        private void NewLogMessageEventProxy(object sender, LogMessageEventArgs e)
        {
            // Skips raising when nobody has subscribed, since invoking a null delegate would
            // throw.
            if (NewLogMessageEvent != null)
            {
                NewLogMessageEvent(sender, e);
            }
        }

        private void NewCodeCheckerMessageEventProxy(object sender, CodeCheckerMessageEventArgs e)
        {
            if (NewCodeCheckerMessageEvent != null)
            {
                NewCodeCheckerMessageEvent(sender, e);
            }
        }

        private string GetImplementationDirectory()
        {
            string confDir = string.Empty;
            string guidRelease = Properties.Resources.IMPLEMENTATION_GUID_RELEASE;
            string guidDebug = Properties.Resources.IMPLEMENTATION_GUID_DEBUG;

            ISessionManager sm = SessionManagerFactory.CreateInstance();
            sm.Initialize();

            // The first set whose GUID equals the release or debug GUID, ignoring case, decides
            // the result, and an empty string is returned when none match.
            foreach (IInstallationSet iSet in sm.InstallationSets)
            {
                if (guidRelease.ToLower().CompareTo(iSet.GUID.ToLower()) == 0)
                {
                    confDir = iSet.RootDirectory;
                    // A matching set without a root directory is an error rather than a reason to
                    // try later sets.
                    if (string.IsNullOrEmpty(confDir))
                    {
                        throw new Exception(String.Format(Properties.Resources.TEXT_CANNOT_FIND_INSTALLATION_SET, guidRelease));
                    }
                    break;
                }
                else if (guidDebug.ToLower().CompareTo(iSet.GUID.ToLower()) == 0)
                {
                    confDir = iSet.RootDirectory;
                    if (string.IsNullOrEmpty(confDir))
                    {
                        throw new Exception(String.Format(Properties.Resources.TEXT_CANNOT_FIND_INSTALLATION_SET, guidDebug));
                    }
                    break;
                }
            }

            return confDir;
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Arguments go to the implementation unchanged, and any exception it throws reaches the
        /// caller.
        /// </summary>
        public void AccessBoard(string boardName, BoardType boardType)
        {
            implementation.AccessBoard(boardName, boardType);
        }

        public void Connect(string boardName, BoardType boardType)
        {
            implementation.Connect(boardName, boardType);
        }

        public void Disconnect(string boardName)
        {
            implementation.Disconnect(boardName);
        }

        public UserControl GetUserControl(UserControlType userControlType)
        {
            return implementation.GetUserControl(userControlType);
        }

        public Version GetVersion()
        {
            return implementation.GetVersion();
        }

        public event EventHandler<CodeCheckerMessageEventArgs> NewCodeCheckerMessageEvent;
        public event EventHandler<LogMessageEventArgs> NewLogMessageEvent;

        private Assembly implAssembly;
        /// <summary>
        /// Assigned only in the constructor.
        /// </summary>
        private IPlugin implementation;
    }
}
