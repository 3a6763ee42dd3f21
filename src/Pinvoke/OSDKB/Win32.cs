namespace Pinvoke.OSDKB.Win32
{
    /// <summary>
    /// System command and hit-test values that MyPerPixelAlphaForm answers in its WndProc.
    /// </summary>
    public class WIN32_API
    {
        public const int SC_CLOSE = 0xF060;
        public const int HTCAPTION = 2;
    }

    public class WindowManagement
    {
        /// <summary>
        /// Non-client window messages: hit test, left button down and double click.
        /// </summary>
        public enum WMessages
        {
            WM_NCHITTEST = 0x84,
            WM_NCLBUTTONDOWN = 0xA1,
            WM_NCLBUTTONDBLCLK = 0xA3
        }
    }
}
