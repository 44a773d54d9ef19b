// Stand-in for the Microsoft.AppCenter.Crashes package, which no registry here serves: it writes
// to the console the errors the SDK would send; nothing leaves the machine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            Console.WriteLine($"[AppCenter] Error {exception.GetType().FullName}: {exception.Message}" + (properties == null ? "" : " {" + string.Join(", ", properties.Select(p => p.Key + "=" + p.Value)) + "}"));
        }
    }
}
