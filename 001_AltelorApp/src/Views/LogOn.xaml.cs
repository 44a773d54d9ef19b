/*
 * Builds the log-on page for a self-hosted server. The constructor fills the environment picker
 * from the AltelorEnvironment names and, if an own-system log-on was used before, prefills the
 * view model from stored service settings before binding the page to it. The log-on handler checks
 * the three entry fields, locks the inputs, and stores the chosen environment, the password and a
 * flag marking own-system use. It then asks the view model to log in and closes the modal page on
 * success, while OnSizeAllocated scales padding and font sizes to the page size.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Altelor.App.ViewModel;
using Altelor.App.Common;
using Altelor.App.BusinessLogic;
using Altelor.Core;
using Altelor.Core.Functions;
using Acr.UserDialogs;
using Altelor.Core.DataTransferObjects.App;

namespace Altelor.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LogOn : ContentPage
    {
        /// <summary>
        /// Created once in the constructor and used as the page's BindingContext; LogOn_Clicked
        /// sets its Environment, stores its Password and calls PerformLogin on it.
        /// </summary>
        readonly LogOnViewModel loginViewModel;

        public LogOn()
        {
            InitializeComponent();

            //Initialise the Environment Picker
            EnvironmentPicker.Items.Clear();
            // Items are the enum names in declaration order, so index 0 selects the first declared
            // member; LogOn_Clicked turns the selected name back into the enum with Enum.Parse.
            Enum.GetNames(typeof(AltelorEnvironment)).ForEach(n => EnvironmentPicker.Items.Add(n));
            EnvironmentPicker.SelectedIndex = 0;

            loginViewModel = new LogOnViewModel
            {
                CurrentNavigation = this.Navigation
            };
            if (SettingHelper.UsedOwnSystem)
            {
                // HostName joins host and port with a colon, e.g. host "srv" and port 8080 give
                // "srv:8080".
                loginViewModel.HostName = AppServiceHelper.HostName + ":" + AppServiceHelper.Port;
                loginViewModel.UserName = AppServiceHelper.UserName;
                loginViewModel.Password = AppServiceHelper.Password;
                loginViewModel.Environment = AppServiceHelper.Environment;
            }

            if (Device.RuntimePlatform == Device.iOS)
            {
                GridLogon.RowSpacing = 12;
            }

            BindingContext = loginViewModel;
        }

        //This method assumes that manual entry of LogOn information is for own hosting
        public async void LogOn_Clicked(object sender, EventArgs args)
        {
            // Validation reads the controls' Text, not the view model; the first empty or
            // whitespace-only field shows an alert and returns before any setting is written.
            if (string.IsNullOrWhiteSpace(ServerHostEntry.Text))
            {
                UserDialogs.Instance.Alert("Please enter the hostname for your Altelor server to log on.", "Server Host is Required");
                return;
            }
            if (string.IsNullOrWhiteSpace(UsernameEntry.Text))
            {
                UserDialogs.Instance.Alert("Please enter your Altelor user name to log on.", "User Name is Required");
                return;
            }
            if (string.IsNullOrWhiteSpace(PasswordEntry.Text))
            {
                UserDialogs.Instance.Alert("Please enter your Altelor password to log on.", "Password is Required");
                return;
            }

            try
            {
                // Disabling every input stops a second tap or edits while the awaits below are
                // pending; the finally block re-enables them whether the login succeeds, fails or
                // throws.
                Content.IsEnabled = false;
                ServerHostEntry.IsEnabled = false;
                UsernameEntry.IsEnabled = false;
                PasswordEntry.IsEnabled = false;
                EnvironmentPicker.IsEnabled = false;
                LogonButton.IsEnabled = false;
                BackButton.IsEnabled = false;

                // These settings are written before the login attempt, so they stay stored even
                // when PerformLogin returns false.
                await SettingHelper.SetAsync(new Core.DataTransferObjects.App.Setting { Name = "UsedOwnSystem", Value = true.ToString() });

                var selectedEnv = EnvironmentPicker.Items[EnvironmentPicker.SelectedIndex];
                loginViewModel.Environment = ((AltelorEnvironment)Enum.Parse(typeof(AltelorEnvironment), selectedEnv));
                await SettingHelper.SetAsync(new Core.DataTransferObjects.App.Setting { Name = "Environment", Value = selectedEnv });
                await SettingHelper.SetAsync(new Core.DataTransferObjects.App.Setting { Name = "Password", Value = loginViewModel.Password });

                // The modal page is closed only on a true result; otherwise the user stays here
                // with the fields re-enabled.
                if (await loginViewModel.PerformLogin())
                {
                    //Navigate to Dashboard
                    await Navigation.PopModalAsync();
                }
            }
            finally
            {
                Content.IsEnabled = true;
                ServerHostEntry.IsEnabled = true;
                UsernameEntry.IsEnabled = true;
                PasswordEntry.IsEnabled = true;
                EnvironmentPicker.IsEnabled = true;
                LogonButton.IsEnabled = true;
                BackButton.IsEnabled = true;
            }
        }

        public async void BackButton_Clicked(object sender, EventArgs args)
        {
            await Navigation.PopModalAsync();
        }   

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Side padding centres the content, e.g. width 500 gives (500 - 260) / 4 = 60 on each
            // side.
            var paddingSides = (width - 260) / 4;

            // Both dimensions must pass the threshold, so a 700 by 400 size takes the medium
            // branch.
            if (width > 640 && height > 640)
            {
                //Large Screen
                MainScrollView.Padding = new Thickness(paddingSides, 20, paddingSides, 20);
                LogoImage.HeightRequest = 130;
                TitleLabel.FontSize = 24;
                LogonButton.FontSize = 20;
                BackButton.FontSize = 20;
            }
            else if (width > 320 && height > 320)
            {
                //Medium Screen
                MainScrollView.Padding = new Thickness(paddingSides, 15, paddingSides, 15);
                LogoImage.HeightRequest = 110;
                TitleLabel.FontSize = 22;
                LogonButton.FontSize = 18;
                BackButton.FontSize = 18;
            }
            else
            {
                //Small Screen
                MainScrollView.Padding = new Thickness(paddingSides, 10, paddingSides, 10);
                LogoImage.HeightRequest = 90;
                TitleLabel.FontSize = 18;
                LogonButton.FontSize = 16;
                BackButton.FontSize = 16;
            }
        }
        
    }
}
