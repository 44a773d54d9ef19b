/*
 * Turns a support ticket into form fields and a list of files, then sends them in one multipart
 * form-data request and returns the new ticket's id. Post maps contact details, text, priority and
 * department onto fixed field names and collects attachment, screenshot and log paths as FileInfo
 * objects. Upload writes each field and file as a MIME part into a memory buffer, posts it with
 * WebClient and reads the id from the JSON reply. On failure it logs and returns null, or the id
 * parsed from an error response body.
 */
using HeyRed.Mime;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using Altelor.Core.Models;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;

namespace Altelor.Core.BusinessLogic
{
  public static class SupportTicketHelper
  {
    private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Address of the helpdesk's ticket API.
    /// </summary>
    public static string ApiUrl { get; set; } = "https://helpdesk.example/api/v2/tickets";

    /// <summary>
    /// Key sent as the Basic authorization credential.
    /// </summary>
    public static string ApiKey { get; set; } = "YOUR_API_KEY";

    /// <summary>
    /// Priority is posted as the enum's integer value, so a member numbered 3 is sent as "3".
    /// Attachments is enumerated without a null check, as is LogFilePaths when AttachErrorLog is
    /// set.
    /// </summary>
    public static string Post(SupportTicket supportTicket)
    {
      var dataToPost = new NameValueCollection(){
        {"name", supportTicket.FullName},
        {"email", supportTicket.Email},
        {"subject", supportTicket.Subject},
        {"status", "2"},
        {"priority", Convert.ToString((int)supportTicket.Priority)},
        {"description", supportTicket.Message},
        {"group_id", "2043000792673"},
        {"product_id", "44000000526"},
        {"source", "9"}
      };

      // Departments other than these three add no "type" field to the request.
      switch (supportTicket.Deparment)
      {
        case TicketDeparment.General:
        case TicketDeparment.Altelor:
          dataToPost.Add("type", "Software Support");
          break;
        case TicketDeparment.Infrastructure:
          dataToPost.Add("type", "IT Support");
          break;
        default:
          break;
      }

      var attachmentsFileList = new List<FileInfo>();

      foreach (var item in supportTicket.Attachments)
      {
        attachmentsFileList.Add(new FileInfo(item));
      }

      // The screenshot is skipped when its path is null or empty, even if AttachScreenshot is set.
      if (supportTicket.AttachScreenshot && !string.IsNullOrEmpty(supportTicket.ScreenShotPath))
      {
        attachmentsFileList.Add(new FileInfo(supportTicket.ScreenShotPath));
      }

      if (supportTicket.AttachErrorLog)
      {
        foreach (var item in supportTicket.LogFilePaths)
        {
          attachmentsFileList.Add(new FileInfo(item));
        }
      }

      return Upload(dataToPost, attachmentsFileList);
    }

    /// <summary>
    /// Fields become parts before files. For example, ten fields and two files give twelve parts.
    /// </summary>
    private static string Upload(NameValueCollection requestParameters, List<FileInfo> files)
    {
      using (var wc = new WebClient())
      {
        wc.Headers[HttpRequestHeader.Authorization] = @"Basic " + Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(ApiKey));

        var mimeParts = new List<MimePart>();
        try
        {
          // HTTP fields
          foreach (string key in requestParameters.AllKeys)
          {
            var part = new MimePart();
            part.Headers["Content-Disposition"] = "form-data; name=\"" + key + "\"";
            part.Data = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(requestParameters[key]));
            mimeParts.Add(part);
          }

          // Files
          foreach (var file in files)
          {
            var part = new MimePart();
            var fileNameToUpload = file.Name;
            part.Headers["Content-Disposition"] = "form-data; name=\"attachments[]\"; filename=\"" + fileNameToUpload + "\"";
            // Content type comes from the file's extension. Content-Disposition carries only the
            // bare file name, without its directory.
            part.Headers["Content-Type"] = MimeTypesMap.GetMimeType(file.FullName);
            // Each file is read wholly into memory here. A missing or unreadable file throws and
            // sends the whole upload to the catch block.
            part.Data = new MemoryStream(File.ReadAllBytes(file.FullName));
            mimeParts.Add(part);
          }

          var boundary = "----------" + DateTime.Now.Ticks.ToString("x");
          wc.Headers.Add(HttpRequestHeader.ContentType, "multipart/form-data; boundary=" + boundary);

          // Build the form data (excluding file content)
          var formDataLength = 0L;
          var footer = System.Text.Encoding.UTF8.GetBytes("--" + boundary + "--\r\n");

          // calculate length of HTTP fields, footers, get total
          foreach (var part in mimeParts)
            formDataLength += part.GenerateHeaderFooterData(boundary);

          var buffer = new byte[8192];
          var CRLF = System.Text.Encoding.UTF8.GetBytes("\r\n");
          int bytesRead;
          // Build a complete request body
          using (var requestStream = new MemoryStream())
          {
            // Each part is written as its header, then its data in 8192-byte chunks, then CRLF.
            // The closing boundary follows only after every part.
            foreach (var part in mimeParts)
            {
              // write request/file part header (ex: --delimiter
              requestStream.Write(part.Header, 0, part.Header.Length);

              // write rest of part to request stream (file data or http field content)
              while ((bytesRead = part.Data.Read(buffer, 0, buffer.Length)) > 0)
              {
                requestStream.Write(buffer, 0, bytesRead);
              }

              part.Data.Dispose();

              // make sure we end part headers or part data with CRLF
              requestStream.Write(CRLF, 0, CRLF.Length);
            }
            // write footer or content with boundary
            requestStream.Write(footer, 0, footer.Length);

            var responseBytes = wc.UploadData(ApiUrl, requestStream.ToArray());
            // The reply is parsed as JSON and its "id" property returned as a string. A reply
            // without one yields null.
            dynamic j = JObject.Parse(System.Text.Encoding.UTF8.GetString(responseBytes));
            return (string)j.id;
          }
        }
        catch (Exception ex)
        {
          //Attempt to clean up all memory streams.
          foreach (var part in mimeParts)
          {
            if (part.Data != null)
            {
              part.Data.Dispose();
            }
          }

          // log the exception to debug
          if (ex.GetType().Name == "WebException" && ((WebException)ex).Response != null)
          {
            string responseText;
            // When the server answered with an error status, its body is logged with the exception
            // and then parsed for an id; a body that is not JSON (such as an HTML error page) gives null.
            using (var reader = new StreamReader(((HttpWebResponse)((WebException)ex).Response).GetResponseStream(), System.Text.Encoding.UTF8))
            {
              responseText = reader.ReadToEnd();
              Logger.Warn(ex, $"Unable to submit ticket via API. " + responseText);
            }
            try
            {
              dynamic j = JObject.Parse(responseText);
              return (string)j.id;
            }
            catch (JsonReaderException)
            {
              return null;
            }
          }
          Logger.Warn(ex, "Unable to submit ticket via API.");
        }
        return null;
      }
    }
  }
}
