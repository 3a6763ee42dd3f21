/*
 * Callback contract whose implementer is handed an event's payload as raw bytes.
 */
namespace OSDUtility
{
    public interface IWMIACPIEventListener
    {
        void EventReceived(byte[] data);
    }
}
