using System;
using System.Management;

namespace OSDUtility
{
    /// <summary>
    /// Talks to the embedded controller through one instance of the ACPI WMI object (root\WMI).
    /// RunCommand sends the command byte and then the value bytes in one method call; ReadData
    /// returns the reply of the last call. Command 0x04 reads the register {value[0], value[1]}
    /// into reply[5]; command 0x05 writes value[2] to it.
    /// </summary>
    class WMIACPI
    {
        private ManagementObject m_AcpiObject;
        private byte[] m_Reply;

        public WMIACPI(int instance)
        {
            m_AcpiObject = new ManagementObject(@"root\WMI:WMIACPI_IO.InstanceName='ACPI\PNP0C14\" + instance + "_0'");
        }

        public void RunCommand(byte command, byte[] value)
        {
            byte[] data = new byte[value.Length + 1];
            data[0] = command;
            value.CopyTo(data, 1);

            // In-parameter first, then the out-parameter that WMI fills with the reply.
            object[] args = { data, null };
            m_AcpiObject.InvokeMethod("RunCommand", args);
            m_Reply = (byte[])args[1];
        }

        public byte[] ReadData()
        {
            return m_Reply;
        }
    }
}
