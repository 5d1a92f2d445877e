/*
 * Checks two pieces of the advanced-method code: ObservableCollectionPlus, which should raise
 * ItemChanged only for rows it currently holds, and the HttpClient DownloadFileAsync extension.
 * The collection test drives adds, a replace, a remove and a clear, then edits rows both inside
 * and outside the collection. The download test runs against a one-shot HTTP server on a loopback
 * socket, which answers either 200 or 404. It then checks that the file is written, or that it is
 * left absent.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using Freedom.Core.AdvancedMethod;
using Xunit;

namespace Freedom.Tests.Core;

/// <summary>The grid collection that reports row edits (sale totals), and the installer download.</summary>
public sealed class AdvancedMethodTests
{
    /// <summary>
    /// A minimal row whose only behaviour is raising PropertyChanged with a chosen name, so the
    /// test controls exactly which edits fire.
    /// </summary>
    private sealed class Row : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler? PropertyChanged;
        public void Edit(string name) => PropertyChanged?.Invoke(this, new(name));
    }

    [Fact]
    public void ObservableCollectionPlus_ReportsEditsOfTheRowsItHoldsOnly()
    {
        // Each row plays one role: one is kept throughout, one is added by range, one is replaced,
        // one is the replacement, one is removed, and one is added just before Clear.
        Row added = new(), ranged = new(), replaced = new(), replacement = new(), removed = new(), cleared = new();
        ObservableCollectionPlus<Row> rows = [added];
        var actions = new List<NotifyCollectionChangedAction>();
        var edits = new List<(object?, string?)>();
        rows.CollectionChanged += (_, e) => actions.Add(e.Action);
        rows.ItemChanged += (s, e) => edits.Add((s, e.PropertyName));

        // The first row is added by the collection initializer before the handlers are attached.
        // So the first three Add actions expected below all come from this AddRange, one per row.
        rows.AddRange([ranged, replaced, removed]);
        // Index 2 holds replaced (the order is added, ranged, replaced, removed), so this swaps it
        // for replacement, and replaced must stop reporting.
        rows[2] = replacement;
        rows.Remove(removed);
        added.Edit("Quantity");
        ranged.Edit("SalePrice");
        replacement.Edit("DiscountPercent");
        // Edits of rows that have left the collection by Replace, Remove or Clear must not reach
        // ItemChanged, so only the first three edits are expected.
        replaced.Edit("Quantity");
        removed.Edit("Quantity");
        rows.Add(cleared);
        // Clear raises Reset and must unhook every row, including added, whose later edit is
        // expected to be ignored.
        rows.Clear();
        cleared.Edit("Quantity");
        added.Edit("Quantity");

        Assert.Equal([NotifyCollectionChangedAction.Add, NotifyCollectionChangedAction.Add, NotifyCollectionChangedAction.Add, NotifyCollectionChangedAction.Replace,
            NotifyCollectionChangedAction.Remove, NotifyCollectionChangedAction.Add, NotifyCollectionChangedAction.Reset], actions);
        // The sender of ItemChanged is expected to be the edited row itself, not the collection.
        Assert.Equal([(added, "Quantity"), (ranged, "SalePrice"), (replacement, "DiscountPercent")], edits);
    }

    [Theory]
    [InlineData("200 OK", true)]
    [InlineData("404 Not Found", false)]
    public async Task DownloadFileAsync_WritesTheBodyOrFails(string status, bool written)
    {
        // Port 0 lets the operating system pick a free port, which is then read back from
        // LocalEndpoint.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        // Serves a single connection: it reads the request in one read of up to 4096 bytes, then
        // writes a fixed response. The status line comes from the test case, and the body is the
        // 7-byte text install.
        var server = Task.Run(async () =>
        {
            using var client = await listener.AcceptTcpClientAsync();
            var stream = client.GetStream();
            await stream.ReadAsync(new byte[4096]);
            await stream.WriteAsync("HTTP/1.1 "u8.ToArray().Concat(System.Text.Encoding.ASCII.GetBytes(status)).Concat("\r\nContent-Length: 7\r\nConnection: close\r\n\r\ninstall"u8.ToArray()).ToArray());
        });
        var path = Path.Combine(Path.GetTempPath(), $"freedom-{Guid.NewGuid():N}.zip");

        try
        {
            using var http = new HttpClient();
            var download = http.DownloadFileAsync($"http://127.0.0.1:{port}/Freedom.Installer.zip", path, CancellationToken.None);
            if (written)
            {
                await download;
                Assert.Equal("install", File.ReadAllText(path));
            }
            else
            {
                // On a non-success status the download must throw HttpRequestException and leave
                // no file at the path.
                await Assert.ThrowsAsync<HttpRequestException>(() => download);
                Assert.False(File.Exists(path));
            }
            // Awaiting the server task makes any exception from the server side fail the test.
            await server;
        }
        finally
        {
            listener.Stop();
            // File.Delete does nothing when the file is absent, so this cleanup also holds for the
            // 404 case.
            File.Delete(path);
        }
    }
}
