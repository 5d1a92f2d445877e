namespace Freedom.Frontend.FontIcons;

public partial class MaterialDesignIcons {
}
