using System.Collections.Generic;
using System.Linq;
using DLToolkit.Forms.Controls;
using Xamarin.Forms;
using Xunit;

namespace CymeVel.Tests.Packages
{
    public class FlowListViewTests
    {
        // The award recipients are shown per school, two to a row.
        [Fact]
        public void GroupsAreLaidOutInRowsOfTheColumnCount()
        {
            TestPlatform.Init();
            var groups = new FlowObservableCollection<object>
            {
                new FlowObservableCollection<string>(new[] { "a", "b", "c" }),
                new FlowObservableCollection<string>(new[] { "d", "e" })
            };
            var list = new FlowListView
            {
                IsGroupingEnabled = true,
                FlowColumnCount = 2,
                FlowItemTemplate = new DataTemplate(typeof(Label)),
                FlowItemsSource = groups
            };

            var groupRows = list.ItemsSource.Cast<IEnumerable<object>>().ToList();
            Assert.Equal(new[] { new[] { "ab", "c" }, new[] { "de" } },
                groupRows.Select(group => group.Cast<IEnumerable<object>>().Select(row => string.Concat(row))));
            var cell = (ViewCell)list.ItemTemplate.CreateContent();
            cell.BindingContext = groupRows[0].First();
            Assert.Equal(new object[] { "a", "b" }, ((Grid)cell.View).Children.Select(view => view.BindingContext));
        }
    }
}
