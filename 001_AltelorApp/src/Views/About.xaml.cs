/*
 * Builds an about page that shows the app version, the device name and the database version. Each
 * label added to a stack layout is then wired to open its own text in the system browser when
 * tapped.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Altelor.App.Common;

namespace Altelor.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class About : ContentPage
    {
        public About()
        {
            InitializeComponent();

            VersionLabel.Text = VersionTracking.CurrentVersion;
            DeviceIDLabel.Text = DeviceInfo.Name;

            var dbConnection = DatabaseHelper.GetAsyncConnection();
            // Blocks until the version query finishes. Task.Run awaits on the thread pool, so
            // .Result does not wait on work queued back to the UI thread.
            var dbVersion = Task.Run(async delegate { return await DatabaseHelper.GetVersion(dbConnection); }).Result ;
            DatabaseVersionLabel.Text = dbVersion.ToString();

        }

        void StackLayout_ChildAdded(System.Object sender, Xamarin.Forms.ElementEventArgs e)
        {

            Label lbl = e.Element as Label;

            // Children that are not labels get no tap handler.
            if (lbl != null)
            {
                TapGestureRecognizer tap = new TapGestureRecognizer();
                tap.Tapped += TapGesture_Tapped;
                lbl.GestureRecognizers.Add(tap);
            }

        }

        async void TapGesture_Tapped(object sender, EventArgs e)
        {
            Label lbl = sender as Label;

            // The label's text is used as the address to open.
            if (lbl != null)
                await Browser.OpenAsync(lbl.Text, BrowserLaunchMode.SystemPreferred);
        }

    }
}
