/*
 * Pulls server data into the local database in one serialized sync pass. DownloadDataAsync takes a
 * process-wide semaphore and runs the transaction queue. It skips further work while the oldest
 * local refresh stamp from GetLastRefresh is still within the refresh interval. Otherwise it asks
 * GetRefreshOverview which data sets changed, then calls each per-entity helper in a fixed order,
 * filtered by the requested type and the logged user's roles. GetRefreshOverview can also be
 * called on its own; an AsyncLocal flag tells it whether the current async flow already holds the
 * semaphore, so it does not wait on a lock its caller owns. Errors are shown to the user and not
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;
using SQLite;
using Altelor.App.BusinessLogic;
using Altelor.App.Views;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.DataTransferObjects.App.ResponseObjects;

namespace Altelor.App.Common
{
    public static class SyncHelper
    {
        /// <summary>
        /// Milliseconds DownloadDataAsync waits for SyncSemaphore; GetRefreshOverview waits for
        /// SettingHelper.TimeoutMaxWait instead of this constant.
        /// </summary>
        private const int TimeoutMaxWait = 50;
        /// <summary>
        /// type narrows only the type-specific blocks. Null includes them all, while Card,
        /// SaleShipment, StockTransferOut, PurchaseReceipt, ServiceCall or Delivery limits them to
        /// that one. The shared sets such as site, users, products and notes are checked on every
        /// call. forceFresh bypasses the interval check and is passed on to every helper.
        /// </summary>
        public static async Task DownloadDataAsync(Type type, bool forceFresh)
        {
            // Offline calls return before the semaphore is touched, so there is nothing to
            // release.
            if (!DeviceHelper.IsConnected) return;

            // If another sync holds SyncSemaphore for longer than 50 ms, this call returns without
            // doing anything and without showing any error.
            if (!await SyncSemaphore.WaitAsync(TimeoutMaxWait)) return;
            // Set after acquiring so that GetRefreshOverview, awaited later in this same flow,
            // sees it and skips the semaphore. SemaphoreSlim is not reentrant, so a second wait
            // from here would only time out and yield a null overview.
            SyncHeld.Value = true;

            try
            {
                var serverTime = await SettingHelper.GetServerTimeAsync();

                // Queued transactions run before the interval check, so they are executed even
                // when the check below returns early.
                await TransactionQueueHelper.ExecuteQueueAsync();

                var masterRefreshed = await GetLastRefresh();

                // Example: oldest stamp 10:00, interval 30 minutes, now 10:20 gives 10:30 > 10:20,
                // so nothing is downloaded; at 10:31 the check fails and sync continues. A
                // MinValue stamp plus the interval lies far in the past, so an app that has never
                // refreshed proceeds.
                if (!forceFresh && masterRefreshed.AddMinutes(SettingHelper.DataRefreshInterval) > DateTime.Now) return;

                // A null overview (offline, lock timeout or request error) makes every IsUpdated
                // check below true, so every set the filters allow is downloaded.
                var refreshOverview = await GetRefreshOverview();
                // Comparing with false treats null and true alike: only an overview that
                // explicitly reports false skips a set. hideLoadingIndicatorWhenDone false keeps
                // one indicator up across the chain of helpers, and the finally block hides it.
                if (refreshOverview?.SiteIsUpdated != false) await SiteHelper.DownloadAsync(forceFresh, loadingIndicator: true, hideLoadingIndicatorWhenDone: false);
                if (refreshOverview?.SystemReferenceIsUpdated != false) await SystemReferenceHelper.DownloadAsync(forceFresh, loadingIndicator: true, hideLoadingIndicatorWhenDone: false);
                if (refreshOverview?.UserIsUpdated != false) await UserHelper.DownloadAsync(forceFresh, loadingIndicator: true, hideLoadingIndicatorWhenDone: false);
                // Card types are fetched before cards, and both sit under the same type filter.
                if (type == null || type == typeof(Card))
                {
                    if (refreshOverview?.CardTypeIsUpdated != false) await CardTypeHelper.DownloadAsync(forceFresh, loadingIndicator: true, hideLoadingIndicatorWhenDone: false);
                    if (refreshOverview?.CardIsUpdated != false) await CardHelper.DownloadAsync(forceFresh, loadingIndicator: true, hideLoadingIndicatorWhenDone: false);
                }
                if (refreshOverview?.AddressIsUpdated != false) await AddressHelper.DownloadAsync(forceFresh, loadingIndicator: true, hideLoadingIndicatorWhenDone: false);
                if (refreshOverview?.PersonIsUpdated != false) await PersonHelper.DownloadAsync(forceFresh, loadingIndicator: true, hideLoadingIndicatorWhenDone: false);
                if (refreshOverview?.LocationIsUpdated != false) await LocationHelper.DownloadAsync(forceFresh, loadingIndicator: true, hideLoadingIndicatorWhenDone: false);
                if (refreshOverview?.ProductUnitIsUpdated != false) await ProductUnitHelper.DownloadAsync(forceFresh, loadingIndicator: true, hideLoadingIndicatorWhenDone: false);
                if (refreshOverview?.ProductIsUpdated != false) await ProductHelper.DownloadAsync(forceFresh, loadingIndicator: true, hideLoadingIndicatorWhenDone: false);
                // Store persons get sale shipments, stock transfers out and purchase receipts,
                // each also filtered by type. A user with several roles gets every matching block
                // in turn.
                if (AltelorApplication.LoggedUser.IsStorePerson)
                {
                    if (type == null || type == typeof(SaleShipment))
                    {
                        if (refreshOverview?.SaleShipmentIsUpdated != false) await SaleShipmentHelper.DownloadAsync(forceFresh, loadingIndicator: true, fullRefresh: false, hideLoadingIndicatorWhenDone: false);
                    }
                    if (type == null || type == typeof(StockTransferOut))
                    {
                        if (refreshOverview?.StockTransferOutIsUpdated != false) await StockTransferOutHelper.DownloadAsync(forceFresh, loadingIndicator: true);
                    }
                    if (type == null || type == typeof(PurchaseReceipt))
                    {
                        if (refreshOverview?.PurchaseReceiptIsUpdated != false) await PurchaseReceiptHelper.DownloadAsync(forceFresh, loadingIndicator: true);
                    }
                }
                // Technician data is fetched only when no type or ServiceCall is requested;
                // standard notes and machines come before service calls.
                if (AltelorApplication.LoggedUser.IsTechnician && (type == null || type == typeof(ServiceCall)))
                {
                    if (refreshOverview?.StandardNoteIsUpdated != false) await StandardNoteHelper.DownloadAsync(forceFresh, loadingIndicator: true, hideLoadingIndicatorWhenDone: false);
                    if (refreshOverview?.MachineIsUpdated != false) await MachineHelper.DownloadAsync(forceFresh, loadingIndicator: true);
                    if (refreshOverview?.ServiceCallIsUpdated != false) await ServiceCallHelper.DownloadAsync(forceFresh, loadingIndicator: true);
                }
                // Deliveries need both the driver role and a null or Delivery type.
                if (AltelorApplication.LoggedUser.IsDriver && (type == null || type == typeof(Delivery)))
                {
                    if (refreshOverview?.DeliveryIsUpdated != false) await DeliveryHelper.DownloadAsync(forceFresh, loadingIndicator: true, hideLoadingIndicatorWhenDone: false);
                }
                // Notes are checked for every type and role, last in the chain.
                if (refreshOverview?.NoteIsUpdated != false) await NoteHelper.DownloadAsync(forceFresh, loadingIndicator: true, hideLoadingIndicatorWhenDone: false);
            }
            catch (Exception ex)
            {
                // Any helper failure ends the chain, so later sets stay stale until the next call.
                // The error is shown here, and the finally block still releases the lock.
                UserDialogs.Instance.HideLoading();
                AltelorMaster.ShowErrorMessage(ex);
            }
            finally
            {
                // The lock is released and the loading indicator is hidden on every path that got
                // past the wait, including the early interval return.
                SyncHeld.Value = false;
                SyncSemaphore.Release();
                UserDialogs.Instance.HideLoading();
            }
        }
        /// <summary>
        /// Reads fifteen per-set refresh stamps over one connection and returns the oldest one that
        /// is set. Stamps equal to DateTime.MinValue count as unset and are ignored, so a set never
        /// refreshed does not pull the result down. Example: stamps 09:00, 09:40 and MinValue give
        /// 09:00.
        /// </summary>
        public static async Task<DateTime> GetLastRefresh()
        {
            var dbConnection = DatabaseHelper.GetAsyncConnection();
            var dbRefreshDateList = new List<DateTime>
            {
                await SettingHelper.GetDateTimeAsync(dbConnection, "SiteLastRefreshed"),
                await SettingHelper.GetDateTimeAsync(dbConnection, "SystemReferenceLastRefreshed"),
                await SettingHelper.GetDateTimeAsync(dbConnection, "UserLastRefreshed"),
                await SettingHelper.GetDateTimeAsync(dbConnection, "CardTypeLastRefreshed"),
                await SettingHelper.GetDateTimeAsync(dbConnection, "CardLastRefreshed"),
                await SettingHelper.GetDateTimeAsync(dbConnection, "AdressesLastRefreshed"),
                await SettingHelper.GetDateTimeAsync(dbConnection, "PersonLastRefreshed"),
                await SettingHelper.GetDateTimeAsync(dbConnection, "LocationLastRefreshed"),
                await SettingHelper.GetDateTimeAsync(dbConnection, "ProductUnitLastRefreshed"),
                await SettingHelper.GetDateTimeAsync(dbConnection, "SaleShipmentLastRefreshed"),
                await SettingHelper.GetDateTimeAsync(dbConnection, "StandardNoteLastRefreshed"),
                await SettingHelper.GetDateTimeAsync(dbConnection, "MachineLastRefreshed"),
                await SettingHelper.GetDateTimeAsync(dbConnection, "ServiceCallLastRefreshed"),
                await SettingHelper.GetDateTimeAsync(dbConnection, "DeliveryLastRefreshed"),
                await SettingHelper.GetDateTimeAsync(dbConnection, "NotesLastRefreshed")
            };
            // Checking All first returns MinValue when every stamp is unset and avoids calling Min
            // on an empty sequence, which would throw InvalidOperationException.
            return dbRefreshDateList.All(d => d == DateTime.MinValue) ?
                DateTime.MinValue :
                dbRefreshDateList.Where(d => d != DateTime.MinValue).Min();
        }
        /// <summary>
        /// Returns the server's per-set change flags. The result is null when offline, when the
        /// lock wait times out, or after an error has been shown.
        /// </summary>
        public static async Task<AppGetRefreshOverviewResponse> GetRefreshOverview()
        {
            if (!DeviceHelper.IsConnected) return null;

            // Waits on the semaphore only when this async flow does not already hold it through
            // DownloadDataAsync. ownsLock then decides whether the finally block releases it, so a
            // lock held by the caller is never released here.
            var ownsLock = !SyncHeld.Value;
            if (ownsLock && !await SyncSemaphore.WaitAsync(SettingHelper.TimeoutMaxWait)) return null;

            try
            {
                // Hiding first replaces any indicator already showing with this message. On
                // success the indicator stays up; DownloadDataAsync's finally hides it.
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.ShowLoading("Refreshing data...", AltelorApplication.DefaultMaskType);

                var dbConnection = DatabaseHelper.GetAsyncConnection();
                var siteLastUpdated = await SettingHelper.GetLastUpdatedDateTime(dbConnection, "SiteLastUpdated", false);
                var systemReferenceLastUpdated = await SettingHelper.GetLastUpdatedDateTime(dbConnection, "SystemReferenceLastUpdated", false);
                var userLastUpdated = await SettingHelper.GetLastUpdatedDateTime(dbConnection, "UserLastUpdated", false);
                var cardTypeLastUpdated = await SettingHelper.GetLastUpdatedDateTime(dbConnection, "CardTypeLastUpdated", false);
                // The card stamp is read from the CustomerLastUpdated key.
                var cardLastUpdated = await SettingHelper.GetLastUpdatedDateTime(dbConnection, "CustomerLastUpdated", false);
                var addressLastUpdated = await SettingHelper.GetLastUpdatedDateTime(dbConnection, "AddressLastUpdated", false);
                var personLastUpdated = await SettingHelper.GetLastUpdatedDateTime(dbConnection, "PersonLastUpdated", false);
                var locationLastUpdated = await SettingHelper.GetLastUpdatedDateTime(dbConnection, "LocationLastUpdated", false);
                var productUnitLastUpdated = await SettingHelper.GetLastUpdatedDateTime(dbConnection, "ProductUnitLastUpdated", false);
                var productLastUpdated = await SettingHelper.GetLastUpdatedDateTime(dbConnection, "ProductLastUpdated", false);
                var saleShipmentLastUpdated = await SettingHelper.GetLastUpdatedDateTime(dbConnection, "SaleShipmentLastUpdated", false);
                var stockTransferOut = await SettingHelper.GetLastUpdatedDateTime(dbConnection, "StockTransferOutLastUpdated", false);
                var purchaseReceiptLastUpdated = await SettingHelper.GetLastUpdatedDateTime(dbConnection, "PurchaseReceiptLastUpdated", false);
                var standardNoteLastUpdated = await SettingHelper.GetLastUpdatedDateTime(dbConnection, "StandardNoteLastUpdated", false);
                var machineLastUpdated = await SettingHelper.GetLastUpdatedDateTime(dbConnection, "MachineLastUpdated", false);
                var serviceCallLastUpdated = await SettingHelper.GetLastUpdatedDateTime(dbConnection, "ServiceCallLastUpdated", false);
                var deliveryLastUpdated = await SettingHelper.GetLastUpdatedDateTime(dbConnection, "DeliveryLastUpdated", false);
                var notesLastUpdated = await SettingHelper.GetLastUpdatedDateTime(dbConnection, "NotesLastUpdated", false);
                // Each MinValue stamp, meaning no stored update time, is sent as null rather than
                // as the minimum date.
                var request = new Core.DataTransferObjects.App.RequestObjects.AppGetRefreshOverview
                {
                    RequestHeader = AppServiceHelper.GetRequestHeader(),
                    SiteLastUpdated = siteLastUpdated == DateTime.MinValue ? (DateTime?)null : siteLastUpdated,
                    SystemReferenceLastUpdated = systemReferenceLastUpdated == DateTime.MinValue ? (DateTime?)null : systemReferenceLastUpdated,
                    UserLastUpdated = userLastUpdated == DateTime.MinValue ? (DateTime?)null : userLastUpdated,
                    CardTypeLastUpdated = cardTypeLastUpdated == DateTime.MinValue ? (DateTime?)null : cardTypeLastUpdated,
                    CardLastUpdated = cardLastUpdated == DateTime.MinValue ? (DateTime?)null : cardLastUpdated,
                    AddressLastUpdated = addressLastUpdated == DateTime.MinValue ? (DateTime?)null : addressLastUpdated,
                    PersonLastUpdated = personLastUpdated == DateTime.MinValue ? (DateTime?)null : personLastUpdated,
                    LocationLastUpdated = locationLastUpdated == DateTime.MinValue ? (DateTime?)null : locationLastUpdated,
                    ProductUnitLastUpdated = productUnitLastUpdated == DateTime.MinValue ? (DateTime?)null : productUnitLastUpdated,
                    ProductLastUpdated = productLastUpdated == DateTime.MinValue ? (DateTime?)null : productLastUpdated,
                    SaleShipmentLastUpdated = saleShipmentLastUpdated == DateTime.MinValue ? (DateTime?)null : saleShipmentLastUpdated,
                    StockTransferOutLastUpdated = stockTransferOut == DateTime.MinValue ? (DateTime?)null : stockTransferOut,
                    PurchaseReceiptLastUpdated = purchaseReceiptLastUpdated == DateTime.MinValue ? (DateTime?)null : purchaseReceiptLastUpdated,
                    StandardNoteLastUpdated = standardNoteLastUpdated == DateTime.MinValue ? (DateTime?)null : standardNoteLastUpdated,
                    MachineLastUpdated = machineLastUpdated == DateTime.MinValue ? (DateTime?)null : machineLastUpdated,
                    ServiceCallLastUpdated = serviceCallLastUpdated == DateTime.MinValue ? (DateTime?)null : serviceCallLastUpdated,
                    DeliveryLastUpdated = deliveryLastUpdated == DateTime.MinValue ? (DateTime?)null : deliveryLastUpdated,
                    NoteLastUpdated = notesLastUpdated == DateTime.MinValue ? (DateTime?)null : notesLastUpdated
                };
                return await AppServiceHelper.SendAsync<Core.DataTransferObjects.App.RequestObjects.AppGetRefreshOverview, AppGetRefreshOverviewResponse>(request);
            }
            catch (Exception ex)
            {
                // Failures from reading settings or from the request end up here; the method then
                // falls through to return null.
                UserDialogs.Instance.HideLoading();
                AltelorMaster.ShowErrorMessage(ex);
            }
            finally
            {
                // Only a lock acquired in this call is released; a lock held by DownloadDataAsync
                // stays held until that method's own finally.
                if (ownsLock) SyncSemaphore.Release();
            }

            // Reached only after the catch, since the try returns the response on success.
            return null;
        }
        /// <summary>
        /// Allows one sync at a time across the process. Both public sync methods wait with a
        /// timeout and give up rather than block.
        /// </summary>
        private static readonly SemaphoreSlim SyncSemaphore = new SemaphoreSlim(1, 1);
        /// <summary>
        /// The value is per async flow: methods awaited by DownloadDataAsync after it sets the flag
        /// see it, but unrelated concurrent calls do not.
        /// </summary>
        private static readonly AsyncLocal<bool> SyncHeld = new AsyncLocal<bool>();
    }
}
