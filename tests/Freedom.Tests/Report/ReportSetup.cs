using System.Runtime.InteropServices;
using System.Text;
using Freedom.Core.CoreImplement;
using Freedom.Report.CoreInterface;
using Microsoft.Extensions.DependencyInjection;

namespace Freedom.Tests.Report;

/// <summary>
/// Joins the reports as the program does (a service provider with the real FileService), points the printer
/// stand-ins at a spool folder, and reads back what the reports wrote.
/// </summary>
internal static class ReportSetup
{
    public static readonly string SpoolDir = Path.Combine(Path.GetTempPath(), "freedom-spool-tests");

    // The stand-ins read the folder with getenv, which Environment.SetEnvironmentVariable does not reach on Linux.
    [DllImport("libc")]
    private static extern int setenv(string name, string value, int overwrite);

    static ReportSetup()
    {
        var services = new ServiceCollection();
        services.AddSingleton<IFileService, FileService>();
        Freedom.Report.Program.InitializeServiceProvider(services.BuildServiceProvider());
        Directory.CreateDirectory(SpoolDir);
        setenv("FREEDOM_SPOOL_DIR", SpoolDir, 1);
    }

    public static void Init() { }

    /// <summary>Removes what an earlier run spooled for the printer.</summary>
    public static void ClearSpool(string printer) => File.Delete(Path.Combine(SpoolDir, printer + ".prn"));

    public static string Spooled(string printer) => File.ReadAllText(Path.Combine(SpoolDir, printer + ".prn"), Encoding.Latin1);

    /// <summary>
    /// The text of each page of a PDF, one string per line: words whose baselines lie within 4 points of each other
    /// (cells of one row with other paddings) left to right, lines top to bottom.
    /// </summary>
    public static List<List<string>> PdfPages(string path)
    {
        using var pdf = UglyToad.PdfPig.PdfDocument.Open(path);
        List<List<string>> pages = [];
        foreach (var page in pdf.GetPages())
        {
            List<List<UglyToad.PdfPig.Content.Word>> lines = [];
            foreach (var word in page.GetWords().OrderByDescending(w => w.BoundingBox.Bottom))
            {
                if (lines.Count > 0 && lines[^1][0].BoundingBox.Bottom - word.BoundingBox.Bottom < 4) lines[^1].Add(word);
                else lines.Add([word]);
            }
            pages.Add([.. lines.Select(line => string.Join(" ", line.OrderBy(w => w.BoundingBox.Left).Select(w => w.Text)))]);
        }
        return pages;
    }
}
