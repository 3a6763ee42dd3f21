// Stand-in for the SingleInstance library: one running instance per name across processes, held
// by an exclusive lock on a file named after it in the temp folder (Mono's named Mutex is local to
// a process on Linux).
using System;
using System.IO;

namespace SingleInstance
{
    public class SingleProgramInstance : IDisposable
    {
        private FileStream m_LockFile;

        public SingleProgramInstance(string name)
        {
            m_LockFile = new FileStream(Path.Combine(Path.GetTempPath(), name + ".lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            try
            {
                m_LockFile.Lock(0, 1);
                IsSingleInstance = true;
            }
            catch (IOException)
            {
                Dispose();
            }
        }

        public bool IsSingleInstance { get; private set; }

        /// <summary>
        /// Closing the file releases its lock.
        /// </summary>
        public void Dispose()
        {
            m_LockFile.Dispose();
        }
    }
}
