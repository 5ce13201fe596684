/*
 * Each test builds a folder with TestFolder, reads config_start.xml through CConfigStart and
 * checks its static fields, where the key in client/config.xml picks which design's screen and
 * image values are taken.
 */
using System;
using System.IO;
using Xunit;

namespace obvomex.Tests
{
    public class ConfigTests
    {
        private static void Read(string dir)
        {
            // The file name is relative, so the current directory decides which test folder is
            // read.
            Environment.CurrentDirectory = dir;
            CConfigStart.readConfigData("config_start.xml");
        }

        [Fact]
        public void ReadsWaitsClientAndTheDesignTheClientNames()
        {
            Read(TestFolder.Make("<wait start=\"7\" error=\"8\" end=\"9\"/>", "b"));

            Assert.Equal(new[] { 7, 8, 9 }, new[] { CConfigStart.waitStart, CConfigStart.waitError, CConfigStart.waitEnd });
            Assert.Equal("client", CConfigStart.clientDir);
            Assert.Equal("client.sh", CConfigStart.clientFile);
            Assert.Equal(new[] { 500, 400, 1 }, new[] { CConfigStart.screenWidth, CConfigStart.screenHeight, CConfigStart.screenBorder });
            Assert.Equal("b.png", CConfigStart.imageStart);
        }

        [Fact]
        public void DesignStopsAtItsOwnEndTag()
        {
            Read(TestFolder.Make("", "a"));

            // Design a comes before design b in the file, so getting a's 300, 200 and 0 shows b's
            // values were not read over them.
            Assert.Equal(new[] { 300, 200, 0 }, new[] { CConfigStart.screenWidth, CConfigStart.screenHeight, CConfigStart.screenBorder });
            Assert.Equal("start.png", CConfigStart.imageStart);
        }

        [Fact]
        public void UnknownDesignKeyKeepsTheEarlierLook()
        {
            string dir = TestFolder.Make("", "a");
            Read(dir);
            // The launcher has let go of the client's config.xml, so it can be written again.
            File.WriteAllText(Path.Combine(dir, "client", "config.xml"), "<config><design key=\"unknown\"/></config>");
            // A key that no design matches leaves the static fields as the first read set them.
            Read(dir);

            Assert.Equal(300, CConfigStart.screenWidth);
            Assert.Equal("start.png", CConfigStart.imageStart);
        }
    }
}
