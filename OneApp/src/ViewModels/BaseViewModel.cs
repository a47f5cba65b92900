using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace OneApp.ViewModels
{
    /// <summary>
    /// Busy flag and error text shared by the view models; both are bound by the pages.
    /// </summary>
    public class BaseViewModel : INotifyPropertyChanged
    {
        bool isBusy;
        string errorText;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsBusy
        {
            get { return isBusy; }
            set { SetProperty(ref isBusy, value); }
        }

        public string ErrorText
        {
            get { return errorText; }
            set { SetProperty(ref errorText, value); }
        }

        protected void SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            field = value;
            OnPropertyChanged(propertyName);
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
