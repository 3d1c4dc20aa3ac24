/*
 * Forwards each message to Trace.WriteLine and its configured listeners.
 */
using System.Diagnostics;

namespace Ixtelin.Synapse3.Logging
{
    public static class RzLogger
    {
        public static void WriteLine(string message)
        {
            Trace.WriteLine(message);
        }
    }
}
