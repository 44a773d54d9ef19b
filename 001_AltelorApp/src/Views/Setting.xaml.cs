/*
 * Code-behind for the settings page. The constructor fills a SettingViewModel with connection
 * details and sets it as the BindingContext, and the private ViewModel property reads it back from
 * there. It also builds the menu for the current platform. Each menu entry leads to a maintenance
 * action: a full or differential data sync, a database export handed to a MessagingCenter
 * subscriber, an upload of the local SQLite file to the server, or a log off that deletes the
 * local database.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;
using Acr.UserDialogs;
using System.Collections.Generic;
using Altelor.Core.DataTransferObjects.App.RequestObjects;
using Altelor.App.Common;
using SQLite;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using Altelor.App.ViewModel;
using Xamarin.Essentials;
using Altelor.Core.Functions;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.DataTransferObjects.App.ResponseObjects;
using System.IO;
using Altelor.App.BusinessLogic;
using System.Text;
using AppSetting = Altelor.Core.DataTransferObjects.App.Setting;

namespace Altelor.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Setting : ContentPage
    {
        public Setting()
        {
            InitializeComponent();
            var hostName = AppServiceHelper.HostName;
            if (!string.IsNullOrEmpty(AppServiceHelper.Port))
            {
                // The port is shown only when set and not 8206: host "h" with port "9000" shows
                // "h:9000", while port "8206" leaves "h".
                if (AppServiceHelper.Port != "8206")
                    hostName += ":" + AppServiceHelper.Port;
            }

            var model = new SettingViewModel
            {
                CurrentNavigation = Navigation,
                HostName = hostName,
                UserName = AppServiceHelper.UserName,
                Environment = AppServiceHelper.Environment
            };

            // Platforms other than Android and iOS get no menu at all.
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    BuildAndroidMenus(this);
                    break;
                case Device.iOS:
                    BuildiOSMenus(this);
                    break;
            }

            BindingContext = model;

            // Runs on every appearance, so the site label follows later site changes; a null site
            // leaves the previous text in place.
            Appearing += async (sender, e) =>
            {
                var site = await SiteHelper.GetCurrentSite();
                if (site != null)
                {
                    SiteLabel.Text = site.SiteID;
                }
            };
        }

        /// <summary>
        /// Yields null if BindingContext holds anything other than a SettingViewModel, which the
        /// iOS menu handler checks for.
        /// </summary>
        private SettingViewModel ViewModel
        {
            get { return BindingContext as SettingViewModel; }
        }

        public async Task SyncDataClicked()
        {
            // DisplayAlert returns true for the accept button, here "Full". Only the full path
            // resets the sync markers and shows a loading mask; both paths then run the same
            // download.
            bool answer = await DisplayAlert("Choose Refresh Type", "What kind of refresh would you like to perform?", "Full", "Differential");
            if (answer == true)
            {
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.ShowLoading("Preparing full refresh...", AltelorApplication.DefaultMaskType);

                var dbConnection = DatabaseHelper.GetAsyncConnection();
                // Reset last updated
                var lastUpdatedSetting = await dbConnection.Table<AppSetting>().Where(l => l.Name.Contains("LastUpdated")).ToListAsync();
                // Clears the value of each setting whose name contains "LastUpdated", writing each
                // row back one at a time.
                foreach (AppSetting setting in lastUpdatedSetting)
                {
                    setting.Value = null;
                    await dbConnection.InsertOrReplaceAsync(setting);
                }

                // The product offset is reset to "0" next to the LastUpdated values, so a full
                // refresh does not resume from a saved offset.
                var productOffsetProgress = await SettingHelper.GetOrCreateAsync(dbConnection, "ProductOffsetProgress");
                if (productOffsetProgress != null)
                {
                    productOffsetProgress.Value = "0";
                    await dbConnection.InsertOrReplaceAsync(productOffsetProgress);
                }
            }

            // Reached for both choices, with the same arguments; no loading mask is hidden here.
            await SyncHelper.DownloadDataAsync(null, true);
        }

        public void ExportDatabaseClicked()
        {
            // Hiding first keeps an earlier mask from staying under the new one.
            UserDialogs.Instance.HideLoading();
            UserDialogs.Instance.ShowLoading("Exporting database...", AltelorApplication.DefaultMaskType);

            // The export itself is done by whatever subscribes to "ExportDatabase". The mask is
            // hidden right after Send returns.
            MessagingCenter.Send(new SyncStatus(), "ExportDatabase");
            UserDialogs.Instance.HideLoading();
        }

        public async Task UploadDatabaseClicked()
        {
            UserDialogs.Instance.HideLoading();
            UserDialogs.Instance.ShowLoading("Uploading database...", AltelorApplication.DefaultMaskType);

            try
            {
                // Errors from reading the file, the HTTP call or a non-success status land in the
                // catch below.
                AppSaveLocalDatabaseResponse response = await SaveRestLocalDatabaseResponse();

                // A response with Result false reports a failed upload. Errors thrown before this line
                // are shown as errors, and the mask is hidden either way.
                UserDialogs.Instance.Alert((response.Result == false) ? "Upload failed" : "Filename: " + response.Filename);
            }
            catch (Exception ex)
            {
                AltelorMaster.ShowErrorMessage(ex);
            }
            finally
            {
                UserDialogs.Instance.HideLoading();
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Reloads the settings on every appearance, next to the Appearing handler set in the
            // constructor.
            ViewModel.LoadSettingCommand.Execute(null);
        }

        private void BuildAndroidMenus(Page page)
        {
            var toolbarItems = page.ToolbarItems;
            // Secondary order puts every entry in the toolbar overflow menu. Android is the only
            // platform that offers Upload Database.
            toolbarItems.Add(new ToolbarItem("Export Database", string.Empty, ExportDatabaseClicked, ToolbarItemOrder.Secondary));
            toolbarItems.Add(new ToolbarItem("Upload Database", string.Empty, async () => await UploadDatabaseClicked(), ToolbarItemOrder.Secondary));
            toolbarItems.Add(new ToolbarItem("Sync Data", string.Empty, async () => await SyncDataClicked(), ToolbarItemOrder.Secondary));
            toolbarItems.Add(new ToolbarItem("Locations", string.Empty, async () => await ViewModel.ExecuteShowLocationCommand(), ToolbarItemOrder.Secondary));
            toolbarItems.Add(new ToolbarItem("System References", string.Empty, async () => await ViewModel.ExecuteShowSystemReferenceCommand(), ToolbarItemOrder.Secondary));
            toolbarItems.Add(new ToolbarItem("Transaction Queue", string.Empty, async () => await ViewModel.ExecuteShowTransactionQueueCommand(), ToolbarItemOrder.Secondary));
            toolbarItems.Add(new ToolbarItem("Log Off", string.Empty, async () => await LogOff(), ToolbarItemOrder.Secondary));
        }

        private void BuildiOSMenus(Page page)
        {
            var toolbarItems = page.ToolbarItems;
            // The item's own command does nothing; all work happens in the Clicked handler. A
            // priority of Count + 1 ranks it after the items already present.
            var menu = new ToolbarItem("Menu", "Buttons/Overflow.png", () => { }, ToolbarItemOrder.Primary, 0) { Priority = toolbarItems.Count + 1 };
            menu.Clicked += async (s, e) =>
            {
                // Cancel or a dismissed sheet returns a string that matches no case below, so
                // nothing runs.
                var action = await page.DisplayActionSheet("Menu", "Cancel", null, new string[] { "Export Database", "Sync Data", "Locations", "System References", "Transaction Queue", "Log Off" });

                // With a null ViewModel, no choice is handled, including those that do not use it.
                if (ViewModel != null)
                {
                    switch (action)
                    {
                        case "Export Database":
                            ExportDatabaseClicked();
                            break;
                        case "Sync Data":
                            await SyncDataClicked();
                            break;
                        case "Locations":
                            await ViewModel.ExecuteShowLocationCommand();
                            break;
                        case "System References":
                            await ViewModel.ExecuteShowSystemReferenceCommand();
                            break;
                        case "Transaction Queue":
                            await ViewModel.ExecuteShowTransactionQueueCommand();
                            break;
                        case "Log Off":
                            await LogOff();
                            break;
                    }
                }
            };

            toolbarItems.Add(menu);
        }

        private async Task LogOff()
        {
            // Nothing is cleared unless the user answers "Yes".
            bool isAnswer = await DisplayAlert("Warning", "Are you sure you want to log off the current user?", "Yes", "No");
            if (isAnswer)
            {
                // Clear logged user
                await SettingHelper.SetAsync(new AppSetting
                {
                    Name = "LoggedUser",
                    Value = string.Empty
                });

                // Runs after LoggedUser is cleared. It is awaited-free, so the LogOff message is
                // sent as soon as it returns.
                DatabaseHelper.Delete();

                MessagingCenter.Send(new SyncStatus(), "LogOff", true);
            }
        }

        /// <summary>
        /// Reads the whole database file into memory and posts it as JSON, where Newtonsoft writes
        /// the byte array as a base64 string. The response starts as a new empty object and is
        /// replaced by the server's reply.
        /// </summary>
        public async Task<AppSaveLocalDatabaseResponse> SaveRestLocalDatabaseResponse()
        {
            AppSaveLocalDatabaseResponse response = new AppSaveLocalDatabaseResponse();

            string fileName = DatabaseHelper.GetDatabasePath;
            byte[] data = null;
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                data = new byte[fs.Length];
                // A single Read with the file length converted to int; Convert.ToInt32 throws
                // OverflowException for lengths above int.MaxValue.
                fs.Read(data, 0, Convert.ToInt32(fs.Length));
                fs.Close();
            }

            if (data != null)
            {
                // Uses the long timeout and disposes the client when the method ends.
                using var httpClient = ServiceHelper.GetHttpClient(AppServiceHelper.GetUrl(), AppServiceHelper.GetTimeout(shortTimeout: false)); // Use alternate setting as this can take a long time
                var httpContent = new StringContent(JsonConvert.SerializeObject(new AppSaveLocalDatabase
                {
                    RequestHeader = AppServiceHelper.GetRequestHeader(),
                    Database = data
                }), Encoding.UTF8, "application/json");

                HttpResponseMessage httpResponse = await httpClient.PostAsync("json/reply/AppSaveLocalDatabase", httpContent);
                // Throws HttpRequestException on a non-success status, so the body is read only
                // after a successful post.
                httpResponse.EnsureSuccessStatusCode();

                // Result and Filename come from the server's JSON, which UploadDatabaseClicked
                // uses to choose its alert text.
                response = JsonConvert.DeserializeObject<AppSaveLocalDatabaseResponse>(await httpResponse.Content.ReadAsStringAsync());
            }

            return response;
        }
    }
}
