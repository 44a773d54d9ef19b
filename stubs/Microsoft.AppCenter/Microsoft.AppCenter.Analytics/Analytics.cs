// Stand-in for the Microsoft.AppCenter.Analytics package, which no registry here serves: it writes
// to the console the events the SDK would send; nothing leaves the machine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            Console.WriteLine($"[AppCenter] Event '{name}'" + (properties == null ? "" : " {" + string.Join(", ", properties.Select(p => p.Key + "=" + p.Value)) + "}"));
        }
    }
}
