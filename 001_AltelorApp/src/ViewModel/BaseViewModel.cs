using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Altelor.Core.DataTransferObjects;
using Xamarin.Forms;

namespace Altelor.App.ViewModel
{
    /// <summary>
    /// Base of every view model: change notification, the page title, a busy flag, the navigation
    /// of the page showing it and the object it was opened for.
    /// </summary>
    public class BaseViewModel : INotifyPropertyChanged
    {
        private string title = string.Empty;
        private bool isBusy;
        private IKey selectedObject;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Title
        {
            get => title;
            set => SetField(ref title, value);
        }

        public bool IsBusy
        {
            get => isBusy;
            set => SetField(ref isBusy, value);
        }

        public INavigation CurrentNavigation { get; set; }

        public IKey SelectedObject
        {
            get => selectedObject;
            set => SetField(ref selectedObject, value);
        }

        /// <summary>
        /// Loads what the detail view shows for SelectedObject; run before UpdateBindings.
        /// </summary>
        public virtual Task LoadChildItems()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// An empty name tells bindings that every property changed.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }
    }

    public static class BaseViewModelExtensions
    {
        /// <summary>
        /// Notifies a change of the property the lambda reads, e.g. vm.OnPropertyChanged(l => l.Title).
        /// </summary>
        public static void OnPropertyChanged<T, TP>(this T viewModel, Expression<Func<T, TP>> property) where T : BaseViewModel
        {
            viewModel.OnPropertyChanged(((MemberExpression)property.Body).Member.Name);
        }
    }
}
