// Stand-in for the Acr.UserDialogs package, which no registry here serves: every dialog is written
// to the console; those that wait for the user take the answer from UserDialogs.Answer (the start
// program reads it from standard input, tests set it in code). With no answer source they throw.
using System;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    /// <summary>
    /// Each waiting call builds a DialogRequest and passes it to UserDialogs.Ask, which prints it
    /// and returns Answer's reply. ConfirmAsync turns that reply into true or false, PromptAsync
    /// reports Ok for any non-null reply, and the synchronous Alert only prints. Results come back
    /// as already finished tasks, and the loading flag only decides whether HideLoading prints a
    /// closing line.
    /// </summary>
    public enum MaskType { Black, Clear }

    public enum InputType { Default, Number, NumericPassword }

    public class PromptConfig
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public InputType InputType { get; set; }
        public string OkText { get; set; } = "OK";
        public string CancelText { get; set; } = "Cancel";
    }

    public class PromptResult
    {
        public PromptResult(bool ok, string text) { Ok = ok; Text = text; }
        public bool Ok { get; }
        public string Text { get; }
    }

    /// <summary>A dialog waiting for the user: Kind is "Alert", "Confirm" or "Prompt".</summary>
    public class DialogRequest
    {
        public string Kind { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }
        public string OkText { get; set; }
        public string CancelText { get; set; }
        public InputType InputType { get; set; }
        public override string ToString() => $"[{Kind}] {(string.IsNullOrEmpty(Title) ? "" : Title + ": ")}{Message}" +
            (Kind == "Alert" ? $" [{OkText}]" : $" [{OkText}/{CancelText}]");
    }

    public interface IUserDialogs
    {
        void Alert(string message, string title = null, string okText = null);
        Task AlertAsync(string message, string title = null, string okText = null);
        Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null);
        Task<PromptResult> PromptAsync(string message, string title = null, string okText = null, string cancelText = null, string placeholder = "", InputType inputType = InputType.Default);
        Task<PromptResult> PromptAsync(PromptConfig config);
        void ShowLoading(string title = null, MaskType? maskType = null);
        void HideLoading();
    }

    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; set; } = new ConsoleUserDialogs();

        /// <summary>
        /// Answers a waiting dialog. Alert: any value dismisses it. Confirm: the OK text, "y", "yes", "ok" or
        /// "true" (any case) confirm, anything else cancels. Prompt: the text entered, null cancels.
        /// </summary>
        public static Func<DialogRequest, string> Answer { get; set; }

        internal static string Ask(DialogRequest request)
        {
            Console.WriteLine(request);
            var answer = Answer ?? throw new InvalidOperationException("No answer source (UserDialogs.Answer) for " + request);
            return answer(request);
        }
    }

    class ConsoleUserDialogs : IUserDialogs
    {
        bool loading;

        public void Alert(string message, string title = null, string okText = null)
        {
            Console.WriteLine(new DialogRequest { Kind = "Alert", Title = title, Message = message, OkText = okText ?? "OK" });
        }

        public Task AlertAsync(string message, string title = null, string okText = null)
        {
            UserDialogs.Ask(new DialogRequest { Kind = "Alert", Title = title, Message = message, OkText = okText ?? "OK" });
            return Task.CompletedTask;
        }

        public Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null)
        {
            okText = okText ?? "OK";
            var answer = UserDialogs.Ask(new DialogRequest { Kind = "Confirm", Title = title, Message = message, OkText = okText, CancelText = cancelText ?? "Cancel" })?.Trim();
            bool Is(string s) => string.Equals(answer, s, StringComparison.OrdinalIgnoreCase);
            return Task.FromResult(Is(okText) || Is("y") || Is("yes") || Is("ok") || Is("true"));
        }

        public Task<PromptResult> PromptAsync(string message, string title = null, string okText = null, string cancelText = null, string placeholder = "", InputType inputType = InputType.Default)
        {
            // The placeholder argument is dropped here and never reaches the request, whereas the
            // library shows it as the input's hint.
            return PromptAsync(new PromptConfig { Title = title, Message = message, InputType = inputType, OkText = okText ?? "OK", CancelText = cancelText ?? "Cancel" });
        }

        public Task<PromptResult> PromptAsync(PromptConfig config)
        {
            var text = UserDialogs.Ask(new DialogRequest { Kind = "Prompt", Title = config.Title, Message = config.Message, OkText = config.OkText, CancelText = config.CancelText, InputType = config.InputType });
            return Task.FromResult(new PromptResult(text != null, text));
        }

        public void ShowLoading(string title = null, MaskType? maskType = null)
        {
            loading = true;
            Console.WriteLine("[Loading] " + title);
        }

        public void HideLoading()
        {
            if (loading) Console.WriteLine("[Loading] done");
            loading = false;
        }
    }
}
