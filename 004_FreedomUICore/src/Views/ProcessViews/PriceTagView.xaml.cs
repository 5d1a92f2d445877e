/*
 * Binds the price tag grid to a PriceTagViewModel from the service provider and forwards grid edit
 * and key events to it. It answers the view model's requests to select a cell by index or to find
 * the row of an item id. Mouse wheel input on a scroll viewer is turned into horizontal scrolling.
 */
using System.Windows.Controls;
using System.Windows.Input;
using Freedom.Frontend.Models.Bindable;
using Freedom.UICore.BaseClass;
using Freedom.UICore.ViewModels.ProcessViews;
using Microsoft.Extensions.DependencyInjection;

namespace Freedom.UICore.Views.ProcessViews;

/// <summary> 
/// Interaction logic for PriceTagView.xaml 
/// </summary> 
public partial class PriceTagView : UserControl, IView<PriceTagViewModel>
{
    public PriceTagView()
    {
        InitializeComponent();
        ViewModel = AppEssential.ServiceProvider.GetRequiredService<PriceTagViewModel>();
        // Carousel items are added before the view model becomes the DataContext.
        ViewModel.AddCarouselItems();
        DataContext = ViewModel;

        ViewModel.SelectDgCell += SelectCell;
        ViewModel.FilterDGbyItemId += FilterDGbyId;

        PriceTagGrid.BeginningEdit += ViewModel.BeginningEdit;
        PriceTagGrid.CellEditEnding += ViewModel.CellEditEnding;
        PriceTagGrid.PreviewKeyDown += ViewModel.DG_PreviewKeyDown;
    }

    #region Properties
    public PriceTagViewModel ViewModel { get; set; }

    #endregion


    #region Methods

    /// <summary>
    /// Returns null when no PriceTagBind has the given RowId, or when that item has no generated
    /// row container.
    /// </summary>
    private DataGridRow? FilterDGbyId(Guid itemId)
    {
        var rowItem = PriceTagGrid.Items.Cast<PriceTagBind>().FirstOrDefault(obj => obj.RowId == itemId);

        if (rowItem == null)
        {
            return null;
        }

        return PriceTagGrid.ItemContainerGenerator.ContainerFromItem(rowItem) as DataGridRow;
    }

    private void SelectCell(int rowIndex, int colIndex)
    {
        DataGridHelper.SelectCellByIndex(PriceTagGrid, rowIndex, colIndex);
    }

    private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
        ScrollViewer scrollViewer = sender as ScrollViewer;

        // A negative delta scrolls five lines right and a positive one scrolls five lines left.
        // Setting Handled keeps the wheel from doing any further scrolling.
        if (e.Delta < 0)
        {
            for (int i = 0; i < 5; i++)
                scrollViewer.LineRight();
        }
        else
        {
            for (int i = 0; i < 5; i++)
                scrollViewer.LineLeft();
        }

        e.Handled = true;
    }

    #endregion
}
