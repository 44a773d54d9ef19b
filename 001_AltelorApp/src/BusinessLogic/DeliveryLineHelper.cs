/*
 * Saves a delivery line locally, filling in its location and date when unset, then queues it for
 * the server and runs the queue.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Altelor.App.Common;
using Altelor.App.Enumerations;
using Altelor.App.Views;
using Altelor.Core.DataTransferObjects.App;
using Xamarin.Essentials;

namespace Altelor.App.BusinessLogic
{
    public static class DeliveryLineHelper
    {
        public static async Task SaveDeliveryLine(DeliveryLine deliveryline)
        {
            // A coordinate within 0.01 of zero counts as unset: Latitude 0.005 with Longitude
            // 151.2 triggers a fix and both values are replaced. Lookup failures are ignored and
            // the save goes on with the old values.
            if (Math.Abs(deliveryline.Latitude) < 0.01 || Math.Abs(deliveryline.Longitude) < 0.01)
            {
                try
                {
                    var result =
                        await Geolocation.GetLocationAsync(new GeolocationRequest(GeolocationAccuracy.Medium));

                    if (result != null)
                    {
                        deliveryline.Latitude = result.Latitude;
                        deliveryline.Longitude = result.Longitude;
                    }
                }
                catch
                {
                }
            }

            if (deliveryline.DeliveryLineDate == DateTime.MinValue)
            {
                deliveryline.DeliveryLineDate = DateTime.Now;
            }
            // Stored before queuing, since the queue item carries only the line's Oid.
            await DatabaseHelper.GetAsyncConnection().InsertOrReplaceAsync(deliveryline);
            await TransactionQueueHelper.Enqueue(TransactionQueueItemType.SaveDeliveryLine, deliveryline.Oid, string.Empty);
            await TransactionQueueHelper.ExecuteQueueAsync();
        }
    }
}
