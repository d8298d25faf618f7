// Stands in for the Xamarin.Forms.Extended.InfiniteScrolling package (not served here): a list's
// items that load their next page through OnLoadMore when the list shows the last item.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Xamarin.Forms.Extended
{
    public interface IInfiniteScrollLoader
    {
        bool CanLoadMore { get; }

        bool IsLoadingMore { get; }

        Task LoadMoreAsync();
    }

    public interface IInfiniteScrollDetector
    {
        /// <summary>
        /// Told by the list each time an item appears; true when the next page should load.
        /// </summary>
        bool ShouldLoadMore(object currentItem);
    }

    public class InfiniteScrollCollection<T> : ObservableCollection<T>, IInfiniteScrollLoader, IInfiniteScrollDetector
    {
        private bool isLoadingMore;

        /// <summary>
        /// Gives the next page's items.
        /// </summary>
        public Func<Task<IEnumerable<T>>> OnLoadMore { get; set; }

        /// <summary>
        /// Whether there is a next page; without it there always is.
        /// </summary>
        public Func<bool> OnCanLoadMore { get; set; }

        public bool CanLoadMore => OnCanLoadMore?.Invoke() ?? true;

        public bool IsLoadingMore
        {
            get => isLoadingMore;
            private set
            {
                isLoadingMore = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsLoadingMore)));
            }
        }

        public void AddRange(IEnumerable<T> items)
        {
            foreach (var item in items) Add(item);
        }

        public bool ShouldLoadMore(object currentItem)
        {
            return Count > 0 && Equals(this[Count - 1], currentItem);
        }

        /// <summary>
        /// Loads the next page and adds it, unless a load is running or there is no next page.
        /// </summary>
        public async Task LoadMoreAsync()
        {
            if (IsLoadingMore || OnLoadMore == null || !CanLoadMore) return;
            IsLoadingMore = true;
            try
            {
                var items = await OnLoadMore();
                if (items != null) AddRange(items);
            }
            finally
            {
                IsLoadingMore = false;
            }
        }
    }
}
