/*
 * Placeholder page: sets a fixed title with a tools icon and pushes it to the shared top bar every
 * time the page is navigated to.
 */
using Freedom.Frontend.FontIcons;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Models;

namespace Freedom.UICore.ViewModels.FilesViews;

public class PageInConstructionViewModel: BaseViewModel
{
    public PageInConstructionViewModel()
    {
        PageTitle = new PageTitle("PAGINA EN CONSTRUCCION..", MaterialDesignIcons.Tools);
    }
    
    public override void OnNavigateToAsync(object parameter)
    {
        base.OnNavigateToAsync(parameter);
        _topBarService.SetPageTitle(PageTitle);
    }
}
