/*
 * Holds the connection settings as static state and uses them to build the server URL, the request
 * header and the timeout for calls through ServiceHelper. The settings must be assigned before
 * GetRequestHeader or GetUrl is called. Every SendAsync overload first broadcasts
 * "GetCorePermissions" through MessagingCenter. It then sends only while DeviceHelper reports a
 * connection and otherwise skips the call.
 */
using System;
using System.Threading.Tasks;
using Altelor.App.ViewModel;
using Altelor.Core;
using Altelor.Core.DataTransferObjects.App.RequestObjects;
using Altelor.Core.Functions;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Altelor.App.Common
{
    public static class AppServiceHelper
    {
        public static AltelorEnvironment Environment { get; set; }
        public static string HostName { get; set; }
        public static string Password { get; set; }
        public static string Port { get; set; }
        public static string UserName { get; set; }

        /// <summary>
        /// Combines the stored credentials and environment with device name, platform, OS version
        /// and app version taken from Xamarin.Essentials.
        /// </summary>
        public static AppRequestHeader GetRequestHeader()
        {
            return new AppRequestHeader
            {
                Environment = Environment,
                UserName = UserName,
                Password = Password,
                DeviceID = DeviceInfo.Name,
                OperatingSystem = $"{DeviceInfo.Platform} {DeviceInfo.VersionString}",
                AppVersion = VersionTracking.CurrentVersion
            };
        }

        /// <summary>
        /// Returns 10 for short calls and 300 otherwise, and ServiceHelper receives this value as
        /// its timeout.
        /// </summary>
        public static int GetTimeout(bool shortTimeout)
        {
            if (shortTimeout)
            {
                return 10;
            }

            return 300;
        }

        public static Uri GetUrl()
        {
            string hostAndPort = $"https://{HostName}:{Port}/";
            if (HostName.Contains("altelor.net"))
            {
                hostAndPort = $"https://{HostName}/api/";
            }

            // This check runs after the altelor.net rewrite and returns directly, so a 192.168.
            // host always uses plain http with the port.
            if (HostName?.Contains("192.168.") == true)
            {
                return new Uri($"http://{HostName}:{Port}/");
            }

            return new Uri(hostAndPort);
        }

        public static Task<T> SendAsync<TR, T>(TR request) where T : new()
        {
            return SendAsync<TR, T>(request, false);
        }

        /// <summary>
        /// When offline, this returns default(T) without sending, which is null for reference types
        /// despite the new() constraint, so callers must handle that.
        /// </summary>
        public static Task<T> SendAsync<TR, T>(TR request, bool shortTimeout) where T : new()
        {
            MessagingCenter.Send<SyncStatus>(new SyncStatus(), "GetCorePermissions");

            var url = GetUrl();

            if (DeviceHelper.IsConnected)
            {
                var timeout = GetTimeout(shortTimeout);

                return ServiceHelper.SendAsync<TR, T>(url, request, timeout);
            }

            return Task.FromResult<T>(default);
        }

        public static async Task SendAsync<TR>(TR request)
        {
            await SendAsync<TR>(request, false).ConfigureAwait(false);
        }

        /// <summary>
        /// This fire-and-forget variant does nothing when the device is offline, and the caller
        /// receives no indication of that.
        /// </summary>
        public static async Task SendAsync<TR>(TR request, bool shortTimeout)
        {
            MessagingCenter.Send<SyncStatus>(new SyncStatus(), "GetCorePermissions");

            var url = GetUrl();

            if (DeviceHelper.IsConnected)
            {
                var timeout = GetTimeout(shortTimeout);

                await ServiceHelper.SendAsync(url, request, timeout);
            }
        }
    }
}
