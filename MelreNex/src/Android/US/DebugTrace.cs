/*
 * Implements the MvvmCross trace interface with bodies that write nothing, so every trace call is
 * dropped. The formatted overload's catch would pass an error text to the plain string overload,
 * which also drops it.
 */
using System;
using MvvmCross.Platform.Platform;

namespace MelreNex.Android.US
{
    public class DebugTrace : IMvxTrace
    {
        public void Trace(MvxTraceLevel level, string tag, Func<string> message)
        {
        }

        public void Trace(MvxTraceLevel level, string tag, string message)
        {
            
        }

        public void Trace(MvxTraceLevel level, string tag, string message, params object[] args)
        {
            try
            {
            }
            catch (FormatException)
            {
                Trace(MvxTraceLevel.Error, tag, "Exception during trace of {0} {1}", level, message);
            }
        }
    }
}
