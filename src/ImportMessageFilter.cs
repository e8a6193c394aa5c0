using System;
using System.Runtime.InteropServices;

namespace Talvavan.BREWMPVsPkg
{
    /* COM message filter for the command-line import: calls that Visual Studio rejects
     * while it is busy are retried instead of failing. Register before the import, Revoke after. */
    class ImportMessageFilter : IOleMessageFilter
    {
        private const int SERVERCALL_ISHANDLED = 0, SERVERCALL_RETRYLATER = 2, PENDINGMSG_WAITDEFPROCESS = 2;

        public static void Register()
        {
            IOleMessageFilter oldFilter;
            CoRegisterMessageFilter(new ImportMessageFilter(), out oldFilter);
        }

        public static void Revoke()
        {
            IOleMessageFilter oldFilter;
            CoRegisterMessageFilter(null, out oldFilter);
        }

        int IOleMessageFilter.HandleInComingCall(int dwCallType, IntPtr hTaskCaller, int dwTickCount, IntPtr lpInterfaceInfo)
        {
            return SERVERCALL_ISHANDLED;
        }

        int IOleMessageFilter.RetryRejectedCall(IntPtr hTaskCallee, int dwTickCount, int dwRejectType)
        {
            /* retry at once when the callee is busy, otherwise cancel the call */
            return dwRejectType == SERVERCALL_RETRYLATER ? 99 : -1;
        }

        int IOleMessageFilter.MessagePending(IntPtr hTaskCallee, int dwTickCount, int dwPendingType)
        {
            return PENDINGMSG_WAITDEFPROCESS;
        }

        [DllImport("Ole32.dll")]
        private static extern int CoRegisterMessageFilter(IOleMessageFilter newFilter, out IOleMessageFilter oldFilter);
    }

    [ComImport, Guid("00000016-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IOleMessageFilter
    {
        [PreserveSig]
        int HandleInComingCall(int dwCallType, IntPtr hTaskCaller, int dwTickCount, IntPtr lpInterfaceInfo);
        [PreserveSig]
        int RetryRejectedCall(IntPtr hTaskCallee, int dwTickCount, int dwRejectType);
        [PreserveSig]
        int MessagePending(IntPtr hTaskCallee, int dwTickCount, int dwPendingType);
    }
}
