namespace Altelor.App.Common
{
    /// <summary>
    /// Sender type of the app-wide MessagingCenter messages (ReceiveBarcodeText, ExportDatabase,
    /// GetCorePermissions, LogOff).
    /// </summary>
    public class SyncStatus
    {
    }
}
