using Acr.UserDialogs;
using System.Drawing;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace CCforPathfinder.Services
{
    public class DialogService : IDialogService
    {

        /// <summary>
        /// Blocking and timeout are ignored; the overlay stays up until it is dismissed.
        /// </summary>
        public void ShowLoadingMessage(string Message = "", bool Blocking = true, int timeout = -1)
        {
            UserDialogs.Instance.ShowLoading(Message, MaskType.Black);
            isLoading = true;
        }

        /// <summary>
        /// Hides the overlay and shows the toast that Toast held back while it was up.
        /// </summary>
        public void DismissLoadingMessage()
        {
            UserDialogs.Instance.HideLoading();
            isLoading = false;
            if (delayedToast)
            {
                delayedToast = false;
                var config = ToastConfig;
                Device.BeginInvokeOnMainThread(() => UserDialogs.Instance.Toast(config));
            }
        }

        private ToastConfig _toastConfig;

        private bool isLoading;
        private bool delayedToast;

        /// <summary>
        /// Built lazily. Toast starts a new one on each call, so a toast still waiting for the main
        /// thread keeps its own message and duration.
        /// </summary>
        private ToastConfig ToastConfig =>
             _toastConfig ?? (_toastConfig = new ToastConfig(string.Empty)
             {
                 BackgroundColor = Xamarin.Forms.Color.OrangeRed,
                 Action = new ToastAction
                 {
                     Text = "Dismiss"
                 }
             });

        public void Toast(string message, int priority = MessagePriority.Regular, string description = null, int timeoutMilis = 5000)
        {
            _toastConfig = null;
            var config = ToastConfig;
            // The two leading spaces add padding before the text inside the toast.
            config.Message = "  " + message;
            config.SetDuration(timeoutMilis);
            // While loading is shown, the toast is not displayed but only marked as pending; the
            // config kept is the latest one.
            if (isLoading)
            {
                delayedToast = true;
                return;
            }

            // Marshalled to the main thread because Toast can be called from a background thread.
            Device.BeginInvokeOnMainThread(() => UserDialogs.Instance.Toast(config));
        }

        public void Alert(string message, string title = null)
        {
            UserDialogs.Instance.Alert(message, title);
        }   

        public async Task AlertAsync(string message, string title = null)
        {
            await UserDialogs.Instance.AlertAsync(message, title);
        }

        public async Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null)
        {
            return await UserDialogs.Instance.ConfirmAsync(message, title, okText, cancelText);
        }

        public async Task<bool> PromptAsync(string message, string title, string okText = null, string cancelText = null)
        {
            // Only whether OK was pressed is returned; the text typed by the user is discarded.
            var response = await UserDialogs.Instance.PromptAsync(message, title, okText, cancelText, "");

            return response.Ok;
        }
    }
}
