/*
 * Drives a report page whose view supplies three callbacks: OnShowPdf receives a string passed as
 * the navigation parameter's ObjectModel, OnGoBack runs after navigating back, and
 * NavigateToReport is exposed for the view to set. The view model itself only sets the page title,
 * stores the navigation parameter and routes these calls, leaving the rendering to the callbacks.
 */
using CommunityToolkit.Mvvm.Input;
using Freedom.SWForms;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Builder;
using Freedom.UICore.Models;
using Freedom.UICore.Views.ReportViews;

using Freedom.Frontend.FontIcons;

namespace Freedom.UICore.ViewModels.ReportViews;
public class ReportWebViewModel : BaseViewModel
{
    public ReportWebViewModel()
    {
        PageTitle = new PageTitle(Utility.Langs.Lang.Report, MaterialDesignIcons.Printer);
    }
    public Action<string> NavigateToReport { get; set; }
    public Action OnGoBack { get; set; }
    public Action<string> OnShowPdf { get; set; }


    public override void GoBack()
    {
        base.GoBack();
        _navigationService.Navigate(NavParameter.ViewGoBack);
        // Invoked after the navigation request is made, and skipped when no handler is set.
        OnGoBack?.Invoke();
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
                if (navigationParameter is { ObjectModel: string htmlTexticle })
                {
                    // Called without a null check, so OnShowPdf must be assigned before
                    // navigation. Otherwise the exception is caught below and its message is shown
                    // as an error.
                    OnShowPdf.Invoke(htmlTexticle);
                }
            }
        }
        catch (Exception ex)
        {
            _statusNotifyService.ShowError(ex.Message);

        }
    }


    /// <summary>
    /// Embeds the PDF as a base64 data URI in an iframe sized to fill the page, with scrolling
    /// hidden on html and body. The doubled braces are escapes for literal CSS braces inside the
    /// interpolated verbatim string.
    /// </summary>
    private string CreateHtml(byte[] pdfBytes)
    {
        string base64Pdf = Convert.ToBase64String(pdfBytes);

        return $@"
                        <!DOCTYPE html>
                        <html>
                        <head>
                            <style>
                                html, body {{
                                    height: 100%;
                                    overflow-y: hidden;
                                    overflow-x: hidden;
                                }}

                                .full-height {{
                                    height: 100%;
                                }}
                            </style>
                        </head>
                        <body>
                            <div class=""full-height"">
                                <iframe
                                    style=""overflow:hidden; overflow-x:hidden; overflow-y:hidden; height:100%; width:100%; position:absolute; top:0%; left:0px; right:0px; bottom:0px;""
                                    height=""100%""
                                    width=""100%""
                                    src=""data:application/pdf;base64, {base64Pdf}"">
                                </iframe>
                            </div>
                        </body>
                        </html>
                        ";
    }


}
