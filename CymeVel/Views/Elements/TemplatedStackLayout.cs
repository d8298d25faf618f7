/*
 * Turns a StackLayout into a simple templated list. Each item of ItemsSource gets its own view
 * created from ItemTemplate, with the item as that view's BindingContext. Changing either property
 * rebuilds all children through Render, which does nothing until both are set, so the two may be
 * assigned in any order. Only assigning a new ItemsSource triggers a rebuild. Changes to items
 * inside the same collection are not picked up unless Render is called again.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using CymeVel.Common;
using Xamarin.Forms;

namespace CymeVel.Views.Elements
{
    [ExcludeFromCoverage]
    public class TemplatedStackLayout : StackLayout
    {
        /// <summary>
        /// This will Re-render UI when ItemsSource updated
        /// </summary>
        public void Render()
        {
            // When either property is null, the existing children stay in place, for example after
            // ItemsSource is set back to null.
            if (ItemTemplate == null || ItemsSource == null) return;

            // clear existing items
            Children.Clear();

            // re-create UI by ItemSource count
            foreach (var item in ItemsSource)
            {
                // CreateContent runs once per item, so a list of five items yields five separate
                // view instances.
                var content = ItemTemplate.CreateContent() as View;
                content.BindingContext = item;
                // add content to children list of this stackLayout
                Children.Add(content);
            }
        }

        #region ItemsSource (Must set from outside)

        /// <summary>
        /// When stackLayout ItemsSource updated, Force the stack Layout render UI
        /// </summary>
        /// <param name="oldValue"></param>
        protected virtual void OnItemsSourceChanged(IEnumerable oldValue)
        {
            // oldValue is not used here; the whole list is rebuilt from the current value.
            Render();
        }

        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create("ItemsSource", typeof(IEnumerable), typeof(TemplatedStackLayout), null, BindingMode.TwoWay, propertyChanged: ItemsSourcePropertyChanged);
        public IEnumerable ItemsSource
        {
            set => SetValue(ItemsSourceProperty, value);
            get => (IEnumerable)GetValue(ItemsSourceProperty);
        }
        private static void ItemsSourcePropertyChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            ((TemplatedStackLayout)bindableObject).OnItemsSourceChanged((IEnumerable)oldValue);
        }
        #endregion

        #region ItemTemplate
        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create("ItemTemplate", typeof(DataTemplate), typeof(TemplatedStackLayout), null, BindingMode.TwoWay, propertyChanged: ItemTemplatePropertyChanged);
        public DataTemplate ItemTemplate
        {
            set => SetValue(ItemTemplateProperty, value);
            get => (DataTemplate)GetValue(ItemTemplateProperty);
        }
        protected virtual void OnItemTemplateChanged(DataTemplate oldValue)
        {
            Render();
        }

        private static void ItemTemplatePropertyChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            ((TemplatedStackLayout)bindableObject).OnItemTemplateChanged((DataTemplate)oldValue);
        }
        #endregion
    }
}
