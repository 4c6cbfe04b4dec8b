// Stand-in for a phone running the app: the part of an Android device and of a Xamarin.Forms
// platform renderer that the app needs, in text. One main loop runs all UI work (it is also the
// SynchronizationContext, so awaits come back to it); timers run on a clock that only `wait` moves.
// The screen is printed as text and typed commands stand in for touches.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Stubs
{
    public class Phone : SynchronizationContext, IPlatformServices, ISystemResourcesProvider
    {
        static readonly StringBuilder notes = new StringBuilder();
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        readonly List<(TimeSpan due, TimeSpan interval, Func<bool> callback)> timers = new List<(TimeSpan, TimeSpan, Func<bool>)>();
        readonly List<object> dialogs = new List<object>();
        readonly Thread thread = Thread.CurrentThread;
        TimeSpan clock;
        int outstanding;
        Application app;
        Page shown;
        List<Element> visible = new List<Element>();

        /// <summary>Sets the phone up on the calling thread, which becomes the main thread.</summary>
        public static Phone Start()
        {
            var phone = new Phone();
            SetSynchronizationContext(phone);
            Device.PlatformServices = phone;
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(phone);
            MessagingCenter.Subscribe<Page, AlertArguments>(phone, Page.AlertSignalName, phone.Open);
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(phone, Page.ActionSheetSignalName, phone.Open);
            lock (notes)
                notes.Clear();
            return phone;
        }

        /// <summary>A line that the phone shows above the next screen (ads, analytics, purchases).</summary>
        public static void Note(string line)
        {
            lock (notes)
                notes.AppendLine(line);
        }

        /// <summary>The phone's share: the text that would go to the app the user picks.</summary>
        public static void Share(string text) => Note("[share] " + text);

        /// <summary>Starts the app and returns the first screen.</summary>
        public string Show(Application application)
        {
            app = application;
            app.SendStart();
            return Screen();
        }

        /// <summary>Reads commands until quit or the end of input, printing the screen after each.</summary>
        public void Run(TextReader input, TextWriter output)
        {
            string line;
            while ((line = input.ReadLine()) != null && line.Trim() != "quit")
                output.Write(Do(line));
        }

        /// <summary>Carries out one typed command, runs the work it queues until idle, and returns the screen.</summary>
        public string Do(string line)
        {
            line = line.Trim();
            if (dialogs.Count > 0)
                Answer(line);
            else
            {
                var verb = line.Split(' ')[0];
                var text = line.Substring(verb.Length).Trim();
                var list = visible.OfType<ListView>().FirstOrDefault();
                var search = visible.OfType<SearchBar>().FirstOrDefault();
                var button = visible.OfType<Button>().FirstOrDefault(b => b.Text == text);
                var item = Toolbar().FirstOrDefault(t => t.Text == text);
                if (verb == "tap" && list != null && int.TryParse(text, out var row) && row >= 1 && row <= list.TemplatedItems.Count)
                    list.NotifyRowTapped(row - 1, null);
                else if (verb == "press" && button != null)
                    ((IButtonController)button).SendClicked();
                else if (verb == "press" && item != null)
                    ((IMenuItemController)item).Activate();
                else if (verb == "type" && search != null)
                    search.Text = text;
                else if (verb == "search" && search != null)
                    ((ISearchBarController)search).OnSearchButtonPressed();
                else if (verb == "back" && app.MainPage.Navigation.ModalStack.Count > 0)
                    app.MainPage.Navigation.PopModalAsync();
                else if (verb == "back")
                    app.MainPage.Navigation.PopAsync();
                else if (verb == "wait" && double.TryParse(text, out var seconds))
                    Wait(TimeSpan.FromSeconds(seconds));
                else
                    Note("not on this screen: " + line);
            }
            return Screen();
        }

        /// <summary>Lets the clock run on, firing each timer as it comes due.</summary>
        void Wait(TimeSpan time)
        {
            var end = clock + time;
            while (timers.Count > 0 && timers.Min(t => t.due) <= end)
            {
                var timer = timers.OrderBy(t => t.due).First();
                timers.Remove(timer);
                clock = timer.due;
                if (timer.callback())
                    timers.Add((clock + timer.interval, timer.interval, timer.callback));
                RunUntilIdle();
            }
            clock = end;
        }

        void Open(Page page, object dialog) => dialogs.Add(dialog);

        void Answer(string line)
        {
            var dialog = dialogs[0];
            dialogs.RemoveAt(0);
            if (dialog is AlertArguments alert)
                alert.SetResult(alert.Accept != null && string.Equals(line, alert.Accept, StringComparison.OrdinalIgnoreCase));
            else
            {
                var sheet = (ActionSheetArguments)dialog;
                var choices = sheet.Buttons.Concat(new[] { sheet.Destruction, sheet.Cancel }).Where(b => b != null);
                sheet.SetResult(choices.FirstOrDefault(b => string.Equals(b, line, StringComparison.OrdinalIgnoreCase)) ?? sheet.Cancel);
            }
        }

        /// <summary>
        /// Runs queued work until none is left and every async operation of the app has ended,
        /// or waits on an open dialog.
        /// </summary>
        void RunUntilIdle()
        {
            var limit = DateTime.UtcNow.AddSeconds(60);
            while (true)
            {
                ShowTopPage();
                if (queue.TryTake(out var work))
                    work();
                else if (Volatile.Read(ref outstanding) <= dialogs.Count || DateTime.UtcNow > limit)
                    return;
                else if (queue.TryTake(out work, 50))
                    work();
            }
        }

        /// <summary>Page life: the page on top gets IsPlatformEnabled and Appearing, the one it covers Disappearing.</summary>
        void ShowTopPage()
        {
            var modals = app.MainPage.Navigation.ModalStack;
            var top = modals.Count > 0 ? modals[modals.Count - 1] : app.MainPage;
            if (top is NavigationPage navigation)
                top = navigation.CurrentPage;
            if (top == shown)
                return;
            shown?.SendDisappearing();
            shown = top;
            // Pages that navigation let go of are collected, as on a phone, so their
            // MessagingCenter subscriptions end with them.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            typeof(VisualElement).GetProperty("IsPlatformEnabled").SetValue(top, true);
            top.SendAppearing();
            // A page may move on as it appears, as a share page hands over and closes.
            ShowTopPage();
        }

        IEnumerable<ToolbarItem> Toolbar()
        {
            return app.MainPage is NavigationPage navigation ? navigation.ToolbarItems.Concat(shown.ToolbarItems) : shown.ToolbarItems;
        }

        string Screen()
        {
            RunUntilIdle();
            var text = new StringBuilder();
            lock (notes)
            {
                text.Append(notes);
                notes.Clear();
            }
            text.AppendLine("=== " + shown.Title + " ===");
            if (Toolbar().Any())
                text.AppendLine("toolbar: " + string.Join(" ", Toolbar().Select(t => "[" + t.Text + "]")));
            visible = new List<Element>();
            Print(shown, text, "");
            foreach (var dialog in dialogs)
            {
                if (dialog is AlertArguments alert)
                    text.AppendLine("ALERT " + alert.Title + ": " + alert.Message + " " + string.Concat(new[] { alert.Accept, alert.Cancel }.Where(b => b != null).Select(b => "[" + b + "]")));
                else if (dialog is ActionSheetArguments sheet)
                    text.AppendLine("SHEET " + sheet.Title + ": " + string.Concat(sheet.Buttons.Concat(new[] { sheet.Destruction, sheet.Cancel }).Where(b => b != null).Select(b => "[" + b + "]")));
            }
            return text.ToString();
        }

        /// <summary>The visible views in order, one line each; a list's rows numbered with their labels' texts.</summary>
        void Print(Element element, StringBuilder text, string row)
        {
            if (element is VisualElement view && !view.IsVisible)
                return;
            visible.Add(element);
            switch (element)
            {
                case Label label:
                    if (!string.IsNullOrEmpty(label.Text))
                        text.AppendLine(row + label.Text);
                    break;
                case Button button:
                    text.AppendLine("[" + button.Text + "]" + (button.BackgroundColor == Color.Default ? "" : " #" + Hex(button.BackgroundColor)));
                    break;
                case SearchBar search:
                    text.AppendLine("search: " + search.Text);
                    break;
                case ActivityIndicator indicator:
                    if (indicator.IsRunning)
                        text.AppendLine("(busy)");
                    break;
                case ListView list:
                    var cells = list.TemplatedItems;
                    for (int i = 0; i < cells.Count; i++)
                    {
                        var line = new StringBuilder();
                        if (cells[i] is ViewCell cell)
                            Print(cell.View, line, "");
                        text.AppendLine((i + 1) + ". " + line.ToString().TrimEnd().Replace(Environment.NewLine, " | "));
                    }
                    break;
                case WebView web:
                    text.AppendLine("web: " + ((web.Source as HtmlWebViewSource)?.Html ?? (web.Source as UrlWebViewSource)?.Url));
                    break;
                case Image image:
                    text.AppendLine("image: " + ((image.Source as FileImageSource)?.File ?? (image.Source as UriImageSource)?.Uri?.ToString()));
                    break;
                default:
                    foreach (var child in ((IElementController)element).LogicalChildren)
                        Print(child, text, row);
                    break;
            }
        }

        static string Hex(Color color)
        {
            return string.Concat(new[] { color.R, color.G, color.B }.Select(c => ((int)Math.Round(c * 255)).ToString("X2")));
        }

        // The main loop, as the SynchronizationContext of the main thread.
        public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));
        public override void Send(SendOrPostCallback d, object state) => d(state);
        public override void OperationStarted() => Interlocked.Increment(ref outstanding);
        public override void OperationCompleted() => Interlocked.Decrement(ref outstanding);
        public override SynchronizationContext CreateCopy() => this;

        // Xamarin.Forms platform services of an Android phone.
        public bool IsInvokeRequired => Thread.CurrentThread != thread;
        public string RuntimePlatform => Device.Android;
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public void BeginInvokeOnMainThread(Action action) => queue.Add(action);
        public void StartTimer(TimeSpan interval, Func<bool> callback) => queue.Add(() => timers.Add((clock + interval, interval, callback)));
        public Ticker CreateTicker() => new StillTicker();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));
        public string GetMD5Hash(string input) => GetHash(input);
        public Color GetNamedColor(string name) => Color.Default;
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch { NamedSize.Micro => 10, NamedSize.Small => 12, NamedSize.Medium => 16, NamedSize.Large => 20, _ => 14 };
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(0, 0));
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => new HttpClient().GetStreamAsync(uri, cancellationToken);
        public IIsolatedStorageFile GetUserStoreForApplication() => null;
        public void OpenUriAction(Uri uri) => Note("open: " + uri.OriginalString);
        public void QuitApplication() => Note("quit");
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();

        /// <summary>Animations have no frames to draw here.</summary>
        class StillTicker : Ticker
        {
            protected override void EnableTimer() { }
            protected override void DisableTimer() { }
        }
    }
}
