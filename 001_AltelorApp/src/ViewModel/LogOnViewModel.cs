/*
 * Turns the sign-in form's host, user name and password into shared service settings, checks them
 * with the server, and prepares the app for the signed-in user. PerformLogin drives the flow:
 * UpdateDetails copies the form values into the static AppServiceHelper, and
 * GetRestClientLoginResponse posts a credential check built from that same class. On success the
 * workstation settings are stored, the user is recorded and data is downloaded. Any exception
 * along the way is reported through AltelorMaster.ShowErrorMessage and turns into a false result.
 */
using Acr.UserDialogs;
using Newtonsoft.Json;
using Altelor.App.BusinessLogic;
using Altelor.App.Common;
using Altelor.App.Views;
using Altelor.Core;
using Altelor.Core.DataTransferObjects.App.RequestObjects;
using Altelor.Core.DataTransferObjects.App.ResponseObjects;
using Altelor.Core.Enumerations;
using Altelor.Core.Functions;
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
namespace Altelor.App.ViewModel
{
    public class LogOnViewModel
    {
        public LogOnViewModel() { }
        public INavigation CurrentNavigation { get; set; }
        public AltelorEnvironment Environment { get; set; }
        public string HostName { get; set; }
        public string Password { get; set; }
        public string UserName { get; set; }
        /// <summary>
        /// Posts an AppValidateCredentials request as UTF-8 JSON and deserializes the reply; a
        /// non-success status throws from EnsureSuccessStatusCode rather than returning a response.
        /// </summary>
        public async Task<AppValidateCredentialsResponse> GetRestClientLoginResponse()
        {
            using HttpClient httpClient = ServiceHelper.GetHttpClient(AppServiceHelper.GetUrl(), AppServiceHelper.GetTimeout(true));
            StringContent stringContent = new StringContent(JsonConvert.SerializeObject(new AppValidateCredentials() { RequestHeader = AppServiceHelper.GetRequestHeader(), DeviceID = DeviceInfo.Name }), Encoding.UTF8, "application/json");
            HttpResponseMessage httpResponseMessage = await httpClient.PostAsync("json/reply/AppValidateCredentials", stringContent);
            httpResponseMessage.EnsureSuccessStatusCode();
            string jsonMessage = await httpResponseMessage.Content.ReadAsStringAsync();
            AppValidateCredentialsResponse appValidateCredentialsResponse = JsonConvert.DeserializeObject<AppValidateCredentialsResponse>(jsonMessage);
            return appValidateCredentialsResponse;
        }
        public async Task<bool> PerformLogin()
        {
            var success = false;
            try
            {
                // Must run first, because the request below reads its endpoint and header from
                // AppServiceHelper, which UpdateDetails fills.
                this.UpdateDetails();
                if (!DeviceHelper.IsConnected)
                {
                    UserDialogs.Instance.Alert("Internet connection not avaliable.");
                    return false;
                }
                // Clearing any loading dialog first keeps only one on screen; the finally block
                // hides it on every exit, including the early returns.
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.ShowLoading("Validating credentials...", maskType: AltelorApplication.DefaultMaskType);
                AppValidateCredentialsResponse appValidateCredentialsResponse = await this.GetRestClientLoginResponse();
                // A response without a logged user is a rejected login, and its ErrorMessage is
                // shown as it is.
                if (appValidateCredentialsResponse.LoggedUser == null)
                {
                    UserDialogs.Instance.Alert(appValidateCredentialsResponse.ErrorMessage);
                    return false;
                }
                await SettingHelper.SaveServiceSettingsToDb(appValidateCredentialsResponse.WorkstationOid);
                AltelorApplication.LoggedUser = appValidateCredentialsResponse.LoggedUser;
                await SyncHelper.DownloadDataAsync(null, true);
                await UserHelper.SetLoggedUserAsync(appValidateCredentialsResponse.LoggedUser.Oid.ToString());
                success = true;
            }
            catch (Exception ex)
            {                
                AltelorMaster.ShowErrorMessage(ex);
            }
            finally
            {
                UserDialogs.Instance.HideLoading();                
            }
            return success;
        }
        public void UpdateDetails()
        {
            var port = string.Empty;
            var hostName = this.HostName;
            
            // A null HostName skips the prefix and reaches new Uri as null, which throws;
            // PerformLogin's catch reports it.
            if (hostName?.ToLower().Contains("https://") == false)
            {
                hostName = "https://" + hostName;
            }
            // Works from the https-prefixed value, lower-casing it and removing every "debug".
            if (this.HostName?.ToLower().Contains("debug") == true)
            {
                hostName = hostName.ToLower().Replace("debug", string.Empty);
            }

            var uri = new Uri(hostName);
            var port_regex = new System.Text.RegularExpressions.Regex(@"^(?<proto>\w+)://[^/]+?(?<port>:\d+)", System.Text.RegularExpressions.RegexOptions.None, TimeSpan.FromMilliseconds(150));
            if (port_regex.Match(uri.OriginalString).Success)
            {
                port = port_regex.Match(uri.OriginalString).Result("${port}");
            }
            AppServiceHelper.HostName = uri.Host;
            AppServiceHelper.Port = null;
            // Hosts containing the hosted-service name get no port at all.
            if (uri.Host?.Contains("hosted-service.example") != true)
            {
                AppServiceHelper.Port = string.IsNullOrEmpty(port) ? "8206" : uri.Port.ToString();
            }
            AppServiceHelper.UserName = this.UserName;
            AppServiceHelper.Password = this.Password;
            AppServiceHelper.Environment = this.Environment;
        }
    }
}
