// Stand-in for Enterprise Library's Exception Handling Application Block, which no registry
// here serves. Every policy logs: the policy name and the exception go to the trace, and the
// caller is told not to rethrow.
using System;
using System.Diagnostics;

namespace Microsoft.Practices.EnterpriseLibrary.ExceptionHandling
{
    public static class ExceptionPolicy
    {
        /// <summary>
        /// Writes the exception to the trace under the policy's name.
        /// </summary>
        /// <returns>false: the exception is not to be rethrown.</returns>
        public static bool HandleException(Exception exceptionToHandle, string policyName)
        {
            Trace.WriteLine(DateTime.Now + " [" + policyName + "] " + exceptionToHandle);
            Trace.Flush();
            return false;
        }
    }
}
