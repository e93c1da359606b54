// TEMP until SW_API is in the build
using System;

namespace SW_API
{
    public static class SWLogger
    {
        public static void InitFileLogging(string outputFile) { Console.WriteLine("LOG FILE " + outputFile); }
        public static void Debug(string message) { Console.WriteLine("DEBUG " + message); }
        public static void Info(string message) { Console.WriteLine("INFO " + message); }
        public static void Warn(string message) { Console.WriteLine("WARN " + message); }
        public static void Error(string message) { Console.WriteLine("ERROR " + message); }
    }
}
