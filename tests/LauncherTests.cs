/*
 * Two tests drive a Form1 inside the test process and two run the built launcher as its own
 * process under mono, and all of them check results through the window's properties or the lines
 * client.sh leaves in client/starts.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace obvomex.Tests
{
    public class LauncherTests
    {
        private static Process Launch(string dir)
        {
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + typeof(Form1).Assembly.Location + "\"");
            // With UseShellExecute off, the working directory set here becomes the launcher's
            // current directory, so it uses the test folder's files.
            start.WorkingDirectory = dir;
            start.UseShellExecute = false;
            return Process.Start(start);
        }

        [Fact]
        public void WindowTakesTheDesignsLookCentred()
        {
            Environment.CurrentDirectory = TestFolder.Make("<wait start=\"60\" error=\"60\" end=\"60\"/>", "a");
            using (Form1 form = new Form1())
            {
                form.Show();
                System.Drawing.Rectangle screen = Screen.PrimaryScreen.Bounds;

                Assert.Equal(new[] { 300, 200 }, new[] { form.Width, form.Height });
                Assert.Equal(FormBorderStyle.None, form.FormBorderStyle);
                Assert.NotNull(form.BackgroundImage);
                // On a 1920 by 1080 screen the expected corner is (1920 - 300) / 2 = 810 and (1080
                // - 200) / 2 = 440.
                Assert.Equal(new[] { (screen.Width - 300) / 2, (screen.Height - 200) / 2 }, new[] { form.Left, form.Top });
                form.Close();
            }
        }

        [Fact]
        public void ClosingTheWindowStartsNoClient()
        {
            string dir = TestFolder.Make("<wait start=\"1\" error=\"1\" end=\"1\"/>", "a");
            Environment.CurrentDirectory = dir;
            using (Form1 form = new Form1())
            {
                form.Shown += (sender, e) => form.Close();
                form.ShowDialog();
                // A closed dialog is kept; with its handle made again, a start wait left running could start the client through it.
                Assert.NotEqual(IntPtr.Zero, form.Handle);
                // Pumping messages for about two and a half seconds lets anything still queued
                // after the close run before the count is taken.
                for (int i = 0; i < 25; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(100);
                }
            }

            Assert.Equal(0, TestFolder.Starts(dir));
        }

        [Fact]
        public void ClientExitingZeroRunsOnceAndTheLauncherQuits()
        {
            string dir = TestFolder.Make("<wait start=\"0\" error=\"0\" end=\"0\"/>", "a", 0);
            using (Process launcher = Launch(dir))
            {
                bool quit = launcher.WaitForExit(60000);
                // A launcher still running after 60 seconds is killed, so it does not outlive the
                // test.
                if (!quit) launcher.Kill();

                Assert.True(quit);
                Assert.Equal(1, TestFolder.Starts(dir));
            }
        }

        [Fact]
        public void ClientErrorStartsItAgain()
        {
            string dir = TestFolder.Make("<wait start=\"0\" error=\"0\" end=\"0\"/>", "a", 3);
            using (Process launcher = Launch(dir))
            {
                // The client here exits with code 3, and the loop polls for up to about 60 seconds
                // for a second start before it kills the launcher.
                for (int i = 0; i < 600 && TestFolder.Starts(dir) < 2; i++) Thread.Sleep(100);
                launcher.Kill();

                Assert.True(TestFolder.Starts(dir) >= 2);
            }
        }
    }
}
