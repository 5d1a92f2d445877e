/*
 * Builds the fixed sidebar menu. When an item is activated, its group key is turned into a
 * SidebarTypeEnum value, and that value's name is broadcast through the weak-reference messenger
 * to whichever view models listen for SidebarMessage. Besides the item list, the only state is a
 * row index that starts at 1.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Freedom.Frontend.FontIcons;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Enums;
using Freedom.UICore.Models;
using Freedom.Utility.Langs;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Freedom.UICore.SendingMessages;

namespace Freedom.UICore.ViewModels.MainViews
{
	public class SidebarViewModel : BaseViewModel
	{
        private ObservableCollection<SidebarItem> _sidebarItems;

        public ObservableCollection<SidebarItem> SidebarItems 
        {
            get { return _sidebarItems; }
            set { SetProperty(ref _sidebarItems, value); }
        }


        private int _rowIndex;

        public int RowIndex 
        {
            get { return _rowIndex; }
            set { SetProperty(ref _rowIndex, value); }
        }

        public SidebarViewModel()
        {
            ActivateMenuCommand = new RelayCommand<SidebarItem>(ActivateMenu);
            InitializeCollection();
            // Index 1 is the Home entry in the list built by InitializeCollection; index 0 is the
            // Menu entry.
            RowIndex = 1;
        }

        private void ActivateMenu(SidebarItem sidebarItem)
        {
            // A null command parameter is ignored.
            if (sidebarItem is not null)
            {
                // Enum.Parse is case-sensitive and throws ArgumentException when GroupSelect names
                // no SidebarTypeEnum member. The message carries the member's own name, not the
                // raw GroupSelect text.
                var sidebarType = Enum.Parse<SidebarTypeEnum>(sidebarItem.GroupSelect);

                WeakReferenceMessenger.Default.Send(new SidebarMessage(sidebarType.ToString()));
            }
        }

        public ICommand ActivateMenuCommand { get; set; }
        private void InitializeCollection()
        {
            // The order here fixes the row indexes: Menu is 0, Home is 1, the settings entry is 11
            // and the backend's web UI 12. Each entry takes an icon, a label (localized except the literal "Menu") and a
            // lowercase key.
            SidebarItems = new ObservableCollection<SidebarItem>()
            {
                new(MaterialDesignIcons.Menu, "Menu", "menu"),
                new(MaterialDesignIcons.Home, Lang.Home, "home"),
                new(MaterialDesignIcons.NoteEditOutline, Lang.MenuMain_TabFile, "files"),
                new(MaterialDesignIcons.ClipboardClockOutline, Lang.MenuMain_TabProcess, "process"),
                new(MaterialDesignIcons.BriefcaseOutline, Lang.MenuMain_TabAdministration, "administration"),
                new(MaterialDesignIcons.ChartBar, Lang.Report, "reports"),
                new(MaterialDesignIcons.BankOutline, Lang.Bank, "banks"),
                new(MaterialDesignIcons.FoodOutline, Lang.Production, "production"),
                new(MaterialDesignIcons.AccountHardHat, Lang.MenuMain_TabEmployee, "employees"),
                new(MaterialDesignIcons.HammerWrench, Lang.Service, "services"),
                new(MaterialDesignIcons.AccountCircle, Lang.Users, "users"),
                new(MaterialDesignIcons.Cog, Lang.Setting, "settings"),
                new(MaterialDesignIcons.MonitorAccount, Lang.WebUI, "webUI"),
            };
        }
	}
}
