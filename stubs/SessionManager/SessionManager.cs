// Stand-in for the maker's session manager: installation sets and assemblies from its own directory.
using torneTec.SessionManager.Initialization;
using torneTec.SessionManager.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace torneTec.SessionManager.Interfaces
{
    /// <summary>
    /// Loads installation sets from a text file in this assembly's own directory, one
    /// semicolon-separated GUID and root directory per line. A host can also resolve missing
    /// assemblies from that directory.
    /// </summary>
    public interface IInstallationSet
    {
        string GUID { get; }
        string RootDirectory { get; }
    }

    public interface ISessionManager
    {
        void Initialize();
        List<IInstallationSet> InstallationSets { get; }
    }
}

namespace torneTec.SessionManager
{
    public static class SessionManagerFactory
    {
        public static ISessionManager CreateInstance()
        {
            return new InstallationSetFile();
        }
    }

    class InstallationSet : IInstallationSet
    {
        public string GUID { get; set; }
        public string RootDirectory { get; set; }
    }

    class InstallationSetFile : ISessionManager
    {
        public void Initialize()
        {
            InstallationSets = new List<IInstallationSet>();
            foreach (string line in File.ReadAllLines(Path.Combine(AssemblyResolve.Directory, "InstallationSets.txt")))
            {
                string[] parts = line.Split(';');
                InstallationSets.Add(new InstallationSet { GUID = parts[0], RootDirectory = parts[1] });
            }
        }

        public List<IInstallationSet> InstallationSets { get; private set; }
    }
}

namespace torneTec.SessionManager.Initialization
{
    public static class AssemblyResolve
    {
        public static void AddSessionManagerDirectory()
        {
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                string path = Path.Combine(Directory, new AssemblyName(args.Name).Name + ".dll");
                return File.Exists(path) ? Assembly.LoadFrom(path) : null;
            };
        }

        internal static string Directory
        {
            get { return Path.GetDirectoryName(new Uri(typeof(AssemblyResolve).Assembly.CodeBase).LocalPath); }
        }
    }
}
