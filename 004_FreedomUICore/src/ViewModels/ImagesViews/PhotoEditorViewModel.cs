/*
 * Holds one ImageGallery slot for editing, received as the ObjectModel of a NavigationParameter,
 * and returns it to the view that opened it. Only an ImageGallery is assigned from navigation; a
 * parameter of another type leaves the current ImageGallery as it was. GoBack passes the same
 * ObjectModel to NavParameter.ViewGoBack through the main navigation service, not the component
 * navigation injected here.
 */
using CommunityToolkit.Mvvm.Input;
using Freedom.UICore.Builder;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Interface;
using Freedom.UICore.Models;
using Freedom.UICore.Views.ImagesViews;
using System.Windows.Input;

namespace Freedom.UICore.ViewModels.ImagesViews
{
    public class PhotoEditorViewModel : BaseViewModel
    {
        private readonly IComponentNavigationService _componentNavigation;
        private ImageGallery _imageGallery;


        public ICommand SaveImageCommand { get; private set; }
        public ICommand EditImageCommand { get; private set; }
        public ICommand PasteImageCommand { get; private set; }
        public ICommand CopyImageCommand { get; private set; }
        public ICommand ExportImageCommand { get; private set; }


        public PhotoEditorViewModel(IComponentNavigationService componentNavigation)
        {
            _componentNavigation = componentNavigation;

        }

        public ImageGallery ImageGallery
        {
            get { return _imageGallery; }
            set { SetProperty(ref _imageGallery, value); }
        }






        #region ------------- Public -------------------
        public override void OnNavigateToAsync(object parameter)
        {
            base.OnNavigateToAsync(parameter);

            if (parameter is NavigationParameter nav)
            {
                // Storing the parameter lets GoBack reach ViewGoBack and the ObjectModel it hands
                // back.
                NavParameter = nav;
                if(nav.ObjectModel is ImageGallery gallery)
                {
                    ImageGallery = gallery;
                }
                
            }

        }
        #region ------------- GoBack -------------------
        public override void GoBack()
        {
            base.GoBack();
            _navigationService
                .HavingParameter(x => x.SetPassObject(NavParameter.ObjectModel))
                .Navigate(NavParameter.ViewGoBack);
        }
        #endregion
        #endregion
    }
}
