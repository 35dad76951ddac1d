using System;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using ThrottleConfig;
using MyConfig = ThrottleConfig.Config;
using pAPIs = ThrottleLockConfig.Form1;
using System.Xml;
using System.Net;

using TC = ThrottleControls.Controls;

namespace ThrottleLockConfig
{
    public class NewSettings : ThrottleControls.TLDialog
    {
        private const string disclaimer = "This application is licensed for personal use only or in not commercial ROMs. It's provided AS IS and without any waranty.";
        private const string check_link = "Check for updates";
        private const string product = "ThrottleLock";
        private const string version_mayor = "0";
        private const string version_minor = "9";
        private const string version_maintenance = "1";        
        private const string version_rc = "";
        private const string author = "by Jordan Sample";
        private const string donate = "Please, consider placing a DONATION.";
        
        private TC.TLCheckBox AutoLock;
        private TC.TLNumber gx = new TC.TLNumber();
        private TC.TLNumber gy = new TC.TLNumber();
        private TC.TLCheckBox LockOnStartup;
        private bool changed = false;
        private TC.TLLabel licenseInfo;
        private string initgridsize = "3,3";
        private bool Save = false;
        public NewSettings()
        {
            WaitValidLockWindow();

            this.Text = "TLock settings";

            MinimizeBox = false;

            MainPanel.PaddingX = (int)(10f / Scale);
            MainPanel.PaddingY = (int)(10f / Scale);
            
            CreateMenu();
            this.Closing += new System.ComponentModel.CancelEventHandler(NewSettings_Closing);
            this.GotFocus += new EventHandler(Settings_GotFocus);
            this.Load += new  EventHandler(NewSettings_Load);
        }

       

        private void NewSettings_Load(object sender, EventArgs e)
        {
            CreateGeneral();
            CreateLock();
            CreateIntegration();
            CreateLicense();
            CreateAboutConfig();
        }

        private void NewSettings_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (Save)
                DoSave();
        }
        
        private void Settings_GotFocus(object sender, EventArgs e)
        {
            ThrottleLock.OSL.Init();
            checkLicense();
        }

        public void CreateGeneral()
        {
            ThrottleControls.Controls.TLDropDownPanel TLDPanel = new ThrottleControls.Controls.TLDropDownPanel();
            TLDPanel.MarginY = (int)(10f / Scale);
            TLDPanel.Text = "Pattern";
            TLDPanel.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 11, System.Drawing.FontStyle.Bold);
            MainPanel.Add(TLDPanel);

            TC.TLAdvancedInput TLAI = new TC.TLAdvancedInput();
            TLAI.Value = "Change pattern";
            TLAI.Clicked += new MouseEventHandler(ChangePattern_Clicked);
            TLDPanel.Add(TLAI);

            TLDPanel.Add(new TC.TLSeparator());

            TC.TLLabel tll = new ThrottleControls.Controls.TLLabel();
            tll.Text = "Grid X size";
            TLDPanel.Add(tll);
            TLDPanel.Add(gx);

            tll = new ThrottleControls.Controls.TLLabel();
            tll.Text = "Grid Y size";
            TLDPanel.Add(tll);
            TLDPanel.Add(gy);

            gx.Min = 2f; gx.Max = 10f;
            gy.Min = 2f; gy.Max = 10f;

            initgridsize = Config.GetValue("GridSize", "3,3");
            string[] gs = initgridsize.Split(new char[]{','});
            gx.Value = gs[0];
            gy.Value = gs[1];

            gx.Changed += new EventHandler(gridsize_Changed);
            gy.Changed += new EventHandler(gridsize_Changed);

            /***********************************************/
            /* SKIN                                       */
            /*********** ***********************************/


