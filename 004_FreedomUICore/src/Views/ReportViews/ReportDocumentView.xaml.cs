/*
 * Displays a print document received by message in a preview control and carries out the paging,
 * zoom, layout and print commands that its view model issues through IPrintPreviewService. Receive
 * loads each document and resets the page counters. The page methods move the preview's zero-based
 * start page while keeping the view model's one-based current page in step.
 */
using CommunityToolkit.Mvvm.Messaging;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Interface;
using Freedom.UICore.SendingMessages;
using Freedom.UICore.ViewModels.ReportViews;
using Microsoft.Extensions.DependencyInjection;
using System.Drawing.Printing;
using System.Windows;

namespace Freedom.UICore.Views.ReportViews;
/// <summary>
/// Interaction logic for ReportDocumentView.xaml
/// </summary>
public partial class ReportDocumentView : UserControl, IView<ReportDocumentViewModel>, IRecipient<ReportMessage<PrintDocument>>, IPrintPreviewService
{
    public ReportDocumentViewModel ViewModel { get;  set; }
    private readonly IMessageService _messageService;
    public ReportDocumentView()
    {
        InitializeComponent();
        // The default messenger holds only a weak reference, so the view needs no unregistering,
        // and Receive runs for each report message sent.
        WeakReferenceMessenger.Default.Register<ReportMessage<PrintDocument>>(this);
        _messageService = AppEssential.ServiceProvider.GetRequiredService<IMessageService>();
        ViewModel = AppEssential.ServiceProvider.GetRequiredService<ReportDocumentViewModel>();
        DataContext = ViewModel;
        // Lets the view model's commands drive the preview through this control.
        ViewModel.PrintPreviewService = this;
    }
    /// <summary>
    /// SetStartPage
    /// </summary>
    private void SetStartPage(int pageIndex)
    {
        PrintPreviewReport.StartPage = pageIndex;
        ViewModel.CurrentPage = PrintPreviewReport.StartPage + 1;
    }
    /// <summary>
    /// Receive
    /// </summary>
    public void Receive(ReportMessage<PrintDocument> message)
    {


        if (message != null)
        {
            PrintDocument printDocument = message.Value;
            
            if (printDocument == null) return;

            // Counts restart for each document because the handler below recounts pages as the
            // preview renders.
            ViewModel.TotalPages = 0;
            ViewModel.CurrentPage = 1;

            printDocument.QueryPageSettings += (_, _) =>
             {
                 // Only preview rendering counts, so a real print of the same document leaves
                 // TotalPages unchanged.
                 if (!printDocument.PrintController.IsPreview) return;
                 ViewModel.TotalPages++;
                 ViewModel.PageNumber = $"Page {ViewModel.CurrentPage} of {ViewModel.TotalPages}";
             };

            PrintPreviewReport.Document = printDocument;
            PrintPreviewReport.Zoom = 1;
            PrintPreviewReport.StartPage = 0;
            PrintPreviewReport.Columns = 1;
            PrintPreviewReport.Rows = 1;
        }
    }
    /// <summary>
    /// Zoom
    /// </summary>
    public void Zoom(double zoom)
    {
        PrintPreviewReport.Zoom = zoom;
    }
    /// <summary>
    /// GetZoom
    /// </summary>
    public double GetZoom()
    {
        return PrintPreviewReport.Zoom;
    }
    /// <summary>
    /// PreviousPage
    /// </summary>
    public void PreviousPage()
    {
        // Stops at the first page so the start page never goes below zero.
        if (PrintPreviewReport.StartPage > 0)
        {
            SetStartPage(PrintPreviewReport.StartPage - 1);
        }
    }
    /// <summary>
    /// NextPage
    /// </summary>
    public void NextPage()
    {
        SetStartPage(PrintPreviewReport.StartPage + 1);
    }
    /// <summary>
    /// FirstPage
    /// </summary>
    public void FirstPage()
    {
        SetStartPage(0);
    }
    /// <summary>
    /// LastPage
    /// </summary>
    public void LastPage()
    {
        // TotalPages is a count, so the last zero-based index is one less: with 5 pages the
        // preview starts at index 4.
        SetStartPage(ViewModel.TotalPages - 1);
    }
    /// <summary>
    /// SendToPrint
    /// </summary>
    public void SendToPrint()
    {
        try
        {
            var printDialog = new System.Windows.Controls.PrintDialog();
            // A null dialog result is treated as a cancel, so nothing prints.
            if (printDialog.ShowDialog() ?? false)
            {
                // Routes the document to the queue picked in the dialog, and any failure,
                // including no document loaded, is shown through the message service.
                PrintPreviewReport.Document!.PrinterSettings.PrinterName = printDialog.PrintQueue.FullName;
                PrintPreviewReport.Document.Print();
            }
        }
        catch (Exception ex) 
        {
            _messageService.ShowError(ex.Message, "SendToPrint");
        }
    }
    public void SendToPdf()
    {
        try
        {
            // Selects the PDF printer by name, so this needs that printer to be installed.
            PrintPreviewReport.Document!.PrinterSettings.PrinterName = "Microsoft Print to PDF";
            PrintPreviewReport.Document.Print();
        }
        catch (Exception ex)
        {
            _messageService.ShowError(ex.Message, "SendToPrint");
        }
    }
    /// <summary>
    /// ColumnPages
    /// </summary>
    public void ColumnPages(int columns, int rows,double zoom)
    {
        PrintPreviewReport.Columns = columns;
        PrintPreviewReport.Rows = rows;
        PrintPreviewReport.Zoom = zoom;
    }
}
