/*
 * Fetches one file attachment's bytes and media type from the app service by posting a JSON
 * request, with a loading indicator shown while it runs. Any failure is shown to the user and ends
 * in (null, null).
 */
using Acr.UserDialogs;
using Newtonsoft.Json;
using Altelor.App.Common;
using Altelor.Core.DataTransferObjects.App.RequestObjects;
using Altelor.Core.Functions;
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Altelor.App.Views;

namespace Altelor.App.BusinessLogic
{
    public static class FileAttachmentHelper
    {
        public static async Task<(byte[] fileContent, string contentType)> Download(int attachmentOid)
        {
            try
            {
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.ShowLoading("Downloading attachment...", AltelorApplication.DefaultMaskType);
                using var httpClient = ServiceHelper.GetHttpClient(AppServiceHelper.GetUrl());
                // Asks for identity encoding, so the body arrives as the server sent it, without
                // compression.
                httpClient.DefaultRequestHeaders.AcceptEncoding.Add(new System.Net.Http.Headers.StringWithQualityHeaderValue("Identity"));

                var request = new AppGetAttachment()
                {
                    RequestHeader = AppServiceHelper.GetRequestHeader(),
                    FileAttachment = attachmentOid
                };
                var jsonRequest = JsonConvert.SerializeObject(request);
                var content = new StringContent(jsonRequest, Encoding.UTF8, "application/json");
                // The endpoint path is json/reply/ followed by the request type name, here
                // AppGetAttachment.
                var response = await httpClient.PostAsync($"json/reply/{request.GetType().Name}", content).ConfigureAwait(false);
                // A non-success status throws here and falls into the catch, which shows the
                // error.
                response.EnsureSuccessStatusCode();
                var result = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                // A reply without a Content-Type header throws here and also ends in (null, null).
                var responseContentType = response.Content.Headers.ContentType.MediaType;
                return (result, responseContentType);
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

            // Reached only after an error was shown; callers must check for null bytes.
            return (null, null);
        }
    }
}
