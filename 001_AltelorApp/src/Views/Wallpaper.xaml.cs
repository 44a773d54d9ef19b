/*
 * Shows a single image stretched to fill the page, cropped rather than distorted.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Altelor.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Wallpaper : ContentPage
    {
        public Wallpaper()
        {
            InitializeComponent();
        }
    }
}
