/*
 * Backs a meter type lookup: the command loads meter types once through MeterTypeHelper, keeps
 * them in MeterTypes, and publishes a filtered copy on the MessagingCenter message
 * "MeterTypeLookupLoaded". IsBusy guards against overlapping runs, and SearchText decides which
 * items the published list holds. A page therefore sets SearchText before running the command and
 * listens for the message rather than binding to MeterTypes.
 */
using Altelor.App.BusinessLogic;
using Altelor.Core.DataTransferObjects.App;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
namespace Altelor.App.ViewModel
{
    public class MeterTypeViewModel : BaseViewModel
    {
        private Command loadLookupItemsCommand;
        private MeterType selectedMeterType;
        private ObservableCollection<MeterType> metertypes = new ObservableCollection<MeterType>();
        private string searchText = string.Empty;

        public MeterTypeViewModel()
        {
            this.Title = "MeterType";
        }

        public Command LoadLookupItemsCommand
        {
            get
            {
                // Created on first access and reused, so every binding gets the same Command
                // instance.
                return this.loadLookupItemsCommand ?? (this.loadLookupItemsCommand = new Command(async () => await this.ExecuteLoadLookupItemsCommand()));
            }
        }

        public ObservableCollection<MeterType> MeterTypes
        {
            get
            {
                return this.metertypes;
            }
            set
            {
                this.metertypes = value;
                this.OnPropertyChanged(nameof(MeterTypes));
            }
        }
        public string SearchText
        {
            get
            {
                return this.searchText;
            }
            set
            {
                this.searchText = value;
                this.OnPropertyChanged(nameof(SearchText));
            }
        }
        public MeterType SelectedMeterType
        {
            get
            {
                return this.selectedMeterType;
            }
            set
            {
                this.selectedMeterType = value;
                this.OnPropertyChanged(nameof(SelectedMeterType));
            }
        }
        private async Task ExecuteLoadLookupItemsCommand()
        {
            if (this.IsBusy)
            {
                return;
            }
            this.IsBusy = true;
            try
            {
                // Only an empty or null collection triggers a load; later runs reuse the cached
                // items and just refilter them.
                if (this.MeterTypes == null || this.MeterTypes.Count == 0)
                {
                    List<MeterType> meterTypeList = await MeterTypeHelper.GetMeterTypes();
                    this.MeterTypes = new ObservableCollection<MeterType>(meterTypeList);
                }
            }
            catch
            {
                // Clears the busy flag before rethrowing, so a failed load does not block every
                // later run.
                this.IsBusy = false;
                throw;
            }
            // Case-insensitive substring match on Code: SearchText "b1" keeps "AB12", and an empty
            // SearchText keeps all items. MeterTypes itself is never narrowed.
            var list = string.IsNullOrEmpty(this.SearchText) ? this.MeterTypes.ToList() : this.MeterTypes.Where(m => m.Code.IndexOf(this.SearchText, StringComparison.CurrentCultureIgnoreCase) >= 0).ToList();
            this.IsBusy = false;
            MessagingCenter.Send<MeterTypeViewModel, List<MeterType>>(this, "MeterTypeLookupLoaded", list);
        }
    }
}
