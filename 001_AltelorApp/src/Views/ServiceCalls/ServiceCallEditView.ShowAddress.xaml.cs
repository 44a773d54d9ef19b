/*
 * Handles the show-address button of the service call edit view by copying the call's customer
 * address into a new Address and passing it to AddressHelper.NavigateToAddress.
 */
using Altelor.App.BusinessLogic;
using System;
using System.CodeDom.Compiler;
using Xamarin.Forms.Xaml;
using Altelor.App.Common;
using Altelor.Core.DataTransferObjects.App;

namespace Altelor.App.Views.ServiceCalls
{
    public partial class ServiceCallEditView : Xamarin.Forms.ScrollView, IDetailView, ICapturedSignatureHandler, IBarCodeHandler
    {
        /// <summary>
        /// Does nothing when there is no view model or service call, so a tap before one is loaded
        /// is ignored.
        /// </summary>
        private async void ShowAddressButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                // add an address object
                if (ViewModel?.ServiceCall != null)
                {
                    var serviceCall = ViewModel.ServiceCall;
                    // CustomerAddressName fills both DisplayName and Name; suburb and the four
                    // street lines are copied as they stand.
                    AddressHelper.NavigateToAddress(new Address
                    {
                        DisplayName = serviceCall.CustomerAddressName,
                        Name = serviceCall.CustomerAddressName,
                        Suburb = serviceCall.CustomerAddressSuburbName,
                        Street1 = serviceCall.CustomerAddressStreet1,
                        Street2 = serviceCall.CustomerAddressStreet2,
                        Street3 = serviceCall.CustomerAddressStreet3,
                        Street4 = serviceCall.CustomerAddressStreet4
                    });
                }

            }
            catch (Exception ex)
            {
                // Exceptions from building the address or the navigation call go to
                // ShowErrorMessage rather than escaping the event handler.
                AltelorMaster.ShowErrorMessage(ex);
            }
        }
    }
}
