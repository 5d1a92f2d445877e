/*
 * Hosts a WebView2 control that shows report PDFs and returns to a bundled HTML page, with the
 * view model calling back through OnGoBack and OnShowPdf. The constructor points the browser's
 * user data at a folder under local application data before it starts initialization. A PDF
 * request that arrives before initialization finishes waits for it to complete.
 */
using Freedom.UICore.BaseClass;
using Freedom.UICore.ViewModels.ReportViews;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Web.WebView2.Core;
using System.IO;
using System.Windows;
using Freedom.Utility;
using System.Threading.Tasks;

namespace Freedom.UICore.Views.ReportViews;
/// <summary>
/// Interaction logic for ReportWebView.xaml
/// </summary>
public partial class ReportWebView : UserControl,IView<ReportWebViewModel>
{
    public ReportWebViewModel ViewModel { get;  set; }
    private string _localHtmlpath = "";
    public ReportWebView()
    {
        try
        {
            InitializeComponent();
            // The variable must be set before the core is initialized below, because WebView2
            // reads it when it creates its environment, and it applies to the whole process.
            string userDataFolder = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)), "Freedom");
            // -- source https://learn.microsoft.com/en-us/microsoft-edge/webview2/concepts/user-data-folder?tabs=win32#default-user-data-folder-location
            Environment.SetEnvironmentVariable("WEBVIEW2_USER_DATA_FOLDER", userDataFolder);
            
            webView.EnsureCoreWebView2Async();
            // The start page ships beside the executable in HTMLFiles.
            _localHtmlpath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HTMLFiles\\index.html");
            ViewModel = AppEssential.ServiceProvider.GetRequiredService<ReportWebViewModel>()!;
            DataContext = ViewModel;
            ViewModel.OnGoBack = OnClose;
            ViewModel.OnShowPdf = ShowPdfFromFile;
        }
        catch (Exception ex)
        {
            System.Windows.MessageBox.Show(ex.Message, "ReportWebView loadView");
        }

    }
    private void OnClose()

    {
        // Converts the local path to an absolute file URI for navigation.
        string absolutePath = new System.Uri(_localHtmlpath).AbsoluteUri;
        webView.Source = new System.Uri(absolutePath);
    }
    private async void ShowPdfFromFile(string filepath)
    {
        // Because the method is async void, errors are caught here and shown rather than left
        // unhandled.
        try
        {
            if (webView.CoreWebView2 == null)
            {
                // Waits for the initialization event instead of navigating on a null core, and
                // TrySetResult tolerates the event firing again.
                var tcs = new TaskCompletionSource<bool>();
                webView.CoreWebView2InitializationCompleted += (sender, args) =>
                {
                    tcs.TrySetResult(true);
                };


                await tcs.Task;
         
            }
            webView.CoreWebView2.Navigate(new System.Uri(filepath).AbsoluteUri);

        }
        catch (Exception ex)
        {
            System.Windows.MessageBox.Show("NAVIGATE ERROR " + ex.Message, "Show PDF");
        }

    }
    private async void ShowPDF(string html)
    { 
        try
        {
            await Task.Delay(1000);
            
            if(webView != null && webView.CoreWebView2 != null) 
                webView.CoreWebView2.NavigateToString(html);
        }
        catch (Exception ex)
        {
            System.Windows.MessageBox.Show("NAVIGATE ERROR " + ex.Message, "Show PDF");
        }
    }
}
