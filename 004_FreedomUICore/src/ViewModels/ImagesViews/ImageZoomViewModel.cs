/*
 * Shows a single product image enlarged and returns to the previous page with the context it was
 * opened with. OnNavigateToAsync expects a tuple in ObjectTuple. If the first item is a
 * NavigationParameter, it is stored as the object to hand back. If the second is a ProductMinBind,
 * it supplies the image URL.
 */
using Freedom.UICore.Builder;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Models;
using Freedom.Frontend.Models.Bindable;
using System.Windows.Media;
using Freedom.Utility.Langs;
using Freedom.Frontend.FontIcons;
using System;
using System.Windows.Media.Imaging;

namespace Freedom.UICore.ViewModels.ImagesViews
{
    public class ImageZoomViewModel : BaseViewModel
    {
        private ImageSource _imageSource;
        #region ------------- Constructor ---------------
        public ImageZoomViewModel()
        {
            PageTitle = new PageTitle(Lang.ViewImage, MaterialDesignIcons.CameraEnhanceOutline);
        }
        #endregion


        public ImageSource ImageSource
        {
            get { return _imageSource; }
            set { SetProperty(ref _imageSource, value); }
        }


        #region ------------- Public -------------------
        public override void OnNavigateToAsync(object parameter)
        {
            base.OnNavigateToAsync(parameter);

            _topBarService.SetPageTitle(PageTitle);

            if (parameter is NavigationParameter nav)
            {
                // The parameter is stored so GoBack can reach ViewGoBack and the object to hand
                // back.
                NavParameter = nav;
                if (nav.ObjectTuple is Tuple<object, object> tuple)
                {
                    if(tuple.Item1 is NavigationParameter obj)
                    {
                        NavParameter.ObjectModel = obj;
                    }
                    if(tuple.Item2 is ProductMinBind product)
                    {
                        // An empty or null URL leaves no image, instead of building a Uri from it.
                        ImageSource = !string.IsNullOrEmpty(product.UrlPrimaryImage)
                         ? new BitmapImage(new Uri(product.UrlPrimaryImage))
                         : null;
                    }

                }
            }

        }

        #region ------------- GoBack -------------------
        public override void GoBack()
        {
            base.GoBack();
            // Passes the NavigationParameter taken from the tuple's first item back to the view
            // named by ViewGoBack.
            _navigationService
                .HavingParameter(x => x.SetPassObject(NavParameter.ObjectModel))
                .Navigate(NavParameter.ViewGoBack);
        }
        #endregion
        #endregion
    }
}
