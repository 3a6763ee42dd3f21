using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace OSDUtility
{
    /// <summary>
    /// The hidden owner of the tray program. TmrIcon keeps the menu checks, the tray icon and the
    /// OSD window in step with the EC; a second timer picks up the "-t" that a later launch leaves
    /// under ProductRegistryPath and toggles the mode. DebugInfoTrace is the sink of every trace.
    /// </summary>
    class MainForm : Form
    {
        #region Constant string
        public const string ProductRegistryPath = @"Software\Zalvevia\OSD";
        #endregion

        public static System.Windows.Forms.Timer TmrIcon;
        public static bool vCapture_USB;

        internal static InformationTrace.DebugForm m_DebugForm = new InformationTrace.DebugForm();
        private MyPerPixelAlphaForm m_OSD = new MyPerPixelAlphaForm();
        private System.Windows.Forms.Timer m_TmrCommandLine = new System.Windows.Forms.Timer();
        private bool m_ToggleMode;

        public MainForm(string[] args)
        {
            this.ShowInTaskbar = false;
#if DEBUG
            m_DebugForm.Show();
#endif
            try
            {
                NotifyIconUI.vCapture_Init();
                NotifyIconUI.vCapture_SetParentHWND(this.Handle);
                vCapture_USB = true;
            }
            catch (Exception e)
            {
                DebugInfoTrace("vCapture32.dll is not available: " + e.Message);
            }

            m_OSD.Show();

            TmrIcon = new System.Windows.Forms.Timer();
            TmrIcon.Interval = 1000;
            TmrIcon.Tick += new EventHandler(TmrIcon_Tick);
            TmrIcon_Tick(this, EventArgs.Empty);
            TmrIcon.Start();

            // A first launch given -t toggles on the first pick-up tick, as a later launch does.
            m_ToggleMode = null != new CommandLine.Utility.Arguments(args)["t"];
            m_TmrCommandLine.Interval = 1000;
            m_TmrCommandLine.Tick += new EventHandler(TmrCommandLine_Tick);
            m_TmrCommandLine.Start();
        }

        /// <summary>
        /// Writes the text and a line break to the debug trace window while it is tracing.
        /// </summary>
        public static void DebugInfoTrace(string dbgInfo)
        {
            if (m_DebugForm.isTracing)
                m_DebugForm.SetText(dbgInfo + "\r\n");
        }

        /// <summary>
        /// Reads the mode register {0x22, 0x0e}: 0x66 is standard F1-F12 and 0x77 special function
        /// mode; any other value leaves the checks and the icon as they are. The OSD then shows the
        /// tray icon's image where the user left it.
        /// </summary>
        internal void TmrIcon_Tick(object sender, EventArgs e)
        {
            WMIACPI WMIACPI = new WMIACPI(1);
            byte[] value = { 0x22, 0x0e };
            WMIACPI.RunCommand(0x04, value);
            byte[] result = WMIACPI.ReadData();

            if (result[5] == 0x66)
            {
                NotifyIconUI.Standard_HK.Checked = true;
                NotifyIconUI.Special_HK.Checked = false;
                NotifyIconUI.notifyIcon1.Icon = NotifyIconUI.ico_SHK_Off;
            }
            else if (result[5] == 0x77)
            {
                NotifyIconUI.Standard_HK.Checked = false;
                NotifyIconUI.Special_HK.Checked = true;
                NotifyIconUI.notifyIcon1.Icon = NotifyIconUI.ico_SHK_On;
            }
            using (System.Drawing.Bitmap bitmap = NotifyIconUI.notifyIcon1.Icon.ToBitmap())
                m_OSD.SetBitmap(bitmap, 255, m_OSD.Location);
        }

        /// <summary>
        /// Takes the "-t" under ProductRegistryPath and toggles the mode with a click on the menu
        /// item of the other mode, as the user would.
        /// </summary>
        internal void TmrCommandLine_Tick(object sender, EventArgs e)
        {
            RegistryKey key = Registry.CurrentUser.CreateSubKey(ProductRegistryPath);
            if ("-t".Equals(key.GetValue("Command Line")))
            {
                key.DeleteValue("Command Line");
                m_ToggleMode = true;
            }
            key.Close();

            if (m_ToggleMode)
            {
                m_ToggleMode = false;
                if (NotifyIconUI.Special_HK.Checked)
                    NotifyIconUI.Standard_HK.PerformClick();
                else
                    NotifyIconUI.Special_HK.PerformClick();
            }
        }

        /// <summary>
        /// The program lives in the tray: the form is hidden as soon as it is first shown. It is
        /// shown once so that it loads, as Mono runs no timer of a main form that never loaded.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            base.SetVisibleCore(value);
            if (value)
                base.SetVisibleCore(false);
        }

        /// <summary>
        /// The OSD is disposed with MainForm, as the user may not close it.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            m_OSD.Dispose();
            if (vCapture_USB)
                NotifyIconUI.vCapture_Close();
            base.OnFormClosed(e);
        }
    }
}
