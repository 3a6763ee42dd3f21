// Stand-in for Windows' System.Management (WMI) on Linux, with only what WMIACPI calls. Behind it
// is an emulated embedded controller: command 0x05 {high, low, byte} stores the byte in the
// register at address high * 256 + low; command 0x04 {high, low} answers the stored byte at
// reply[5] (0 where nothing was written). The registers live in the file named by WMIACPI_EC_FILE
// (default: wmiacpi-ec.bin in the temp folder), one byte a register at the offset of its address.
using System.IO;

namespace System.Management
{
    public class ManagementObject
    {
        public ManagementObject(string path)
        {
        }

        public object InvokeMethod(string methodName, object[] args)
        {
            byte[] data = (byte[])args[0];
            byte[] reply = new byte[6];
            string file = Environment.GetEnvironmentVariable("WMIACPI_EC_FILE") ?? Path.Combine(Path.GetTempPath(), "wmiacpi-ec.bin");
            using (FileStream ec = new FileStream(file, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                ec.Position = data[1] << 8 | data[2];
                if (data[0] == 0x05)
                    ec.WriteByte(data[3]);
                else if (data[0] == 0x04)
                    reply[5] = (byte)Math.Max(ec.ReadByte(), 0);
            }
            args[1] = reply;
            return null;
        }
    }
}
