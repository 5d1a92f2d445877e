/*
 * Exercises the SQLite-backed repositories against a fresh database file for each test. The
 * constructor points the static SQLiteDatabase.FilePath at a new file in a unique temp folder, and
 * Dispose restores the program's path and deletes that folder. Because FilePath is shared static
 * state, this class forms its own xUnit collection, and other classes that read the store join it
 * so they never run alongside. RoundTrip drives the generic insert, read, update and delete
 * contract through each repository. Further tests check that every field survives storage, that a
 * parked sale order is seen through the pre-sale repository, that a price tag list keeps its JSON,
 * and that VariableService picks up a stored setting only on reload.
 */
using Freedom.Core.CoreImplement;
using Freedom.Core.SQLiteGenericRepository;
using Freedom.Core.SQLiteRepositoryInterface;
using Freedom.Frontend.Models.Bindable;
using Freedom.Frontend.Models.SqliteModels;
using System.Text.Json;
using Xunit;

namespace Freedom.Tests.Core;

/// <summary>The local store (one SQLite file) and the POS setting the variable service reads from it.</summary>
[Collection(nameof(LocalStoreTests))]
public sealed class LocalStoreTests : IDisposable
{
    /// <summary>
    /// A per-instance path under a folder named by a new Guid, so no test sees rows left by
    /// another; xUnit creates a new instance for every test.
    /// </summary>
    private readonly string _file = Path.Combine(Path.GetTempPath(), $"freedom-{Guid.NewGuid():N}", "Freedom.db3");
    /// <summary>
    /// Field initializers run before the constructor body, so this captures the program's own path
    /// before it is replaced, and Dispose can put it back.
    /// </summary>
    private readonly string _programFile = SQLiteDatabase.FilePath;

    public LocalStoreTests() => SQLiteDatabase.FilePath = _file;

    public void Dispose()
    {
        SQLiteDatabase.FilePath = _programFile;
        // The recursive delete removes the database file together with its folder.
        Directory.Delete(Path.GetDirectoryName(_file)!, true);
    }

    public static TheoryData<string> Repositories => new() { "sale", "presale", "saleorder", "possetting", "apiurlbase", "loginhistory" };

    [Theory]
    [MemberData(nameof(Repositories))]
    public void Repository_StoresReadsUpdatesAndDeletes(string repository)
    {
        // Each case passes a repository, an entity with a new Id, and a getter and setter for one
        // string property that RoundTrip changes.
        switch (repository)
        {
            case "sale": RoundTrip<ISaleRepository, SaleStore>(new SaleRepository(), new() { Id = Guid.NewGuid(), CustomerName = "Ana", Total = 150000m, IsExpress = true, JsonDetails = "[]" }, x => x.CustomerName, (x, v) => x.CustomerName = v); break;
            case "presale": RoundTrip<IPreSaleRepository, PreSaleStore>(new PreSaleRepository(), new() { Id = Guid.NewGuid(), Ruc = "80012345-6", SaleDate = new DateTime(2026, 12, 1, 9, 30, 0) }, x => x.Ruc, (x, v) => x.Ruc = v); break;
            case "saleorder": RoundTrip<ISaleOrderRepository, SaleOrderStore>(new SaleOrderRepository(), new() { Id = Guid.NewGuid(), JsonModel = "{}" }, x => x.JsonModel, (x, v) => x.JsonModel = v); break;
            case "possetting": RoundTrip<IPostSettingRepository, PosSetting>(new PostSettingRepository(), new() { Id = Guid.NewGuid(), InvoicePrinter = "EPSON", PrintFormatInvoiceId = 3 }, x => x.InvoicePrinter, (x, v) => x.InvoicePrinter = v); break;
            case "apiurlbase": RoundTrip<IApiUrlBaseRepository, ApiUrlBase>(new ApiUrlBaseRepository(), new() { Id = Guid.NewGuid(), DeploymentEndPoint = "http://127.0.0.1/d/" }, x => x.DeploymentEndPoint, (x, v) => x.DeploymentEndPoint = v); break;
            case "loginhistory": RoundTrip<ILoginHistoryRepository, LoginHistory>(new LoginHistoryRepository(), new() { Id = Guid.NewGuid(), Email = "caja@freedom.test", IsRemember = true }, x => x.Email, (x, v) => x.Email = v); break;
        }
    }

