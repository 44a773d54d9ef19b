/*
 * Adds a "Customer" property, read from the stored "HostName" setting when one exists, to each App
 * Center analytics event, page view and tracked exception. Each method builds its property
 * dictionary, awaits the setting lookup, then hands the result to Analytics or Crashes.
 */
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Altelor.App.BusinessLogic;
using System.Threading.Tasks;
using System;
using System.Collections.Generic;

namespace Altelor.App.Common
{
    public static class AnalyticsHelper
    {
        /// <summary>
        /// Records a "Page Loaded" event whose "Name" property is the given page name.
        /// </summary>
        public static async Task TrackAppPage(string pageNameToTrack)
        {
            var properties = new Dictionary<string, string> { ["Name"] = pageNameToTrack };

            var customerName = await SettingHelper.GetAsync("HostName");
            if (customerName != null)
            {
                properties.Add("Customer", customerName.Value);
            }

            Analytics.TrackEvent("Page Loaded", properties);
        }

        public static async Task TrackAppEvent(string name, IDictionary<string, string> properties = null)
        {
            if (properties == null)
            {
                properties = new Dictionary<string, string>();
            }

            var customerName = await SettingHelper.GetAsync("HostName");
            if (customerName != null)
            {
                // Copies the caller's dictionary before adding "Customer", so the caller's
                // instance is left unchanged. The indexer overwrites any "Customer" key the caller
                // already supplied.
                properties = new Dictionary<string, string>(properties) { ["Customer"] = customerName.Value };
            }

            Analytics.TrackEvent(name, properties);
        }

        public static async Task TrackAppException(Exception ex)
        {
            var properties = new Dictionary<string, string>();
            
            var customerName = await SettingHelper.GetAsync("HostName");
            if (customerName != null)
            {
                properties.Add("Customer", customerName.Value);
            }

            // Sends a handled exception to Crashes. It carries only the "Customer" property, or no
            // properties when the setting is missing.
            Crashes.TrackError(ex, properties);
        }
    }
}
