using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using Xunit;

// The settings and the current directory are process-wide, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace obvomex.Tests
{
    /// <summary>
    /// A temporary launcher folder: config_start.xml with two designs, a start image, and in client/
    /// the client's config.xml and a client.sh that adds a line to client/starts each time it runs.
    /// </summary>
    static class TestFolder
    {
        public static string Make(string waits, string designKey, int exitCode = 0)
        {
            string dir = Path.Combine(Path.GetTempPath(), "obvomex-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "client"));
            File.WriteAllText(Path.Combine(dir, "config_start.xml"), "<config>" + waits
                + "<client dir=\"client\" file=\"client.sh\"/>"
                + "<design key=\"a\"><screen width=\"300\" height=\"200\" border=\"0\"/><image start=\"start.png\"/></design>"
                + "<design key=\"b\"><screen width=\"500\" height=\"400\" border=\"1\"/><image start=\"b.png\"/></design>"
                + "</config>");
            File.WriteAllText(Path.Combine(dir, "client", "config.xml"), "<config><design key=\"" + designKey + "\"/></config>");
            using (Bitmap image = new Bitmap(300, 200)) image.Save(Path.Combine(dir, "start.png"));
            string client = Path.Combine(dir, "client", "client.sh");
            File.WriteAllText(client, "#!/bin/sh\necho started >> starts\nexit " + exitCode + "\n");
            Process.Start("chmod", "+x " + client).WaitForExit();
            return dir;
        }

        public static int Starts(string dir)
        {
            string starts = Path.Combine(dir, "client", "starts");
            return File.Exists(starts) ? File.ReadAllLines(starts).Length : 0;
        }
    }
}
