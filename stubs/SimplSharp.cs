// Stand-in for the part of Crestron's SIMPL# library (namespace Crestron.SimplSharp) that the
// module calls. It is not Crestron's code: it is written from the module's calls, with .NET's own
// wait handles behind the event and the mutex.
using System.Threading;

namespace Crestron.SimplSharp
{
    public enum CrestronStringEncoding
    {
        eEncodingANSI
    }

    /// <summary>The module only constructs one; nothing enters or leaves it.</summary>
    public class CCriticalSection
    {
    }

    public class CEvent
    {
        readonly AutoResetEvent handle = new AutoResetEvent(false);

        public void Close() { handle.Dispose(); }
        public bool Reset() { return handle.Reset(); }
        public bool Set() { return handle.Set(); }
        public bool Wait(int timeOutInMs) { return handle.WaitOne(timeOutInMs); }
    }

    public class CMutex
    {
        readonly Mutex handle = new Mutex();

        public void Close() { handle.Dispose(); }
        public void ReleaseMutex() { handle.ReleaseMutex(); }
        public bool WaitForMutex() { return handle.WaitOne(); }
    }
}
