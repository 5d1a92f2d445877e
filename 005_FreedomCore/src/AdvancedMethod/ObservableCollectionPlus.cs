using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Freedom.Core.AdvancedMethod;

/// <summary>
/// An ObservableCollection that also passes on the PropertyChanged of the items it holds, through
/// ItemChanged, so a screen can recompute its totals when a row is edited.
/// </summary>
public class ObservableCollectionPlus<T> : ObservableCollection<T> where T : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler? ItemChanged;

    /// <summary>Adds the items one by one, so each raises its own Add.</summary>
    public void AddRange(IEnumerable<T> items)
    {
        foreach (var item in items) Add(item);
    }

    protected override void InsertItem(int index, T item)
    {
        item.PropertyChanged += OnItemChanged;
        base.InsertItem(index, item);
    }

    protected override void SetItem(int index, T item)
    {
        this[index].PropertyChanged -= OnItemChanged;
        item.PropertyChanged += OnItemChanged;
        base.SetItem(index, item);
    }

    protected override void RemoveItem(int index)
    {
        this[index].PropertyChanged -= OnItemChanged;
        base.RemoveItem(index);
    }

    protected override void ClearItems()
    {
        foreach (var item in this) item.PropertyChanged -= OnItemChanged;
        base.ClearItems();
    }

    private void OnItemChanged(object? sender, PropertyChangedEventArgs e) => ItemChanged?.Invoke(sender, e);
}
