using System;
using System.IO;
using System.Linq;
using Host;
using Xunit;

// The app keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CCforPathfinder.Tests
{
    /// <summary>
    /// Starts the app through the host and reads its screen.
    /// </summary>
    static class Use
    {
        public static string NewFile() => Path.Combine(Directory.CreateTempSubdirectory("ccfp").FullName, "app.db3");

        public static string Page => Phone.CurrentPage.GetType().Name;

        public static string[] Lines() => Phone.Screen().TrimEnd('\n').Split('\n');

        public static string[] Rows() => Lines().Where(l => l.StartsWith("[r")).Select(l => l.Substring(l.IndexOf(' ') + 1)).ToArray();
    }
}
