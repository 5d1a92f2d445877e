/*
 * Backs a report print-preview page. Every command forwards to an IPrintPreviewService, which must
 * be assigned before any command runs, so printing, PDF export, page moves, zoom and multi-page
 * layouts are all done by that service. On navigation it takes a tuple from the parameter. A
 * PrintDocument in the first item is broadcast through the weak-reference messenger. A
 * NavigationParameter in the second item is kept so GoBack can hand it back to the previous view.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Freedom.SWForms;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Builder;
using Freedom.UICore.Interface;
using Freedom.UICore.Models;
using Freedom.UICore.SendingMessages;
using Freedom.UICore.Views.ReportViews;
using System.Drawing.Printing;
using System.Windows.Input;
using Freedom.Frontend.FontIcons;

namespace Freedom.UICore.ViewModels.ReportViews;
public class ReportDocumentViewModel : BaseClass.BaseViewModel
{
    /// <summary>
    /// Display text kept in step with the two counters below, since both setters rebuild it. For
    /// example, CurrentPage = 2 and TotalPages = 5 give "Page 2 of 5".
    /// </summary>
    private string _pageNumber;
    private int _totalPages;
    private int _currentPage;
    public ReportDocumentViewModel()
    {
        PageTitle = new PageTitle(Utility.Langs.Lang.VisualizeSalesBill, MaterialDesignIcons.PrinterSettings);

        PrintCommand = new RelayCommand(Print);
        ZoomMinusCommand = new RelayCommand(ZoomMinus);
        ZoomPlusCommand = new RelayCommand(ZoomPlus);
        PreviousPageCommand = new RelayCommand(PreviousPage);
        NextPageCommand = new RelayCommand(NextPage);
        FirstPageCommand = new RelayCommand(FirstPage);
        LastPageCommand = new RelayCommand(LastPage);
        ColumnPageCommand = new RelayCommand<string>(ColumnPage);
        ExportPdfCommand = new RelayCommand(ExportPdf);
    }
    public string PageNumber
    {
        get => _pageNumber;
        set => SetProperty(ref _pageNumber, value);
    }
    public int TotalPages
    {
        get => _totalPages;
        set
        {
            SetProperty(ref _totalPages, value);
            PageNumber = $"Page {CurrentPage} of {TotalPages}";
        }
    }
    public int CurrentPage
    {
        get => _currentPage;
        set
        {
            SetProperty(ref _currentPage, value);
            PageNumber = $"Page {CurrentPage} of {TotalPages}";
        }
    }
    public ICommand PrintCommand { get; private set; }
    public ICommand ZoomPlusCommand { get; private set; }
    public ICommand ZoomMinusCommand { get; private set; }
    public ICommand FirstPageCommand { get; private set; }
    public ICommand LastPageCommand { get; private set; }
    public ICommand PreviousPageCommand { get; private set; }
    public ICommand NextPageCommand { get; private set; }
    public ICommand ColumnPageCommand { get; private set; }
    public ICommand PrintPreviewCommand { get; private set; }
    public ICommand ExportPdfCommand { get; private set; }
    /// <summary>
    /// Assigned from outside after construction. Every command handler calls it without a null
    /// check, so it must be set before the view can trigger them.
    /// </summary>
    public IPrintPreviewService PrintPreviewService { get; set; }
    private void Print()
    {
        PrintPreviewService.SendToPrint();
    }
    private void ExportPdf()
    {
        PrintPreviewService.SendToPdf();
    }

    private void NextPage()
    {
        PrintPreviewService.NextPage();
    }

    private void PreviousPage()
    {
        PrintPreviewService.PreviousPage();
    }

    private void LastPage()
    {
        PrintPreviewService.LastPage();
    }

    private void FirstPage()
    {
        PrintPreviewService.FirstPage();
    }

    private void ZoomPlus()
    {
        // Steps up by 0.25, so 1.0 becomes 1.25. Once the current zoom is 3 or more, it is set to
        // exactly 3 instead.
        double currentZoom = PrintPreviewService.GetZoom();
        PrintPreviewService.Zoom(currentZoom >= 3 ? 3 : currentZoom + 0.25);
    }

    private void ZoomMinus()
    {
        // Steps down by 0.25, so 1.0 becomes 0.75. At 0.25 or below, it is pinned to 0.25.
        double currentZoom = PrintPreviewService.GetZoom();
        PrintPreviewService.Zoom(currentZoom <= 0.25 ? 0.25 : currentZoom - 0.25);
    }

    private void ColumnPage(string column)
    {
        // The parameter arrives from the view as a string. Only "1", "2" and "4" change the
        // layout, and in each case the third argument equals one divided by the first. Any other
        // value, including null, is ignored.
        switch (column)
        {
            case "1":
                PrintPreviewService.ColumnPages(1, 1, 1);
                break;
            case "2":
                PrintPreviewService.ColumnPages(2, 1, .5);
                break;
            case "4":
                PrintPreviewService.ColumnPages(4, 2, .25);
                break;
            default:
                break;
        }
    }

    public override void OnNavigateToAsync(object parameter)
    {
        base.OnNavigateToAsync(parameter);
        try
        {
            _topBarService.SetPageTitle(PageTitle);

            if (parameter is NavigationParameter navigationParameter)
            {
                NavParameter = navigationParameter;
                if (navigationParameter.ObjectTuple is var tuple && tuple != null)
                {
                    if (tuple.Item1 is PrintDocument document)
                    {
                        // The document is not stored here; any recipient registered for
                        // ReportMessage<PrintDocument> on the default messenger receives it.
                        WeakReferenceMessenger.Default.Send(new ReportMessage<PrintDocument>(document));
                    }
                    if (tuple.Item2 is NavigationParameter passNavigationParameter)
                    {
                        // NavParameter is the same object as the incoming parameter, so this
                        // replaces its ObjectModel with the inner parameter that GoBack later
                        // passes back.
                        NavParameter.ObjectModel = passNavigationParameter;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            _statusNotifyService.ShowError(ex.Message);
        }
    }

    public override void GoBack()
    {
        base.GoBack();
        // Returns to the view named in ViewGoBack, handing it the ObjectModel captured during
        // OnNavigateToAsync.
        _navigationService
                               .HavingParameter(x => x.SetPassObject(NavParameter.ObjectModel))
                               .Navigate(NavParameter.ViewGoBack);
    }
}
