/*
 * Runs a tray utility that only one process hosts at a time: the first instance builds the tray
 * icon and runs MainForm's message loop, while a later launch only records a "-t" argument in the
 * registry and ends. The tray menu switches the function-key mode by sending a WMIACPI command
 * and, when MainForm.vCapture_USB is set, calling the vCapture library, then updates the check
 * marks, the icon and a balloon tip. ECsendQ_Event reads one WMIACPI value and uses it to choose
 * the byte pair for two follow-up writes. Caught exceptions are written out through
 * MainForm.DebugInfoTrace.
 */
using System;
using System.IO;

namespace OSDUtility
{
    internal static class AppMain
    {
        #region Constant string
        /// <summary>
        /// Name handed to SingleProgramInstance in Main; a process started while another with this
        /// name runs takes the command-line path instead of opening the UI.
        /// </summary>
        public const string ProductMutexStr = "Zalvevia-OSD";
        #endregion

        #region Public method
        /// <summary>
        /// Q_Event goes unchanged into the third byte of the first write below; exceptions from
        /// WMIACPI are not caught here and reach the caller.
        /// </summary>
        public static void ECsendQ_Event(byte Q_Event)
        {
            byte ECDIRECT = 0xFF;
            byte ECINDEX = 0xFF;

            WMIACPI WMIACPI = new WMIACPI(1);

            byte[] value = { 0x00, 0xA4 };

            // ReadData follows command 0x04, and byte 5 of its answer picks the case, so the
            // answer must be at least six bytes long or the indexing below throws.
            WMIACPI.RunCommand(0x04, value);

            byte[] result = WMIACPI.ReadData();

            // In every case ECINDEX equals ECDIRECT minus 0xA6, e.g. 0xA8 - 0xA6 = 0x02; a value
            // above 7 matches no case, both stay 0xFF and the check below sends nothing.
            switch (result[5])
            {
                case 0:     //Unsupported  
                    ECDIRECT = 0XAD;
                    ECINDEX = 0X07;
                    break;


                case 1:   //SuperKey 
                    ECDIRECT = 0XA6;
                    ECINDEX = 0X00;
                    break;

                case 2:   //return accesory
                    ECDIRECT = 0XA7;
                    ECINDEX = 0X01;
                    break;

                case 3:   //Optimus
                    ECDIRECT = 0xA8;
                    ECINDEX = 0x02;
                    break;

                case 4:   //Tobi
                    ECDIRECT = 0xA9;
                    ECINDEX = 0x03;
                    break;

                case 5:   //Lexar
                    ECDIRECT = 0xAA;
                    ECINDEX = 0x04;
                    break;

                case 6:   //DropBox
                    ECDIRECT = 0xAB;
                    ECINDEX = 0x05;
                    break;

                case 7:   //Facetime
                    ECDIRECT = 0xAC;
                    ECINDEX = 0x06;
                    break;
            }

            if (ECDIRECT != 0xFF && ECINDEX != 0xFF)
            {
                // Example: result[5] = 3 and Q_Event = 0x10 send {0x00, 0xA8, 0x10} and then
                // {0x00, 0xA5, 0x02}, both as command 0x05, in that order.
                byte[] value1 = { 0x00, ECDIRECT, Q_Event };
                WMIACPI.RunCommand(0x05, value1);
                byte[] value2 = { 0x00, 0xA5, ECINDEX };
                WMIACPI.RunCommand(0x05, value2);
            }
        }

