/*
 * Shows six image slots for a product and a large preview of the selected one. On navigation it
 * receives a ProductBind, fetches the product's image records from the API, and builds exactly six
 * ImageGallery slots numbered 1 to 6, filling them from the records in order. ImageIndex is
 * 1-based and tracks the selected slot. SelectImage updates it and the preview, and AddImage opens
 * PhotoEditorView inside ProductImageContentControl with the selected slot.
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
using System.Collections.ObjectModel;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Freedom.Utility.Models.EntityDto;
using Freedom.Utility.Variables;
using System.Threading;
using System.Linq;
using Freedom.Utility.Langs;
using System.Collections.Generic;

namespace Freedom.UICore.ViewModels.ImagesViews
{
    public class ProductGalleryViewModel : BaseViewModel
    {
        private readonly IComponentNavigationService _componentNavigation;
        private ObservableCollection<ImageGallery> _imageCollection;
        private ImageSource _productImageSource;
        private readonly string _productController = "/Products";
        private readonly string _images = "/images";
        /// <summary>
        /// This slot number is 1-based, and AddImage subtracts one to index ImageCollection; for
        /// example, slot 3 is ImageCollection[2].
        /// </summary>
        private int _imageIndex = 1;

        public ProductGalleryViewModel(IComponentNavigationService componentNavigation)
        {
            _componentNavigation = componentNavigation;
            SelectItemCommand = new RelayCommand<ImageGallery>(SelectImage);
            AddImageCommand = new RelayCommand(AddImage);
            DeleteImageCommand = new RelayCommand(DeleteImage);
            ImageCollection = new ObservableCollection<ImageGallery>();
        }

        public ProductBind ProductBind { get; set; }




        public ICommand AddImageCommand { get; private set; }
        public ICommand DeleteImageCommand { get; private set; }
        public ICommand SelectItemCommand { get; private set; }
        public ICommand CopyUrlCommand { get; private set; }
        public ICommand ExportImageCommand { get; private set; }


        public ObservableCollection<ImageGallery> ImageCollection
        {
            get { return _imageCollection; }
            set { SetProperty(ref _imageCollection, value); }
        }

        public int ImageIndex
        {
            get { return _imageIndex; }
            set { SetProperty(ref _imageIndex, value); }
        }
        public ImageSource ProductImageSource
        {
            get { return _productImageSource; }
            set { SetProperty(ref _productImageSource, value); }
        }

        private async void InitializeImageGallery(ProductBind productBind)
        {
            ImageCollection.Clear();
            // Any request still running from an earlier navigation is cancelled before a new
            // source replaces it.
            _cancelTokenSource?.Cancel();
            _cancelTokenSource?.Dispose();
            _cancelTokenSource = new CancellationTokenSource();
            // The local copy identifies this call. If another call has replaced _cancelTokenSource
            // by the time the request ends, this call's results and errors are dropped.
            var cancelTokenSource = _cancelTokenSource;
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

            try
            {
                IsBusy = true;
                // The path is prefix, version, "/Products", the product Id and "/images"; for Id
                // 42 it ends in "/Products/42/images".
                var path = $"{_prefix}{_version}{_productController}/{ProductBind.Id}{_images}";
                IEnumerable<ProductImageDto> productImageDtos = await _apiService.GetListAsync<ProductImageDto>(path, _variableService.Token, cancelTokenSource.Token);
                if (cancelTokenSource != _cancelTokenSource) return;
                IsBusy = false;

                // Six slots are created every time, and records beyond the sixth are ignored.
                // Slots without a record get no URL or image; for example, with two records, slots
                // 3 to 6 stay empty.
                for (int i = 0; i < 6; i++)
                {
                    ImageGallery imageGallery = new ImageGallery();
                    imageGallery.ProductId = productBind.Id;
                    imageGallery.ImageIndex = (i + 1);
                    ProductImageDto? productimage = productImageDtos.ElementAtOrDefault(i);
                    if (productimage != null)
                    {
                        // The image URL is the bucket path from GlobalStatic followed by the
                        // record's PhotoId.
                        string url = $"{GlobalStatic.GCSBucketImagePath}{productimage.PhotoId}";
                        imageGallery.ImageUrl = url;
                        imageGallery.ImageSource = !string.IsNullOrEmpty(url)
                        ? new BitmapImage(new Uri(url))
                        : null;
                    }

                    ImageCollection.Add(imageGallery);
                }

                // After loading, slot 1 is previewed and selected. ImageCollection holds six
                // entries at this point, so index 0 exists.
                ProductImageSource = ImageCollection[0].ImageSource;
                ImageIndex = 1;
            }
            catch (Exception ex)
            {
                if (cancelTokenSource != _cancelTokenSource) return;
                IsBusy = false;
                _statusNotifyService.ShowError(ex.Message);
            }

        }

        #region CUDs
        private void AddImage()
        {
            // The editor is shown inside the same content control, with the selected slot as its
            // object and ProductGalleryView as its return view.
            _componentNavigation.SetContentControlName("ProductImageContentControl")
                .HavingParameter(x => x.SetPassObject(ImageCollection[ImageIndex - 1])
                .SetViewGoBack(typeof(ProductGalleryView)))
                .Navigate<PhotoEditorView>();
        }

        private void DeleteImage()
        {
            _messageService.ShowInformation(ImageIndex.ToString());
        }



        #endregion



        private void SelectImage(ImageGallery gallery)
        {
            // Both the preview and the index come from the chosen slot, so a later AddImage
            // targets that slot.
            ProductImageSource = gallery.ImageSource;
            ImageIndex = gallery.ImageIndex;
        }



        #region ------------- Public -------------------
        public override void OnNavigateToAsync(object parameter)
        {
            base.OnNavigateToAsync(parameter);

            if (parameter is NavigationParameter nav)
            {
                // Only a ProductBind starts loading. InitializeImageGallery is not awaited, so
                // this method returns before the images arrive.
                if(nav.ObjectModel is ProductBind model)
                {
                    ProductBind = model;
                    InitializeImageGallery(ProductBind);
                }
            }

        }
        #endregion
    }
}
