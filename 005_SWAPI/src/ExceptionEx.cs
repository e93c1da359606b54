/*
 * Reads the current call stack to get the name of the method that called these helpers, either
 * bare or with "failed!" appended.
 */
using System.Diagnostics;

namespace SW_API
{
    public static class ExceptionEx
    {
        public static string __Function()
        {
            StackTrace stackTrace = new StackTrace();           // get call stack
            StackFrame[] stackFrames = stackTrace.GetFrames();  // get method calls (frames)
            // Frame 0 is __Function itself, so frame 1 is its caller.
            var method = stackFrames[1].GetMethod().Name;
            return method;
        }

        public static string FunctionFailedError
        {
            get
            {
                StackTrace stackTrace = new StackTrace(); // get call stack
                StackFrame[] stackFrames = stackTrace.GetFrames(); // get method calls (frames)
                var method = stackFrames[1].GetMethod().Name;
                // In this getter frame 0 is the getter and frame 1 its caller; the name is joined
                // directly, so "Rebuild" gives "Rebuildfailed!".
                return method + "failed!";
            }
            
        }
    }
}
