using System;
using System.IO;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace BaseCode6.Tests
{
    /// <summary>
    /// Points the settings, log and databases of a test at a new temporary folder.
    /// </summary>
    internal static class TestEnv
    {
        internal static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "bc6test_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("BASECODE6_APPDATA", folder);
            return folder;
        }
    }
}