    /// <summary>
    /// Expects an empty store. Insert, Update and Delete must each report one affected row, and
    /// deleting the same Id again must report zero. The Id is read by reflection because T is
    /// constrained only through the repository, not to a type that exposes Id.
    /// </summary>
    private static void RoundTrip<TRepository, T>(TRepository repository, T entity, Func<T, string> read, Action<T, string> write)
        where TRepository : IGenericRepository<T>
    {
        Assert.Equal(1, repository.Insert(entity));
        // Assert.Single both requires exactly one stored row and returns it for the comparison.
        Assert.Equal(read(entity), read(Assert.Single(repository.GetAll())));

        write(entity, "cambiado");
        Assert.Equal(1, repository.Update(entity));
        // With one row stored, GetFirstOrDefault must return that row carrying the changed text.
        Assert.Equal("cambiado", read(repository.GetFirstOrDefault()!));

        var id = (Guid)typeof(T).GetProperty("Id")!.GetValue(entity)!;
        Assert.Equal(1, repository.Delete(id));
        Assert.Equal(0, repository.Delete(id));
        Assert.Empty(repository.GetAll());
        // On an empty store, GetFirstOrDefault is expected to give null rather than throw.
        Assert.Null(repository.GetFirstOrDefault());
    }

    [Fact]
    public void SaleStore_KeepsTheFieldsTheResumeReads()
    {
        var sale = new SaleStore { Id = Guid.NewGuid(), UserId = Guid.NewGuid(), SaleDate = new DateTime(2026, 12, 18, 10, 5, 0), Ruc = "1234567-8", CustomerName = "Ana", BoxId = 2, BoxName = "Caja 2", MoneyId = 1, MoneyName = "Guaraníes", IsExpress = true, Total = 1234.5m, JsonModel = "{\"a\":1}", JsonDetails = "[{}]" };
        new SaleRepository().Insert(sale);

        var stored = new SaleRepository().GetAll().Single();

        // Strict equivalence compares every public member in both directions. So a column the
        // repository drops, or reads back differently (the decimal total, the date, the flags),
        // fails here.
        Assert.Equivalent(sale, stored, strict: true);
    }

    [Fact]
    public void SaleOrder_ParkedIsListedAsPreSale_AndDeletedThroughTheSaleOrderRepository()
    {
        var order = new SaleOrderStore { Id = Guid.NewGuid(), CustomerName = "Ana", JsonModel = "{}", JsonDetails = "[]" };
        new SaleOrderRepository().Insert(order);

        // The order is stored through SaleOrderRepository but read through PreSaleRepository, and
        // both are expected to see the same row. So a delete through one must empty the other.
        Assert.Equal(order.Id, Assert.Single(new PreSaleRepository().GetAll()).Id);
        Assert.Equal(1, new SaleOrderRepository().Delete(order.Id));
        Assert.Empty(new PreSaleRepository().GetAll());
    }

    [Fact]
    public void PriceTagList_KeptComesBackWithItsTags_AndIsDeleted()
    {
        List<PriceTagBind> tags = [new() { RowId = Guid.NewGuid(), Code = "A1", Name = "Arroz 1 kg", MoneySymbol = "Gs", SalePrice = 12500m, Quantity = 3 }, new() { RowId = Guid.NewGuid(), Code = "B2", Name = "Yerba", MoneySymbol = "Gs", SalePrice = 18000m, Quantity = 1 }];
        var list = new PriceTagStore { Id = Guid.NewGuid(), TenantId = 1, ShopId = 2, StoreDate = new DateTime(2026, 12, 1, 9, 30, 0), UserName = "Ana", JsonModel = JsonSerializer.Serialize(tags) };
        new PriceTagRepository().Insert(list);

        var stored = Assert.Single(new PriceTagRepository().GetAll());
        Assert.Equivalent(list, stored, strict: true);
        // Tags go in as a JSON string, and deserializing the stored string must give back
        // equivalent tags.
        Assert.Equivalent(tags, JsonSerializer.Deserialize<List<PriceTagBind>>(stored.JsonModel), strict: true);

        Assert.Equal(1, new PriceTagRepository().Delete(list.Id));
        Assert.Empty(new PriceTagRepository().GetAll());
    }

    [Fact]
    public void VariableService_ReloadPosSetting_ReadsTheStoredSetting()
    {
        var repository = new PostSettingRepository();
        var service = new VariableService(repository);
        // With nothing stored, the service exposes a setting whose PrintFormatInvoiceId is 0.
        Assert.Equal(0, service.PosSetting.PrintFormatInvoiceId);

        var setting = new PosSetting { Id = Guid.NewGuid(), PrintFormatInvoiceId = 3, SaleNotePrinter = "TM-T20" };
        repository.Insert(setting);
        // Inserting alone does not change what the service exposes; the stored setting is read
        // only on ReloadPosSetting or when a service is built.
        Assert.Equal(0, service.PosSetting.PrintFormatInvoiceId);

        service.ReloadPosSetting();
        Assert.Equal(3, service.PosSetting.PrintFormatInvoiceId);

        setting.PrintFormatInvoiceId = 4;
        repository.Update(setting);
        service.ReloadPosSetting();
        Assert.Equal(4, service.PosSetting.PrintFormatInvoiceId);
        // A newly built service reads the updated value straight away, without a reload.
        Assert.Equal(4, new VariableService(repository).PosSetting.PrintFormatInvoiceId);
    }
}
