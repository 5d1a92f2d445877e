/*
 * Builds the pre-sale visualization view: it resolves its view model from the application's
 * service provider, binds it as data context, and hands the view model the
 * InfoBarTopContentControl element from the markup.
 */
using Freedom.UICore.BaseClass;
using Freedom.UICore.ViewModels.ReportViews;
using Microsoft.Extensions.DependencyInjection;

namespace Freedom.UICore.Views.ReportViews;
/// <summary>
/// Interaction logic for VisualizePreSaleView.xaml
/// </summary>
public partial class VisualizePreSaleView : UserControl,IView<VisualizePreSaleViewModel>
{
    public VisualizePreSaleViewModel ViewModel { get;  set; }
    public VisualizePreSaleView()
    {
        InitializeComponent();
        ViewModel = AppEssential.ServiceProvider.GetRequiredService<VisualizePreSaleViewModel>()!;
        DataContext = ViewModel;
        ViewModel.InfoBarTopContentControl = InfoBarTopContentControl;

    }

}
