// Start program playing the Android head's part, on a platform stand-in: the head's own services the
// App relies on (database export, permissions, hardware scanner and camera, keyboard, file viewer).
using System;
using System.IO;
using System.Threading.Tasks;
using Altelor.App;
using Altelor.App.Common;
using Altelor.App.Interfaces;
using Xamarin.Essentials;
using Xamarin.Forms;
using ZXing.Net.Mobile.Forms;

namespace AltelorHost
{
	public sealed partial class AppHost
	{
		/// <summary>Where "ExportDatabase" copies the database file (default: Export in the data folder).</summary>
		public string ExportFolder { get; set; }

		static Application CreateApp() => new AltelorApplication();

		void RegisterHead()
		{
			DependencyService.Register<IKeyboardService, KeyboardService>();
			DependencyService.Register<IFileService, FileService>();
			MessagingCenter.Subscribe<SyncStatus>(this, "ExportDatabase", _ =>
			{
				var folder = Directory.CreateDirectory(ExportFolder ?? Path.Combine(DataFolder, "Export")).FullName;
				var file = Path.Combine(folder, $"Altelor-{DateTime.Now:yyyyMMdd-HHmmss}.db3");
				File.Copy(DatabaseHelper.GetDatabasePath, file, true);
				Log("[Export] " + file);
			});
			MessagingCenter.Subscribe<SyncStatus>(this, "GetCorePermissions", async _ =>
			{
				await Permissions.RequestAsync<Permissions.Camera>();
				await Permissions.RequestAsync<Permissions.LocationWhenInUse>();
				await Permissions.RequestAsync<Permissions.StorageWrite>();
			});
		}

		/// <summary>Gives the next App its own database connection and no signed-on user, as a new process would start.</summary>
		static void EndApp()
		{
			// sqlite-net's pool forgets the App's connections without closing them, as the end of the process leaves them: a query
			// the App left running (not awaited on the UI loop) may still be inside one, and closing it would free what it reads.
			var pool = typeof(SQLite.SQLiteAsyncConnection).Assembly.GetType("SQLite.SQLiteConnectionPool");
			var shared = pool.GetProperty("Shared").GetValue(null);
			lock (pool.GetField("_entriesLock", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(shared))
				((System.Collections.IDictionary)pool.GetField("_entries", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(shared)).Clear();
			typeof(DatabaseHelper).GetField("connection", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)?.SetValue(null, null);
			AltelorApplication.LoggedUser = null;
			typeof(Connectivity).GetField(nameof(Connectivity.ConnectivityChanged), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)?.SetValue(null, null);
		}

		/// <summary>The hardware scanner read a barcode; while the camera scanner page is open, the barcode is in front of the camera.</summary>
		public void Scan(string barcode)
		{
			UpdateScreen();
			Log("[Scan] " + barcode);
			if (CurrentPage is ZXingScannerPage camera) camera.Scan(barcode);
			else MessagingCenter.Send(new SyncStatus(), "ReceiveBarcodeText", barcode);
		}

		/// <summary>The phone's back key, as MainActivity handled it: it closes the camera scanner page; at a root view it opens the menu;
		/// where the App may close, or no page takes it, the phone leaves the App (false).</summary>
		public bool Back()
		{
			UpdateScreen();
			if (CurrentPage is ZXingScannerPage) App.MainPage.Navigation.PopModalAsync();
			else if (AltelorApplication.GoBackToMenu) AltelorApplication.MasterDetailGoBack();
			else if (AltelorApplication.CanClose || Top?.SendBackButtonPressed() != true)
			{
				Log("[Back] the phone leaves the App");
				return false;
			}
			return true;
		}

		sealed class KeyboardService : IKeyboardService
		{
			public void Dismiss() { }
		}

		/// <summary>Saves attachments in the App's data folder and opens them with the device's launcher.</summary>
		sealed class FileService : IFileService
		{
			public async Task<string> Save(byte[] data, string fileName)
			{
				try
				{
					var path = Path.Combine(Directory.CreateDirectory(Path.Combine(FileSystem.AppDataDirectory, "Attachments")).FullName, Path.GetFileName(fileName));
					await File.WriteAllBytesAsync(path, data);
					return path;
				}
				catch (IOException) { return null; }
			}

			public void Open(string filePath, string mimeType) => Launcher.OpenAsync(new Uri(filePath));
		}
	}
}
