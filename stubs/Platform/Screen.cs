// Stands in for the phone's screen and its renderer: it shows the visible page as text, sends the
// pages' appearing and disappearing, loads web views and images, shows alerts and takes a user's
// touches as commands, one a line.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PelsaRix.Platform
{
    public sealed class Screen
    {
        private readonly Application app;
        private readonly List<Page> shown = new List<Page>();
        private readonly List<Action<string>> items = new List<Action<string>>();
        private readonly ConditionalWeakTable<WebView, string> loadedUrls = new ConditionalWeakTable<WebView, string>();
        private readonly ConditionalWeakTable<Image, ImageSource> loadedImages = new ConditionalWeakTable<Image, ImageSource>();

        /// <summary>How long work may stay outstanding with nothing queued before the app counts as idle.</summary>
        private static readonly TimeSpan Quiet = TimeSpan.FromSeconds(2);

        /// <summary>The alert waiting for an answer, if any.</summary>
        public AlertArguments Alert { get; private set; }

        public Screen(Application app)
        {
            this.app = app;
            // Alerts are only stored here and printed in the page text until a typed command
            // answers them, whereas on a phone DisplayAlert opens a dialog that the user taps.
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, args) => Alert = args);
            Sync();
        }

        private Page Root => app.MainPage?.Navigation.ModalStack.LastOrDefault() ?? app.MainPage;

        /// <summary>Runs the app's queued work on the main thread until the app is idle; returns the page as then shown.</summary>
        public string RunUntilIdle()
        {
            var loop = Phone.Loop;
            var started = DateTime.UtcNow;
            while (true)
            {
                if (loop.RunOne(TimeSpan.FromMilliseconds(10)))
                {
                    Sync();
                    continue;
                }
                var busySince = loop.LastActivity > started ? loop.LastActivity : started;
                bool idle = loop.Operations == 0 || Alert != null || DateTime.UtcNow - busySince > Quiet;
                if (idle)
                {
                    // Rendering loads web views and images, which may queue more work.
                    var text = Render();
                    if (!loop.HasWork)
                    {
                        return text;
                    }
                }
            }
        }

        /// <summary>The pages on the way from the root to the page that is printed.</summary>
        private static IEnumerable<Page> PathFrom(Page page)
        {
            while (page != null)
            {
                yield return page;
                switch (page)
                {
                    case FlyoutPage flyout: page = flyout.IsPresented ? flyout.Flyout : flyout.Detail; break;
                    case NavigationPage navigation: page = navigation.CurrentPage; break;
                    case TabbedPage tabbed: page = tabbed.CurrentPage; break;
                    case CarouselPage carousel: page = carousel.CurrentPage; break;
                    default: page = null; break;
                }
            }
        }

        /// <summary>Sends appearing and disappearing as the visible pages change.</summary>
        private void Sync()
        {
            for (int i = 0; i < 10; i++)
            {
                var now = PathFrom(Root).ToList();
                // A menu slides over the detail page, which stays where it is.
                foreach (var flyout in now.OfType<FlyoutPage>().Where(f => f.IsPresented).ToList())
                {
                    now.AddRange(PathFrom(flyout.Detail));
                }
                if (now.SequenceEqual(shown))
                {
                    return;
                }
                var left = shown.Except(now).Reverse().ToList();
                var came = now.Except(shown).ToList();
                shown.Clear();
                shown.AddRange(now);
                foreach (var page in now)
                {
                    page.IsPlatformEnabled = true;
                }
                left.ForEach(p => p.SendDisappearing());
                came.ForEach(p => p.SendAppearing());
            }
        }

        /// <summary>The visible page as text, its touchable items numbered.</summary>
        public string Render()
        {
            items.Clear();
            var text = new StringBuilder();
            var path = PathFrom(Root).ToList();
            text.AppendLine("== " + string.Join(" > ", path.Where(p => !(p is NavigationPage || p is FlyoutPage))
                .Select(p => $"{p.GetType().Name} \"{p.Title}\"")));
            foreach (var tabbed in path.OfType<MultiPage<Page>>())
            {
                foreach (var tab in tabbed.Children)
                {
                    var mark = tab == tabbed.CurrentPage ? " *" : "";
                    Item(text, "", $"tab {tab.Title}{mark}", _ => tabbed.CurrentPage = tab);
                }
            }
            foreach (var toolbarItem in path.SelectMany(p => p.ToolbarItems))
            {
                Item(text, "", "toolbar " + toolbarItem.Text, _ => ((IMenuItemController)toolbarItem).Activate());
            }
            var leaf = path.LastOrDefault();
            if (leaf is ContentPage content && content.Content != null)
            {
                Visit(content.Content, text, "  ", false);
            }
            if (Alert != null)
            {
                text.AppendLine($"!! alert \"{Alert.Title}\": {Alert.Message?.Replace("\n", " ")}");
                text.AppendLine("   answer: " + string.Join(" / ", new[] { Alert.Accept, Alert.Cancel }.Where(a => a != null)));
            }
            return text.ToString();
        }

        private void Item(StringBuilder text, string indent, string description, Action<string> action)
        {
            items.Add(action);
            text.AppendLine($"{indent}[{items.Count}] {description}");
        }

        private void Visit(Element element, StringBuilder text, string indent, bool touchablesOnly)
        {
            if (element is VisualElement visual && !visual.IsVisible)
            {
                return;
            }
            var tap = (element as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
            if (tap != null)
            {
                // Only the view's first TapGestureRecognizer is fired, and nothing inside the view
                // is listed. On a phone, the controls inside a tappable view still take their own
                // touches.
                Item(text, indent, "tap " + string.Join(" ", Texts(element)), _ => tap.SendTapped((View)element));
                return;
            }
            switch (element)
            {
                case Label label:
                    if (!touchablesOnly && !string.IsNullOrEmpty(TextOf(label)))
                    {
                        text.AppendLine(indent + TextOf(label));
                    }
                    return;
                case Button button:
                    var image = button.ImageSource == null ? "" : " (" + Describe(button.ImageSource) + ")";
                    Item(text, indent, $"button {button.Text}{image}", _ => button.SendClicked());
                    return;
                case Switch toggle:
                    Item(text, indent, "switch " + (toggle.IsToggled ? "on" : "off"), _ => toggle.IsToggled = !toggle.IsToggled);
                    return;
                case Picker picker:
                    var selected = picker.SelectedIndex >= 0 ? picker.Items[picker.SelectedIndex] : "-";
                    Item(text, indent, $"picker {selected} of {string.Join(" | ", picker.Items)}", arg => Pick(picker, arg));
                    return;
                case SearchBar search:
                    // Only Text is set: the search button is never pressed, so SearchCommand and
                    // SearchButtonPressed do not run. On a phone, the user submits with the
                    // keyboard's search key.
                    Item(text, indent, "search: " + search.Text, arg => search.Text = arg ?? "");
                    return;
                case InputView input:
                    var property = input is Entry ? Entry.TextProperty : Editor.TextProperty;
                    // Text is set without Completed being raised, which on a phone fires when the
                    // user finishes with the return key.
                    Item(text, indent, "edit: " + input.GetValue(property), arg => input.SetValue(property, arg ?? ""));
                    return;
                case WebView web:
                    Load(web);
                    loadedUrls.TryGetValue(web, out var url);
                    Item(text, indent, "web " + url, arg => Navigate(web, arg));
                    return;
                case Image img:
                    Load(img);
                    if (!touchablesOnly)
                    {
                        text.AppendLine(indent + "image " + Describe(img.Source));
                    }
                    return;
                case ActivityIndicator indicator:
                    if (!touchablesOnly && indicator.IsRunning)
                    {
                        text.AppendLine(indent + "(loading)");
                    }
                    return;
                case ListView list:
                    VisitList(list, text, indent);
                    return;
            }
            foreach (var child in ((IElementController)element).LogicalChildren)
            {
                Visit(child, text, indent, touchablesOnly);
            }
        }

        private void VisitList(ListView list, StringBuilder text, string indent)
        {
            if (list.IsPullToRefreshEnabled)
            {
                Item(text, indent, "refresh" + (list.IsRefreshing ? " (refreshing)" : ""), _ => list.BeginRefresh());
            }
            ITemplatedItemsList<Cell> templated = list.TemplatedItems;
            if (!list.IsGroupingEnabled)
            {
                var rows = (IReadOnlyList<Cell>)templated;
                for (int i = 0; i < rows.Count; i++)
                {
                    Row(list, rows[i], -1, i, text, indent);
                }
                return;
            }
            for (int g = 0; g < ((IReadOnlyList<Cell>)templated).Count; g++)
            {
                var group = templated.GetGroup(g);
                var cells = (IReadOnlyList<Cell>)group;
                var header = string.Join(" ", CellTexts(group.HeaderContent));
                if (header.Length > 0)
                {
                    text.AppendLine(indent + "-- " + header);
                }
                for (int i = 0; i < cells.Count; i++)
                {
                    Row(list, cells[i], g, i, text, indent);
                }
            }
        }

        private void Row(ListView list, Cell cell, int group, int index, StringBuilder text, string indent)
        {
            Item(text, indent, "row " + string.Join(" | ", CellTexts(cell)), _ =>
            {
                if (group < 0)
                {
                    list.NotifyRowTapped(index, cell);
                }
                else
                {
                    list.NotifyRowTapped(group, index, cell);
                }
            });
            if (cell is ViewCell viewCell)
            {
                Visit(viewCell.View, text, indent + "    ", true);
            }
        }

        private static IEnumerable<string> CellTexts(Cell cell)
        {
            switch (cell)
            {
                case TextCell textCell: return new[] { textCell.Text, textCell.Detail }.Where(t => !string.IsNullOrEmpty(t));
                case ViewCell viewCell: return Texts(viewCell.View);
                default: return Enumerable.Empty<string>();
            }
        }

        private static IEnumerable<string> Texts(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
            {
                return Enumerable.Empty<string>();
            }
            if (element is Label label)
            {
                var text = TextOf(label);
                return string.IsNullOrEmpty(text) ? Enumerable.Empty<string>() : new[] { text };
            }
            if (element is Image image)
            {
                return new[] { "(" + Describe(image.Source) + ")" };
            }
            return ((IElementController)element).LogicalChildren.SelectMany(Texts);
        }

        private static string TextOf(Label label) =>
            label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;

        private static void Pick(Picker picker, string choice)
        {
            int index = picker.Items.IndexOf(choice);
            if (index < 0 && !int.TryParse(choice, out index))
            {
                index = -1;
            }
            picker.SelectedIndex = index;
        }

        /// <summary>Loads a web view's page once its source is set, as the phone's browser view does.</summary>
        private void Load(WebView web)
        {
            if (web.Source is UrlWebViewSource source && source.Url != null
                && !(loadedUrls.TryGetValue(web, out var url) && url == source.Url))
            {
                loadedUrls.AddOrUpdate(web, source.Url);
                Navigate(web, source.Url);
            }
        }

        private void Navigate(WebView web, string url)
        {
            var source = new UrlWebViewSource { Url = url };
            var navigating = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, source, url);
            web.SendNavigating(navigating);
            if (!navigating.Cancel)
            {
                loadedUrls.AddOrUpdate(web, url);
                // No page is fetched: any navigation not cancelled in Navigating is reported as
                // Success with the requested URL. A web view on a phone reports the outcome of
                // actually loading it.
                web.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, source, url, WebNavigationResult.Success));
            }
        }

        /// <summary>Marks an image loading, then loaded, once for each source it shows.</summary>
        private void Load(Image image)
        {
            if (image.Source != null && !(loadedImages.TryGetValue(image, out var source) && source == image.Source))
            {
                // No image data is read: IsLoading is switched on and straight off. A phone's
                // renderer keeps it on until the source has actually loaded or failed.
                loadedImages.AddOrUpdate(image, image.Source);
                ((IImageController)image).SetIsLoading(true);
                ((IImageController)image).SetIsLoading(false);
            }
        }

        private static string Describe(ImageSource source)
        {
            switch (source)
            {
                case null: return "-";
                case FileImageSource file: return file.File;
                case UriImageSource uri: return uri.Uri?.ToString();
                case StreamImageSource stream:
                    var name = ResourceName(stream.Stream, 0);
                    return name == null ? "stream" : name.Substring(name.LastIndexOf('.', name.Length - 5) + 1);
                default: return source.GetType().Name;
            }
        }

        /// <summary>The embedded resource's name, kept in the closure of the image's stream function.</summary>
        private static string ResourceName(object value, int depth)
        {
            if (!(value is Delegate function) || function.Target == null || depth > 3)
            {
                return null;
            }
            foreach (var field in function.Target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                var found = field.GetValue(function.Target);
                var name = found as string ?? ResourceName(found, depth + 1);
                if (name != null)
                {
                    return name;
                }
            }
            return null;
        }

        /// <summary>Runs one command: a number with an optional text, back, menu, or an alert's answer.</summary>
        public string Execute(string command)
        {
            var reply = Run(command);
            Sync();
            return reply;
        }

        private string Run(string command)
        {
            command = command.Trim();
            if (command.Length == 0)
            {
                return null;
            }
            if (Alert != null)
            {
                var alert = Alert;
                bool accept = string.Equals(command, alert.Accept, StringComparison.OrdinalIgnoreCase) || command == "yes";
                bool cancel = string.Equals(command, alert.Cancel, StringComparison.OrdinalIgnoreCase) || command == "no";
                if (!accept && !cancel)
                {
                    return "answer the alert: " + string.Join(" / ", new[] { alert.Accept, alert.Cancel }.Where(a => a != null));
                }
                Alert = null;
                alert.SetResult(accept);
                return null;
            }
            var path = PathFrom(Root).ToList();
            if (command == "back")
            {
                var flyout = path.OfType<FlyoutPage>().FirstOrDefault(f => f.IsPresented);
                if (flyout != null)
                {
                    flyout.IsPresented = false;
                }
                else if (!Root.SendBackButtonPressed())
                {
                    return "nothing to go back to";
                }
                return null;
            }
            if (command == "menu")
            {
                var flyout = path.OfType<FlyoutPage>().FirstOrDefault();
                if (flyout == null)
                {
                    return "no menu here";
                }
                flyout.IsPresented = true;
                return null;
            }
            var parts = command.Split(new[] { ' ' }, 2);
            if (!int.TryParse(parts[0], out var number) || number < 1 || number > items.Count)
            {
                return "unknown command: " + command;
            }
            items[number - 1](parts.Length > 1 ? parts[1] : null);
            return null;
        }

        /// <summary>
        /// The console: prints the page whenever it changes and after each command, and runs the
        /// commands read from input, each once the app is idle, until quit or the end of input.
        /// </summary>
        public void Run(TextReader input, TextWriter output, bool echo)
        {
            var lines = new BlockingCollection<string>();
            new Thread(() =>
            {
                string line;
                while ((line = input.ReadLine()) != null)
                {
                    lines.Add(line);
                }
                lines.CompleteAdding();
            }) { IsBackground = true }.Start();

            string last = null;
            bool printed = false;
            while (true)
            {
                var text = RunUntilIdle();
                if (!printed || text != last)
                {
                    output.Write(text);
                    output.Flush();
                    last = text;
                    printed = true;
                }
                if (lines.TryTake(out var command, 100))
                {
                    if (command.Trim() == "quit")
                    {
                        return;
                    }
                    if (echo)
                    {
                        output.WriteLine("> " + command);
                    }
                    var reply = Execute(command);
                    if (reply != null)
                    {
                        output.WriteLine(reply);
                    }
                    printed = false;
                }
                else if (lines.IsCompleted)
                {
                    return;
                }
            }
        }
    }
}
