// Stand-in for the phone's display: turns the shown Xamarin.Forms page into lines of text
// (no renderers exist, so this reads the element tree) and knows what a tap on each line does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneHost
{
    /// <summary>One thing shown on the screen: its line and how the user can act on it.</summary>
    sealed class ShownItem
    {
        /// <summary>The line shown, or null when the element shows no text.</summary>
        public string Line;

        public Element Element;

        /// <summary>Texts a command can name this item by (shown text, x:Name, AutomationId...).</summary>
        public readonly List<string> Texts = new List<string>();

        /// <summary>What a tap does; returns null when done, or why it could not be done.</summary>
        public Func<string> Tap;

        /// <summary>What `type` does with the given text; null when this is not a field.</summary>
        public Func<string, string> Type;

        /// <summary>Field names `type` matches (placeholder, x:Name, title).</summary>
        public readonly List<string> FieldNames = new List<string>();

        /// <summary>For a list row: the items inside it (they are tried before the row itself).</summary>
        public List<ShownItem> Inner;
    }

    /// <summary>Reads a page into ShownItems. Runs on the UI thread.</summary>
    static class ScreenReader
    {
        static readonly ConditionalWeakTable<ItemsView, ItemViewCache> itemViews = new ConditionalWeakTable<ItemsView, ItemViewCache>();

        public static string TitleOf(Page page)
        {
            return string.IsNullOrWhiteSpace(page.Title) ? page.GetType().Name : page.Title;
        }

        public static List<ShownItem> Read(Page page)
        {
            lastLabel = null;
            var items = new List<ShownItem>();
            foreach (ToolbarItem toolbarItem in ToolbarItemsOf(page))
            {
                ToolbarItem ti = toolbarItem;
                var item = new ShownItem { Element = ti, Line = "[ " + (ti.Text ?? ti.StyleId ?? "toolbar") + " ]" };
                AddNames(item, ti, ti.Text);
                item.Tap = () =>
                {
                    if (!ti.IsEnabled)
                    {
                        return "\"" + ti.Text + "\" is disabled";
                    }

                    ((IMenuItemController)ti).Activate();
                    return null;
                };
                items.Add(item);
            }

            foreach (Element child in ChildrenOf(page))
            {
                Walk(child, items, null);
            }

            return items;
        }

        static IEnumerable<ToolbarItem> ToolbarItemsOf(Page page)
        {
            // Toolbar items of the page and of the containers around it (a NavigationPage shows its current page's).
            var seen = new List<ToolbarItem>();
            for (Element e = page; e != null && !(e is Application); e = e.Parent)
            {
                if (e is Page p && p.ToolbarItems != null)
                {
                    foreach (ToolbarItem ti in p.ToolbarItems)
                    {
                        if (!seen.Contains(ti))
                        {
                            seen.Add(ti);
                        }
                    }
                }
            }

            return seen;
        }

        static IEnumerable<Element> ChildrenOf(Element element)
        {
            return ((IElementController)element).LogicalChildren.ToList();
        }

        static bool IsShown(Element element)
        {
            return !(element is VisualElement ve) || ve.IsVisible;
        }

        static void AddNames(ShownItem item, Element element, params string[] texts)
        {
            foreach (string t in texts)
            {
                AddText(item.Texts, t);
            }

            if (element != null)
            {
                AddText(item.Texts, element.StyleId);
                AddText(item.Texts, element.AutomationId);
            }
        }

        static void AddText(List<string> list, string text)
        {
            if (!string.IsNullOrWhiteSpace(text) && !list.Contains(text.Trim()))
            {
                list.Add(text.Trim());
            }
        }

        /// <summary>The text of the label right after a view in its layout (a radio button's or
        /// check box's caption), so that a tap can name the view by it.</summary>
        static string LabelBeside(View view)
        {
            var siblings = (view.Parent as Layout<View>)?.Children;
            int index = siblings == null ? -1 : siblings.IndexOf(view);
            return index >= 0 && index + 1 < siblings.Count ? (siblings[index + 1] as Label)?.Text : null;
        }

        static string NameOf(Element element, string fallback)
        {
            if (!string.IsNullOrWhiteSpace(element.StyleId))
            {
                return element.StyleId;
            }

            if (!string.IsNullOrWhiteSpace(element.AutomationId))
            {
                return element.AutomationId;
            }

            return fallback;
        }

        /// <summary>The view (itself or an ancestor up to stopAt) that has tap gestures, or null.</summary>
        static View TapOwner(Element element, Element stopAt)
        {
            for (Element e = element; e != null && !(e is Page) && !(e is Application); e = e.Parent)
            {
                if (e is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
                {
                    return view;
                }

                if (e == stopAt || e is Cell || e is ListView)
                {
                    break;
                }
            }

            return null;
        }

        static Func<string> GestureTap(View owner)
        {
            return () =>
            {
                if (!owner.IsEnabled)
                {
                    return "it is disabled";
                }

                // A tap on a device fires a recognizer only after its NumberOfTapsRequired taps.
                // Here one tap fires every tap recognizer on the view, whatever that count.
                foreach (TapGestureRecognizer tap in owner.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                {
                    tap.SendTapped(owner);
                }

                return null;
            };
        }

        // The text of the last label read: a field with no placeholder or name goes by it, as a
        // user reads the caption above the field.
        static string lastLabel;

        static void Walk(Element element, List<ShownItem> items, Element rowRoot)
        {
            if (element == null || !IsShown(element))
            {
                return;
            }

            var item = new ShownItem { Element = element };
            bool descend = false;

            switch (element)
            {
                case Label label:
                    {
                        string text = label.Text ?? label.FormattedText?.ToString();
                        if (!string.IsNullOrWhiteSpace(text))
                        {
                            item.Line = text;
                            lastLabel = text.Trim();
                        }

                        AddNames(item, label, text);
                        // A tap on a label goes to the first of its spans that has tap gestures.
                        Span tapSpan = label.FormattedText?.Spans.FirstOrDefault(s => s.GestureRecognizers.OfType<TapGestureRecognizer>().Any());
                        if (tapSpan != null)
                        {
                            item.Tap = () =>
                            {
                                foreach (TapGestureRecognizer tap in tapSpan.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                                {
                                    tap.SendTapped(label);
                                }

                                return null;
                            };
                        }

                        break;
                    }

                case Button button:
                    {
                        string text = string.IsNullOrEmpty(button.Text) ? NameOf(button, "button") : button.Text;
                        item.Line = "[ " + text + " ]";
                        AddNames(item, button, button.Text, text, ImageName(button.ImageSource));
                        // Only the check box looks at InputTransparent. An input-transparent
                        // button still takes taps here, unlike Xamarin.Forms, where touches pass
                        // through it.
                        item.Tap = () =>
                        {
                            if (!button.IsEnabled)
                            {
                                return "\"" + text + "\" is disabled";
                            }

                            ((IButtonController)button).SendClicked();
                            return null;
                        };
                        break;
                    }

                case ImageButton imageButton:
                    {
                        string name = NameOf(imageButton, "image");
                        item.Line = "[ " + name + " ]";
                        AddNames(item, imageButton, ImageName(imageButton.Source));
                        item.Tap = () =>
                        {
                            if (!imageButton.IsEnabled)
                            {
                                return "\"" + name + "\" is disabled";
                            }

                            ((IButtonController)imageButton).SendClicked();
                            return null;
                        };
                        break;
                    }

                case Entry entry:
                    ReadTextField(item, entry, entry.Placeholder, entry.Text, entry.IsPassword, t => entry.Text = t);
                    break;

                case Editor editor:
                    ReadTextField(item, editor, editor.Placeholder, editor.Text, false, t => editor.Text = t);
                    break;

                case SearchBar searchBar:
                    ReadTextField(item, searchBar, searchBar.Placeholder, searchBar.Text, false, t => searchBar.Text = t);
                    break;

                case Switch toggle:
                    {
                        string name = NameOf(toggle, "switch");
                        item.Line = name + ": " + (toggle.IsToggled ? "on" : "off");
                        AddNames(item, toggle, name);
                        item.Tap = () =>
                        {
                            if (!toggle.IsEnabled)
                            {
                                return "\"" + name + "\" is disabled";
                            }

                            toggle.IsToggled = !toggle.IsToggled;
                            return null;
                        };
                        break;
                    }

                case RadioButton radio:
                    {
                        string content = radio.Content as string;
                        string name = string.IsNullOrWhiteSpace(content) ? NameOf(radio, "radio") : content;
                        item.Line = (radio.IsChecked ? "(o)" : "( )") + (string.IsNullOrWhiteSpace(content) ? "" : " " + content);
                        AddNames(item, radio, name, LabelBeside(radio));
                        item.Tap = () =>
                        {
                            if (!radio.IsEnabled)
                            {
                                return "\"" + name + "\" is disabled";
                            }

                            radio.IsChecked = true;
                            return null;
                        };
                        break;
                    }

                case CheckBox checkBox:
                    {
                        string name = NameOf(checkBox, "checkbox");
                        item.Line = name + ": " + (checkBox.IsChecked ? "[x]" : "[ ]");
                        AddNames(item, checkBox, name, LabelBeside(checkBox));
                        // An input-transparent box leaves the tap to the view around it.
                        item.Tap = checkBox.InputTransparent ? null : () =>
                        {
                            if (!checkBox.IsEnabled)
                            {
                                return "\"" + name + "\" is disabled";
                            }

                            checkBox.IsChecked = !checkBox.IsChecked;
                            return null;
                        };
                        break;
                    }

                case Picker picker:
                    {
                        string name = !string.IsNullOrWhiteSpace(picker.Title) ? picker.Title : NameOf(picker, "picker");
                        string selected = picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : "";
                        item.Line = name + ": " + selected;
                        AddNames(item, picker, name);
                        AddText(item.FieldNames, picker.Title);
                        AddText(item.FieldNames, picker.StyleId);
                        AddText(item.FieldNames, picker.AutomationId);
                        AddText(item.FieldNames, name);
                        item.Type = text => SelectPickerItem(picker, text);
                        break;
                    }

                case DatePicker datePicker:
                    {
                        string name = NameOf(datePicker, "date");
                        item.Line = name + ": " + datePicker.Date.ToString(string.IsNullOrEmpty(datePicker.Format) ? "d" : datePicker.Format);
                        AddNames(item, datePicker, name);
                        AddText(item.FieldNames, name);
                        item.Type = text =>
                        {
                            if (!DateTime.TryParse(text, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out DateTime date))
                            {
                                return "\"" + text + "\" is not a date (use yyyy-MM-dd)";
                            }

                            datePicker.Date = date;
                            return null;
                        };
                        break;
                    }

                case TimePicker timePicker:
                    {
                        string name = NameOf(timePicker, "time");
                        item.Line = name + ": " + DateTime.Today.Add(timePicker.Time).ToString(string.IsNullOrEmpty(timePicker.Format) ? "t" : timePicker.Format);
                        AddNames(item, timePicker, name);
                        AddText(item.FieldNames, name);
                        item.Type = text =>
                        {
                            if (!TimeSpan.TryParse(text, System.Globalization.CultureInfo.InvariantCulture, out TimeSpan time))
                            {
                                return "\"" + text + "\" is not a time (use HH:mm)";
                            }

                            timePicker.Time = time;
                            return null;
                        };
                        break;
                    }

                case WebView webView:
                    {
                        string source = webView.Source is UrlWebViewSource url ? url.Url
                            : webView.Source is HtmlWebViewSource html ? "html: " + Regex.Replace(Regex.Replace(html.Html ?? "", "<[^>]*>", " "), @"\s+", " ").Trim()
                            : "";
                        item.Line = "web: " + source;
                        AddNames(item, webView);
                        break;
                    }

                case ActivityIndicator indicator:
                    if (indicator.IsRunning)
                    {
                        item.Line = "(busy)";
                    }

                    break;

                case ProgressBar progressBar:
                    item.Line = NameOf(progressBar, "progress") + ": " + Math.Round(progressBar.Progress * 100) + "%";
                    break;

                case Image image:
                    AddNames(item, image, ImageName(image.Source));
                    break;

                case ListView listView:
                    AddNames(item, listView);
                    items.Add(item);
                    ReadListView(listView, items);
                    return;

                case ItemsView itemsView:
                    AddNames(item, itemsView);
                    items.Add(item);
                    ReadItemsView(itemsView, items);
                    return;

                default:
                    AddNames(item, element);
                    descend = true;
                    break;
            }

            if (item.Tap == null && !(element is ListView))
            {
                View owner = TapOwner(element, rowRoot);
                if (owner != null)
                {
                    item.Tap = GestureTap(owner);
                }
            }

            items.Add(item);

            if (descend)
            {
                foreach (Element child in ChildrenOf(element))
                {
                    Walk(child, items, rowRoot);
                }
            }
        }

        static void ReadTextField(ShownItem item, InputView field, string placeholder, string text, bool isPassword, Action<string> setText)
        {
            string name = !string.IsNullOrWhiteSpace(placeholder) ? placeholder : NameOf(field, lastLabel ?? "text");
            string shown = text ?? "";
            if (isPassword)
            {
                shown = new string('*', shown.Length);
            }

            item.Line = name + ": " + shown;
            AddNames(item, field, placeholder);
            AddText(item.FieldNames, placeholder);
            AddText(item.FieldNames, field.StyleId);
            AddText(item.FieldNames, field.AutomationId);
            AddText(item.FieldNames, name);
            item.Type = value =>
            {
                if (!field.IsEnabled || field.IsReadOnly)
                {
                    return "\"" + name + "\" cannot be typed into";
                }

                // The whole text is set at once, so TextChanged fires once rather than once per
                // keystroke. MaxLength does not cut it short as it would cut typing on a device.
                setText(value);
                return null;
            };
        }

        static string SelectPickerItem(Picker picker, string text)
        {
            if (!picker.IsEnabled)
            {
                return "the picker is disabled";
            }

            IList<string> options = picker.Items;
            int index = -1;
            for (int i = 0; i < options.Count && index < 0; i++)
            {
                if (string.Equals(options[i]?.Trim(), text.Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    index = i;
                }
            }

            for (int i = 0; i < options.Count && index < 0; i++)
            {
                if (options[i] != null && options[i].IndexOf(text.Trim(), StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    index = i;
                }
            }

            if (index < 0)
            {
                return "no option \"" + text + "\" (options: " + string.Join(", ", options) + ")";
            }

            picker.SelectedIndex = index;
            return null;
        }

        static string ImageName(ImageSource source)
        {
            switch (source)
            {
                case FileImageSource file:
                    return file.File;
                case UriImageSource uri:
                    return uri.Uri?.ToString();
                default:
                    return null;
            }
        }

        // ---- ListView ----

        static void ReadListView(ListView listView, List<ShownItem> items)
        {
            // A header that is neither a View nor a string is left out here even when
            // HeaderTemplate is set, unlike Xamarin.Forms, which builds it from that template. The
            // footer is read the same way.
            if (listView.Header is View header)
            {
                Walk(header, items, null);
            }
            else if (listView.Header is string headerText && !string.IsNullOrWhiteSpace(headerText))
            {
                items.Add(new ShownItem { Element = listView, Line = headerText });
            }

            ITemplatedItemsList<Cell> templated = listView.TemplatedItems;
            if (listView.IsGroupingEnabled)
            {
                for (int g = 0; g < templated.Count; g++)
                {
                    Cell headerCell = templated[g];
                    ShownItem head = ReadCell(headerCell);
                    head.Line = "# " + head.Line.Substring(2);
                    head.Tap = null;
                    items.Add(head);

                    ITemplatedItemsList<Cell> group = templated.GetGroup(g);
                    for (int i = 0; i < group.Count; i++)
                    {
                        items.Add(RowItem(listView, g, i, group[i]));
                    }
                }
            }
            else
            {
                for (int i = 0; i < templated.Count; i++)
                {
                    items.Add(RowItem(listView, 0, i, templated[i]));
                }
            }

            if (listView.Footer is View footer)
            {
                Walk(footer, items, null);
            }
            else if (listView.Footer is string footerText && !string.IsNullOrWhiteSpace(footerText))
            {
                items.Add(new ShownItem { Element = listView, Line = footerText });
            }
        }

        static ShownItem RowItem(ListView listView, int groupIndex, int index, Cell cell)
        {
            ShownItem row = ReadCell(cell);
            row.Tap = () =>
            {
                if (!listView.IsEnabled || !cell.IsEnabled)
                {
                    return "the row is disabled";
                }

                listView.NotifyRowTapped(groupIndex, index, cell, false);
                return null;
            };
            return row;
        }

        /// <summary>A cell as one line "- a | b"; the cell's own items go in Inner.</summary>
        static ShownItem ReadCell(Cell cell)
        {
            var row = new ShownItem { Element = cell, Inner = new List<ShownItem>() };
            var parts = new List<string>();
            switch (cell)
            {
                case ViewCell viewCell:
                    if (viewCell.View != null)
                    {
                        Walk(viewCell.View, row.Inner, viewCell.View);
                    }

                    foreach (ShownItem inner in row.Inner)
                    {
                        if (inner.Line != null)
                        {
                            parts.Add(inner.Line);
                        }
                    }

                    break;

                case TextCell textCell:
                    AddPart(parts, textCell.Text);
                    AddPart(parts, textCell.Detail);
                    break;

                case SwitchCell switchCell:
                    parts.Add((switchCell.Text ?? "switch") + ": " + (switchCell.On ? "on" : "off"));
                    break;

                case EntryCell entryCell:
                    parts.Add((entryCell.Label ?? entryCell.Placeholder ?? "text") + ": " + (entryCell.Text ?? ""));
                    break;
            }

            foreach (string part in parts)
            {
                AddText(row.Texts, part);
                AddText(row.Texts, StripButton(part));
            }

            foreach (ShownItem inner in row.Inner)
            {
                foreach (string t in inner.Texts)
                {
                    AddText(row.Texts, t);
                }
            }

            row.Line = "- " + string.Join(" | ", parts);
            AddText(row.Texts, string.Join(" | ", parts));
            return row;
        }

        static void AddPart(List<string> parts, string text)
        {
            if (!string.IsNullOrWhiteSpace(text))
            {
                parts.Add(text);
            }
        }

        static string StripButton(string line)
        {
            return line.StartsWith("[ ", StringComparison.Ordinal) && line.EndsWith(" ]", StringComparison.Ordinal) && line.Length >= 4
                ? line.Substring(2, line.Length - 4)
                : line;
        }

        // ---- CollectionView / CarouselView (no renderer builds their items: build them here) ----

        sealed class ItemViewCache
        {
            public readonly Dictionary<object, View> Views = new Dictionary<object, View>(ReferenceEqualityComparer.Instance);
            public readonly Dictionary<object, DataTemplate> Templates = new Dictionary<object, DataTemplate>(ReferenceEqualityComparer.Instance);
        }

        static void ReadItemsView(ItemsView itemsView, List<ShownItem> items)
        {
            if (itemsView is StructuredItemsView structured)
            {
                ReadHeaderFooter(structured.Header, structured.HeaderTemplate, itemsView, items);
            }

            var source = itemsView.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            ItemViewCache cache = itemViews.GetOrCreateValue(itemsView);
            var used = new HashSet<object>(ReferenceEqualityComparer.Instance);

            if (source.Count == 0)
            {
                if (itemsView.EmptyView is View emptyView)
                {
                    Walk(emptyView, items, null);
                }
                else if (itemsView.EmptyView != null)
                {
                    DataTemplate emptyTemplate = itemsView.EmptyViewTemplate;
                    if (emptyTemplate != null)
                    {
                        Walk(Build(itemsView, cache, used, itemsView.EmptyView, emptyTemplate), items, null);
                    }
                    else if (!string.IsNullOrWhiteSpace(itemsView.EmptyView.ToString()))
                    {
                        items.Add(new ShownItem { Element = itemsView, Line = itemsView.EmptyView.ToString() });
                    }
                }
            }
            else if (itemsView is GroupableItemsView groupable && groupable.IsGrouped)
            {
                foreach (object group in source)
                {
                    ShownItem head = ItemRow(itemsView, cache, used, group, groupable.GroupHeaderTemplate, false);
                    head.Line = "# " + head.Line.Substring(2);
                    items.Add(head);
                    if (group is IEnumerable members && !(group is string))
                    {
                        foreach (object member in members)
                        {
                            items.Add(ItemRow(itemsView, cache, used, member, itemsView.ItemTemplate, true));
                        }
                    }

                    if (groupable.GroupFooterTemplate != null)
                    {
                        ShownItem foot = ItemRow(itemsView, cache, used, group, groupable.GroupFooterTemplate, false);
                        foot.Line = "# " + foot.Line.Substring(2);
                        items.Add(foot);
                    }
                }
            }
            else
            {
                foreach (object entry in source)
                {
                    items.Add(ItemRow(itemsView, cache, used, entry, itemsView.ItemTemplate, true));
                }
            }

            foreach (object gone in cache.Views.Keys.Where(k => !used.Contains(k)).ToList())
            {
                cache.Views.Remove(gone);
                cache.Templates.Remove(gone);
            }

            if (itemsView is StructuredItemsView structuredFooter)
            {
                ReadHeaderFooter(structuredFooter.Footer, structuredFooter.FooterTemplate, itemsView, items);
            }
        }

        static void ReadHeaderFooter(object content, DataTemplate template, ItemsView itemsView, List<ShownItem> items)
        {
            if (content is View view)
            {
                Walk(view, items, null);
            }
            else if (content != null && template != null)
            {
                View built = Realize(template, content, itemsView);
                if (built != null)
                {
                    built.BindingContext = content;
                    Walk(built, items, null);
                }
            }
            else if (content != null && !string.IsNullOrWhiteSpace(content.ToString()))
            {
                items.Add(new ShownItem { Element = itemsView, Line = content.ToString() });
            }
        }

        static View Realize(DataTemplate template, object item, BindableObject container)
        {
            if (template is DataTemplateSelector selector)
            {
                template = selector.SelectTemplate(item, container);
            }

            object content = template?.CreateContent();
            if (content is ViewCell viewCell)
            {
                return viewCell.View;
            }

            return content as View;
        }

        static View Build(ItemsView itemsView, ItemViewCache cache, HashSet<object> used, object item, DataTemplate template)
        {
            DataTemplate chosen = template is DataTemplateSelector selector ? selector.SelectTemplate(item, itemsView) : template;
            object key = item ?? cache;
            used.Add(key);
            if (cache.Views.TryGetValue(key, out View existing) && cache.Templates.TryGetValue(key, out DataTemplate was) && was == chosen)
            {
                return existing;
            }

            object content = chosen?.CreateContent();
            View view = content is ViewCell cell ? cell.View : content as View;
            if (view != null)
            {
                view.BindingContext = item;
                view.Parent = itemsView;
                cache.Views[key] = view;
                cache.Templates[key] = chosen;
            }

            return view;
        }

        static ShownItem ItemRow(ItemsView itemsView, ItemViewCache cache, HashSet<object> used, object entry, DataTemplate template, bool selectable)
        {
            var row = new ShownItem { Element = itemsView, Inner = new List<ShownItem>() };
            var parts = new List<string>();
            View view = template == null ? null : Build(itemsView, cache, used, entry, template);
            if (view != null)
            {
                Walk(view, row.Inner, view);
                foreach (ShownItem inner in row.Inner)
                {
                    if (inner.Line != null)
                    {
                        parts.Add(inner.Line);
                    }

                    foreach (string t in inner.Texts)
                    {
                        AddText(row.Texts, t);
                    }
                }
            }
            else
            {
                AddPart(parts, entry?.ToString());
            }

            foreach (string part in parts)
            {
                AddText(row.Texts, part);
                AddText(row.Texts, StripButton(part));
            }

            row.Line = "- " + string.Join(" | ", parts);
            AddText(row.Texts, string.Join(" | ", parts));

            if (selectable)
            {
                row.Tap = () => SelectItem(itemsView, entry);
            }

            return row;
        }

        static string SelectItem(ItemsView itemsView, object entry)
        {
            if (!itemsView.IsEnabled)
            {
                return "the list is disabled";
            }

            switch (itemsView)
            {
                case SelectableItemsView selectable:
                    switch (selectable.SelectionMode)
                    {
                        case SelectionMode.None:
                            return "the list does not select items (SelectionMode None)";
                        case SelectionMode.Multiple:
                            IList<object> selected = selectable.SelectedItems;
                            if (selected.Contains(entry))
                            {
                                selected.Remove(entry);
                            }
                            else
                            {
                                selected.Add(entry);
                            }

                            return null;
                        default:
                            selectable.SelectedItem = entry;
                            return null;
                    }

                case Xamarin.Forms.CarouselView carousel:
                    carousel.CurrentItem = entry;
                    return null;

                default:
                    return "this list cannot select items";
            }
        }

        // ---- swipes ----

        /// <summary>Every shown view with swipe recognizers for that direction, in tree order.</summary>
        public static List<(View View, SwipeGestureRecognizer Swipe)> Swipes(Page page, SwipeDirection direction)
        {
            var found = new List<(View, SwipeGestureRecognizer)>();
            foreach (Element child in ChildrenOf(page))
            {
                CollectSwipes(child, direction, found);
            }

            return found;
        }

        static void CollectSwipes(Element element, SwipeDirection direction, List<(View, SwipeGestureRecognizer)> found)
        {
            if (!IsShown(element))
            {
                return;
            }

            if (element is View view)
            {
                foreach (SwipeGestureRecognizer swipe in view.GestureRecognizers.OfType<SwipeGestureRecognizer>())
                {
                    if ((swipe.Direction & direction) != 0)
                    {
                        found.Add((view, swipe));
                    }
                }
            }

            foreach (Element child in ChildrenOf(element))
            {
                CollectSwipes(child, direction, found);
            }
        }
    }
}
