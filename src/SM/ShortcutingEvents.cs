using System.Windows.Forms;

// Used for WM_HOTKEY

namespace SM
{
    /// <summary>
    /// Virtual-key codes of the modifier keys; VK_MENU is the Alt key.
    /// </summary>
    enum VirtualKeys
    {
        VK_SHIFT = 0x10,
        VK_CONTROL = 0x11,
        VK_MENU = 0x12
    }

    struct KeyboardHookStruct
    {
        /// <summary>
        /// The layout follows declaration order, so keep these fields in this order when editing.
        /// </summary>
        public int vkCode;	// Specifies a virtual-key code. The code must be a value in the range 1 to 254
        public int scanCode;	// Specifies a hardware scan code for the key. 
        public int flags;	// Specifies the extended-key flag, event-injected flag, context code, and transition-state flag.
        public int time;	// Specifies the time stamp for this message
        public int dwExtraInfo;	// Specifies extra information associated with the message. 
    }
}
