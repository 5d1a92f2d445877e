/*
 * Lets the user pick the money used for a sale. The constructor starts an asynchronous API load of
 * the money list that is not awaited. OnNavigateToAsync may preselect a money id from the
 * navigation condition. Confirm checks the chosen id against the loaded list, stores that money's
 * decimal places in VariableService, then notifies the caller both through the callback and
 * through the weak-reference messenger before closing the modal. Cancel sends only a null
 * callback.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Freedom.Core.CoreImplement;
using Freedom.Frontend.Models.Bindable;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Models;
using Freedom.UICore.SendingMessages;
using Freedom.Utility;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.EntityRTO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;

namespace Freedom.UICore.ViewModels.InfoBarViews
{
    public class SaleSettingViewModel : BaseViewModel
    {
        #region ========== CONSTRUCTOR ==========
        public SaleSettingViewModel()
        {
            CancelCommand = new RelayCommand(Cancel);
            ConfirmCommand = new RelayCommand(Confirm);
            LoadComboCollection();
        }
        #endregion

        #region ========== PROPERTIES ==========
        public ICommand CancelCommand { get; set; }
        public ICommand ConfirmCommand { get; set; }
        private int _moneyId;
        public int MoneyId
        {
            get => _moneyId;
            set => SetProperty(ref _moneyId, value);
        }
        private ObservableCollection<MoneyBind> _moneyCollection;
        public ObservableCollection<MoneyBind> MoneyCollection
        {
            get => _moneyCollection;
            set => SetProperty(ref _moneyCollection, value);
        }
        #endregion

        #region ========== METHODS ==========
        /// <summary>
        /// Async void, so callers cannot await it and exceptions are handled inside. Requests up to
        /// 100 money records from the first page, maps them to MoneyBind and publishes them. A
        /// fresh token source is created on each call and is cancelled after the delay the resource
        /// service returns.
        /// </summary>
        private async void LoadComboCollection()
        {
            _cancelTokenSource = new CancellationTokenSource();
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            try
            {
                var path = _prefix + _version + "/Money/offset/0/limit/100";
                IsBusy = true;
                IEnumerable<MoneyRTO> moneyRTOs = await _apiService.GetListAsync<MoneyRTO>(path, _variableService.Token, _cancelTokenSource.Token);
                List<MoneyBind> collection = _mapper.Map<List<MoneyBind>>(moneyRTOs);
                // A new collection is assigned through the setter so the combo's binding sees the
                // replacement.
                MoneyCollection = new ObservableCollection<MoneyBind>();
                MoneyCollection.AddRange(collection);

                IsBusy = false;
            }
            catch (Exception ex)
            {
                // IsBusy is reset on failure as well. Cancellation or an API error shows its
                // message, and MoneyCollection keeps its previous value.
                IsBusy = false;
                _statusNotifyService.ShowError(ex.Message);
            }
            finally
            {
                // The token source is disposed after every attempt, successful or not.
                _cancelTokenSource.Dispose();
            }
        }
        /// <summary>
        /// Rejects an id of 0 and any id missing from the loaded list. The list is null while the
        /// first load is still running or after it failed. For example, MoneyId 3 with no money
        /// whose Id is 3 shows the warning and keeps the modal open.
        /// </summary>
        private void Confirm()
        {
            if (MoneyId == 0)
            {
                _statusNotifyService.ShowWarning(Lang.moneyIsInvalid);
                return;
            }
            var moneyBind = MoneyCollection?.Where(x => x.Id == MoneyId).FirstOrDefault();
            if (moneyBind == null)
            {
                _statusNotifyService.ShowWarning(Lang.moneyIsInvalid);
                return;
            }
            // Stored before notifying, so handlers of the callback and the message already see the
            // chosen money's decimal places.
            VariableService.DecimalPlace = moneyBind.DecimalPlaces;
            NavParameter.CallBack?.Invoke(moneyBind);
            WeakReferenceMessenger.Default.Send(new VMSendMessage<MoneyBind>(new List<MoneyBind> { moneyBind }), NavParameter.SendMessageToken);
            CloseModalCommand.Execute(null);
        }
        /// <summary>
        /// Null tells the caller that no money was chosen. The modal closes either way.
        /// </summary>
        private void Cancel()
        {
            NavParameter.CallBack?.Invoke(null);
            CloseModalCommand.Execute(null);
        }
        #endregion

        #region ========== OVERRIDES ==========
        /// <summary>
        /// Preselects the money only when Condition is a boxed int. Any other type leaves MoneyId
        /// unchanged.
        /// </summary>
        public override void OnNavigateToAsync(object parameter)
        {
            base.OnNavigateToAsync(parameter);
            if (parameter is NavigationParameter)
            {
                NavParameter = (NavigationParameter)parameter;
                if (NavParameter.Condition != null)
                {
                    if (NavParameter.Condition is int)
                    {
                        MoneyId = (int)NavParameter.Condition;
                    }
                }
            }
        }
        #endregion
    }
}
