// Stands in for the DLToolkit.Forms.Controls.FlowListView package (not served here): a ListView
// that lays FlowItemsSource out in rows of FlowColumnCount items, each item drawn from
// FlowItemTemplate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;

namespace DLToolkit.Forms.Controls
{
    public class FlowListView : ListView
    {
        public static readonly BindableProperty FlowItemsSourceProperty = BindableProperty.Create(
            nameof(FlowItemsSource), typeof(IEnumerable), typeof(FlowListView), null,
            propertyChanged: (bindable, oldValue, newValue) => ((FlowListView)bindable).OnFlowItemsSourceChanged(oldValue, newValue));

        public static readonly BindableProperty FlowColumnCountProperty = BindableProperty.Create(
            nameof(FlowColumnCount), typeof(int), typeof(FlowListView), 1,
            propertyChanged: (bindable, oldValue, newValue) => ((FlowListView)bindable).UpdateRows());

        public static readonly BindableProperty FlowItemTemplateProperty = BindableProperty.Create(
            nameof(FlowItemTemplate), typeof(DataTemplate), typeof(FlowListView), null,
            propertyChanged: (bindable, oldValue, newValue) => ((FlowListView)bindable).UpdateRows());

        public FlowListView()
        {
            ItemTemplate = new DataTemplate(() => new FlowRowCell(this));
        }

        public IEnumerable FlowItemsSource
        {
            get => (IEnumerable)GetValue(FlowItemsSourceProperty);
            set => SetValue(FlowItemsSourceProperty, value);
        }

        public int FlowColumnCount
        {
            get => (int)GetValue(FlowColumnCountProperty);
            set => SetValue(FlowColumnCountProperty, value);
        }

        public DataTemplate FlowItemTemplate
        {
            get => (DataTemplate)GetValue(FlowItemTemplateProperty);
            set => SetValue(FlowItemTemplateProperty, value);
        }

        /// <summary>
        /// Nothing to set up: the view needs no platform renderer of its own.
        /// </summary>
        public static void Init()
        {
        }

        private void OnFlowItemsSourceChanged(object oldValue, object newValue)
        {
            if (oldValue is INotifyCollectionChanged oldItems) oldItems.CollectionChanged -= OnFlowItemsChanged;
            if (newValue is INotifyCollectionChanged newItems) newItems.CollectionChanged += OnFlowItemsChanged;
            UpdateRows();
        }

        private void OnFlowItemsChanged(object sender, NotifyCollectionChangedEventArgs e) => UpdateRows();

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == IsGroupingEnabledProperty.PropertyName) UpdateRows();
        }

        /// <summary>
        /// The ListView's items are the rows; with IsGroupingEnabled each item of FlowItemsSource
        /// is a group of items, laid out in rows of its own.
        /// </summary>
        private void UpdateRows()
        {
            var items = FlowItemsSource?.Cast<object>() ?? Enumerable.Empty<object>();
            ItemsSource = IsGroupingEnabled
                ? items.Select(group => ToRows(((IEnumerable)group).Cast<object>())).ToList()
                : (IEnumerable)ToRows(items);
        }

        private List<List<object>> ToRows(IEnumerable<object> source)
        {
            var columns = Math.Max(1, FlowColumnCount);
            var items = source.ToList();
            return Enumerable.Range(0, (items.Count + columns - 1) / columns)
                .Select(row => items.Skip(row * columns).Take(columns).ToList())
                .ToList();
        }

        /// <summary>
        /// One row: a grid of FlowColumnCount equal columns holding its items' views.
        /// </summary>
        private class FlowRowCell : ViewCell
        {
            private readonly FlowListView owner;

            public FlowRowCell(FlowListView owner)
            {
                this.owner = owner;
                View = new Grid { ColumnSpacing = 0 };
            }

            protected override void OnBindingContextChanged()
            {
                base.OnBindingContextChanged();
                var grid = (Grid)View;
                grid.Children.Clear();
                grid.ColumnDefinitions.Clear();
                for (var i = 0; i < Math.Max(1, owner.FlowColumnCount); i++)
                {
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                }
                if (!(BindingContext is List<object> row) || owner.FlowItemTemplate == null) return;
                for (var column = 0; column < row.Count; column++)
                {
                    var item = row[column];
                    var content = owner.FlowItemTemplate.CreateContent();
                    var view = content is ViewCell cell ? cell.View : (View)content;
                    view.BindingContext = item;
                    grid.Children.Add(view, column, 0);
                }
            }
        }
    }
}
