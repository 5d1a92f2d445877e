/*
 * Lists stored sales of one kind, either express or not, in a modal, shows the detail lines of the
 * selected sale, and lets the user delete a row or pass a sale back. OnNavigateToAsync stores the
 * navigation parameter and its Condition tuple. LoadSales then uses that tuple to choose which
 * sales to show. Choosing a row deserializes its JsonDetails into SaleDetailCollection. The chosen
 * sale goes back through NavParameter.CallBack rather than through the messenger.
 */
using CommunityToolkit.Mvvm.Input;
using Freedom.Core.SQLiteRepositoryInterface;
using Freedom.Frontend.Models.Bindable;
using Freedom.Frontend.Models.BindableSqlite;
using Freedom.Frontend.Models.SqliteModels;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Models;
using Freedom.Utility;
using Freedom.Utility.Langs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.Json;
using System.Windows;
using System.Windows.Input;

namespace Freedom.UICore.ViewModels.InfoBarViews
{
    public class FollowSalesViewModel : BaseViewModel
    {
        #region ========== CONSTRUCTOR ==========
        private readonly ISaleRepository _saleRepository;
        public FollowSalesViewModel(ISaleRepository saleRepository)
        {
            _saleRepository = saleRepository;
            // Case-insensitive matching lets JSON property names in JsonDetails differ in letter
            // case from the SaleItemBind properties.
            _jsonSerializerOptions = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
            CloseCommand = new RelayCommand(Close);
            ConfirmCommand = new RelayCommand<SaleStoreBind>(Confirm);
            DeleteRowCommand = new RelayCommand<SaleStoreBind>(DeleteRow);
            ListviewKeyEventArgsCommand = new RelayCommand<KeyEventArgs>(listviewkeyDown);
            SaleStoreCollection = new ObservableCollection<SaleStoreBind>();
            SaleDetailCollection = new ObservableCollection<SaleItemBind>();
            // Assigned after SaleDetailCollection exists because the setter clears and may fill
            // that collection.
            SelectedSale = new SaleStoreBind();
        }
        #endregion

        #region ========== COMMANDS ==========
        /// <summary>
        /// Deletes only after the user answers OK. The row leaves the list only when the repository
        /// reports more than zero affected rows. Single needs exactly one row in the collection
        /// with that Id.
        /// </summary>
        private void DeleteRow(SaleStoreBind obj)
        {
            var result = _messageService.ShowConfirmation(Lang.DoYouReallyWantToDelete);
            if (result == MessageBoxResult.OK)
            {
                int resultado = _saleRepository.Delete(obj.Id);
                if (resultado > 0)
                    SaleStoreCollection.Remove(SaleStoreCollection.Where(i => i.Id == obj.Id).Single());
            }
        }
        /// <summary>
        /// Hands the chosen sale to the caller's callback, then closes the modal. NavParameter is
        /// read without a null check, so navigation must have stored one first. The Enter key also
        /// reaches this method.
        /// </summary>
        private void Confirm(SaleStoreBind saleStore)
        {
            NavParameter.CallBack?.Invoke(saleStore);
            CloseModalCommand.Execute(null);
        }
        /// <summary>
        /// Reports "nothing chosen" by calling the callback with null. It does not close the modal
        /// itself.
        /// </summary>
        private void Close()
        {
            NavParameter?.CallBack?.Invoke(null);
        }
        #endregion

        #region ========== PROPERTIES ==========
        private ObservableCollection<SaleStoreBind> _saleStoreCollection;
        private SaleStoreBind _selectedSale;
        private ObservableCollection<SaleItemBind> _saleDetailCollection;
        public ICommand CloseCommand { get; private set; }
        public ICommand ConfirmCommand { get; private set; }
        public ICommand DeleteRowCommand { get; private set; }
        public ICommand ListviewKeyEventArgsCommand { get; private set; }
        /// <summary>
        /// Details are cleared only when the new value is not null. Assigning null therefore leaves
        /// the previous sale's lines on screen.
        /// </summary>
        public SaleStoreBind SelectedSale
        {
            get => _selectedSale;
            set
            {
                SetProperty(ref _selectedSale, value);
                if (_selectedSale != null)
                {
                    SaleDetailCollection.Clear();
                    // Stops after the clear, so a sale with null or empty JsonDetails shows no
                    // detail lines.
                    if (string.IsNullOrEmpty(_selectedSale.JsonDetails)) return;
                    var saleDetails = JsonSerializer.Deserialize<List<SaleItemBind>>(_selectedSale.JsonDetails, _jsonSerializerOptions);
                    SaleDetailCollection.AddRange(saleDetails);
                }
            }
        }
        public ObservableCollection<SaleStoreBind> SaleStoreCollection
        {
            get => _saleStoreCollection;
            set => SetProperty(ref _saleStoreCollection, value);
        }
        public ObservableCollection<SaleItemBind> SaleDetailCollection
        {
            get => _saleDetailCollection;
            set => SetProperty(ref _saleDetailCollection, value);
        }
        private JsonSerializerOptions _jsonSerializerOptions;
        #endregion

        #region ========== OTHERS ==========
        /// <summary>
        /// Enter confirms the current selection, Escape calls the callback with null and closes the
        /// modal, and any other key is ignored.
        /// </summary>
        private void listviewkeyDown(KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Enter:
                    Confirm(SelectedSale);
                    break;
                case Key.Escape:
                    NavParameter?.CallBack?.Invoke(null);
                    CloseModalCommand.Execute(null);
                    break;
            }
        }
        /// <summary>
        /// Filters by the express flag taken from the Condition tuple. For example, Tuple(1,
        /// "SaleExpressView") lists only express sales. A null condition or any other Item2 lists
        /// only sales whose IsExpress is false.
        /// </summary>
        private void LoadSales()
        {
            SaleStoreCollection.Clear();
            var isExpress = condition?.Item2 == "SaleExpressView";
            var saleStores = _saleRepository.GetAll().Where(x => x.IsExpress == isExpress).ToList();
            if (saleStores == null) return;
            SaleStoreCollection.AddRange(saleStores.Select(x => new SaleStoreBind
            {
                Ruc = x.Ruc,
                BoxId = x.BoxId,
                BoxName = x.BoxName,
                CustomerName = x.CustomerName,
                Id = x.Id,
                IsExpress = x.IsExpress,
                JsonDetails = x.JsonDetails,
                JsonModel = x.JsonModel,
                MoneyId = x.MoneyId,
                MoneyName = x.MoneyName,
                SaleDate = x.SaleDate,
                Total = x.Total,
                UserId = x.UserId
            }));
        }
        #endregion

        #region ========== OVERRIDES ==========
        /// <summary>
        /// Set only when navigation passes a NavigationParameter. The `as` cast leaves it null when
        /// Condition is not a Tuple&lt;int, string&gt;.
        /// </summary>
        private Tuple<int, string> condition;
        /// <summary>
        /// Stores the parameter and condition before LoadSales because the express filter reads
        /// condition. Details are cleared, the list is reloaded, and focus goes to the list named
        /// "_lstSales".
        /// </summary>
        public override void OnNavigateToAsync(object parameter)
        {
            base.OnNavigateToAsync(parameter);
            if (parameter is NavigationParameter)
            {
                NavParameter = (NavigationParameter)parameter;
                condition = NavParameter.Condition as Tuple<int, string>;
            }
            SaleDetailCollection.Clear();
            LoadSales();
            _focusService.SetListViewFocus("_lstSales", 300, 0);
        }
        #endregion
    }
}
