// Stands in for the DLToolkit.Forms.Controls.FlowListView package (not served here): the
// collection a FlowListView's items are kept in.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DLToolkit.Forms.Controls
{
    public class FlowObservableCollection<T> : ObservableCollection<T>
    {
        public FlowObservableCollection()
        {
        }

        public FlowObservableCollection(IEnumerable<T> items)
            : base(items)
        {
        }

        public void AddRange(IEnumerable<T> items)
        {
            foreach (var item in items) Add(item);
        }
    }
}