            TLDPanel = new ThrottleControls.Controls.TLDropDownPanel();
            TLDPanel.MarginY = (int)(10f / Scale);
            TLDPanel.Text = "Theme";
            TLDPanel.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 11, System.Drawing.FontStyle.Bold);
            MainPanel.Add(TLDPanel);


            ThrottleControls.Controls.TLComboBox combo = new ThrottleControls.Controls.TLComboBox();
            combo.PaddingX = (int)(10f / Scale);


            DirectoryInfo[] skindirs = new DirectoryInfo(MyConfig.GetPath() + "Skins").GetDirectories();
            foreach (DirectoryInfo skindir in skindirs)
            {
                if (skindir.Name.EndsWith("_Q"))
                    continue; //Saltamos los q que son los quickview;
                tll = new ThrottleControls.Controls.TLLabel();
                tll.Value = skindir.Name;
                tll.Text = skindir.Name;
                tll.PaddingX = (int)(10f / Scale);
                tll.PaddingY = (int)(10f / Scale);
                combo.Add(tll);
            }

            combo.Value = MyConfig.GetValue("Skin", "Default");
            combo.Tag = "Skin";
            combo.Changed += new EventHandler(tlcb_Changed);
            

            tll = new ThrottleControls.Controls.TLLabel();
            tll.Text = "Theme";
            TLDPanel.Add(tll);
            TLDPanel.Add(combo);

            /***********************************************/
            /* CLOCK FORMAT                                       */
            /*********** ***********************************/

            combo = new ThrottleControls.Controls.TLComboBox();
            combo.PaddingX = (int)(10f / Scale);

            string[][] clocks = new string[][] {
                new string[] {"hh:mm tt","12 hours with am/pm"},
                new string[] {"hh:mm","12 hours no am/pm"},
                new string[] {"HH:mm","24 hours"},
            };

            foreach (string[] clock in clocks)
            {
                tll = new ThrottleControls.Controls.TLLabel();
                tll.Text = clock[1];
                tll.Value = clock[0];
                tll.PaddingX = (int)(10f / Scale);
                tll.PaddingY = (int)(10f / Scale);
                combo.Add(tll);
            }

            tll = new ThrottleControls.Controls.TLLabel();
            tll.Text = "Clock format";

            combo.Tag = "ClockFormat";
            combo.Value = MyConfig.GetValue("ClockFormat", "Default");
            combo.Changed += new EventHandler(tlcb_Changed);

            TLDPanel.Add(tll);
            TLDPanel.Add(combo);



            TLDPanel.Add(new TC.TLSeparator());

            tll = new ThrottleControls.Controls.TLLabel();
            tll.Text = "Background";
            TC.TLPath path = new TC.TLPath();
            path.Tag = "Background";
            path.Value = MyConfig.GetValue("Background", "");
            path.OpenPathDialog += new EventHandler(tlp_Clicked);
            path.Changed += new EventHandler(tlcb_Changed);
            TLDPanel.Add(tll);

            TLDPanel.Add(path);

            TLAI = new ThrottleControls.Controls.TLAdvancedInput();
            TLAI.Value = "No custom background";
            TLAI.Tag = path;
            TLAI.Clicked += new MouseEventHandler(tlai_Clicked);
            TLDPanel.Add(TLAI);

        }

        private void tlai_Clicked(object sender, MouseEventArgs e)
        {

            ThrottleControls.Controls.TLControl control = sender as ThrottleControls.Controls.TLControl;
            if (control != null)
            {
                control = control.Tag as ThrottleControls.Controls.TLControl;
            }
            if (control != null)
            {
                control.Value = "";
            }
        }

        private void tlp_Clicked(object sender, EventArgs e)
        {
            TC.TLPath path = sender as TC.TLPath;
            if (path != null)
            {
                ThrottleConfig.OpenFileDialog fileOpen = new ThrottleConfig.OpenFileDialog();
                fileOpen.FileName = path.Value;
                fileOpen.Filter = "*.jpg,*.png";
                if (fileOpen.ShowDialog() == DialogResult.OK)
                {
                    path.Value = fileOpen.FileName;
                }
            }
        }

        public static ThrottleControls.Controls.TLLabel lbl(string text)
        {
            ThrottleControls.Controls.TLLabel tls;
            tls = new ThrottleControls.Controls.TLLabel();
            tls.Text = text;
            return tls;
        }
        public void CreateLock()
        {

            ThrottleControls.Controls.TLDropDownPanel TLDPanel = new ThrottleControls.Controls.TLDropDownPanel();
            TLDPanel.MarginY = (int)(10f / Scale);
            
            TLDPanel.Text = "Lock";
            TLDPanel.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 11, System.Drawing.FontStyle.Bold);
            MainPanel.Add(TLDPanel);
            TLDPanel.Add(lbl("Mode"));
            ThrottleControls.Controls.TLLabel tls;
            ThrottleControls.Controls.TLComboBox combo = new ThrottleControls.Controls.TLComboBox();
            combo.PaddingX = (int)(10f / Scale);
            int j = 0;
            foreach (string s in new string[] { "All buttons", "All but phone buttons" })
            {
                tls = new ThrottleControls.Controls.TLLabel();
                tls.Text = s;
                tls.Value = "" + (j++);
                tls.PaddingX = (int)(10f / Scale);
                tls.PaddingY = (int)(10f / Scale);
                combo.Add(tls);
            }
            combo.Value = Config.GetValue("LockMode", "1");
            combo.Tag = "LockMode";
            combo.Changed += new EventHandler(tlcb_Changed);
            TLDPanel.Add(combo);

            TLDPanel.Add(lbl("When incomming call..."));

            ThrottleControls.Controls.TLComboBox lockoncall = new ThrottleControls.Controls.TLComboBox();
            lockoncall.PaddingX = (int)(10f / Scale);
            j = 0;
            foreach (string s in new string[] { "Lock", "Unlock", "Do nothing", })
            {
                tls = new ThrottleControls.Controls.TLLabel();
                tls.Text = s;
                tls.Value = "" + (j++);
                tls.PaddingX = (int)(10f / Scale);
                tls.PaddingY = (int)(10f / Scale);
                lockoncall.Add(tls);
            }
            bool loc = bool.Parse(Config.GetValue("LockOnCall", "true"));
            bool unloc = bool.Parse(Config.GetValue("UnlockOnCall", "false"));
            lockoncall.Value = "" + (loc ? 0 : (unloc ? 1 : 2));
            lockoncall.Changed += new EventHandler(LockOnCall_Changed);
            TLDPanel.Add(lockoncall);
            
            TLDPanel.Add(new TC.TLSeparator());

            ThrottleControls.Controls.TLCheckBox checkBox = new ThrottleControls.Controls.TLCheckBox();
            TLDPanel.Add(checkBox);
            checkBox.Value = ExistsLockStartupPath().ToString();
            checkBox.Text = "Lock on startup";
            checkBox.Changed += new EventHandler(tlcb_Changed);
            LockOnStartup = checkBox;

            checkBox = new ThrottleControls.Controls.TLCheckBox();
            TLDPanel.Add(checkBox);
            checkBox.Value = ExistsDemondStartupPath().ToString();
            checkBox.Text = "Lock automatically";
            checkBox.Changed += new EventHandler(tlcb_Changed);
            AutoLock = checkBox;

            TC.TLNumber slider = new TC.TLNumber();

            slider.Min = 0;
            slider.Max = 30;
            slider.Value = Config.GetValue("MinTimeBetweenLocks", "0");
            slider.Tag = "MinTimeBetweenLocks";
            slider.Changed += new EventHandler(tlcb_Changed);

            TLDPanel.Add(lbl("Minutes to wait before lock"));
            TLDPanel.Add(slider);

            TC.TLLabel lbl2 = new TC.TLLabel();
            lbl2.Text = "This is the time in minutes TLLock will wait before locking your device starting from when you setted it to sleep mode.";
            lbl2.Font = new System.Drawing.Font(this.Font.Name, 8, System.Drawing.FontStyle.Regular);                        
            TLDPanel.Add(lbl2);

        }
        public void CreateMenu()
        {
            Menu = new MainMenu();
            MenuItem save = new MenuItem();
            MenuItem exit = new MenuItem();
            save.Text = "Save";
            exit.Text = "Exit";
            Menu.MenuItems.Add(save);
            Menu.MenuItems.Add(exit);
            save.Click += new EventHandler(save_Click);
            exit.Click += new EventHandler(exit_Click); 
            
        }

        private void save_Click(object sender, EventArgs e)
        {
            DoSave();
        }

        private void DoSave()
        {
            Config.Save();
            IntPtr e = MyEvents.CreateEvent(IntPtr.Zero, true, false, "_LOCKDEMON_EXE_CLOSE_EVENT_");

            MyEvents.SetEvent(e);
            MyEvents.ResetEvent(e);
            MyEvents.CloseHandle(e);

            if (bool.Parse(AutoLock.Value))
            {
                CreateDemondStartupPath();
                Application.DoEvents();
                System.Diagnostics.Process.Start(GetDemondStartupPath(), "");
                
            }
            else if (ExistsDemondStartupPath())
            {
                System.IO.File.Delete(GetDemondStartupPath());
            }

            if (bool.Parse(LockOnStartup.Value))
            {
                CreateLockStartupPath();                
            }
            else if (ExistsLockStartupPath())
            {
                System.IO.File.Delete(GetLockStartupPath());
            }

            /***********************************************/
            /* SEND YOU RELOAD SETTINGS                                        */
            /*********** ***********************************/
            pAPIs.SendMessage(pAPIs.FindWindow("#NETCF_AGL_MSG_", "ThrottleLockMessageListener"), pAPIs.WM_RESTART, 0, 0);
            if (initgridsize != Config.GetValue("GridSize", "3,3"))
            {
                initgridsize = Config.GetValue("GridSize", "3,3");
                System.IO.File.Delete(MyConfig.GetPath() + "lockcode.txt");
                MessageBox.Show("Changes saved!! As you have changed the grid size, pattern has been reset to the left top dot. ThrottleLock will be opened now so you can change the code.");
                ChangePattern_Clicked(null, null);
            }
            else 
            {
                MessageBox.Show("Changes saved!!");
            }
            changed = false;

        }

        private void exit_Click(object sender, EventArgs e)
        {
            Save = false;
            if (changed)
            {
                DialogResult res = MessageBox.Show("Some settings have been changed. Do you want to save them?", "Save changes?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (res == DialogResult.Cancel) return;
                if (res == DialogResult.Yes) Save=true;
            }
            this.Close();
        }

        public void CreateIntegration()
        {
            ThrottleControls.Controls.TLDropDownPanel TLDPanel = new ThrottleControls.Controls.TLDropDownPanel();
            TLDPanel.MarginY = (int)(10f / Scale);
            TLDPanel.Text = "Advanced";
            TLDPanel.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 11, System.Drawing.FontStyle.Bold);
            MainPanel.Add(TLDPanel);


            TC.TLCheckBox checkBox = new TC.TLCheckBox();
            TLDPanel.Add(checkBox);
            checkBox.Value = Config.GetValue("HideNotifications", "True");
            checkBox.Tag = "HideNotifications";
            checkBox.Text = "Override notifications";
            checkBox.Changed += new EventHandler(tlcb_Changed);

            checkBox = new TC.TLCheckBox();
            TLDPanel.Add(checkBox);
            checkBox.Value = Config.GetValue("DisplayInfoLayer", "True");
            checkBox.Tag = "DisplayInfoLayer";
            checkBox.Text = "Use info layer";
            checkBox.Changed += new EventHandler(tlcb_Changed);

            TLDPanel.Add(new TC.TLSeparator());

            checkBox = new TC.TLCheckBox();
            TLDPanel.Add(checkBox);
            checkBox.Value = Config.GetValue("ShowDesktopWhileLocked", "True");
            checkBox.Tag = "ShowDesktopWhileLocked";
            checkBox.Text = "Show desktop while locked";
            checkBox.Changed += new EventHandler(tlcb_Changed);

            checkBox = new TC.TLCheckBox();
            TLDPanel.Add(checkBox);
            checkBox.Value = Config.GetValue("DirectlyLockToDesktop", "True");
            checkBox.Tag = "DirectlyLockToDesktop";
            checkBox.Text = "Start showing desktop";
            checkBox.Changed += new EventHandler(tlcb_Changed);

            TC.TLNumber slider = new TC.TLNumber();
            slider.Min = 10;
            slider.Max = 60;
            slider.Value = Config.GetValue("ShowDesktopTimeOut", "10");
            slider.Tag = "ShowDesktopTimeOut";
            slider.Changed += new EventHandler(tlcb_Changed);
            TLDPanel.Add(lbl("Seconds before autoshowing desktop"));
            TLDPanel.Add(slider);

            TLDPanel.Add(new TC.TLSeparator());

            checkBox = new TC.TLCheckBox();
            TLDPanel.Add(checkBox);
            checkBox.Value = Config.GetValue("S2A", "True");
            checkBox.Tag = "S2A";
            checkBox.Text = "Show slide to answer";
            checkBox.Changed += new EventHandler(tlcb_Changed);

            checkBox = new TC.TLCheckBox();
            TLDPanel.Add(checkBox);
            checkBox.Value = Config.GetValue("GSensor3DEffect", "False");
            checkBox.Tag = "GSensor3DEffect";
            checkBox.Text = "3D GSensor based effect";
            checkBox.Changed += new EventHandler(tlcb_Changed);

            checkBox = new TC.TLCheckBox();
            TLDPanel.Add(checkBox);
            checkBox.Value = Config.GetValue("ExitOnHibernate", "True");
            checkBox.Tag = "ExitOnHibernate";
            checkBox.Text = "Exit on hibernate";
            checkBox.Changed += new EventHandler(tlcb_Changed);

            TLDPanel.Add(new TC.TLSeparator());

            checkBox = new TC.TLCheckBox();
            TLDPanel.Add(checkBox);
            checkBox.Value = Config.GetValue("Haptics", "True");
            checkBox.Tag = "Haptics";
            checkBox.Text = "Haptic feedback";
            checkBox.Changed += new EventHandler(tlcb_Changed);


            ThrottleControls.Controls.TLLabel lll;
            lll = new ThrottleControls.Controls.TLLabel();
            lll.Text = "Vibration time";
            TLDPanel.Add(lll);
            slider = new TC.TLNumber();
            TLDPanel.Add(slider);
            slider.Min = 10;
            slider.Max = 50;
            slider.Value = Config.GetValue("VibrateTime", "20");
            slider.Tag = "VibrateTime";
            slider.Changed += new EventHandler(hapticLed_Changed);


            lll = new ThrottleControls.Controls.TLLabel();
            lll.Text = "Vibration LED number";
            TLDPanel.Add(lll);
            slider = new TC.TLNumber();
            TLDPanel.Add(slider);
            slider.Min = 0;
            slider.Max = 20;
            slider.Value = Config.GetValue("VibrateLed", ""+ThrottleLock.HapticFeedback.GetVibratorLedNum());
            slider.Tag = "VibrateLed";
            slider.Changed += new EventHandler(hapticLed_Changed);


            lll = new ThrottleControls.Controls.TLLabel();
            lll.Text = "Change this settings only if you have enabled haptic feedback an it's not working. You will feel a little vibration when you find the correct LED number.";
            lll.Font = new System.Drawing.Font(this.Font.Name, 8, System.Drawing.FontStyle.Regular);
            TLDPanel.Add(lll);

        }


        void hapticLed_Changed(object sender, EventArgs e)
        {
            TC.TLNumber slider = sender as TC.TLNumber;
            if (slider != null)
            {

                if (slider.Tag == "VibrateLed")
                {
                    ThrottleLock.HapticFeedback.VLN = int.Parse(slider.Value);
                }
                else if (slider.Tag == "VibrateTime")
                {
                    ThrottleLock.HapticFeedback.VTime = int.Parse(slider.Value);
                }
                ThrottleLock.HapticFeedback.Vibrate();
            }
            tlcb_Changed(sender, e);
        }

        private void LockOnCall_Changed(object sender, EventArgs e)
        {
            ThrottleControls.Controls.TLControl control = sender as ThrottleControls.Controls.TLControl;
            changed = true;
            switch (int.Parse(control.Value))
            {
                case 0:
                    Config.SetValue("LockOnCall", "true");
                    Config.SetValue("UnlockOnCall", "false");
                    break;
                case 1:
                    Config.SetValue("LockOnCall", "false");
                    Config.SetValue("UnlockOnCall", "true");
                    break;
                case 2:
                    Config.SetValue("LockOnCall", "false");
                    Config.SetValue("UnlockOnCall", "false");
                    break;

            }
        }

        private void tlcb_Changed(object sender, EventArgs e)
        {
            changed = true;
            TC.TLControl TLC = sender as TC.TLControl;
            if (TLC != null)
            {
                if (TLC.Tag != null)
                {
                    Config.SetValue((string)TLC.Tag, TLC.Value);
                }

            }
        }
        private void gridsize_Changed(object sender, EventArgs e)
        {
            changed = true;
            Config.SetValue("GridSize", gx.Value + "," + gy.Value);
            
        }

        private void ChangePattern_Clicked(object sender, MouseEventArgs e)
        {

            pAPIs.SendMessage(WaitValidLockWindow(), pAPIs.WM_CHANGECODE, 0, 0);
        }

        public void CreateAboutConfig()
        {
            TC.TLDropDownPanel TLDPanel = new TC.TLDropDownPanel();
            TLDPanel.MarginY = (int)(10f / Scale);
            TLDPanel.Text = "About ThrottleLock";
            TLDPanel.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 11, System.Drawing.FontStyle.Bold);
            MainPanel.Add(TLDPanel);

            TC.TLLabel lv;
            lv = new TC.TLLabel();
            lv.Text = "ThrottleLock 0.9";
            lv.Text += ".1";

            lv.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 12, System.Drawing.FontStyle.Bold);
            lv.ForeColor = System.Drawing.Color.DarkBlue;
            TLDPanel.Add(lv);

            lv = new TC.TLLabel();
            lv.Text = author;
            lv.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 11, System.Drawing.FontStyle.Italic);
            lv.ForeColor = System.Drawing.Color.Black;
            TLDPanel.Add(lv);

            TLDPanel.Add(new TC.TLSeparator());

            lv = new TC.TLLabel();
            lv.Text = disclaimer;            
            lv.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 10, System.Drawing.FontStyle.Italic);
            lv.ForeColor = System.Drawing.Color.Black;
            TLDPanel.Add(lv);

            TLDPanel.Add(new TC.TLSeparator());

            lv = new TC.TLLabel();
            lv.Text = donate;
            lv.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 10, System.Drawing.FontStyle.Italic);
            lv.ForeColor = System.Drawing.Color.Black;
            TLDPanel.Add(lv);

            TLDPanel.Add(new TC.TLSeparator());

            TC.TLAdvancedInput TLAI = new ThrottleControls.Controls.TLAdvancedInput();
            TLAI.Value = check_link;
            TLAI.Clicked += new MouseEventHandler(updates_Clicked);
            TLDPanel.Add(TLAI);

        }

        private void checkLicense()
        {
            if (licenseInfo == null) 
                return;
            if (ThrottleLock.OSL.Y)
            {
                licenseInfo.ForeColor = System.Drawing.Color.Red;
                licenseInfo.Text = "License not valid or expired.\nPlease go to: www.lockapp.example\nto get a completly free license";
            }
            else
            {
                licenseInfo.ForeColor = System.Drawing.Color.DarkGreen;
                licenseInfo.Text = "Licensed by: " + ThrottleLock.OSL.g + (ThrottleLock.OSL.type > 1 ? "\nValid until: " + ThrottleLock.OSL.dt.ToString("dd MMM yyyy") : null) + "\nSN:" + ThrottleLock.OSL.s;
            }
        }

        public void CreateLicense()
        {

            ThrottleControls.Controls.TLDropDownPanel TLDPanel = new ThrottleControls.Controls.TLDropDownPanel();
            TLDPanel.MarginY = (int)(10f / Scale);
            TLDPanel.Text = "License";
            TLDPanel.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 11, System.Drawing.FontStyle.Bold);
            MainPanel.Add(TLDPanel);


            licenseInfo = new TC.TLLabel();
            licenseInfo.Clicked += new MouseEventHandler(linfo_Click);
            checkLicense();

            TLDPanel.Add(licenseInfo);

            TC.TLAdvancedInput TLAI = new ThrottleControls.Controls.TLAdvancedInput();
            TLAI.Value = "Download license";
            TLAI.Clicked += new MouseEventHandler(linfo_Click);
            TLDPanel.Add(TLAI);


            TLDPanel.Add(new TC.TLSeparator());

            TC.TLLabel devinfo = new TC.TLLabel();
            devinfo.Text = "Device id:";
            TLDPanel.Add(devinfo);
            TC.TLTextBox device = new TC.TLTextBox();
            device.Value = ThrottleLock.DeviceID.GetDeviceID();
            TLDPanel.Add(device);


        }

        private void linfo_Click(object sender, EventArgs e)
        {
            String dir = System.IO.Path.GetDirectoryName(new Uri(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
            System.Diagnostics.Process.Start(dir + "\\ThsDownload.exe", "");
        }

        void updates_Clicked(object sender, MouseEventArgs e)
        {
            String xmlVersion = "";


            XmlDocument xd = new XmlDocument();
            xd.XmlResolver = null;
            try
            {
                String url = "http://www.lockapp.example/custom/version/last.php?product=" + product;
                WebRequest wR = WebRequest.Create(url);
                using (WebResponse resp = wR.GetResponse())
                {
                    Stream dataStream = resp.GetResponseStream();
                    StreamReader reader = new StreamReader(dataStream);
                    xmlVersion = reader.ReadToEnd();
                    reader.Close();
                }

                xd.LoadXml(xmlVersion);
                XmlNodeList nlMayor = xd.DocumentElement.GetElementsByTagName("mayor");
                XmlNodeList nlMinor = xd.DocumentElement.GetElementsByTagName("minor");
                XmlNodeList nlMaint = xd.DocumentElement.GetElementsByTagName("maintenance");
                XmlNodeList nlrc = xd.DocumentElement.GetElementsByTagName("rc");

                String version_mayor_n = null != nlMayor && nlMayor.Count > 0 ? nlMayor[0].InnerText : "";
                String version_minor_n = null != nlMinor && nlMinor.Count > 0 ? nlMinor[0].InnerText : "";
                String version_maintenance_n = null != nlMaint && nlMaint.Count > 0 ? nlMaint[0].InnerText : "";
                String version_rc_n = null != nlrc && nlrc.Count > 0 ? nlrc[0].InnerText : "";


                int res = int.Parse(version_mayor).CompareTo(int.Parse(version_mayor_n));
                if (res == 0)
                {
                    res = int.Parse(version_minor).CompareTo(int.Parse(version_minor_n));
                    if (res == 0)
                    {
                        res = int.Parse(version_maintenance).CompareTo(int.Parse(version_maintenance_n));
                        if (res == 0)
                        {
                            if (version_rc == "")
                            {
                                if (version_rc_n != "")
                                    res = 1;
                            }
                            else
                            {
                                if (version_rc_n != "")
                                    res = version_rc.CompareTo(version_rc_n);
                                else
                                    res = 1;
                            }
                        }
                    }
                }

                switch (res)
                {
                    case -1:
                        MessageBox.Show("Your version is outdated. Please visit www.lockapp.example and download the last one.");
                        break;
                    case 0:
                        MessageBox.Show("Your version is up to date. Congratulations!");
                        break;
                    case 1:
                        MessageBox.Show("Your version is greatter than the public one... How did you do it!! ;-)");
                        break;
                }


            }
            catch (WebException)
            {
#if DEBUG
                Debug.WriteLine("Network not available");

#endif
                MessageBox.Show("Network not available");
            }
            catch (Exception exu)
            {
#if DEBUG
                Debug.WriteLine("Error getting info: " + xmlVersion + "\n" + exu);
#endif
            }


        }

        private IntPtr WaitValidLockWindow()
        {
            IntPtr m_lock = pAPIs.FindWindow("#NETCF_AGL_MSG_", "ThrottleLockMessageListener");
            if (m_lock == IntPtr.Zero)
            {
                try
                {
                    System.Diagnostics.Process.Start(MyConfig.GetPath() + "ThrottleLockLnch.exe", "");
                }
                catch (Exception) { 
                
                }

                int i = 0;
                while ((m_lock = pAPIs.FindWindow("#NETCF_AGL_MSG_", "ThrottleLockMessageListener")) == IntPtr.Zero && i++ < 20)
                {
					Thread.Sleep(1000);
					Application.DoEvents();
                }


            }
            pAPIs.SendMessage(m_lock, 1029, (long)this.Handle, 0);
            Thread.Sleep(500);
            return m_lock;
        }

        private string GetDemondStartupPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.Startup) + "\\ThrottleLockDemon.lnk";
        }
        private string GetLockStartupPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.Startup) + "\\ThrottleLock.lnk";
        }
        private void CreateDemondStartupPath()
        {
            if (!ExistsDemondStartupPath())
            {
                StreamWriter sw = new StreamWriter(GetDemondStartupPath());
                sw.Write("200#\"" + MyConfig.GetPath() + "lockdemon.exe" + "\"");
                sw.Close();
            }
        }
        private void CreateLockStartupPath()
        {
            if (!ExistsLockStartupPath())
            {
                StreamWriter sw = new StreamWriter(GetLockStartupPath());
                sw.Write("200#\"" + MyConfig.GetPath() + "ThrottleLock.exe" + "\"");
                sw.Close();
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

    }
}
