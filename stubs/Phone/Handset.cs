// The phone stand-in: starts the app as a phone does, shows the page on screen as text and takes
// the user's taps and typing as commands. It raises Appearing and Disappearing when the page
// shown changes, which a phone's renderers do.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Xamarin.Forms;
using ZALRIRIA.KeywordFinder;

namespace Phone
{
    public class Handset
    {
        private readonly UiThread _ui = new UiThread();
        private readonly List<object> _controls = new List<object>();
        private Page _shown;

        public Handset()
        {
            HeadlessPlatform.Init(_ui);
            _ui.AfterEach = UpdateShownPage;
        }

        /// <summary>Launches the app, waits for its first page and returns the screen.</summary>
        public string Start()
        {
            _ui.Invoke(() => new App());
            WaitFor(() => Application.Current.MainPage != null);
            return Run("show");
        }

        public T Invoke<T>(Func<T> function) => _ui.Invoke(function);

        public void WaitFor(Func<bool> condition, int seconds = 10)
        {
            var deadline = DateTime.UtcNow.AddSeconds(seconds);
            while (!_ui.Invoke(condition))
            {
                if (DateTime.UtcNow > deadline)
                    throw new TimeoutException("the phone waited in vain");
                Thread.Sleep(20);
            }
        }

        /// <summary>Carries out one command on the UI thread and returns the screen after it.</summary>
        public string Run(string command) => _ui.Invoke(() =>
        {
            var error = Execute(command.Trim().Split(' ', 3));
            return (error == null ? string.Empty : error + Environment.NewLine) + Screen();
        });

        /// <summary>The page on top: the selected tab's, the navigation stack's top page.</summary>
        public static Page ShownPage()
        {
            var page = Application.Current?.MainPage;
            while (page is IPageContainer<Page> container && container.CurrentPage != null)
                page = container.CurrentPage;
            return page;
        }

        private void UpdateShownPage()
        {
            var page = ShownPage();
            // A phone's renderers raise Appearing and Disappearing as pages are shown. Here the
            // top page is compared after each piece of UI work, so a page shown and replaced
            // within one piece gets neither event.
            if (page == _shown)
                return;
            var old = _shown;
            _shown = page;
            ((IPageController)old)?.SendDisappearing();
            ((IPageController)page)?.SendAppearing();
        }

        private string Execute(string[] words)
        {
            int.TryParse(words.ElementAtOrDefault(1), out var number);
            var control = number > 0 && number <= _controls.Count ? _controls[number - 1] : null;
            // Any command naming a disabled control is refused, as a phone ignores input to a
            // disabled view.
            if (control is VisualElement element && !element.IsEnabled)
                return $"{number} is disabled";
            switch (words[0])
            {
                case "show":
                    return null;
                case "back":
                    var navigationPage = ShownPage()?.Parent as NavigationPage;
                    if (navigationPage == null || navigationPage.StackDepth < 2)
                        return "nothing to go back to";
                    navigationPage.PopAsync();
                    return null;
                case "tap" when control is Page tab:
                    ((TabbedPage)Application.Current.MainPage).CurrentPage = tab;
                    return null;
                case "tap" when control is Button button:
                    ((IButtonController)button).SendClicked();
                    return null;
                case "tap" when control is Switch toggle:
                    toggle.IsToggled = !toggle.IsToggled;
                    return null;
                case "tap" when control is KeyValuePair<ListView, object> row:
                    // Only SelectedItem changes, which raises ItemSelected. A tap on a phone's
                    // list also raises ItemTapped, which this never does.
                    row.Key.SelectedItem = row.Value;
                    return null;
                case "type" when control is Entry entry:
                    // The whole text is set at once and Completed follows at once. A phone changes
                    // Text keystroke by keystroke and raises Completed only when the user
                    // confirms.
                    entry.Text = words.ElementAtOrDefault(2) ?? string.Empty;
                    entry.SendCompleted();
                    return null;
                case "pick" when control is Picker picker && int.TryParse(words.ElementAtOrDefault(2), out var index):
                    if (index < 0 || index >= picker.Items.Count)
                        return $"the picker has items 0 to {picker.Items.Count - 1}";
                    picker.SelectedIndex = index;
                    return null;
                case "pull" when control is ListView list:
                    ((IListViewController)list).SendRefreshing();
                    return null;
                default:
                    return "commands: tap N, type N TEXT, pick N I, pull N, back, show, quit";
            }
        }

        private string Screen()
        {
            _controls.Clear();
            var screen = new StringBuilder();
            var page = ShownPage();
            screen.AppendLine($"== {page?.Title} ==");
            if (Application.Current?.MainPage is TabbedPage tabbedPage)
            {
                var tabs = tabbedPage.Children.Select(tab => $"[{Number(tab)}] {tab.Title}{(tab == tabbedPage.CurrentPage ? "*" : "")}");
                screen.AppendLine("tabs: " + string.Join(" | ", tabs.ToList()));
            }
            if (page != null)
                Show(page, screen);
            return screen.ToString();
        }

        private int Number(object control)
        {
            _controls.Add(control);
            return _controls.Count;
        }

        private string Disabled(VisualElement element) => element.IsEnabled ? string.Empty : " (disabled)";

        private void Show(Element element, StringBuilder screen)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return;
            switch (element)
            {
                case Label label:
                    var text = label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;
                    if (!string.IsNullOrEmpty(text))
                        screen.AppendLine(text);
                    break;
                case Entry entry:
                    screen.AppendLine($"[{Number(entry)}] entry: {entry.Text}{Disabled(entry)}");
                    break;
                case Button button:
                    screen.AppendLine($"[{Number(button)}] button: {button.Text}{Disabled(button)}");
                    break;
                case Switch toggle:
                    screen.AppendLine($"[{Number(toggle)}] switch: {(toggle.IsToggled ? "on" : "off")}{Disabled(toggle)}");
                    break;
                case Picker picker:
                    screen.AppendLine($"[{Number(picker)}] picker: {picker.SelectedItem}{Disabled(picker)}");
                    break;
                case ListView list:
                    screen.AppendLine($"[{Number(list)}] list{(list.IsRefreshing ? " (refreshing)" : "")}");
                    foreach (var item in list.ItemsSource ?? new object[0])
                        screen.AppendLine($"[{Number(new KeyValuePair<ListView, object>(list, item))}] row: {RowText(list, item)}");
                    break;
                default:
                    foreach (var child in ((IElementController)element).LogicalChildren)
                        Show(child, screen);
                    break;
            }
        }

        private string RowText(ListView list, object item)
        {
            var cell = (ViewCell)list.ItemTemplate.CreateContent();
            cell.BindingContext = item;
            var row = new StringBuilder();
            Show(cell.View, row);
            return row.ToString().Trim().Replace(Environment.NewLine, " ");
        }
    }
}
