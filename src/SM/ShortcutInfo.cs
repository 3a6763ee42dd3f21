// Used for WM_HOTKEY

namespace SM
{
    /// <summary>
    /// The shortcut that ShortcutEventHandler reports.
    /// </summary>
    public class ShortcutInfo
    {
    }
}
