// Stand-in for the Acr.UserDialogs library, which no registry here serves. It has only the
// members that the app calls, and it shows each dialog as text: the message goes to standard
// output, and a confirm or a prompt reads the user's answer as a line from standard input.
using System;
using System.Drawing;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public enum MaskType
    {
        Black
    }

    public class ToastAction
    {
        public string Text { get; set; }
    }

    public class ToastConfig
    {
        public ToastConfig(string message)
        {
            Message = message;
        }

        public string Message { get; set; }
        public Color? BackgroundColor { get; set; }
        public ToastAction Action { get; set; }

        // A toast written to the console stays there, so there is no duration to keep.
        public ToastConfig SetDuration(int millis)
        {
            return this;
        }
    }

    public class PromptResult
    {
        public bool Ok { get; set; }
    }

    public class UserDialogs
    {
        public static UserDialogs Instance { get; } = new UserDialogs();

        public void ShowLoading(string title, MaskType maskType)
        {
            Console.WriteLine("(loading) " + title);
        }

        // The loading line is already written and nothing covers the screen, so there is nothing
        // to take away.
        public void HideLoading()
        {
        }

        public void Toast(ToastConfig config)
        {
            Console.WriteLine("(toast) " + config.Message.Trim() + (config.Action == null ? "" : " [" + config.Action.Text + "]"));
        }

        public void Alert(string message, string title)
        {
            Console.WriteLine("(alert) " + Titled(message, title));
        }

        public Task AlertAsync(string message, string title)
        {
            Alert(message, title);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Yes when the line read is "y"; any other line, or the end of input, is no.
        /// </summary>
        public Task<bool> ConfirmAsync(string message, string title, string okText, string cancelText)
        {
            Console.WriteLine("(confirm) " + Titled(message, title) + " [y: " + (okText ?? "OK") + ", n: " + (cancelText ?? "Cancel") + "]");
            return Task.FromResult(Console.ReadLine()?.Trim() == "y");
        }

        /// <summary>
        /// A line read is the user's entry and OK; the end of input is Cancel.
        /// </summary>
        public Task<PromptResult> PromptAsync(string message, string title, string okText, string cancelText, string placeholder)
        {
            Console.WriteLine("(prompt) " + Titled(message, title));
            return Task.FromResult(new PromptResult { Ok = Console.ReadLine() != null });
        }

        private static string Titled(string message, string title)
        {
            return string.IsNullOrEmpty(title) ? message : title + ": " + message;
        }
    }
}
