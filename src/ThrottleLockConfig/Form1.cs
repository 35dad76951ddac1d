/*
 * Acts as the settings editor for ThrottleLock. It starts ThrottleLock.exe, waits for the window
 * titled "ThrottleLockMessageListener", then fills the controls from Config. Each control's change
 * handler writes its setting to Config as soon as it changes. Save calls Config.Save, creates or
 * deletes the two Startup-folder shortcuts, and sends WM_RESTART to the listener window. If the
 * grid size differs from the one last loaded or saved, Save also deletes lockcode.txt and asks
 * ThrottleLock to record a new pattern with WM_CHANGECODE.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;
using System.Xml;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using ThrottleConfig;

namespace ThrottleLockConfig
{
    public partial class Form1 : Form
    {
        #region declaraciones
        [DllImport("coredll.dll")]
        public static extern IntPtr FindWindow(string className, string WindowsName);
        [DllImport("coredll.dll")]
        public static extern int SendMessage(
                                IntPtr hWnd,      	// handle to destination window
                                UInt32 Msg,       	// message
                                long wParam,      // first message parameter
                                long lParam      	// second message parameter
                                );

        public const int WM_USER = 0x400;
        /// <summary>
        /// Private messages, one above WM_USER each: WM_RESTART follows every save, and
        /// WM_CHANGECODE asks ThrottleLock to let the user enter a new pattern.
        /// </summary>
        public const int WM_RESTART = 0x401;
        public const int WM_CHANGECODE = 0x402;
        #endregion
        #region menu inciando del formulario
        private MainMenu mainMenu1;
        private MenuItem menuItem1;
        private MenuItem menuItem2;
        /// <summary>
        /// Holds the "X,Y" grid size as last loaded or saved; Save compares it with the current
        /// Config value to tell whether the pattern must be reset.
        /// </summary>
        private string initgridsize = "3,3";
        public Form1()
        {
            // This runs before InitializeComponent, so the listener window is sought before any
            // control exists; WaitValidLockWindow may start the program again if the window is
            // still missing.
            Process.Start(Config.GetPath() + "ThrottleLock.exe", "");
            WaitValidLockWindow();
            // Necesario para Windows Forms Designer soporte
            InitializeComponent();

            try
            {
                // A missing Skins folder throws here and is swallowed, which leaves the skin list
                // empty.
                DirectoryInfo[] di = new DirectoryInfo(Config.GetPath() + "Skins").GetDirectories();
                foreach (DirectoryInfo d in di)
                {
                        Skin.Items.Add(d.Name);
                }
                Skin.SelectedItem = Config.GetValue("Skin", "Default");  
            }
            catch (Exception) { }
            AutoLock.Checked = ExistsDemondStartupPath();
            LockOnStartup.Checked = ExistsLockStartupPath();
            LockOnCall.Checked = bool.Parse(Config.GetValue("LockOnCall", "true"));
            ExitOnHibernate.Checked = bool.Parse(Config.GetValue("ExitOnHibernate", "true"));
            initgridsize = Config.GetValue("GridSize", "3,3");
            string[] landata = initgridsize.Split(',');
            // Setting Value fires Xsize_ValueChanged, which writes GridSize back at once. Loading
            // "4,5" first stores "4,3", and only stores "4,5" again after the Ysize line. A stored
            // value with no comma throws at landata[1].
            Xsize.Value = int.Parse(landata[0]);
            Ysize.Value = int.Parse(landata[1]);
            // The default index 1 selects "All but phone buttons".
            LockMode.SelectedIndex = int.Parse(Config.GetValue("LockMode", "1"));
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            Config.Save();
            if (AutoLock.Checked)
            {
                CreateDemondStartupPath();
            }
            else if (ExistsDemondStartupPath())
            {
                File.Delete(GetDemondStartupPath());
            }
            if (LockOnStartup.Checked)
            {
                CreateLockStartupPath();
            }
            else if (ExistsLockStartupPath())
            {
                File.Delete(GetLockStartupPath());
            }
            // The restart message is sent before the grid check, so ThrottleLock reloads the saved
            // settings whether or not the pattern is reset.
            SendMessage(FindWindow(null, "ThrottleLockMessageListener"), Form1.WM_RESTART, 0x0, 0x0);
            // With initgridsize "3,3" and Config now holding "4,3", this branch runs and the saved
            // copy is updated, so the next Save with no grid change takes the else branch.
            if (initgridsize != Config.GetValue("GridSize", "3,3")) 
            {
                initgridsize = Config.GetValue("GridSize", "3,3");
                File.Delete(Config.GetPath() + "lockcode.txt");
                MessageBox.Show("Changes saved!! As you have changed the grid size, pattern has been reset to the left top dot. ThrottleLock will be opened now so you can change the code.");
                menuItem2_Click(sender,e);
            } else {
                MessageBox.Show("Changes saved!!");
            }
        }

        private string GetDemondStartupPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.Startup) + "\\ThrottleLockDemon.lnk";   
        }

        private string GetLockStartupPath() {
            return Environment.GetFolderPath(Environment.SpecialFolder.Startup) + "\\ThrottleLock.lnk";
        }

        private void CreateDemondStartupPath()
        {
            if (!ExistsDemondStartupPath()) {
                StreamWriter f = new StreamWriter(GetDemondStartupPath());
                // Writes the shortcut as a plain text body: a number, "#", then the quoted target
                // path.
                f.Write("200#\""+Config.GetPath() + "lockdemon.exe\"");
                f.Close();
            }
        }

        private void CreateLockStartupPath() {
            if (!ExistsLockStartupPath()) {
                StreamWriter f = new StreamWriter(GetLockStartupPath());
                f.Write("200#\"" + Config.GetPath() + "ThrottleLock.exe\"");
                f.Close();
            }
        }

        private bool ExistsDemondStartupPath() 
        {
            return File.Exists(GetDemondStartupPath());
        }

        private bool ExistsLockStartupPath()
        {
            return File.Exists(GetLockStartupPath());
        }

        private void Skin_TextChanged(object sender, EventArgs e)
        {
            Config.SetValue("Skin", Skin.Text);
        }

        private void Xsize_ValueChanged(object sender, EventArgs e)
        {
            // Both spinners share this handler. Xsize 4 and Ysize 5 give "4,5", the format the
            // constructor splits on the comma.
            Config.SetValue("GridSize", Xsize.Value.ToString()+","+Ysize.Value);            
        }

        private void LockOnCall_CheckStateChanged(object sender, EventArgs e)
        {
            Config.SetValue("LockOnCall", LockOnCall.Checked.ToString());       
        }

        private void ExitOnHibernate_CheckStateChanged(object sender, EventArgs e)
        {
            Config.SetValue("ExitOnHibernate", ExitOnHibernate.Checked.ToString()); 
        }

        private void menuItem2_Click(object sender, EventArgs e)
        {
            // The wait of up to about ten seconds and the blocking SendMessage run on a new
            // thread, not on the form's thread.
            new Thread(new ThreadStart(delegate() {
                SendMessage(WaitValidLockWindow(), Form1.WM_CHANGECODE, 0x0, 0x0);
            })).Start();
        }

        private IntPtr WaitValidLockWindow() {
            IntPtr land = FindWindow(null,"ThrottleLockMessageListener");
            if (land == IntPtr.Zero)
            {
                try
                {
                    Process.Start(Config.GetPath() + "ThrottleLock.exe", "");
                }
                catch (Exception) { }
            }
            int max_time = 0;
            // Polls at most ten more times with one-second sleeps. If the window never appears,
            // the loop ends with max_time at 10 and IntPtr.Zero is returned, so the message sent
            // with it goes to no window.
            while ((land = FindWindow(null, "ThrottleLockMessageListener")) == IntPtr.Zero && max_time++ < 10)
            {
                Thread.Sleep(1000);
                Application.DoEvents();
            }
            return land;
        }

        private void LockMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            Config.SetValue("LockMode", LockMode.SelectedIndex.ToString());
        }
        #endregion
    }
}