        /// <summary>
        /// Thread entry point.
        /// </summary>
        /// <param name="args">Command line parameters.</param>
        [STAThread]
        private static void Main(string[] args)
        {
            MainForm.DebugInfoTrace("static void Main(string[] args) !");
            try
            {
                // Registered before anything else, so exceptions escaping on any thread are logged
                // too, not only those caught below.
                AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionHandler;

                // The using block encloses Application.Run, so the instance object is disposed
                // only after the message loop ends.
                using (SingleInstance.SingleProgramInstance instance = new SingleInstance.SingleProgramInstance(AppMain.ProductMutexStr))
                {
                    if (instance.IsSingleInstance)
                    {

                        // The object is not stored: its handlers stay subscribed on static
                        // controls, which keeps it reachable while the loop runs.
                        new NotifyIconUI();

                        System.Windows.Forms.Application.Run(new MainForm(args));


                    }
                    else
                        CommandLineArgsParse(args);
                }
            }
            catch (Exception e)
            {
                DebugInfoTrace(e);
            }
        }
        #endregion
        #region Private static method
        /// <summary>
        /// Parsing command line parameters.
        /// </summary>
        /// <param name="args">Command line parameters.</param>
        private static void CommandLineArgsParse(string[] args)
        {
            try
            {
                // Nothing to do if zero command-line args...
                if ((null == args) || (0 == args.Length))
                    return;

                // Parsing command line arguments.
                CommandLine.Utility.Arguments CommandLine = new CommandLine.Utility.Arguments(args);

                // Arguments is indexed by switch name; only a present "t" switch writes anything,
                // and the stored value is always the literal "-t", whatever follows the switch.
                if (null != CommandLine["t"])
                {
                    // Write into registry about the result of argument parsing.
                    Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(OSDUtility.MainForm.ProductRegistryPath);
                    // CreateSubKey opens the HKCU key or creates it when absent, so the first run
                    // needs no existing key.
                    key.SetValue("Command Line", "-t", Microsoft.Win32.RegistryValueKind.String);
                    key.Close();
                }  
            }
            catch (Exception e)
            {
                DebugInfoTrace(e);
            }
        }

        /// <summary>
        /// Ignores ThreadAbortException; any other object goes to the Exception overload, and the
        /// inner catch logs a failure raised while logging.
        /// </summary>
        public static void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs args)
        {
            try
            {
                // Do nothing while UnhandledException cause by Thread.Abort...
                if (args.ExceptionObject is System.Threading.ThreadAbortException)
                    return;

                // At least log this one...
                Exception ex = args.ExceptionObject as Exception;
                DebugInfoTrace(ex);
            }
            catch (Exception e)
            {
                DebugInfoTrace(e);
            }
        }
        /// <summary>
        /// Hands the text on to MainForm's debug trace window.
        /// </summary>
        private static void DebugInfoTrace(string dbgInfo)
        {
            MainForm.DebugInfoTrace(dbgInfo);
        }

