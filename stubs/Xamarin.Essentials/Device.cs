// Device stand-in for Xamarin.Essentials (the package's netstandard build only throws): same types
// and signatures as Xamarin.Essentials 1.8.1 for the members the App calls, answered from this
// machine. Settings come from environment variables (ALTELOR_DATA_DIR, ALTELOR_DEVICE_NAME,
// ALTELOR_DEVICE_PLATFORM, ALTELOR_DEVICE_OS_VERSION, ALTELOR_APP_VERSION, ALTELOR_NETWORK,
// ALTELOR_LOCATION "lat,lon", ALTELOR_PHOTO_FILE) or the static hooks marked "hook". What the
// device would open (dialer, mail, map, browser, launcher) is printed and added to DeviceRequests.Log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    /// <summary>Hook: everything the App asked the device to open, oldest first.</summary>
    public static class DeviceRequests
    {
        public static List<string> Log { get; } = new List<string>();

        internal static Task Add(string request)
        {
            Console.WriteLine("[Device] open " + request);
            Log.Add(request);
            return Task.CompletedTask;
        }

        internal static string Env(string name) => Environment.GetEnvironmentVariable(name) is string v && v.Length > 0 ? v : null;
    }

    public struct DevicePlatform
    {
        readonly string name;
        DevicePlatform(string name) { this.name = name; }
        public static DevicePlatform Create(string devicePlatform) => new DevicePlatform(devicePlatform);
        public override string ToString() => name ?? "";
    }

    public static class DeviceInfo
    {
        public static string Name => DeviceRequests.Env("ALTELOR_DEVICE_NAME") ?? Environment.MachineName;
        /// <summary>
        /// Without ALTELOR_DEVICE_PLATFORM the platform is always "Android" whatever the machine,
        /// unlike Xamarin.Essentials, which reports the platform it runs on.
        /// </summary>
        public static DevicePlatform Platform => DevicePlatform.Create(DeviceRequests.Env("ALTELOR_DEVICE_PLATFORM") ?? "Android");
        public static string VersionString => DeviceRequests.Env("ALTELOR_DEVICE_OS_VERSION") ?? Environment.OSVersion.Version.ToString();
    }

    public static class AppInfo
    {
        public static string VersionString => DeviceRequests.Env("ALTELOR_APP_VERSION") ?? Assembly.GetEntryAssembly()?.GetName().Version?.ToString(3) ?? "";
    }

    public static class VersionTracking
    {
        public static string CurrentVersion => AppInfo.VersionString;
    }

    public static class FileSystem
    {
        /// <summary>
        /// The folder comes from ALTELOR_DATA_DIR or the temp folder and is created on each read,
        /// unlike Xamarin.Essentials, which gives the app's private data folder.
        /// </summary>
        public static string AppDataDirectory => Directory.CreateDirectory(DeviceRequests.Env("ALTELOR_DATA_DIR") ?? Path.Combine(Path.GetTempPath(), "altelor-data")).FullName;
        public static string CacheDirectory => Directory.CreateDirectory(Path.Combine(AppDataDirectory, "cache")).FullName;
    }

    public enum NetworkAccess { Unknown, None, Local, ConstrainedInternet, Internet }

    public class ConnectivityChangedEventArgs : EventArgs
    {
        public ConnectivityChangedEventArgs(NetworkAccess access) { NetworkAccess = access; }
        public NetworkAccess NetworkAccess { get; }
    }

    public static class Connectivity
    {
        static NetworkAccess? access;

        /// <summary>
        /// Without the hook or ALTELOR_NETWORK, or with a name that isn't a NetworkAccess value,
        /// this reports Internet, unlike Xamarin.Essentials, which asks the OS.
        /// </summary>
        public static NetworkAccess NetworkAccess => access ?? (Enum.TryParse(DeviceRequests.Env("ALTELOR_NETWORK"), true, out NetworkAccess a) ? a : NetworkAccess.Internet);

        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;

        /// <summary>Hook: changes the network state; raises ConnectivityChanged when it differs.</summary>
        public static void SetNetworkAccess(NetworkAccess value)
        {
            var old = NetworkAccess;
            access = value;
            Console.WriteLine("[Device] network " + value);
            if (old != value) ConnectivityChanged?.Invoke(null, new ConnectivityChangedEventArgs(value));
        }
    }

    public static class MainThread
    {
        public static bool IsMainThread => !Xamarin.Forms.Device.IsInvokeRequired;

        public static void BeginInvokeOnMainThread(Action action)
        {
            if (IsMainThread) action();
            else Xamarin.Forms.Device.BeginInvokeOnMainThread(action);
        }
    }

    public enum PermissionStatus { Unknown, Denied, Disabled, Granted, Restricted }

    public static class Permissions
    {
        public static Task<PermissionStatus> CheckStatusAsync<TPermission>() where TPermission : BasePermission, new() => new TPermission().CheckStatusAsync();
        public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission, new() => new TPermission().RequestAsync();

        public abstract class BasePermission
        {
            public abstract Task<PermissionStatus> CheckStatusAsync();
            public abstract Task<PermissionStatus> RequestAsync();
        }

        /// <summary>Every permission is granted on this device.</summary>
        public class BasePlatformPermission : BasePermission
        {
            /// <summary>
            /// Every permission is Granted without asking, unlike Xamarin.Essentials, which asks
            /// the OS and can return Denied.
            /// </summary>
            public override Task<PermissionStatus> CheckStatusAsync() => Task.FromResult(PermissionStatus.Granted);
            public override Task<PermissionStatus> RequestAsync() => CheckStatusAsync();
        }

        public class Camera : BasePlatformPermission { }
        public class LocationWhenInUse : BasePlatformPermission { }
        public class StorageRead : BasePlatformPermission { }
        public class StorageWrite : BasePlatformPermission { }
    }

    public enum GeolocationAccuracy { Default, Lowest, Low, Medium, High, Best }

    public class GeolocationRequest
    {
        public GeolocationRequest(GeolocationAccuracy accuracy) { DesiredAccuracy = accuracy; }
        public GeolocationAccuracy DesiredAccuracy { get; set; }
    }

    public class Location
    {
        public Location(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public override string ToString() => FormattableString.Invariant($"Latitude: {Latitude}, Longitude: {Longitude}");
    }

    public static class Geolocation
    {
        /// <summary>Hook: the device's position; null = no fix. Starts from ALTELOR_LOCATION ("lat,lon").</summary>
        public static Location Position { get; set; } = Parse(DeviceRequests.Env("ALTELOR_LOCATION"));

        static Location Parse(string s)
        {
            var p = s?.Split(',');
            return p?.Length == 2 ? new Location(double.Parse(p[0], CultureInfo.InvariantCulture), double.Parse(p[1], CultureInfo.InvariantCulture)) : null;
        }

        public static Task<Location> GetLocationAsync(GeolocationRequest request)
        {
            var position = Position;
            Console.WriteLine("[Device] location " + (position?.ToString() ?? "unavailable"));
            return Task.FromResult(position == null ? null : new Location(position.Latitude, position.Longitude));
        }
    }

    public abstract class FileBase
    {
        internal FileBase(string fullPath) { FullPath = fullPath; }
        public string FullPath { get; }
        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(FullPath));
    }

    public class FileResult : FileBase
    {
        public FileResult(string fullPath) : base(fullPath) { }
    }

    public class MediaPickerOptions
    {
        public string Title { get; set; }
    }

    public static class MediaPicker
    {
        /// <summary>Hook: the photo file the camera takes; null = the user cancels. Starts from ALTELOR_PHOTO_FILE.</summary>
        public static string PhotoFile { get; set; } = DeviceRequests.Env("ALTELOR_PHOTO_FILE");

        public static Task<FileResult> CapturePhotoAsync(MediaPickerOptions options = null)
        {
            var file = PhotoFile;
            Console.WriteLine($"[Device] camera '{options?.Title}': " + (file ?? "cancelled"));
            return Task.FromResult(file == null ? null : new FileResult(Path.GetFullPath(file)));
        }
    }

    public static class PhoneDialer
    {
        public static void Open(string number) => DeviceRequests.Add("tel:" + number);
    }

    public class EmailMessage
    {
        public List<string> To { get; set; } = new List<string>();
    }

    public static class Email
    {
        public static Task ComposeAsync(EmailMessage message) => DeviceRequests.Add("mailto:" + string.Join(",", message?.To ?? new List<string>()));
    }

    public enum NavigationMode { None, Default, Bicycling, Driving, Transit, Walking }

    public class MapLaunchOptions
    {
        public string Name { get; set; }
        public NavigationMode NavigationMode { get; set; }
    }

    public class Placemark
    {
        public string CountryName { get; set; }
        public string PostalCode { get; set; }
        public string Thoroughfare { get; set; }
        public string Locality { get; set; }
        public string AdminArea { get; set; }
    }

    public static class Map
    {
        public static Task OpenAsync(Placemark placemark, MapLaunchOptions options) =>
            DeviceRequests.Add($"map:{options?.Name}|{placemark.Thoroughfare}|{placemark.Locality}|{placemark.AdminArea}|{placemark.PostalCode}|{placemark.CountryName}|{options?.NavigationMode}");
    }

    public static class Launcher
    {
        /// <summary>
        /// Only logs the URI; nothing is opened, unlike Xamarin.Essentials, which hands the URI to
        /// the OS.
        /// </summary>
        public static Task OpenAsync(Uri uri) => DeviceRequests.Add(uri.OriginalString);
    }

    public enum BrowserLaunchMode { SystemPreferred, External }

    public static class Browser
    {
        public static Task OpenAsync(Uri uri) => DeviceRequests.Add(uri.OriginalString);
        /// <summary>
        /// The launch mode is ignored and the string is only logged.
        /// </summary>
        public static Task OpenAsync(string uri, BrowserLaunchMode launchMode) => DeviceRequests.Add(uri);
    }
}
