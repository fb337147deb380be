using System;
using System.IO;
using Plugin.Settings;
using Xunit;

// The app keeps its settings, servers and pages in static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZALRIRIA.KeywordFinder.Tests
{
    /// <summary>Points the app's settings store at a new file of the test's own, away from the user's.</summary>
    public static class TestSettings
    {
        public static string UseNewFile()
        {
            var path = Path.Combine(Path.GetTempPath(), "kwf-tests", Guid.NewGuid() + ".json");
            CrossSettings.Current = new FileSettings(path);
            return path;
        }
    }
}
