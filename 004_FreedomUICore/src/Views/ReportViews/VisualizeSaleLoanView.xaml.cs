/*
 * Code-behind that builds the view and binds it to an injected VisualizeSaleLoanViewModel.
 */
using Freedom.UICore.ViewModels.ReportViews;

namespace Freedom.UICore.Views.ReportViews;

public partial class VisualizeSaleLoanView
{
    public VisualizeSaleLoanView(VisualizeSaleLoanViewModel viewModel)
    {
        InitializeComponent();
        DataContext = viewModel;
    }

}
