// Stand-in for Microcharts and Microcharts.Forms (not served on NuGet): a chart is its entries,
// and the chart view, which draws no pictures here, shows each entry's label and value as text.
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Microcharts
{
    public class ChartEntry
    {
        public ChartEntry(float value)
        {
            Value = value;
        }

        public float Value { get; }
        public string Label { get; set; }
        public string ValueLabel { get; set; }
    }

    public abstract class Chart
    {
        public IEnumerable<ChartEntry> Entries { get; set; } = new List<ChartEntry>();
    }

    public class DonutChart : Chart
    {
    }
}

namespace Microcharts.Forms
{
    public class ChartView : ContentView
    {
        public static readonly BindableProperty ChartProperty = BindableProperty.Create(nameof(Chart), typeof(Chart), typeof(ChartView),
            propertyChanged: (bindable, oldValue, newValue) => ((ChartView)bindable).Draw());

        public Chart Chart
        {
            get => (Chart)GetValue(ChartProperty);
            set => SetValue(ChartProperty, value);
        }

        public bool EnableTouchEvents { get; set; }

        void Draw()
        {
            Content = Chart == null ? null : new Label { Text = string.Join(", ", Chart.Entries.Select(e => e.Label + " " + e.ValueLabel)) };
        }
    }
}
