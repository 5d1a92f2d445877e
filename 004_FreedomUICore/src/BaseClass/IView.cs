namespace Freedom.UICore.BaseClass;

/// <summary>
/// A view that resolves and keeps its own view model.
/// </summary>
public interface IView<TViewModel>
{
    TViewModel ViewModel { get; set; }
}
