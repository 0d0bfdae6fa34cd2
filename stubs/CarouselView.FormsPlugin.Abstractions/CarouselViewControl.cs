// Stand-in for CarouselView.FormsPlugin (not served on NuGet): a carousel that shows one item of
// its ItemsSource at a time, the one at Position, made from ItemTemplate.
using System.Collections;
using System.Linq;
using Xamarin.Forms;

namespace CarouselView.FormsPlugin.Abstractions
{
    public enum CarouselViewOrientation
    {
        Horizontal,
        Vertical
    }

    public class CarouselViewControl : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(CarouselViewControl), null, propertyChanged: ShowItem);
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(CarouselViewControl), null, propertyChanged: ShowItem);
        public static readonly BindableProperty PositionProperty = BindableProperty.Create(nameof(Position), typeof(int), typeof(CarouselViewControl), 0, BindingMode.TwoWay, propertyChanged: ShowItem);

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public int Position
        {
            get => (int)GetValue(PositionProperty);
            set => SetValue(PositionProperty, value);
        }

        /// <summary>
        /// Stored but never read here; the plugin lays its pages out by it.
        /// </summary>
        public CarouselViewOrientation Orientation { get; set; }

        public int InterPageSpacing { get; set; }

        /// <summary>
        /// Replaces the content with the single item at Position on every change; unlike the
        /// plugin, there is no swiping.
        /// </summary>
        static void ShowItem(BindableObject bindable, object oldValue, object newValue)
        {
            var carousel = (CarouselViewControl)bindable;
            var item = carousel.ItemsSource?.Cast<object>().ElementAtOrDefault(carousel.Position);
            if (item == null || carousel.ItemTemplate == null)
            {
                carousel.Content = null;
                return;
            }

            var view = (View)carousel.ItemTemplate.CreateContent();
            view.BindingContext = item;
            carousel.Content = view;
        }
    }
}
