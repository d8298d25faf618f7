// Stand-in for the phone's screen and touch: instead of drawing, the page on top is printed as
// text (labels, entries, pickers, switches, buttons, tappable views, list items through their
// templates, web views with their page's title, form fields, submit buttons and links), each
// actionable element numbered (a disabled one marked so, and taking no input), and the numbered
// elements are tapped, typed into (an entry focused meanwhile, as a touch focuses it) or picked from
// by command.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace CymeVel.Host
{
    public class Screen
    {
        private readonly List<Action<string>> actions = new List<Action<string>>();
        private StringBuilder text;
        private List<CymeVel.Renderers.MediaElement> media = new List<CymeVel.Renderers.MediaElement>();

        /// <summary>The media elements on the page last printed (what the phone's media player serves).</summary>
        public IReadOnlyList<CymeVel.Renderers.MediaElement> Media { get; private set; } = new List<CymeVel.Renderers.MediaElement>();

        /// <summary>The page the user sees: the top modal page, else the current page of the navigation.</summary>
        public static Page CurrentPage(Page root)
        {
            var page = root?.Navigation.ModalStack.LastOrDefault() ?? root;
            while (true)
            {
                switch (page)
                {
                    case NavigationPage navigation:
                        page = navigation.CurrentPage;
                        break;
                    case FlyoutPage flyout:
                        page = flyout.IsPresented ? flyout.Flyout : flyout.Detail;
                        break;
                    case MultiPage<Page> multi:
                        page = multi.CurrentPage;
                        break;
                    default:
                        return page;
                }
            }
        }

        /// <summary>Prints the page and numbers its actionable elements anew.</summary>
        public string Render(Page page)
        {
            actions.Clear();
            media = new List<CymeVel.Renderers.MediaElement>();
            text = new StringBuilder();
            if (page == null)
            {
                return "(no page)";
            }
            text.AppendLine($"== {page.GetType().Name}{(string.IsNullOrEmpty(page.Title) ? string.Empty : " - " + page.Title)} ==");
            Walk(page, 0);
            Media = media;
            return text.ToString();
        }

        /// <summary>Runs the numbered element's action with the argument (text typed, index picked).</summary>
        public bool Act(int number, string argument)
        {
            if (number < 1 || number > actions.Count || actions[number - 1] == null)
            {
                return false;
            }
            actions[number - 1](argument);
            return true;
        }

        private void Line(int indent, string line)
        {
            text.Append(' ', 2 * indent).AppendLine(line);
        }

        private void Actionable(int indent, string line, Action<string> action, VisualElement element)
        {
            actions.Add(element.IsEnabled ? action : null);
            Line(indent, $"[{actions.Count}] {line}{(element.IsEnabled ? string.Empty : " (disabled)")}");
        }

        private void HiddenMedia(Element element)
        {
            if (element is CymeVel.Renderers.MediaElement player)
            {
                media.Add(player);
            }
            foreach (var child in ((IElementController)element).LogicalChildren)
            {
                HiddenMedia(child);
            }
        }

        private void Walk(Element element, int indent)
        {
            if (element is VisualElement visual && !visual.IsVisible)
            {
                // A hidden view keeps its platform view, so its media player still opens its source.
                HiddenMedia(element);
                return;
            }

            if (element is View view)
            {
                var tap = view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                if (tap != null)
                {
                    Actionable(indent, $"<{view.GetType().Name}> {FirstText(view)}", _ => tap.SendTapped(view), view);
                    if (view is Label)
                    {
                        return;
                    }
                }
            }

            switch (element)
            {
                case Label label:
                    var labelText = label.FormattedText?.ToString() ?? label.Text;
                    if (!string.IsNullOrWhiteSpace(labelText))
                    {
                        Line(indent, labelText.Trim());
                    }
                    return;
                case Entry entry:
                    Actionable(indent, $"entry \"{entry.Placeholder}\": {(entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text)}",
                        value => { if (value == null) entry.SendCompleted(); else Type(entry, value); }, entry);
                    return;
                case Editor editor:
                    Actionable(indent, $"editor \"{editor.Placeholder}\": {editor.Text}", value => editor.Text = value ?? editor.Text, editor);
                    return;
                case SearchBar search:
                    Actionable(indent, $"search \"{search.Placeholder}\": {search.Text}",
                        value => { if (value == null) search.OnSearchButtonPressed(); else search.Text = value; }, search);
                    return;
                case Button button:
                    Actionable(indent, $"button ({button.Text ?? button.ImageSource?.ToString()})", _ => ((IButtonController)button).SendClicked(), button);
                    return;
                case ImageButton imageButton:
                    Actionable(indent, $"button ({imageButton.Source})", _ => ((IButtonController)imageButton).SendClicked(), imageButton);
                    return;
                case Picker picker:
                    var items = string.Join("; ", picker.Items.Select((item, i) => $"{i}) {item}"));
                    Actionable(indent, $"picker \"{picker.Title}\": {(picker.SelectedIndex >= 0 ? picker.Items[picker.SelectedIndex] : string.Empty)}   {{{items}}}",
                        value => picker.SelectedIndex = int.Parse(value), picker);
                    return;
                case DatePicker datePicker:
                    Actionable(indent, $"date: {datePicker.Date:yyyy-MM-dd}", value => datePicker.Date = DateTime.Parse(value), datePicker);
                    return;
                case Switch toggle:
                    Actionable(indent, $"switch [{(toggle.IsToggled ? "x" : " ")}]", _ => toggle.IsToggled = !toggle.IsToggled, toggle);
                    return;
                case CheckBox checkBox:
                    Actionable(indent, $"check [{(checkBox.IsChecked ? "x" : " ")}]", _ => checkBox.IsChecked = !checkBox.IsChecked, checkBox);
                    return;
                case Slider slider:
                    Actionable(indent, $"slider {slider.Value:0.##} of {slider.Maximum:0.##}", value => slider.Value = double.Parse(value), slider);
                    return;
                case Image image:
                    var source = FirstText(image);
                    if (!string.IsNullOrEmpty(source))
                    {
                        Line(indent, $"image: {source}");
                    }
                    return;
                case CymeVel.Renderers.MediaElement player:
                    media.Add(player);
                    Line(indent, $"video: {player.Source} ({player.CurrentState} {player.Position:mm\\:ss} / {player.NaturalDuration:mm\\:ss})");
                    return;
                case WebView web:
                    var shownPage = WebPages.Of(web);
                    Line(indent, $"web: {(web.Source as UrlWebViewSource)?.Url ?? (web.Source as HtmlWebViewSource)?.Html}{(string.IsNullOrEmpty(shownPage?.Title) ? string.Empty : " - " + shownPage.Title)}");
                    foreach (var form in (web.IsEnabled ? shownPage?.Forms : null) ?? Enumerable.Empty<WebForm>())
                    {
                        foreach (var field in form.Fields)
                        {
                            var options = string.Join("; ", field.Options.Select((option, i) => $"{i}) {option.Key}"));
                            Actionable(indent + 1, field.Kind == "select" ? $"select \"{field.Name}\": {field.Options.FirstOrDefault(option => option.Value == field.Value).Key}   {{{options}}}" : $"{field.Kind} \"{field.Name}\": {field.Value}",
                                value => field.Value = field.Kind == "select" ? field.Options[int.Parse(value)].Value : value ?? field.Value, web);
                        }
                        Actionable(indent + 1, $"button ({form.Submit})", _ => WebPages.Submit(web, form), web);
                    }
                    foreach (var link in (web.IsEnabled ? shownPage?.Links : null) ?? Enumerable.Empty<KeyValuePair<string, string>>())
                    {
                        Actionable(indent + 1, $"link: {link.Key} ({link.Value})", _ => WebPages.Follow(web, link.Value), web);
                    }
                    return;
                case ListView list:
                    WalkList(list, indent);
                    return;
                case ItemsView itemsView:
                    WalkItems(itemsView, indent);
                    return;
            }

            foreach (var child in ((IElementController)element).LogicalChildren)
            {
                Walk(child, indent);
            }
        }

        private void WalkList(ListView list, int indent)
        {
            var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            if (list.IsGroupingEnabled)
            {
                for (var g = 0; g < cells.Count; g++)
                {
                    WalkCell(list, cells[g], indent, null);
                    var group = cells.GetGroup(g);
                    for (var i = 0; i < group.Count; i++)
                    {
                        var groupIndex = g;
                        var index = i;
                        WalkCell(list, group[i], indent + 1, cell => list.NotifyRowTapped(groupIndex, index, cell));
                    }
                }
                return;
            }

            for (var i = 0; i < cells.Count; i++)
            {
                var index = i;
                WalkCell(list, cells[i], indent + 1, cell => list.NotifyRowTapped(index, cell));
            }
        }

        private void WalkCell(ListView list, Cell cell, int indent, Action<Cell> tapped)
        {
            if (tapped != null)
            {
                Actionable(indent, $"item: {CellText(cell)}", _ => tapped(cell), list);
            }
            if (cell is ViewCell viewCell && viewCell.View != null)
            {
                Walk(viewCell.View, indent + 1);
            }
            // Every cell is reported as appearing on each render, so ItemAppearing is raised for
            // the whole list at once, whereas on a phone a ListView raises it only for the cells
            // that scroll into view.
            list.SendCellAppearing(cell);
        }

        private static string CellText(Cell cell)
        {
            switch (cell)
            {
                case TextCell textCell:
                    return $"{textCell.Text} {textCell.Detail}".Trim();
                case ViewCell viewCell when viewCell.View != null:
                    return FirstText(viewCell.View);
                default:
                    return string.Empty;
            }
        }

        private void WalkItems(ItemsView itemsView, int indent)
        {
            var source = itemsView.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            for (var i = 0; i < source.Count; i++)
            {
                var item = source[i];
                var template = itemsView.ItemTemplate is DataTemplateSelector selector
                    ? selector.SelectTemplate(item, itemsView)
                    : itemsView.ItemTemplate;
                // Each render builds fresh content from the template for every item in the source.
                // A phone's CollectionView creates views only for the items in view and reuses
                // them as it scrolls.
                var content = template?.CreateContent() as View;
                if (content == null)
                {
                    Line(indent + 1, item?.ToString());
                    continue;
                }
                content.BindingContext = item;
                content.Parent = itemsView;
                Actionable(indent + 1, $"item: {FirstText(content)}", _ => Select(itemsView, item), itemsView);
                Walk(content, indent + 2);
            }
            // Here the threshold event fires on every render of a non-empty view whose threshold
            // is zero or more. On a phone it fires only when scrolling comes within that many
            // items of the end.
            if (source.Count > 0 && itemsView.RemainingItemsThreshold >= 0)
            {
                itemsView.SendRemainingItemsThresholdReached();
            }
        }

        /// <summary>Typing into an entry: the user touches it (its renderer reports the focus), types, and leaves it for the next field.</summary>
        private static void Type(Entry entry, string text)
        {
            ((IElementController)entry).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
            entry.Text = text;
            ((IElementController)entry).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
        }

        private static void Select(ItemsView itemsView, object item)
        {
            switch (itemsView)
            {
                case CarouselView carousel:
                    carousel.CurrentItem = item;
                    break;
                case SelectableItemsView selectable:
                    selectable.SelectedItem = item;
                    break;
            }
        }

        /// <summary>The first text a view shows, to name a tappable view or a list item.</summary>
        private static string FirstText(Element element)
        {
            switch (element)
            {
                case Label label:
                    return label.FormattedText?.ToString() ?? label.Text ?? string.Empty;
                case Button button:
                    return button.Text ?? string.Empty;
                case Image image:
                    return image.Source is FileImageSource file ? file.File : (image.Source as UriImageSource)?.Uri?.ToString() ?? string.Empty;
            }
            foreach (var child in ((IElementController)element).LogicalChildren)
            {
                if (child is VisualElement visual && !visual.IsVisible)
                {
                    continue;
                }
                var found = FirstText(child);
                if (!string.IsNullOrWhiteSpace(found))
                {
                    return found.Trim();
                }
            }
            return string.Empty;
        }
    }
}