        private static void DebugInfoTrace(Exception ex)
        {
            // Message gives the short text, ToString adds the type and stack trace; the same
            // wording is used for every exception routed here.
            string DebugInfo = "An exception occurred while reading registry settings: " + ex.Message + "\r\n" +
                               "Detailed exception info: " + ex.ToString() + "\r\n";
            DebugInfoTrace(DebugInfo);
        }
    }
        #endregion

    internal class NotifyIconUI
    {
        #region HK STRING
        /// <summary>
        /// Chosen in InitializeComponent from the UI language: English unless it is 1036, 3082 or
        /// 1041, which pick the French, Spanish or Japanese sets below.
        /// </summary>
        public static string KeyMode_Str;
        public static string Standard_Str;
        public static string Special_Str;
        public static string KeyMode_Str_Eng = "Function Keys mode";
        public static string Standard_Str_Eng = "Standard F1-F12 mode";
        public static string Special_Str_Eng = "Special function mode";

        public static string KeyMode_Str_Fre = "Les Touches du fontions";
        public static string Standard_Str_Fre = "Mode de F1-F12 Standard";
        public static string Special_Str_Fre = "Mode de Fonction Spécial";

        public static string KeyMode_Str_Spa = "La Teclas de Funciones";
        public static string Standard_Str_Spa = "Modo de F1-F12 Estándar";
        public static string Special_Str_Spa = "Modo de Función Especial";

        public static string KeyMode_Str_Jpn = "ファンクションキーモード";
        public static string Standard_Str_Jpn = "スタンダード（F1-F12）モード";
        public static string Special_Str_Jpn = "スペシャルファンクションモード";
        #endregion

        #region OS Language & OS version
        [System.Runtime.InteropServices.DllImport("Kernel32.dll")]
        private extern static UInt16 GetUserDefaultUILanguage();
        /// <summary>
        /// Set by a culture string comparison of the version with "6.1.9": "6.1.7601.65536" sorts
        /// before it and gives "Win7", "6.2.9200.0" sorts after it and gives "Win8".
        /// </summary>
        public static string OSversion;
        #endregion

        #region OEM Serial & SKU DLL
        [System.Runtime.InteropServices.DllImport("WMI_DLL32.dll")]
        public static extern IntPtr GetSerial();
        /// <summary>
        /// Copied from the UTF-16 string that GetSerial points to, via PtrToStringUni; sku is
        /// filled the same way from GetSku.
        /// </summary>
        public static string serial;
        [System.Runtime.InteropServices.DllImport("WMI_DLL32.dll")]
        public static extern IntPtr GetSku();
        public static string sku;
        #endregion

        #region vCapture DLL
        [System.Runtime.InteropServices.DllImport("vCapture32.dll")] public static extern void vCapture_Init();
        [System.Runtime.InteropServices.DllImport("vCapture32.dll")] public static extern void vCapture_Close();
        [System.Runtime.InteropServices.DllImport("vCapture32.dll")] public static extern void vCapture_SetParentHWND(IntPtr hWnd);
        /// <summary>
        /// Called with 1 by the Standard item and 0 by the Special item, only when
        /// MainForm.vCapture_USB is true.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("vCapture32.dll")] public static extern void vCapture_SetFunctionKeyMode(int iMode);
        #endregion


        /// <summary>
        /// Shown when the tray icon is first built; a click replaces it with ico_SHK_Off after
        /// Standard and ico_SHK_On after Special.
        /// </summary>
        private System.Drawing.Icon ico_SHK_Init;
        public static System.Drawing.Icon ico_SHK_On;
        public static System.Drawing.Icon ico_SHK_Off;

        private System.ComponentModel.Container container1;
        /// <summary>
        /// Static, so MainForm and the click handlers reach the icon and menu items without an
        /// instance; all stay null if InitializeComponent returns early.
        /// </summary>
        public static System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        public static System.Windows.Forms.ToolStripMenuItem Standard_HK;
        public static System.Windows.Forms.ToolStripMenuItem Special_HK;
        /// <summary>
        /// Returns before building anything when the current Windows identity is not authenticated.
        /// Otherwise it reads serial and SKU, sets OSversion, picks the language strings, loads the
        /// three icons from embedded resources, and only then builds the menu with Special above
        /// Standard, so the item texts take the chosen language.
        /// </summary>
        private void InitializeComponent()
        {
            if (System.Security.Principal.WindowsIdentity.GetCurrent().IsAuthenticated == false)
                return;
            serial = System.Runtime.InteropServices.Marshal.PtrToStringUni(GetSerial());
            sku = System.Runtime.InteropServices.Marshal.PtrToStringUni(GetSku());

            System.OperatingSystem os = System.Environment.OSVersion;
            int versionOrder = String.Compare(os.Version.ToString(), "6.1.9", true);
            if (versionOrder < 0) OSversion = "Win7"; else OSversion = "Win8";

            int iGetLanguage = GetUserDefaultUILanguage();
            KeyMode_Str = KeyMode_Str_Eng;
            Standard_Str = Standard_Str_Eng;
            Special_Str = Special_Str_Eng;
            if (iGetLanguage == 1036)
            {
                KeyMode_Str = KeyMode_Str_Fre;
                Standard_Str = Standard_Str_Fre;
                Special_Str = Special_Str_Fre;
            }

            else if (iGetLanguage == 3082)
            {
                KeyMode_Str = KeyMode_Str_Spa;
                Standard_Str = Standard_Str_Spa;
                Special_Str = Special_Str_Spa;
            }
            else if (iGetLanguage == 1041)
            {
                KeyMode_Str = KeyMode_Str_Jpn;
                Standard_Str = Standard_Str_Jpn;
                Special_Str = Special_Str_Jpn;
            }

            System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            System.IO.Stream myStream = myAssembly.GetManifestResourceStream("BrgVolOSD.images.SHK_Init.ico");
            ico_SHK_Init = new System.Drawing.Icon(myStream);
            myStream = myAssembly.GetManifestResourceStream("BrgVolOSD.images.22.ico");
            ico_SHK_On = new System.Drawing.Icon(myStream);
            myStream = myAssembly.GetManifestResourceStream("BrgVolOSD.images.00.ico");
            ico_SHK_Off = new System.Drawing.Icon(myStream);


            this.container1 = new System.ComponentModel.Container();
            notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.container1);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.container1);
            NotifyIconUI.Standard_HK = new System.Windows.Forms.ToolStripMenuItem();
            NotifyIconUI.Special_HK = new System.Windows.Forms.ToolStripMenuItem();

            NotifyIconUI.notifyIcon1.Icon = ico_SHK_Init;
            NotifyIconUI.notifyIcon1.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            NotifyIconUI.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
            NotifyIconUI.notifyIcon1.Visible = true;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            NotifyIconUI.Special_HK,
            NotifyIconUI.Standard_HK});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            //
            //Standard_HK
            //
            NotifyIconUI.Standard_HK.Text = Standard_Str;
            NotifyIconUI.Standard_HK.Click += new System.EventHandler(Standard_HK_Click);
            //
            //Special_HK
            //
            NotifyIconUI.Special_HK.Text = Special_Str;
            NotifyIconUI.Special_HK.Click += new System.EventHandler(Special_HK_Click); 


            NotifyIconUI.notifyIcon1.MouseUp += new System.Windows.Forms.MouseEventHandler(notifyIcon1_MouseUp);
 
        }

        /// <summary>
        /// NotifyIcon only opens its menu on a right click. A left click calls the non-public
        /// ShowContextMenu through reflection, or opens the menu at the cursor where there is no
        /// such method, so both buttons open the same menu. Both also re-enable MainForm's icon
        /// timer.
        /// </summary>
        private void notifyIcon1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                MainForm.TmrIcon.Enabled = true;
 
                //click left to show up context menu
                System.Reflection.MethodInfo mi = typeof(System.Windows.Forms.NotifyIcon).GetMethod("ShowContextMenu", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                // mi is null if the framework has no such private method (Mono).
                if (mi != null)
                    mi.Invoke(NotifyIconUI.notifyIcon1, null);
                else
                    NotifyIconUI.notifyIcon1.ContextMenuStrip.Show(System.Windows.Forms.Control.MousePosition);

            }
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            { 
                MainForm.TmrIcon.Enabled = true;
            }
        }


        public NotifyIconUI()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Disables MainForm.TmrIcon, sends command 0x05 with the bytes below, shows the new mode
        /// in a three-second balloon and leaves only this item checked.
        /// </summary>
        private void Standard_HK_Click(object sender, System.EventArgs e)
        {
            MainForm.TmrIcon.Enabled = false;
            WMIACPI WMIACPI = new WMIACPI(1);
            byte[] value = { 0x22, 0x0e, 0x66 };   //click Standard_HK --> 0x66
            WMIACPI.RunCommand(0x05, value);
            if (MainForm.vCapture_USB == true)
            { vCapture_SetFunctionKeyMode(1); }

            NotifyIconUI.notifyIcon1.BalloonTipTitle = NotifyIconUI.KeyMode_Str;
            NotifyIconUI.notifyIcon1.BalloonTipText = NotifyIconUI.Standard_Str;
            NotifyIconUI.notifyIcon1.ShowBalloonTip(3000);
            NotifyIconUI.Special_HK.Checked = false;
            NotifyIconUI.Standard_HK.Checked = true;
            NotifyIconUI.notifyIcon1.Icon = ico_SHK_Off;
        }

        /// <summary>
        /// Mirror of Standard_HK_Click; only the last data byte (0x77), the vCapture mode (0), the
        /// check marks and the icon (ico_SHK_On) differ.
        /// </summary>
        private void Special_HK_Click(object sender, System.EventArgs e)
        {
            MainForm.TmrIcon.Enabled = false;
            WMIACPI WMIACPI = new WMIACPI(1);
            byte[] value = { 0x22, 0x0e, 0x77 };   //click Special_HK --> 0x77
            WMIACPI.RunCommand(0x05, value);
            if (MainForm.vCapture_USB == true)
            { vCapture_SetFunctionKeyMode(0); }

            NotifyIconUI.notifyIcon1.BalloonTipTitle = KeyMode_Str;
            NotifyIconUI.notifyIcon1.BalloonTipText = Special_Str;
            NotifyIconUI.notifyIcon1.ShowBalloonTip(3000);
            NotifyIconUI.Special_HK.Checked = true;
            NotifyIconUI.Standard_HK.Checked = false;
            NotifyIconUI.notifyIcon1.Icon = ico_SHK_On;
        }
    }
}
