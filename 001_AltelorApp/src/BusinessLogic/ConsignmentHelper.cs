/*
 * Reads and writes consignment detail rows in the local database and asks the server for delivery
 * options for a set of consignments. The option request shows a loading indicator and reports
 * failures by showing an error and returning null.
 */
using Altelor.App.Views;
using System;
using Altelor.Core.DataTransferObjects.App;
using System.Collections.Generic;
using System.Threading.Tasks;
using SQLite;
using Altelor.Core.DataTransferObjects.General;
using Acr.UserDialogs;
using Altelor.App.Common;
using Altelor.Core.DataTransferObjects.App.RequestObjects;
using Altelor.Core.DataTransferObjects.App.ResponseObjects;


namespace Altelor.App.BusinessLogic
{
    public static class ConsignmentHelper
    {
        /// <summary>
        /// Returns the consignment rows linked to the shipment's Oid; saleShipment must not be
        /// null, since its Oid is read directly.
        /// </summary>
        public static async Task<List<ConsignmentDetail>> GetConsignmentsAsync(SaleShipment saleShipment)
        {
            var dbConnection = DatabaseHelper.GetAsyncConnection();
            var sql = "SELECT *  FROM ConsignmentDetail where SaleShipment = ?";

            var results = await dbConnection.QueryAsync<ConsignmentDetail>(sql, saleShipment.Oid);
            return results;
        }

        public static async Task InsertOrReplaceAsync(ConsignmentDetail consignmentDetail)
        {
            await InsertOrReplaceAsync(DatabaseHelper.GetAsyncConnection(), consignmentDetail);
        }

        /// <summary>
        /// Takes a connection so a caller can write several rows through one it already holds; a
        /// row with the same primary key is replaced, otherwise one is added.
        /// </summary>
        public static async Task InsertOrReplaceAsync(SQLiteAsyncConnection dbConnection, ConsignmentDetail consignmentDetail)
        {
            await dbConnection.InsertOrReplaceAsync(consignmentDetail);
        }

        public static async Task<DeliveryOptionResponse> GetDeliveryOptionsAsync(List<ConsignmentDetail> consignments, int saleShipmentOid)
        {
            DeliveryOptionResponse result = null;
            try
            {
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.ShowLoading("Get Consignment Options...", AltelorApplication.DefaultMaskType);

                var request = new AppGetDeliveryOptions()
                {
                    RequestHeader = AppServiceHelper.GetRequestHeader(),
                    Consignments = consignments,
                    SaleShipmentOid = saleShipmentOid
                };

                var response = await AppServiceHelper.SendAsync<AppGetDeliveryOptions, AppGetDeliveryOptionsResponse>(request);
                // Options are returned only when a reply exists and reports Result true; Result
                // false yields null just as an error does.
                result = response != null && response.Result ? response.Options : null;
            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
                AltelorMaster.ShowErrorMessage(ex);
            }
            finally
            {
                UserDialogs.Instance.HideLoading();
            }

            return result;
        }
    }
}
