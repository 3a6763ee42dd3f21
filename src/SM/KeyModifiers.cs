using System.Windows.Forms;
using System;

// Used for WM_HOTKEY

namespace SM
{
    /// <summary>
    /// Modifier key set (Control, Alt, Shift)
    /// Use Flags to be able to combine set
    /// </summary>
    [Flags()]
    public enum KeyModifiers
    {
        /// <summary>
        /// Values are distinct bits, so Control | Shift gives 0x5.
        /// </summary>
        None = 0x0,
        Control = 0x1,
        Alt = 0x2,
        Shift = 0x4,
    }
}
