// Stand-in for Xam.Plugin.TabView (not served on NuGet): a row of tab headers over the content of
// the selected tab; tapping a header selects its tab. Only the members this app uses.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace Xam.Plugin.TabView
{
    public class TabViewControl : ContentView
    {
        public static readonly BindableProperty HeaderBackgroundColorProperty = BindableProperty.Create(nameof(HeaderBackgroundColor), typeof(Color), typeof(TabViewControl), Color.Default);
        public static readonly BindableProperty HeaderTabTextColorProperty = BindableProperty.Create(nameof(HeaderTabTextColor), typeof(Color), typeof(TabViewControl), Color.Default);
        public static readonly BindableProperty HeaderSelectionUnderlineColorProperty = BindableProperty.Create(nameof(HeaderSelectionUnderlineColor), typeof(Color), typeof(TabViewControl), Color.Default);

        readonly StackLayout _headers = new StackLayout { Orientation = StackOrientation.Horizontal };
        readonly StackLayout _contents = new StackLayout();
        int _selectedIndex;

        public TabViewControl()
        {
            ItemSource.CollectionChanged += (sender, e) => Build();
            Content = new StackLayout { Children = { _headers, _contents } };
        }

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

        public ObservableCollection<TabItem> ItemSource { get; } = new ObservableCollection<TabItem>();

        void Build()
        {
            _headers.Children.Clear();
            _contents.Children.Clear();
            for (int i = 0; i < ItemSource.Count; i++)
            {
                int index = i;
                var header = new Button { Text = ItemSource[i].HeaderText };
                header.Clicked += (sender, e) => Select(index);
                _headers.Children.Add(header);
                _contents.Children.Add(ItemSource[i].Content ?? new ContentView());
            }
            Select(_selectedIndex < ItemSource.Count ? _selectedIndex : 0);
        }

        void Select(int index)
        {
            _selectedIndex = index;
            for (int i = 0; i < _contents.Children.Count; i++)
                _contents.Children[i].IsVisible = i == index;
        }
    }
}
