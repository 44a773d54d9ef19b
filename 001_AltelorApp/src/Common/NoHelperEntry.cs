using Xamarin.Forms;

namespace Altelor.App.Common
{
    /// <summary>
    /// An Entry without spell check, text prediction or auto-capitalisation, for host and user
    /// names.
    /// </summary>
    public class NoHelperEntry : Entry
    {
        public NoHelperEntry()
        {
            Keyboard = Keyboard.Create(KeyboardFlags.None);
            IsSpellCheckEnabled = false;
            IsTextPredictionEnabled = false;
        }
    }
}
