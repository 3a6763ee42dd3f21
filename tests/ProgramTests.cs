/*
 * Runs the program's parts under xunit, each test on its own empty EC register file named by
 * WMIACPI_EC_FILE. ReadEC and WriteEC go through WMIACPI commands 0x04 and 0x05, so the tests see
 * the registers as the program does. Start builds NotifyIconUI before MainForm. Stop disposes the
 * form and the static tray icon, and Dispose then deletes the register file.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using InformationTrace;
using Microsoft.Win32;
using Pinvoke.OSDKB.Win32;
using Xunit;

namespace OSDUtility.Tests
{
    /// <summary>
    /// Each test starts the program's parts as AppMain.Main joins them, on an EC file of its own.
    /// </summary>
    public class ProgramTests : IDisposable
    {
        /// <summary>
        /// Reaches non-public members, instance or static, such as notifyIcon1_MouseUp,
        /// CommandLineArgsParse, WndProc and m_OSD.
        /// </summary>
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        /// <summary>
        /// GetTempFileName creates an empty file. Every register therefore reads 0 until written,
        /// since a read past the end gives -1, which Math.Max turns into 0.
        /// </summary>
        private readonly string m_ECFile = Path.GetTempFileName();
        private NotifyIconUI m_UI;
        private MainForm m_MainForm;

        public ProgramTests()
        {
            // Set before any WMIACPI call, so the first TmrIcon tick in Start already reads this
            // test's file.
            Environment.SetEnvironmentVariable("WMIACPI_EC_FILE", m_ECFile);
        }

        public void Dispose()
        {
            Stop();
            File.Delete(m_ECFile);
        }

        private void Start(params string[] args)
        {
            // Must come first, because the MainForm constructor runs TmrIcon_Tick at once, and
            // that tick uses Standard_HK, Special_HK and notifyIcon1.
            m_UI = new NotifyIconUI();
            m_MainForm = new MainForm(args);
        }

        /// <summary>
        /// Disposes the tray icon too, or its finalizer fails once X is gone.
        /// </summary>
        private void Stop()
        {
            // Null for tests that never call Start, such as the language and EC-only tests.
            if (m_MainForm != null)
                m_MainForm.Dispose();
            if (NotifyIconUI.notifyIcon1 != null)
                NotifyIconUI.notifyIcon1.Dispose();
        }

        private static byte ReadEC(byte high, byte low)
        {
            WMIACPI WMIACPI = new WMIACPI(1);
            WMIACPI.RunCommand(0x04, new byte[] { high, low });
            return WMIACPI.ReadData()[5];
        }

        private static void WriteEC(byte high, byte low, byte value)
        {
            new WMIACPI(1).RunCommand(0x05, new byte[] { high, low, value });
        }

        /// <summary>
        /// Standard is the 0x66 state: Standard_HK checked and ico_SHK_Off shown. The 0x77 state is
        /// the opposite, as in TmrIcon_Tick.
        /// </summary>
        private static void AssertMode(bool standard)
        {
            Assert.Equal(standard, NotifyIconUI.Standard_HK.Checked);
            Assert.Equal(!standard, NotifyIconUI.Special_HK.Checked);
            Assert.Same(standard ? NotifyIconUI.ico_SHK_Off : NotifyIconUI.ico_SHK_On, NotifyIconUI.notifyIcon1.Icon);
        }

        private static RegistryKey ProductKey()
        {
            return Registry.CurrentUser.CreateSubKey(MainForm.ProductRegistryPath);
        }

        [Fact]
        public void StartBuildsTheModeMenuInTheUILanguage()
        {
            // LANG is saved and restored in finally, because the menu texts are chosen from it
            // when NotifyIconUI is built.
            string lang = Environment.GetEnvironmentVariable("LANG");
            try
            {
                Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
                new NotifyIconUI();
                ToolStripItemCollection items = NotifyIconUI.notifyIcon1.ContextMenuStrip.Items;
                Assert.Equal(new[] { "Special function mode", "Standard F1-F12 mode" }, new[] { items[0].Text, items[1].Text });
                Assert.Equal("Function Keys mode", NotifyIconUI.KeyMode_Str);
                // Disposed before the second construction replaces the static notifyIcon1.
                NotifyIconUI.notifyIcon1.Dispose();

                Environment.SetEnvironmentVariable("LANG", "fr_FR.UTF-8");
                new NotifyIconUI();
                items = NotifyIconUI.notifyIcon1.ContextMenuStrip.Items;
                Assert.Equal(new[] { "Mode de Fonction Spécial", "Mode de F1-F12 Standard" }, new[] { items[0].Text, items[1].Text });
                Assert.Equal("Les Touches du fontions", NotifyIconUI.KeyMode_Str);
            }
            finally
            {
                Environment.SetEnvironmentVariable("LANG", lang);
            }
        }

        [Fact]
        public void MenuWritesTheModeToTheECAndALeftClickOpensItAndRestartsTheTimer()
        {
            // A menu click writes 0x66 or 0x77 and leaves TmrIcon stopped. The left mouse-up
            // starts it again and opens the menu.
            Start();
            NotifyIconUI.Standard_HK.PerformClick();
            Assert.Equal(0x66, ReadEC(0x22, 0x0e));
            AssertMode(true);
            NotifyIconUI.Special_HK.PerformClick();
            Assert.Equal(0x77, ReadEC(0x22, 0x0e));
            AssertMode(false);
            Assert.False(MainForm.TmrIcon.Enabled);

            m_UI.GetType().GetMethod("notifyIcon1_MouseUp", Private).Invoke(m_UI, new object[] { NotifyIconUI.notifyIcon1, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
            Assert.True(MainForm.TmrIcon.Enabled);
            Assert.True(NotifyIconUI.notifyIcon1.ContextMenuStrip.Visible);
            // Closes the menu so it does not stay open for later tests.
            NotifyIconUI.notifyIcon1.ContextMenuStrip.Close();
        }

        [Fact]
        public void IconTimerFollowsTheModeInTheECAndKeepsItOnOtherValues()
        {
            Start();
            // Each write is followed by a direct tick instead of waiting out the 1000 ms interval.
            WriteEC(0x22, 0x0e, 0x77);
            m_MainForm.TmrIcon_Tick(null, EventArgs.Empty);
            AssertMode(false);
            WriteEC(0x22, 0x0e, 0x66);
            m_MainForm.TmrIcon_Tick(null, EventArgs.Empty);
            AssertMode(true);
            // 0x00 matches neither branch, so the standard mode from the previous tick stays.
            WriteEC(0x22, 0x0e, 0x00);
            m_MainForm.TmrIcon_Tick(null, EventArgs.Empty);
            AssertMode(true);
        }

        [Fact]
        public void ECsendQ_EventFillsTheSlotOfTheSelectorAndNamesIt()
        {
            // No Start here: ECsendQ_Event works on the EC registers alone. With 0xA4 at 3 the
            // byte lands at 0xA8 and 0xA5 reads 2. With 0xA4 at 0 it lands at 0xAD and 0xA5 reads
            // 7.
            WriteEC(0x00, 0xA4, 3);
            AppMain.ECsendQ_Event(0x5A);
            Assert.Equal(0x5A, ReadEC(0x00, 0xA8));
            Assert.Equal(2, ReadEC(0x00, 0xA5));

            WriteEC(0x00, 0xA4, 0);
            AppMain.ECsendQ_Event(0x3C);
            Assert.Equal(0x3C, ReadEC(0x00, 0xAD));
            Assert.Equal(7, ReadEC(0x00, 0xA5));

            // With 0xA4 at 8, the loop checks that none of the nine registers 0xA5 to 0xAD
            // received the byte.
            WriteEC(0x00, 0xA4, 8);
            AppMain.ECsendQ_Event(0x11);
            for (byte register = 0xA5; register <= 0xAD; register++)
                Assert.NotEqual(0x11, ReadEC(0x00, register));
        }

        [Fact]
        public void SecondLaunchLeavesMinusTForTheRunningInstanceOnlyWhenGivenT()
        {
            MethodInfo parse = typeof(AppMain).GetMethod("CommandLineArgsParse", Private);
            foreach (string[] args in new[] { new[] { "-x" }, new string[0], new[] { "-t" } })
            {
                // The value is cleared first, so a "-t" left by an earlier pass cannot satisfy a
                // later one. Only the exact argument list {"-t"} should leave it.
                using (RegistryKey key = ProductKey())
                    key.DeleteValue("Command Line", false);
                parse.Invoke(null, new object[] { args });
                using (RegistryKey key = ProductKey())
                    Assert.Equal(args.Length == 1 && args[0] == "-t" ? "-t" : null, key.GetValue("Command Line"));
            }
        }

        [Fact]
        public void PickUpOfMinusTTogglesTheMode()
        {
            // Start's first tick reads 0x66 and checks Standard_HK. The pick-up tick therefore
            // clicks Special_HK, which writes 0x77 and deletes the registry value.
            WriteEC(0x22, 0x0e, 0x66);
            Start();
            using (RegistryKey key = ProductKey())
                key.SetValue("Command Line", "-t");
            m_MainForm.TmrCommandLine_Tick(null, EventArgs.Empty);
            Assert.Equal(0x77, ReadEC(0x22, 0x0e));
            Assert.True(NotifyIconUI.Special_HK.Checked);
            using (RegistryKey key = ProductKey())
                Assert.Null(key.GetValue("Command Line"));

            // A first launch given -t toggles back.
            Stop();
            // The EC now holds 0x77, so Special_HK is checked. The "-t" argument sets
            // m_ToggleMode, and the first tick clicks Standard_HK with no registry value involved.
            Start("-t");
            m_MainForm.TmrCommandLine_Tick(null, EventArgs.Empty);
            Assert.Equal(0x66, ReadEC(0x22, 0x0e));
        }

        /// <summary>
        /// Counts the system commands and caption mouse-downs that reach the default window procedure.
        /// </summary>
        private class OSDProbe : MyPerPixelAlphaForm
        {
            /// <summary>
            /// 0x112 is WM_SYSCOMMAND. Counting in DefWndProc shows which messages WndProc passes
            /// on to default handling.
            /// </summary>
            public int SysCommands, CaptionDowns;

            protected override void DefWndProc(ref Message m)
            {
                if (m.Msg == 0x112)
                    SysCommands++;
                if (m.Msg == (int)WindowManagement.WMessages.WM_NCLBUTTONDOWN && m.WParam == (IntPtr)WIN32_API.HTCAPTION)
                    CaptionDowns++;
                base.DefWndProc(ref m);
            }
        }

        [Fact]
        public void OSDWindowIsClosedByMainFormOnlyAndDraggedFromAnyPoint()
        {
            using (OSDProbe osd = new OSDProbe())
            {
                osd.Show();
                // An ordinary Close must not hide the OSD; it ends only when MainForm is disposed.
                osd.Close();
                Assert.True(osd.Visible);

                // WndProc is protected and is taken from the base type, while the override of
                // DefWndProc in OSDProbe still counts what passes through.
                MethodInfo wndProc = typeof(MyPerPixelAlphaForm).GetMethod("WndProc", Private);
                object[] hitTest = { Message.Create(osd.Handle, (int)WindowManagement.WMessages.WM_NCHITTEST, IntPtr.Zero, IntPtr.Zero) };
                // The hit test answers HTCAPTION even at point 0,0, so the whole window can be
                // dragged like a caption.
                wndProc.Invoke(osd, hitTest);
                Assert.Equal((IntPtr)WIN32_API.HTCAPTION, ((Message)hitTest[0]).Result);

                // SC_CLOSE is swallowed and the count stays 0, while another system command,
                // 0xF020, passes through.
                wndProc.Invoke(osd, new object[] { Message.Create(osd.Handle, 0x112, (IntPtr)WIN32_API.SC_CLOSE, IntPtr.Zero) });
                Assert.Equal(0, osd.SysCommands);
                wndProc.Invoke(osd, new object[] { Message.Create(osd.Handle, 0x112, (IntPtr)0xF020, IntPtr.Zero) });
                Assert.Equal(1, osd.SysCommands);
                // The caption mouse-down must reach DefWndProc, since the default handling of it
                // starts the drag.
                wndProc.Invoke(osd, new object[] { Message.Create(osd.Handle, (int)WindowManagement.WMessages.WM_NCLBUTTONDOWN, (IntPtr)WIN32_API.HTCAPTION, IntPtr.Zero) });
                Assert.Equal(1, osd.CaptionDowns);
            }

            Start();
            // The private m_OSD is read before Close, because OnFormClosed disposes it.
            Form mainOSD = (Form)typeof(MainForm).GetField("m_OSD", Private).GetValue(m_MainForm);
            m_MainForm.Close();
            Assert.True(mainOSD.IsDisposed);
        }

        [Fact]
        public void TraceWindowShowsTracesWhileTracingAndCleansUp()
        {
            // m_DebugForm is static and shared with other tests, so it is cleaned up first.
            // UnhandledExceptionHandler writes the exception type and message to the same window.
            DebugForm form = MainForm.m_DebugForm;
            form.Show();
            Button cleanUp = (Button)form.Controls.Find("m_Button_CleanUp", true)[0];
            cleanUp.PerformClick();
            MainForm.DebugInfoTrace("first");
            AppMain.UnhandledExceptionHandler(null, new UnhandledExceptionEventArgs(new InvalidOperationException("lost"), false));
            Assert.StartsWith("first", form.m_TextBox_DebugInfo.Text);
            Assert.Contains("InvalidOperationException: lost", form.m_TextBox_DebugInfo.Text);

            ((RadioButton)form.Controls.Find("m_RadioButton_StopTracing", true)[0]).Checked = true;
            // While tracing is stopped the text is dropped, and it must not appear once tracing
            // resumes.
            MainForm.DebugInfoTrace("second");
            ((RadioButton)form.Controls.Find("m_RadioButton_Tracing", true)[0]).Checked = true;
            Assert.DoesNotContain("second", form.m_TextBox_DebugInfo.Text);

            cleanUp.PerformClick();
            Assert.Equal("", form.m_TextBox_DebugInfo.Text);
        }
    }
}
