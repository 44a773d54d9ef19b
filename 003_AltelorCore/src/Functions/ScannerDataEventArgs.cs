/*
 * Event arguments for scanner input, carrying an integer Key, the scanned Data string and a View
 * of type TV; handlers may set Handled.
 */
using System;

namespace Altelor.Core.Functions
{
    public class ScannerDataEventArgs<TV> : EventArgs
    {
        public ScannerDataEventArgs(int key, string data, TV view)
        {
            this.Key = key;
            this.Data = data;
            this.View = view;
        }

        public string Data { get; set; }

        public bool Handled { get; set; }

        public int Key { get; set; }

        public TV View { get; set; }
    }
}
