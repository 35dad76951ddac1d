/*
 * Exercises the settings program through one shared NewSettings screen. xUnit builds the
 * SettingsScreen fixture once for the settings collection, and every test there reuses its screen,
 * running one at a time. Tests tap and drag at screen points worked out from the scrolling
 * MainPanel, then read unsaved changes from Config and saved ones from config.xml. Whatever one
 * test leaves open or changed remains for the next, so Open only taps closed sections, and several
 * tests close their section again.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ThrottleConfig;
using ThrottleControls.Controls;
using ThrottleLockConfig;
using Xunit;

namespace ThrottleLock.Tests
{
    /// <summary>
    /// One settings screen, opened as Program.Main opens it (its wait for the lock window takes
    /// about 20 s), with a second skin and a quick-view skin beside Default. config.xml is put
    /// back afterwards.
    /// </summary>
    public class SettingsScreen : IDisposable
    {
        /// <summary>
        /// The settings assembly's folder, which holds config.xml, Skins and lockcode.txt.
        /// </summary>
        public static readonly string Dir = Path.GetDirectoryName(typeof(NewSettings).Assembly.Location);
        /// <summary>
        /// Read once here, before any test saves, so that Dispose can write the file back.
        /// </summary>
        readonly string config = File.ReadAllText(Path.Combine(Dir, "config.xml"));
        public NewSettings Screen;

        public SettingsScreen()
        {
            Directory.CreateDirectory(Path.Combine(Dir, "Skins", "Night"));
            // Night is expected in the skin list, and Night_Q is not.
            Directory.CreateDirectory(Path.Combine(Dir, "Skins", "Night_Q"));
            Screen = new NewSettings();
            Screen.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            // Any message box left by a failed test is closed, so the run cannot hang.
            Timer t = new Timer();
            // A WinForms timer ticks on the UI thread, also inside a message box's modal loop. Any
            // box raised while Screen.Close runs, such as the unsaved-changes question, is
            // therefore closed rather than left waiting for a press.
            t.Tick += delegate { foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) if (f != Screen) f.Close(); };
            t.Start();
            Screen.Close();
            t.Stop();
            // Restores config.xml as it was read at the start, then removes the two skin folders
            // and any lockcode.txt a test wrote.
            File.WriteAllText(Path.Combine(Dir, "config.xml"), config);
            Directory.Delete(Path.Combine(Dir, "Skins", "Night"));
            Directory.Delete(Path.Combine(Dir, "Skins", "Night_Q"));
            File.Delete(Path.Combine(Dir, "lockcode.txt"));
        }
    }

    [CollectionDefinition("settings")]
    public class SettingsCollection : ICollectionFixture<SettingsScreen> { }

    [Collection("settings")]
    public class SettingsTests
    {
        readonly NewSettings screen;

        public SettingsTests(SettingsScreen fixture)
        {
            screen = fixture.Screen;
        }

        TLDropDownPanel Section(string name)
        {
            return screen.MainPanel.Controls.Cast<TLDropDownPanel>().Single(s => s.Text == name);
        }

        Point Header(TLDropDownPanel section)
        {
            // A point five pixels right of and three below the header's corner. It is offset by
            // MainPanel's position, so it still hits after a scroll has moved the panel.
            return new Point(screen.MainPanel.X + section.X + 5, screen.MainPanel.Y + section.Y + 3);
        }

        /// <summary>
        /// Opens a section (a tap on its header) and returns its controls.
        /// </summary>
        List<TLControl> Open(string name)
        {
            TLDropDownPanel section = Section(name);
            // The last child is visible only while the section is open, so calling Open a second
            // time does not close the section.
            if (!section.Controls.Last().Visible)
                UI.Tap(screen, Header(section));
            Assert.True(section.Controls.Last().Visible);
            return section.Controls;
        }

        static T Tagged<T>(List<TLControl> controls, string tag) where T : TLControl
        {
            // Settings controls carry their config name in Tag; Single fails when none or more
            // than one match.
            return controls.OfType<T>().Single(c => (c.Tag as string) == tag);
        }

        void Tap(TLControl c)
        {
            UI.Tap(screen, UI.At(screen.MainPanel, c).Value);
        }

        void TapCheck(TLCheckBox box)
        {
            Tap(box.Controls[1]);
        }

        /// <summary>
        /// Drags on a slider from its far end to x (in the slider's own width).
        /// </summary>
        void Slide(TLNumber n, int x)
        {
            Point p = UI.At(screen.MainPanel, n).Value;
            // p is the slider's centre, so left is its left edge, and the drag starts at the end
            // away from x. For example, width 200 and x = 50 press at left + 199 and release at
            // left + 50.
            int left = p.X - n.Width / 2;
            UI.Drag(screen, new Point(left + (x < n.Width / 2 ? n.Width - 1 : 1), p.Y), new Point(left + x, p.Y));
        }

        static string Saved(string name)
        {
            XmlDocument x = new XmlDocument();
            x.Load(Path.Combine(SettingsScreen.Dir, "config.xml"));
            XmlNode n = x.SelectSingleNode("/root/param[@name='" + name + "']");
            return n == null ? null : n.Attributes["value"].Value;
        }

        MenuItem Menu(string text)
        {
            return screen.Menu.MenuItems.Cast<MenuItem>().Single(m => m.Text == text);
        }

        string Save()
        {
            // UI.Answer runs the click, answers the message box with OK and returns the box's
            // text.
            return UI.Answer(() => Menu("Save").PerformClick(), f => UI.Press(f, "OK"));
        }

        [Fact]
        public void Open_ShowsTheSectionsAndTheSkinFolders()
        {
            Assert.Equal(new[] { "Pattern", "Theme", "Lock", "Advanced", "License", "About ThrottleLock" },
                screen.MainPanel.Controls.Cast<TLDropDownPanel>().Select(s => s.Text));
            TLComboBox skins = Tagged<TLComboBox>(Open("Theme"), "Skin");
            // Skins are listed by folder: Default and Night appear, but Night_Q does not.
            Assert.Equal(new[] { "Default", "Night" }, skins.Controls.Select(c => c.Value).OrderBy(v => v));
            Assert.Equal("Default", skins.Value);
        }

        [Fact]
        public void Sections_OpenAndCloseOnAHeaderTap_AndTheScreenDragScrolls()
        {
            TLDropDownPanel about = Section("About ThrottleLock");
            Open("About ThrottleLock");
            int open = screen.MainPanel.Height;
            UI.Tap(screen, Header(about));
            Assert.False(about.Controls.Last().Visible);
            Assert.True(screen.MainPanel.Height < open);

            // With Advanced open, the panel is taller than the window, so it can scroll.
            Point box = UI.At(screen.MainPanel, Tagged<TLCheckBox>(Open("Advanced"), "ShowDesktopWhileLocked")).Value;
            Assert.True(screen.MainPanel.Height > screen.ClientSize.Height);
            // A 140-pixel drag upward scrolls the panel up. The 5000-pixel drag down afterwards
            // stops at 0, the top.
            UI.Drag(screen, box, new Point(box.X, box.Y - 140));
            Assert.True(screen.MainPanel.Y < 0);
            box = UI.At(screen.MainPanel, Tagged<TLCheckBox>(Section("Advanced").Controls, "ShowDesktopWhileLocked")).Value;
            UI.Drag(screen, box, new Point(box.X, box.Y + 5000));
            Assert.Equal(0, screen.MainPanel.Y);
            // Closes Advanced so the next test starts with a shorter panel.
            UI.Tap(screen, Header(Section("Advanced")));
        }

        [Fact]
        public void Changes_LandInConfigUnderTheirTags_AndSurviveSave()
        {
            List<TLControl> advanced = Open("Advanced");
            TLCheckBox exit = Tagged<TLCheckBox>(advanced, "ExitOnHibernate");
            // True is used when the key is unset. The tap writes the opposite value at once,
            // before any save.
            string before = Config.GetValue("ExitOnHibernate", "True");
            TapCheck(exit);
            string after = (!bool.Parse(before)).ToString();
            Assert.Equal(after, Config.GetValue("ExitOnHibernate", null));

            List<TLControl> theme = Open("Theme");
            TLComboBox skins = Tagged<TLComboBox>(theme, "Skin");
            Tap(skins);
            Tap(skins.Controls.Single(c => c.Value == "Night"));
            Assert.Equal("Night", Config.GetValue("Skin", null));
            TLPath background = Tagged<TLPath>(theme, "Background");
            background.Value = "/tmp/back.jpg";
            // The button whose Value reads No custom background clears Background to an empty
            // string, whatever path it held.
            Tap(theme.OfType<TLAdvancedInput>().Single(c => c.Value == "No custom background"));
            Assert.Equal("", Config.GetValue("Background", null));

            // lockcode.txt is written before saving. With the grid size unchanged it survives the
            // save, unlike in the grid-size test.
            File.WriteAllText(Path.Combine(SettingsScreen.Dir, "lockcode.txt"), "1,1");
            Assert.Equal("Changes saved!!\n", Save());
            Assert.Equal(after, Saved("ExitOnHibernate"));
            Assert.Equal("Night", Saved("Skin"));
            Assert.True(File.Exists(Path.Combine(SettingsScreen.Dir, "lockcode.txt")));
        }

        [Fact]
        public void OnCallCombo_SetsLockOnCallAndUnlockOnCall()
        {
            // The on-call combo is the Lock section's only combo with three items. Each case gives
            // an item's value and the LockOnCall and UnlockOnCall texts that item sets.
            TLComboBox onCall = Open("Lock").OfType<TLComboBox>().Single(c => c.Controls.Count == 3);
            foreach (string[] c in new[] { new[] { "1", "false", "true" }, new[] { "2", "false", "false" }, new[] { "0", "true", "false" } })
            {
                Tap(onCall);
                Tap(onCall.Controls.Single(i => i.Value == c[0]));
                Assert.Equal(c[1], Config.GetValue("LockOnCall", null));
                Assert.Equal(c[2], Config.GetValue("UnlockOnCall", null));
            }
        }

        [Fact]
        public void TextBox_OkKeepsTheTextAndCancelDoesNot()
        {
            TLTextBox device = Open("License").OfType<TLTextBox>().Single();
            string id = device.Value;
            // Menu item 1 cancels the dialog and keeps the old text, while item 0 takes the typed
            // text. The id is put back afterwards for the other tests.
            UI.Answer(() => Tap(device), f => { ((ThrottleControls.Dialog.TextInputDialog)f).Value = "typed"; f.Menu.MenuItems[1].PerformClick(); });
            Assert.Equal(id, device.Value);
            UI.Answer(() => Tap(device), f => { ((ThrottleControls.Dialog.TextInputDialog)f).Value = "typed"; f.Menu.MenuItems[0].PerformClick(); });
            Assert.Equal("typed", device.Value);
            device.Value = id;
        }

        [Fact]
        public void Save_WithANewGridSize_ResetsThePatternAndAsksTheLockToChangeIt()
        {
            List<TLControl> pattern = Open("Pattern");
            TLNumber gx = pattern.OfType<TLNumber>().First();
            File.WriteAllText(Path.Combine(SettingsScreen.Dir, "lockcode.txt"), "1,1");
            // Moves the grid's first number to an end it is not already at, so the grid size
            // changes: to 1 when it is 10, otherwise to the full width.
            Slide(gx, gx.Value == "10" ? 1 : gx.Width);
            string grid = Config.GetValue("GridSize", null);
            // GridSize stores that number first, followed by a comma.
            Assert.StartsWith(gx.Value + ",", grid);

            string shown = null;
            // With a wait of 0, PhoneLog gathers what the phone layer logs while Save runs.
            string phone = UI.PhoneLog(() => shown = Save(), 0);
            Assert.StartsWith("Changes saved!! As you have changed the grid size", shown);
            // A new grid size removes the saved pattern file and signals the lock. Its close event
            // is created, set and reset, and messages 1025 and 1026 are sent.
            Assert.False(File.Exists(Path.Combine(SettingsScreen.Dir, "lockcode.txt")));
            Assert.Equal(grid, Saved("GridSize"));
            Assert.Contains("coredll: CreateEvent(_LOCKDEMON_EXE_CLOSE_EVENT_)\ncoredll: EventModify(_LOCKDEMON_EXE_CLOSE_EVENT_, set)\ncoredll: EventModify(_LOCKDEMON_EXE_CLOSE_EVENT_, reset)", phone);
            Assert.Contains("SendMessage(0x0, 1025, 0, 0)", phone);
            Assert.Contains("SendMessage(0x0, 1026, 0, 0)", phone);
        }

        [Fact]
        public void ChangePattern_AsksTheLockWindow()
        {
            TLAdvancedInput change = Open("Pattern").OfType<TLAdvancedInput>().Single();
            string phone = UI.PhoneLog(() => Tap(change), 0);
            Assert.Contains("SendMessage(0x0, 1026, 0, 0)", phone);
        }

        [Fact]
        public void Exit_AsksAboutChanges_YesSavesNoDropsCancelStays()
        {
            int closing = 0;
            // Cancels every close attempt and counts them, so the shared screen stays open while
            // each answer to the prompt is tested.
            System.ComponentModel.CancelEventHandler keep = (s, e) => { closing++; e.Cancel = true; };
            screen.Closing += keep;
            try
            {
                TLCheckBox s2a = Tagged<TLCheckBox>(Open("Advanced"), "S2A");
                TapCheck(s2a);
                // Answering Cancel leaves the screen without any attempt to close it.
                string ask = UI.Answer(() => Menu("Exit").PerformClick(), f => UI.Press(f, "Cancel"));
                Assert.StartsWith("Some settings have been changed", ask);
                Assert.Equal(0, closing);

                // Answering Yes saves, shows the OK box, and then tries to close the screen.
                string shown = UI.Answer(() => Menu("Exit").PerformClick(), f => UI.Press(f, "Yes"), f => UI.Press(f, "OK"));
                Assert.EndsWith("Changes saved!!\n", shown);
                Assert.Equal(1, closing);
                Assert.Equal(s2a.Value, Saved("S2A"));

                TapCheck(s2a);
                // Answering No closes without saving, so config.xml keeps the earlier value.
                UI.Answer(() => Menu("Exit").PerformClick(), f => UI.Press(f, "No"));
                Assert.Equal(2, closing);
                Assert.NotEqual(s2a.Value, Saved("S2A"));
            }
            finally
            {
                // Removed so the fixture can close the screen later.
                screen.Closing -= keep;
            }
        }

        [Fact]
        public void VibrationTimeAndLed_EachChangeVibratesThroughTheLed()
        {
            List<TLControl> advanced = Open("Advanced");
            TLNumber time = Tagged<TLNumber>(advanced, "VibrateTime");
            TLNumber led = Tagged<TLNumber>(advanced, "VibrateLed");
            // The 300 ms wait lets the LED go both on and off inside the log. The LED used is the
            // one VibrateLed holds: 1 at first, then 0 after it is slid to its left end.
            string phone = UI.PhoneLog(() => Slide(time, time.Width / 2), 300);
            Assert.Equal("30", time.Value);
            Assert.Contains("coredll: LED 1 on\ncoredll: LED 1 off", phone);

            phone = UI.PhoneLog(() => Slide(led, 1), 300);
            Assert.Equal("0", led.Value);
            Assert.Contains("coredll: LED 0 on\ncoredll: LED 0 off", phone);
            UI.Tap(screen, Header(Section("Advanced")));
        }

        [Fact]
        public void License_IsRefusedAndTheDownloaderStarts()
        {
            List<TLControl> license = Open("License");
            // The second label, after the header, shows the licence state.
            TLLabel state = license.OfType<TLLabel>().ElementAt(1); // after the header
            Assert.StartsWith("License not valid or expired.", state.Text);
            // Forty hex digits means 20 bytes, as DeviceID.GetDeviceID gives for a full id.
            Assert.Matches("^[0-9A-F]{40}$", license.OfType<TLTextBox>().Single().Value);
            // The 3000 ms wait gives the downloader time to start and report; the test expects its
            // failure line in the log.
            string phone = UI.PhoneLog(() => Tap(license.OfType<TLAdvancedInput>().Single()), 3000);
            Assert.Contains("ThsDownload: no licence can be had", phone);
        }

        [Fact]
        public void CheckForUpdates_AsksTheUpdateServer()
        {
            string data = Path.GetTempFileName();
            // Port 0 lets the server take a free port and print it as its first output line. For a
            // line ending in :41234, the text after the last colon, 41234, becomes the proxy's
            // port.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(SettingsScreen.Dir, "UpdateServer.exe") + "\" 0 \"" + data + "\"");
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            Process server = Process.Start(start);
            // The settings program reaches the update server through this proxy.
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.StandardOutput.ReadLine().Split(':').Last());
            TLAdvancedInput check = Open("About ThrottleLock").OfType<TLAdvancedInput>().Single();
            try
            {
                // Each case rewrites the data file, which the server reads on every request. The
                // expected answers assume an installed version of 0.9.1, and a fourth field rc2
                // makes those same numbers count as older.
                foreach (string[] c in new[] { new[] { "0 9 2", "Your version is outdated." }, new[] { "0 9 1", "Your version is up to date." },
                    new[] { "0 9 0", "Your version is greatter" }, new[] { "0 9 1 rc2", "Your version is greatter" } })
                {
                    File.WriteAllText(data, "ThrottleLock " + c[0] + "\n");
                    Assert.StartsWith(c[1], UI.Answer(() => Tap(check), f => UI.Press(f, "OK")));
                }
            }
            finally
            {
                server.Kill();
                server.WaitForExit();
                File.Delete(data);
            }
            // With the server gone the proxy cannot be reached, and the check reports that no
            // network is available.
            Assert.Equal("Network not available\n", UI.Answer(() => Tap(check), f => UI.Press(f, "OK")));
        }
    }
}
