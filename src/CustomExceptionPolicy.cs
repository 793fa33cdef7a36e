using System;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace BeltaRa.MyTracker
{
    /// <summary>
    /// Hands exceptions to the Enterprise Library policy named in the config.
    /// </summary>
    public static class CustomExceptionPolicy
    {
        public static void HandleException(Exception ex, string policyName)
        {
            ExceptionPolicy.HandleException(ex, policyName);
        }
    }
}
