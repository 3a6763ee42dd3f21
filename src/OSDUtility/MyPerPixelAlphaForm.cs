using System;
using Pinvoke.OSDKB.Win32;
using System.Management;
using System.Management.Instrumentation;




namespace OSDUtility
{
    /// <summary>
    /// A top-most overlay with no taskbar button. It can only be closed by the application, never
    /// by the user, and it can be dragged from any point.
    /// </summary>
    class MyPerPixelAlphaForm : PerPixelAlphaForm
    {
        public MyPerPixelAlphaForm()
        {
            this.TopMost = true;
            this.ShowInTaskbar = false;
        }

        override protected void OnFormClosing(System.Windows.Forms.FormClosingEventArgs e)
        {
            // Developer: Because per pixel form does use PictureBox and not draw a real form but
            // is show up, when user close it mistakenly (ex: double click mouse to really close) or 
            // "deliberately" (ex: select to close via right menu), this event will allows those
            // close event, but we are not. Only allow close if this event is raise from the close 
            // call in the destructor of MainForm (normally when user request to close the MainForm).
            // Note that since the icon is always showed in System tray, user cannot actually fire
            // close event via the title bar close but hanging by (by selecting Exit from the right
            // menu). The developer actually only want to close up per pixel form by close MainForm).
            if (e.CloseReason == System.Windows.Forms.CloseReason.UserClosing)
            
                e.Cancel = true;
            
            // This calls OnClosing instead of base.OnFormClosing, so the FormClosing event itself
            // is not passed on to the base.
            base.OnClosing(e);
        }

        override protected void WndProc(ref System.Windows.Forms.Message m)
        {
            // Msg 0x112 is WM_SYSCOMMAND; with SC_CLOSE it is a window close. Per pixel form does not has Close and Restore
            // button in the title bar, however, user can still close it via title right menu. Thus
            // need to trap it out.
            // Refer to Remarks section in http://msdn.microsoft.com/en-us/library/ms646338(VS.85).aspx
            if (m.Msg == 0x112 && m.WParam == (System.IntPtr)WIN32_API.SC_CLOSE)
                return;

                // While responding to the WM_NCHITTEST message, the DefWindowProc function
                // returns one of the following hit-test values that indicate the position of
                // the cursor hot spot on the screen. If the hot spot is in the nonclient area
                // of a window, the DefWindowProc returns an HT... value. If the hot spot is
                // in the client area of a window, DefWindowProc returns HTCLIENT.
                // http://msdn.microsoft.com/en-us/library/ms645618(v=VS.85).aspx
                //
                // Then titlebar is HitTest result 2, allow user to move form...
            if  ((m.Msg == (int)WindowManagement.WMessages.WM_NCHITTEST) || 
                 (m.Msg == (int)WindowManagement.WMessages.WM_NCLBUTTONDBLCLK))
            {
                // Every point reports as caption, so a drag anywhere moves the window. Answering
                // the double click with HTCAPTION also stops it from maximizing the window.
                m.Result = (System.IntPtr)WIN32_API.HTCAPTION;
                return;
            }

            // WM_NCLBUTTONDOWN message
            // http://msdn.microsoft.com/en-us/library/ms645619(VS.85).aspx
            if ((m.Msg == (int)WindowManagement.WMessages.WM_NCLBUTTONDOWN) && (m.WParam == (System.IntPtr)WIN32_API.HTCAPTION))
            {
                // A caption mouse-down goes on to the default window procedure, which starts the
                // move loop that drags the window.
                base.WndProc(ref m);
                return;
            }
            // Do not trap any other message unless fully understand what the result is...
            base.WndProc(ref m);
        }
    }
}
