namespace Freedom.UICore.Interface;

/// <summary>
/// Paging, zoom and printing of the report preview.
/// </summary>
public interface IPrintPreviewService
{
    void Zoom(double zoom);

    double GetZoom();

    void PreviousPage();

    void NextPage();

    void FirstPage();

    void LastPage();

    void SendToPrint();

    void SendToPdf();

    void ColumnPages(int columns, int rows, double zoom);
}
