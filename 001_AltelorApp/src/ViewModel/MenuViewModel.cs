/*
 * Carries one menu entry: name, description, icon, text colour, a Type and a SyncData flag, all
 * plain settable properties with no behaviour.
 */
using Altelor.Core.DataTransferObjects.App;
using System;
using Xamarin.Forms;
namespace Altelor.App.ViewModel
{
    public class MenuViewModel
    {
        public MenuViewModel() { }
        public string Description { get; set; }
        public ImageSource Icon { get; set; }
        public string Name { get; set; }
        public Color TextColor { get; set; }
        public Type Type { get; set; }
        public bool SyncData { get; set; }
    }
}
