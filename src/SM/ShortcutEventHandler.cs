/*
 * Handler signature that takes shortcut details and a by-reference handled flag it may set.
 */
using System.Windows.Forms;
using System;

// Used for WM_HOTKEY

namespace SM
{
    public delegate void ShortcutEventHandler(ShortcutInfo shortcutInfo, ref Boolean handled);
}
