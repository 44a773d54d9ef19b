// Stand-in for the Microsoft.AppCenter package, which no registry here serves: it writes to the
// console what the SDK would send; nothing leaves the machine.
using System;
using System.Linq;

namespace Microsoft.AppCenter
{
    public enum LogLevel { Verbose = 2, Debug = 3, Info = 4, Warn = 5, Error = 6, Assert = 7, None = 99 }

    public static class AppCenter
    {
        public static LogLevel LogLevel { get; set; } = LogLevel.Assert;

        public static void Start(string appSecret, params Type[] services)
        {
            Console.WriteLine("[AppCenter] Start: " + string.Join(", ", services.Select(s => s.Name)) + " (nothing is sent from this machine)");
        }
    }
}
