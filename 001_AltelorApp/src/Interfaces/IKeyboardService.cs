namespace Altelor.App.Interfaces
{
    /// <summary>
    /// Platform service, registered with DependencyService, that closes the soft keyboard.
    /// </summary>
    public interface IKeyboardService
    {
        void Dismiss();
    }
}
