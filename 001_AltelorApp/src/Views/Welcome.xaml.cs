/*
 * Welcome page with two ways in: a logon button that opens the LogOn page modally, and a demo
 * button that signs in with fixed demo settings, then loads the master page's default view and
 * closes this modal page. Both click handlers disable both buttons while they run and re-enable
 * them in finally. OnSizeAllocated picks padding, logo height and font sizes from three size
 * tiers. When the page appears and a user is already logged in, it loads the default view and
 * closes itself.
 */
using Altelor.App.BusinessLogic;
using Altelor.App.ViewModel;
using Altelor.Core.DataTransferObjects.App;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Altelor.App.Views
{
    public partial class Welcome : ContentPage
    {
        public Welcome()
        {
            // Builds the XAML controls (LogonButton, UseDemoButton, GridWelcome and the rest) that
            // every other method uses.
            this.InitializeComponent();
            this.Appearing += this.Welcome_Appearing;
        }

        /// <summary>
        /// Both buttons stay disabled while the push is awaited, so a repeated tap cannot push a
        /// second page; finally re-enables them even if the push throws.
        /// </summary>
        public async void LogonButton_Clicked(object sender, System.EventArgs args)
        {
            try
            {
                this.LogonButton.IsEnabled = false;
                this.UseDemoButton.IsEnabled = false;

                await this.Navigation.PushModalAsync(new LogOn());
            }
            finally
            {
                this.LogonButton.IsEnabled = true;
                this.UseDemoButton.IsEnabled = true;
            }
        }

        public async void UseDemoButton_Clicked(object sender, System.EventArgs args)
        {
            try
            {
                this.LogonButton.IsEnabled = false;
                this.UseDemoButton.IsEnabled = false;

                // Fixed demo host, user and production environment; the view model gets this
                // page's Navigation.
                var loginViewModel = new LogOnViewModel
                {
                    CurrentNavigation = this.Navigation,
                    HostName = "demo-9.erp-host.example",
                    UserName = "demo",
                    Password = "<demo-password>",
                    Environment = Core.AltelorEnvironment.Production
                };

                // Both settings are saved before the login is attempted, so they are stored even
                // if the login fails.
                await SettingHelper.SetAsync(new Core.DataTransferObjects.App.Setting() { Name = "UsedOwnSystem", Value = false.ToString() });
                await SettingHelper.SetAsync(new Core.DataTransferObjects.App.Setting() { Name = "Password", Value = "<demo-password>" });
                // Only a successful login loads the default view and closes this page; on failure
                // the page stays and finally re-enables the buttons.
                if (await loginViewModel.PerformLogin())
                {
                    AltelorApplication.MasterPage.LoadDefaultView();
                    await this.Navigation.PopModalAsync();
                }
            }
            finally
            {
                this.LogonButton.IsEnabled = true;
                this.UseDemoButton.IsEnabled = true;
            }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Example: width 800 gives (800 - 260) / 4 = 135 on each side.
            var sideMargin = (width - 260) / 4;
            // Both dimensions must pass a tier's limit, so 800 by 600 falls to the medium tier
            // because its height is not above 640.
            if (width > 640 && height > 640)
            {
                // Large views
                this.GridWelcome.Padding = new Thickness(sideMargin, 20, sideMargin, 20);
                this.LogoImage.HeightRequest = 200;
                this.TitleLabel.FontSize = 24;
                this.IntroductionLabel.FontSize = 16;
                this.UseDemoButton.FontSize = 20;
                this.LogonButton.FontSize = 20;
            }
            else if (width > 320 && height > 320)
            {
                // Medium size for tablets
                this.GridWelcome.Padding = new Thickness(sideMargin, 15, sideMargin, 15);
                this.LogoImage.HeightRequest = 175;
                this.TitleLabel.FontSize = 22;
                this.IntroductionLabel.FontSize = 15;
                this.UseDemoButton.FontSize = 18;
                this.LogonButton.FontSize = 18;
            }
            else
            {
                // Small size for phones
                this.GridWelcome.Padding = new Thickness(sideMargin, 10, sideMargin, 10);
                this.LogoImage.HeightRequest = 150;
                this.TitleLabel.FontSize = 18;
                this.IntroductionLabel.FontSize = 14;
                this.UseDemoButton.FontSize = 16;
                this.LogonButton.FontSize = 16;
            }
        }

        /// <summary>
        /// Skips the welcome screen when a user is already logged in.
        /// </summary>
        private void Welcome_Appearing(object sender, System.EventArgs e)
        {
            if (AltelorApplication.LoggedUser != null)
            {
                AltelorApplication.MasterPage.LoadDefaultView();
                this.Navigation.PopModalAsync();
            }
        }
    }
}
