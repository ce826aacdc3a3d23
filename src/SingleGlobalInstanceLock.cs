using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;

namespace Scada.WebEngine.Compiler.Applications
{
    /// <summary>
    /// Single instance lock.
    /// </summary>
    /// <remarks>
    /// The program is locked with a global mutex to prevent it
    /// from being run simultaneously by more than a single user.
    /// </remarks>
    internal class SingleGlobalInstanceLock : IDisposable
    {
        private readonly bool _isCreated;
        private readonly Mutex _mutex;


        /// <summary>
        /// Initializes a new instance of the SingleGlobalInstanceLock class.
        /// </summary>
        public SingleGlobalInstanceLock()
        {
            var attributes = (GuidAttribute[])Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(GuidAttribute), false);
            string assemblyGuid = attributes[0].Value;
            string mutexName = String.Format("Global\\{{{0}}}", assemblyGuid);

            _mutex = new Mutex(false, mutexName, out _isCreated);

            var mutexRule = new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), MutexRights.FullControl, AccessControlType.Allow);
            var mutexSecurity = new MutexSecurity();
            mutexSecurity.AddAccessRule(mutexRule);
            _mutex.SetAccessControl(mutexSecurity);
        }



        /// <summary>
        /// Gets a value indicating whether the global mutex was created.
        /// </summary>
        public bool IsCreated
        {
            get { return _isCreated; }
        }


        /// <inheritdoc/>
        public void Dispose()
        {
            if (_mutex != null)
                _mutex.Dispose();
        }
    }
}
