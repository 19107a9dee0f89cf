using System;
using System.IO;
using Xunit;

// The tools keep their settings in the AppDomain and the user's application-data folder, which
// all tests share: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DallaZo.Tests
{
    /// <summary>
    /// Points the user's application-data folder at a new temporary folder for one test and
    /// clears the AppDomain settings the tools read.
    /// </summary>
    public sealed class TempAppData : IDisposable
    {
        private static readonly string[] Keys =
        {
            "ApplicationData_ProductC47", "ApplicationData_SubProductC47", "ApplicationData_SubProductC47CLT",
            "ApplicationData_SubProductC47StaticFolder", "ApplicationData_SubProductC47_HACK",
            "PelreLiaRevitBidExtentionsC47.HelpURL", "PelreLiaRevitBidExtentionsC47.ComponentName",
            "PelreLiaRevitBidExtentionsC47.SpecialFolderForUserSpecificFiles",
            "PelreLiaRevitBidExtentionsC47.SpecialFolderForUserSpecificFiles.Window",
        };

        private readonly string _oldConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public TempAppData()
        {
            Folder = Path.Combine(Path.GetTempPath(), "dallazo-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Folder);
            foreach (string key in Keys)
            {
                AppDomain.CurrentDomain.SetData(key, null);
            }
        }

        public string Folder { get; }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldConfigHome);
            foreach (string key in Keys)
            {
                AppDomain.CurrentDomain.SetData(key, null);
            }
            try
            {
                Directory.Delete(Folder, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
