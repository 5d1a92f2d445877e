/*
 * The AutoMapper profile of the screens: one map for each source and destination type that a view
 * model passes to IMapper.Map (the backend's RTO/DTO rows into the screens' bind objects, the bind
 * objects into the DTOs that are posted), both ways where the screens map both ways. Lists and
 * collections of these types map through the element maps.
 */
using AutoMapper;
using Freedom.Frontend.Models.AllPurpose;
using Freedom.Frontend.Models.Bindable;
using Freedom.Utility.Models.EntityDto;
using Freedom.Utility.Models.EntityRPT;
using Freedom.Utility.Models.EntityRTO;

namespace Freedom.UICore.Mapping;

/// <summary>
/// Each CreateMap takes the source type first and the destination second, and pairs their members
/// by name. Asking IMapper.Map for a pair that is not registered here throws at run time, so a new
/// mapping in a screen needs its own line here.
/// </summary>
public class FreedomProfile : Profile
{
    /// <summary>
    /// The maps are registered as the profile is constructed, and their order does not matter.
    /// </summary>
    public FreedomProfile()
    {
        // Only one direction is registered, so mapping an AlterStockDto back to AlterStockBind
        // would throw.
        CreateMap<AlterStockBind, AlterStockDto>();
        CreateMap<ApplyBind, ApplyDto>();
        CreateMap<ApplyRTO, ApplyBind>();
        CreateMap<AuthorizedStaffBind, AuthorizedStaffDto>();
        CreateMap<AuthorizedStaffRTO, AuthorizedStaffBind>();
        CreateMap<AuthorizingOfficerBind, AuthorizingOfficerDto>();
        CreateMap<AuthorizingOfficerRTO, AuthorizingOfficerBind>();
        // ReverseMap also registers BoxBind to BoxRTO, so boxes map both ways with one line.
        CreateMap<BoxRTO, BoxBind>().ReverseMap();
        CreateMap<BranchRTO, BranchBind>();
        CreateMap<BrandRTO, BrandBind>();
        CreateMap<CarrierRTO, CarrierBind>();
        CreateMap<CategoryRTO, CategoryBind>();
        CreateMap<CityRTO, CityBind>();
        CreateMap<CountryRTO, CountryBind>();
        CreateMap<CustomerAccountRTO, CustomerAccountBind>();
        CreateMap<CustomerDebtDetailRTO, CustomerDebtDetailBind>();
        CreateMap<CustomerPaymentRTO, CustomerPaymentBind>();
        CreateMap<CustomerRTO, CustomerBind>();
        CreateMap<DrugRTO, DrugBind>();
        CreateMap<EmployeeRTO, EmployeeBind>();
        CreateMap<ExpenceTypeRTO, ExpenceTypeBind>();
        CreateMap<GroupBind, GroupDto>();
        CreateMap<GroupRTO, GroupBind>();
        CreateMap<JobPostRTO, JobPostBind>();
        CreateMap<JobSectorRTO, JobSectorBind>();
        CreateMap<MeasureRTO, MeasureBind>();
        // Money maps both ways with MoneyRTO, but from MoneyDto only into the bind, not back.
        CreateMap<MoneyRTO, MoneyBind>().ReverseMap();
        CreateMap<MoneyDto, MoneyBind>();
        CreateMap<OperationTypeDto, OperationTypeBind>();
        CreateMap<OperationTypeRTO, OperationTypeBind>();
        CreateMap<PackageBind, PackageDto>();
        CreateMap<PackageRTO, PackageBind>();
        // The destination is PaymentSchedule itself rather than a Dto.
        CreateMap<PaymentScheduleBind, PaymentSchedule>();
        CreateMap<PaymentTypeRTO, PaymentTypeBind>();
        CreateMap<PersonRTO, PersonBind>();
        CreateMap<PosDocumentRTO, PosDocumentBind>();
        CreateMap<PreSaleRTO, PreSaleBind>();
        CreateMap<PriorityRTO, PriorityBind>();
        CreateMap<ProductBind, ProductItem>();
        CreateMap<ProductHistoryRTO, ProductHistoryBind>();
        CreateMap<ProductMin, ProductMinBind>();
        // ProductBind is also filled from the ProductRPT report row; bind members without a
        // matching row member keep their defaults.
        CreateMap<ProductRPT, ProductBind>();
        CreateMap<ProviderRTO, ProviderBind>();
        CreateMap<ProviderTypeRTO, ProviderTypeBind>();
        CreateMap<PurchaseRTO, PurchaseBind>();
        CreateMap<ReasonBind, ReasonDto>();
        CreateMap<ReasonRTO, ReasonBind>();
        CreateMap<RouteRTO, RouteBind>();
        // A map from SalePriceDto to itself, so IMapper.Map can copy one SalePriceDto into a new
        // or existing one, member by member.
        CreateMap<SalePriceDto, SalePriceDto>();
        CreateMap<SalePriceRTO, SalePriceBind>();
        CreateMap<SaleRTO, SaleBind>();
        CreateMap<ScaleWeightSettingRTO, ScaleWeightSettingBind>();
        CreateMap<SectorProductRTO, SectorProductBind>();
        CreateMap<ShopRTO, ShopBind>();
        CreateMap<SourceProductRTO, SourceProductBind>();
        CreateMap<StateBind, StateDto>();
        CreateMap<StateRTO, StateBind>();
        CreateMap<SubGroupBind, SubGroupDto>();
        CreateMap<SubGroupRTO, SubGroupBind>();
        // Tax payer statuses come from a Dto rather than an RTO, one way into the bind.
        CreateMap<TaxPayerStatusDto, TaxPayerStatusBind>();
        CreateMap<TownRTO, TownBind>();
        CreateMap<VehicleRTO, VehicleBind>();
        // Type names need not match: VourcherTypeDto maps to VoucherTypeBind, and only their
        // members are paired by name.
        CreateMap<VourcherTypeDto, VoucherTypeBind>();
        CreateMap<WayAdminRTO, WayAdminBind>();
        CreateMap<WithholdingPercentRentDto, WithholdingPercentRentBind>();
        CreateMap<WithholdingPercentVAT10Dto, WithholdingPercentVAT10Bind>();
        CreateMap<WithholdingPercentVAT5Dto, WithholdingPercentVAT5Bind>();
        // Here too the differing names WithholdingVoucherDto and WithholdingVouchersBind do not
        // matter.
        CreateMap<WithholdingVoucherDto, WithholdingVouchersBind>();
        CreateMap<ZoneRTO, ZoneBind>();
    }
}
