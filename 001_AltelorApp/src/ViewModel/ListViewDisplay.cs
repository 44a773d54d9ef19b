namespace Altelor.App.ViewModel
{
    /// <summary>
    /// A list row: the object it stands for, its text and its detail line.
    /// </summary>
    public class ListViewDisplay
    {
        public object Data { get; set; }
        public string Text { get; set; }
        public string Detail { get; set; }
    }
}
