// Stand-in for the phone host. No Xamarin.Forms platform backend runs here, so this console
// program does the platform's part and no more: it runs the app on a UI thread of its own, tells
// each page when it appears or disappears, prints the current page as text and takes the user's
// clicks, taps, typing and back key as commands, one a line, from standard input.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CCforPathfinder;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Host
{
    /// <summary>
    /// The UI thread: the continuations of the app's async handlers and BeginInvokeOnMainThread
    /// run here, and Run lasts until every async handler that its action started has finished.
    /// </summary>
    public class UiThread : SynchronizationContext
    {
        readonly BlockingCollection<(SendOrPostCallback callback, object state)> queue = new BlockingCollection<(SendOrPostCallback, object)>();
        int operations;

        public override void Post(SendOrPostCallback callback, object state) => queue.Add((callback, state));
        public override void OperationStarted() => Interlocked.Increment(ref operations);
        public override void OperationCompleted() => Interlocked.Decrement(ref operations);

        public void Run(Action action)
        {
            var previous = Current;
            SetSynchronizationContext(this);
            try
            {
                action();
                while (Volatile.Read(ref operations) > 0 || queue.Count > 0)
                {
                    var work = queue.Take();
                    work.callback(work.state);
                }
            }
            finally
            {
                SetSynchronizationContext(previous);
            }
        }
    }

    /// <summary>
    /// What Xamarin.Forms asks of a platform; what the app never reaches is not supported.
    /// </summary>
    public class PlatformServices : IPlatformServices
    {
        readonly UiThread ui;

        public PlatformServices(UiThread ui) => this.ui = ui;

        public bool IsInvokeRequired => SynchronizationContext.Current != ui;
        public string RuntimePlatform => "Console";
        public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;
        public void BeginInvokeOnMainThread(Action action) => ui.Post(_ => action(), null);
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
        public Ticker CreateTicker() => throw new NotSupportedException();
        public string GetHash(string input) => throw new NotSupportedException();
        public string GetMD5Hash(string input) => throw new NotSupportedException();
        public Color GetNamedColor(string name) => throw new NotSupportedException();
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
        public void OpenUriAction(Uri uri) => throw new NotSupportedException();
        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
        public void QuitApplication() => throw new NotSupportedException();
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();
    }

    public class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    public static class Phone
    {
        public static readonly UiThread Ui = new UiThread();
        static App app;
        static Page current;
        static List<Button> buttons = new List<Button>();
        static List<Cell> rows = new List<Cell>();
        static ListView list;
        static InputView input;

        public static NavigationPage Navigation => (NavigationPage)app.MainPage;
        public static Page CurrentPage => current;

        /// <summary>
        /// Starts the app on its database file and shows its first page.
        /// </summary>
        public static App Start(string dbPath)
        {
            Device.PlatformServices = new PlatformServices(Ui);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            App.ScreenWidth = 360;
            Ui.Run(() =>
            {
                app = new App(dbPath);
                app.SendStart();
                Navigation.Pushed += PageChanged;
                Navigation.Popped += PageChanged;
                current = Navigation.CurrentPage;
                app.MainPage.SendAppearing();
            });
            return app;
        }

        // As a platform renderer does on every push and pop.
        static void PageChanged(object sender, NavigationEventArgs e)
        {
            current.SendDisappearing();
            current = Navigation.CurrentPage;
            current.SendAppearing();
        }

        public static void Click(int n)
        {
            Screen();
            Ui.Run(() => buttons[n - 1].SendClicked());
        }

        public static void Tap(int n)
        {
            Screen();
            Ui.Run(() => list.NotifyRowTapped(n - 1, rows[n - 1]));
        }

        public static void Type(string text)
        {
            Screen();
            Ui.Run(() => input.Text = text);
        }

        /// <summary>
        /// The phone's back key; false when the app would close instead.
        /// </summary>
        public static bool Back()
        {
            var handled = false;
            Ui.Run(() => handled = app.MainPage.SendBackButtonPressed());
            return handled;
        }

        /// <summary>
        /// The current page as text, numbering its buttons and list rows for the commands.
        /// </summary>
        public static string Screen()
        {
            buttons.Clear();
            rows.Clear();
            var text = new StringBuilder("== " + current.GetType().Name + "\n");
            foreach (var element in Tree(current))
            {
                switch (element)
                {
                    case Label label:
                        text.AppendLine(label.Text);
                        break;
                    case Button button:
                        buttons.Add(button);
                        var caption = string.IsNullOrEmpty(button.Text) ? (button.ImageSource as FileImageSource)?.File : button.Text;
                        text.AppendLine("[b" + buttons.Count + "] " + caption);
                        break;
                    case InputView field:
                        input = field;
                        text.AppendLine("[text: " + field.Text + "]");
                        break;
                    case ListView listView:
                        list = listView;
                        var cells = listView.TemplatedItems;
                        for (var i = 0; i < cells.Count; i++)
                        {
                            rows.Add(cells[i]);
                            text.AppendLine("[r" + rows.Count + "] " + string.Join(" | ", Tree(cells[i]).OfType<Label>().Select(l => l.Text)));
                        }
                        break;
                }
            }
            return text.ToString();
        }

        static IEnumerable<Element> Tree(Element element)
        {
            yield return element;
            foreach (var child in ((IElementController)element).LogicalChildren)
                foreach (var descendant in Tree(child))
                    yield return descendant;
        }

        static void Main()
        {
            var folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
            Directory.CreateDirectory(folder);
            Start(Path.Combine(folder, "CCforPathfinder.db3"));
            Console.Write(Screen());
            string line;
            while ((line = Console.ReadLine()) != null && line != "q")
            {
                var command = line.Split(' ', 2);
                var argument = command.Length > 1 ? command[1] : "";
                switch (command[0])
                {
                    case "b": Click(int.Parse(argument)); break;
                    case "r": Tap(int.Parse(argument)); break;
                    case "t": Type(argument); break;
                    case "back": if (!Back()) return; break;
                    default: Console.WriteLine("commands: b N, r N, t TEXT, back, q"); continue;
                }
                Console.Write(Screen());
            }
        }
    }
}
