/*
 * Platform-neutral contract for loading indicators, toasts, alerts, confirmations and prompts.
 * ConfirmAsync and PromptAsync return the user's choice as a bool.
 */
using System.Threading.Tasks;

namespace CCforPathfinder.Services
{
    public interface IDialogService
    {
        void ShowLoadingMessage(string Message = "", bool Blocking = true, int timeout = -1);
        void DismissLoadingMessage();
        void Toast(string message, int priority = MessagePriority.Regular, string description = null, int timeoutMilis = 5000);
        void Alert(string message, string title = null);
        Task AlertAsync(string message, string title = null);
        Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null);
        Task<bool> PromptAsync(string message, string title, string okText = null, string cancelText = null);
    }

    /// <summary>
    /// Integer constants for Toast's priority, ordered Low 250, Regular 500, High 1000. Because
    /// they are const, Regular can serve as Toast's default value.
    /// </summary>
    public static class MessagePriority
    {
		public const int Low = 250;
        public const int Regular = 500;
        public const int High = 1000;
    }
}
