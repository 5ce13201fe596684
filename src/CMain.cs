/*
 * Drives a splash window that launches an external client and shows its outcome. run loads the
 * settings, sizes, borders and centres the form, sets the start image and arms three one-shot
 * timers, starting only the start timer. When the start or error timer fires, startClient runs the
 * client on a timer thread and waits for it, marshalling onRunning and afterStart onto the form's
 * thread. Exit code 0 shows the end image and starts the end timer, which exits the application;
 * any other code shows a matching error image and starts the error timer, which launches the
 * client again.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;

namespace obvomex
{
    class CMain
    {
        /// <summary>
        /// Lazily creates the single shared instance on first access.
        /// </summary>
        public static CMain _item
        {
            get
            {
                if (myItem == null)
                {
                    myItem = new CMain();
                }
                return myItem;
            }
        }

        private delegate void dlgAfterStart(int _retCode);
        private delegate void dlgOnRunning();

        private static CMain myItem = null;

        private Form1 myForm = null;
        private System.Timers.Timer myStartTimer = null;
        private System.Timers.Timer myEndTimer = null;
        private System.Timers.Timer myErrorTimer = null;
        

        public void run(Form1 _form)
        {
            myForm = _form;

            int interval;
            try
            {
                // Any failure here, such as a missing image file, skips the rest of the layout,
                // but the timers below are still set up.
                CConfigStart.readConfigData("config_start.xml");
                if (CConfigStart.screenBorder == 1)
                {
                    myForm.FormBorderStyle = FormBorderStyle.FixedSingle;
                }
                else
                {
                    myForm.FormBorderStyle = FormBorderStyle.None;
                }

                // A width or height of 0, which a missing or invalid attribute produces, keeps the
                // form's current size.
                if(CConfigStart.screenWidth > 0) myForm.Width = CConfigStart.screenWidth;
                if (CConfigStart.screenHeight > 0) myForm.Height = CConfigStart.screenHeight;

                if (CConfigStart.imageStart != null && CConfigStart.imageStart.Length > 0)
                {
                    myForm.BackgroundImage = new System.Drawing.Bitmap(CConfigStart.imageStart);
                }

                Rectangle r = Screen.PrimaryScreen.Bounds;
                // Centres on the primary screen; an 800 by 600 form on a 1920 by 1080 screen gets
                // Left 560 and Top 240.
                myForm.Left = (r.Width - myForm.Width) / 2;
                myForm.Top = (r.Height - myForm.Height) / 2;
            }
            catch 
            {
            }

            // Waits are in seconds, so waitEnd 5 gives 5000 ms; zero or negative values become 1
            // ms because a timer interval must be positive.
            interval = CConfigStart.waitEnd * 1000;
            if (interval <= 0) interval = 1;
            myEndTimer = new System.Timers.Timer();
            myEndTimer.Elapsed +=new System.Timers.ElapsedEventHandler(myEndTimer_Elapsed);
            myEndTimer.Interval = interval;
            // AutoReset false makes each timer fire once per Start, so every retry needs an
            // explicit Start.
            myEndTimer.AutoReset = false;

            interval = CConfigStart.waitError * 1000;
            if (interval <= 0) interval = 1;
            myErrorTimer = new System.Timers.Timer();
            myErrorTimer.Elapsed += new System.Timers.ElapsedEventHandler(myErrorTimer_Elapsed);
            myErrorTimer.Interval = interval;
            myErrorTimer.AutoReset = false;

            interval = CConfigStart.waitStart * 1000;
            if (interval <= 0) interval = 1;
            myStartTimer = new System.Timers.Timer();
            myStartTimer.Elapsed +=new System.Timers.ElapsedEventHandler(myStartTimer_Elapsed);
            myStartTimer.Interval = interval;
            myStartTimer.AutoReset = false;
            myStartTimer.Start();

        }

        private void startClient()
        {
            // Stays 5 when no client file is configured or launching fails, which then shows the
            // fifth error image and schedules a retry.
            int _retCode = 5;
            try
            {
                if (CConfigStart.clientFile != null && CConfigStart.clientFile.Length > 0)
                {
                    // Timer events run on a thread-pool thread, so form changes go through Invoke
                    // onto the UI thread.
                    myForm.Invoke(new dlgOnRunning(onRunning));

                    Process pc = new Process();
                    string workingDir = Environment.CurrentDirectory;
                    if (CConfigStart.clientDir != null && CConfigStart.clientDir.Length > 0)
                    {
                        workingDir = CConfigStart.clientDir;
                        if (!System.IO.Path.IsPathRooted(workingDir))
                        {
                            // With current directory D and relative clientDir sub, this yields D,
                            // separator, sub; the trailing separator added below lets the file
                            // name be appended directly.
                            workingDir = Environment.CurrentDirectory + System.IO.Path.DirectorySeparatorChar + workingDir;
                        }
                    }
                    if(!workingDir.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString())){
                        workingDir += System.IO.Path.DirectorySeparatorChar;
                    }
                    pc.StartInfo.WorkingDirectory = workingDir;
                    pc.StartInfo.FileName = workingDir + CConfigStart.clientFile;
                    pc.Start();

                    // Blocks this timer thread until the client exits, while the UI thread keeps
                    // running.
                    pc.WaitForExit();
                    _retCode = pc.ExitCode;
                    pc.Dispose();
                }
            }
            catch 
            {
            }
            // Runs even after a failure, so an outcome is always shown and the next timer started.
            myForm.Invoke(new dlgAfterStart(afterStart), _retCode);
        }

        private void onRunning()
        {
            try
            {
                if (CConfigStart.imageRun != null && CConfigStart.imageRun.Length > 0)
                {
                    Image oldImage = myForm.BackgroundImage;
                    myForm.BackgroundImage = new System.Drawing.Bitmap(CConfigStart.imageRun);
                    if (oldImage != null) oldImage.Dispose();
                }
            }
            catch
            {
            }
        }

        private void afterStart(int _retCode)
        {
            try
            {
                if (_retCode == 0)
                {
                    if (CConfigStart.imageEnd != null && CConfigStart.imageEnd.Length > 0)
                    {
                        myForm.BackgroundImage = new System.Drawing.Bitmap(CConfigStart.imageEnd);
                    }
                }
                else
                {
                    // Exit code n selects imageError[n-1], so code 3 shows the error_3 image;
                    // codes outside 1 to 5 keep the current image.
                    if (_retCode >= 1 && _retCode <= 5)
                    {
                        if (CConfigStart.imageError[_retCode - 1] != null && CConfigStart.imageError[_retCode - 1].Length > 0)
                        {
                            Image oldImage = myForm.BackgroundImage;
                            myForm.BackgroundImage = new System.Drawing.Bitmap(CConfigStart.imageError[_retCode - 1]);
                            if (oldImage != null) oldImage.Dispose();
                        }
                    }
                }
            }
            catch
            {
            }

            // Restores and raises the window whatever the exit code, before the next timer starts.
            myForm.WindowState = FormWindowState.Normal;
            myForm.BringToFront();
            myForm.Activate();

            if (_retCode == 0)
            {
                myEndTimer.Start();
            }
            else
            {
                // Every non-zero code, including ones with no image, schedules another launch
                // after waitError seconds.
                myErrorTimer.Start();
            }
        }

        private void myStartTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            startClient();
        }

        private void myErrorTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            startClient();
        }

        private void myEndTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Reached only after a client exit with code 0, once waitEnd seconds have passed.
            System.Windows.Forms.Application.Exit();
        }

        public void clear()
        {
            // The null checks let this run before run or more than once without failing.
            if (myStartTimer != null)
            {
                myStartTimer.Stop();
                myStartTimer = null;
            }
            if (myErrorTimer != null)
            {
                myErrorTimer.Stop();
                myErrorTimer = null;
            }
            if (myEndTimer != null)
            {
                myEndTimer.Stop();
                myEndTimer = null;
            }
        }
    }
}
