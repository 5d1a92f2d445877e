/*
 * Lists stored pre-sales in a modal, shows the detail lines of the selected one, and lets the user
 * delete a row or pass a pre-sale back. OnNavigateToAsync keeps the navigation parameter, clears
 * the details and reloads the list. LoadSales copies every repository record into a bindable
 * PreSaleStoreBind. Choosing a row in SelectedPreSale turns its JsonDetails into
 * SaleDetailCollection. Confirm and Close answer through the weak-reference messenger on
 * NavParameter.SendMessageToken, so they rely on the parameter stored during navigation.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Freedom.Core.SQLiteRepositoryInterface;
using Freedom.Frontend.Models.Bindable;
using Freedom.Frontend.Models.BindableSqlite;
using Freedom.Frontend.Models.SqliteModels;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Models;
using Freedom.UICore.SendingMessages;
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
    public class FollowPreSaleViewModel : BaseViewModel
    {
        #region ========== CONSTRUCTOR ==========
        private readonly IPreSaleRepository _preSaleRepository;
        public FollowPreSaleViewModel(IPreSaleRepository preSaleRepository)
        {
            _preSaleRepository = preSaleRepository;
            // Case-insensitive matching lets JSON property names in JsonDetails differ in letter
            // case from the SaleItemBind properties.
            _jsonSerializerOptions = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
            CloseCommand = new RelayCommand(Close);
            ConfirmCommand = new RelayCommand<PreSaleStoreBind>(Confirm);
            DeleteRowCommand = new RelayCommand<PreSaleStoreBind>(DeleteRow);
            ListviewKeyEventArgsCommand = new RelayCommand<KeyEventArgs>(ListviewkeyDown);
            PreSaleStoreCollection = new ObservableCollection<PreSaleStoreBind>();
            SaleDetailCollection = new ObservableCollection<SaleItemBind>();
            // Assigned after SaleDetailCollection is created because the setter clears that
            // collection and may fill it.
            SelectedPreSale = new PreSaleStoreBind();
        }
        #endregion

        #region ========== COMMANDS ==========
        /// <summary>
        /// Deletes only after the user answers OK. The row leaves the list only when the repository
        /// reports more than zero affected rows, so a delete that changes nothing leaves the row on
        /// screen. Single needs exactly one row in the collection with that Id.
        /// </summary>
        private void DeleteRow(PreSaleStoreBind obj)
        {
            var result = _messageService.ShowConfirmation(Lang.DoYouReallyWantToDelete);
            if (result == MessageBoxResult.OK)
            {
                int resultado = _preSaleRepository.Delete(obj.Id);
                if (resultado > 0)
                    PreSaleStoreCollection.Remove(PreSaleStoreCollection.Where(i => i.Id == obj.Id).Single());
            }
        }
        /// <summary>
        /// Wraps the chosen pre-sale in a one-element list for the listener on the token, then
        /// closes the modal. The Enter key reaches this method with SelectedPreSale.
        /// </summary>
        private void Confirm(PreSaleStoreBind saleStore)
        {
            WeakReferenceMessenger.Default.Send(new VMSendMessage<PreSaleStoreBind>(new List<PreSaleStoreBind> { saleStore }), NavParameter.SendMessageToken);
            CloseModalCommand.Execute(null);
        }
        /// <summary>
        /// A null payload tells the listener that nothing was chosen. The callback also gets null.
        /// This method does not run CloseModalCommand itself.
        /// </summary>
        private void Close()
        {
            WeakReferenceMessenger.Default.Send(new VMSendMessage<PreSaleStoreBind>(null), NavParameter.SendMessageToken);
            NavParameter?.CallBack?.Invoke(null);
        }
        #endregion

        #region ========== PROPERTIES ==========
        private PreSaleStoreBind _selectedPreSale;
        public ICommand CloseCommand { get; private set; }
        public ICommand ConfirmCommand { get; private set; }
        public ICommand DeleteRowCommand { get; private set; }
        public ICommand ListviewKeyEventArgsCommand { get; private set; }
        /// <summary>
        /// The setter always clears the details first, so null or a pre-sale without JSON leaves
        /// the list empty. For example, JsonDetails holding a two-element array ends with two
        /// SaleItemBind rows.
        /// </summary>
        public PreSaleStoreBind SelectedPreSale
        {
            get => _selectedPreSale;
            set
            {
                SetProperty(ref _selectedPreSale, value);
                if (SaleDetailCollection != null)
                    SaleDetailCollection.Clear();

                if (_selectedPreSale != null)
                {
                    // Stops after the clear, so a pre-sale with null or empty JsonDetails shows no
                    // detail lines.
                    if (string.IsNullOrEmpty(_selectedPreSale.JsonDetails)) return;
                    var saleDetails = JsonSerializer.Deserialize<List<SaleItemBind>>(_selectedPreSale.JsonDetails, _jsonSerializerOptions);
                    SaleDetailCollection.AddRange(saleDetails);
                }
            }
        }
        private ObservableCollection<PreSaleStoreBind> _preSaleStoreCollection;
        public ObservableCollection<PreSaleStoreBind> PreSaleStoreCollection
        {
            get => _preSaleStoreCollection;
            set => SetProperty(ref _preSaleStoreCollection, value);
        }
        private ObservableCollection<SaleItemBind> _saleDetailCollection;
        public ObservableCollection<SaleItemBind> SaleDetailCollection
        {
            get => _saleDetailCollection;
            set => SetProperty(ref _saleDetailCollection, value);
        }
        private JsonSerializerOptions _jsonSerializerOptions;
        #endregion

        #region ========== OTHERS ==========
        /// <summary>
        /// Enter confirms the current selection. Escape calls the callback with null and closes the
        /// modal without sending a messenger message. Any other key is ignored.
        /// </summary>
        private void ListviewkeyDown(KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Enter:
                    Confirm(SelectedPreSale);
                    break;
                case Key.Escape:
                    NavParameter?.CallBack?.Invoke(null);
                    CloseModalCommand.Execute(null);
                    break;
            }
        }
        /// <summary>
        /// Rebuilds the list from scratch, copying each repository record into a new
        /// PreSaleStoreBind field by field.
        /// </summary>
        private void LoadSales()
        {
            PreSaleStoreCollection.Clear();
            var preSaleStores = _preSaleRepository.GetAll().ToList();
            if (preSaleStores == null) return;
            PreSaleStoreCollection.AddRange(preSaleStores.Select(x => new PreSaleStoreBind
            {
                Ruc = x.Ruc,
                BoxId = x.BoxId,
                BoxName = x.BoxName,
                CustomerName = x.CustomerName,
                Id = x.Id,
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
        /// The stored NavParameter changes only when the argument is a NavigationParameter;
        /// otherwise the earlier one stays. Details are cleared before reloading so no lines from a
        /// previous selection remain. Focus then goes to the list named "_lstSales".
        /// </summary>
        public override void OnNavigateToAsync(object parameter)
        {
            base.OnNavigateToAsync(parameter);
            if (parameter is NavigationParameter)
            {
                NavParameter = (NavigationParameter)parameter;
            }
            SaleDetailCollection.Clear();
            LoadSales();
            _focusService.SetListViewFocus("_lstSales", 300, 0);
        }
        #endregion
    }
}
