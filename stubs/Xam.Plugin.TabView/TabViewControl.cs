// Stand-in for Xam.Plugin.TabView (not served on NuGet): a row of tab headers over the content of
// the selected tab; a tapped header, or SelectNext, selects a tab. Only the members this app uses.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;

namespace Xam.Plugin.TabView
{
    [ContentProperty(nameof(ItemSource))]
    public class TabViewControl : ContentView
    {
        public static readonly BindableProperty HeaderBackgroundColorProperty = BindableProperty.Create(nameof(HeaderBackgroundColor), typeof(Color), typeof(TabViewControl), Color.Default,
            propertyChanged: (b, o, n) => ((TabViewControl)b)._headers.BackgroundColor = (Color)n);
        public static readonly BindableProperty HeaderTabTextColorProperty = BindableProperty.Create(nameof(HeaderTabTextColor), typeof(Color), typeof(TabViewControl), Color.Default,
            propertyChanged: (b, o, n) => ((TabViewControl)b).ShowHeaders());
        /// <summary>
        /// Kept but not used. This stub marks the selected header with bold text, while the library
        /// draws an underline in this colour under the selected tab.
        /// </summary>
        public static readonly BindableProperty HeaderSelectionUnderlineColorProperty = BindableProperty.Create(nameof(HeaderSelectionUnderlineColor), typeof(Color), typeof(TabViewControl), Color.Default);

        readonly StackLayout _headers = new StackLayout { Orientation = StackOrientation.Horizontal };
        readonly ContentView _content = new ContentView { VerticalOptions = LayoutOptions.FillAndExpand };
        int _selectedIndex;

        public TabViewControl()
        {
            ItemSource.CollectionChanged += (s, e) => ShowHeaders();
            Content = new StackLayout { Spacing = 0, Children = { _headers, _content } };
        }

        public ObservableCollection<TabItem> ItemSource { get; } = new ObservableCollection<TabItem>();

        public Color HeaderBackgroundColor
        {
            get => (Color)GetValue(HeaderBackgroundColorProperty);
            set => SetValue(HeaderBackgroundColorProperty, value);
        }

        public Color HeaderTabTextColor
        {
            get => (Color)GetValue(HeaderTabTextColorProperty);
            set => SetValue(HeaderTabTextColorProperty, value);
        }

        public Color HeaderSelectionUnderlineColor
        {
            get => (Color)GetValue(HeaderSelectionUnderlineColorProperty);
            set => SetValue(HeaderSelectionUnderlineColorProperty, value);
        }

        /// <summary>Selects the tab after the selected one, if there is one.</summary>
        public void SelectNext()
        {
            if (_selectedIndex < ItemSource.Count - 1)
                SetPosition(_selectedIndex + 1);
        }

        void SetPosition(int index)
        {
            _selectedIndex = index;
            ShowHeaders();
        }

        void ShowHeaders()
        {
            _headers.Children.Clear();
            foreach (var tab in ItemSource.ToList())
            {
                int index = ItemSource.IndexOf(tab);
                _headers.Children.Add(new Button
                {
                    Text = tab.HeaderText,
                    TextColor = HeaderTabTextColor,
                    FontAttributes = index == _selectedIndex ? FontAttributes.Bold : FontAttributes.None,
                    Command = new Command(() => SetPosition(index))
                });
            }
            _content.Content = _selectedIndex < ItemSource.Count ? ItemSource[_selectedIndex].Content : null;
        }
    }
}
