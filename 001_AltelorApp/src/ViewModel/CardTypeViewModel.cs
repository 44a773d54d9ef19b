/*
 * Holds the card types listed under the title Card Types, narrowed by SearchText. Running
 * LoadCardTypeTypesCommand asks CardTypeHelper for the types that match the current text. It then
 * replaces CardTypes with a new collection, which raises a change notification so bound lists
 * refresh.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Altelor.App.BusinessLogic;
using Altelor.Core.DataTransferObjects.App;
using Xamarin.Forms;

namespace Altelor.App.ViewModel
{
    public class CardTypeViewModel : BaseViewModel
	{
		private ObservableCollection<CardType> cardTypes = new ObservableCollection<CardType>();

        public ObservableCollection<CardType> CardTypes
		{
			get => cardTypes;
			set
			{
				cardTypes = value;
				OnPropertyChanged(nameof(CardTypes));
			}
		}

        private Command loadCardTypeTypesCommand;

        /// <summary>
        /// The command is created on first access and cached, so every binding gets the same
        /// instance.
        /// </summary>
        public Command LoadCardTypeTypesCommand =>
            loadCardTypeTypesCommand ?? (loadCardTypeTypesCommand = new Command(async () => await ExecuteLoadCardTypeTypesCommand()));


		private string searchText = string.Empty;

		public string SearchText
		{
			get => searchText;
			set
			{
				searchText = value;
				OnPropertyChanged(nameof(SearchText));
			}
		}

		public CardTypeViewModel() : base()
		{
			Title = "Card Types";
		}

        public async Task ExecuteLoadCardTypeTypesCommand()
        {
            var cardTypes = await CardTypeHelper.GetCardTypesAsync(SearchText);
            CardTypes = new ObservableCollection<CardType>(cardTypes);
        }
    }
}
