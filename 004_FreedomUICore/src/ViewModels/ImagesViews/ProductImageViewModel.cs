/*
 * Hosts a product's image area and opens the product gallery inside its
 * ProductImageContentControl. It is reached with a tuple in ObjectTuple. If the first item is a
 * NavigationParameter, it is kept as the object to return on GoBack; if the second is a
 * ProductBind, it becomes the product shown. NavigateProductGallery passes that ProductBind to
 * ProductGalleryView, which loads the product's images from it.
 */
using CommunityToolkit.Mvvm.Input;
using Freedom.UICore.Builder;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Interface;
using Freedom.UICore.Models;
using Freedom.UICore.Views.ImagesViews;
using Freedom.Frontend.Models.Bindable;
using System;
using System.Windows.Input;
using Freedom.Frontend.FontIcons;
using Freedom.Utility.Langs;

namespace Freedom.UICore.ViewModels.ImagesViews
{
    public class ProductImageViewModel : BaseViewModel
    {
        private readonly IComponentNavigationService _componentNavigation;

        public ProductImageViewModel(IComponentNavigationService componentNavigation)
        {
            PageTitle = new PageTitle(Lang.ProductImage, MaterialDesignIcons.Camera);
            _componentNavigation = componentNavigation;
            NavProductGalleryCommand = new RelayCommand(NavigateProductGallery);

            // Starts with an empty ProductBind, so the gallery command has an object to pass
            // before any navigation supplies one.
            ProductBind = new ProductBind();
        }

        public ProductBind ProductBind { get; set; }

        public ICommand AddImageCommand { get; private set; }
        public ICommand NavProductGalleryCommand { get; private set; }

        private void NavigateProductGallery()
        {
            // The gallery replaces the content of the named control on this page rather than the
            // whole page.
            _componentNavigation.SetContentControlName("ProductImageContentControl")
                .HavingParameter(x => x.SetPassObject(ProductBind))
                .Navigate<ProductGalleryView>();
        }

        #region ------------- Public -------------------
        public override void OnNavigateToAsync(object parameter)
        {
            _topBarService.SetPageTitle(PageTitle);

            if (parameter is NavigationParameter nav)
            {
                NavParameter = nav;
                if (nav.ObjectTuple is Tuple<object, object> tuple)
                {
                    if (tuple.Item1 is NavigationParameter obj)
                    {
                        NavParameter.ObjectModel = obj;
                    }
                    if (tuple.Item2 is ProductBind product)
                    {
                        ProductBind = product;
                    }
                }
            }

        }
        #region ------------- GoBack -------------------
        public override void GoBack()
        {
            base.GoBack();
            // Returns the NavigationParameter taken from the tuple's first item to the view named
            // by ViewGoBack.
            _navigationService
                .HavingParameter(x => x.SetPassObject(NavParameter.ObjectModel))
                .Navigate(NavParameter.ViewGoBack);
        }
        #endregion
        #endregion
    }
}
