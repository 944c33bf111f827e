/*
 * Hands out a fixed set of icons that are packed as resources in the Solbetia.WpfControls.Base
 * assembly. Each one comes from a property that builds a BitmapImage from a pack URI on its first
 * read and keeps it in a private field for every later read. The static constructor creates the
 * single instance and exposes it as Instance. Most icon properties are instance members read
 * through it, while the rest are static and read on the type itself. Each backing field is read
 * and written only by its own property, so these caches are the only shared state. A final group
 * of static string properties returns pack URI text instead of an image and leaves loading to the
 * caller.
 */
using System;
using System.Windows.Media.Imaging;

namespace Solbetia.WpfControls.Base.Utils
{
    /// <summary>
    /// Outside code can't create an instance because the only constructor is private, so callers go
    /// through Instance or the static members. No property loads anything until it is read, so an
    /// icon that is never read never opens its resource. BitmapImage is a DispatcherObject and
    /// nothing here freezes it, so the first read ties each cached image to the thread that made
    /// it. Read these properties from the thread that will use the images, normally the UI thread.
    /// </summary>
    public class ResourceUtils
    {
        #region global resources

        /// <summary>
        /// These are the caches behind the instance properties. Each starts as null and keeps the
        /// image from the first successful read of its property. It holds it for as long as the
        /// single instance lives, and Instance is never replaced.
        /// </summary>
        private BitmapImage _cutIconResource;
        private BitmapImage _copyIconResource;
        private BitmapImage _pasteIconResource;
        private BitmapImage _hideIconResource;
        private BitmapImage _showAllIconResource;
        private BitmapImage _limitIconResource;
        private BitmapImage _powerIconResource;
        private BitmapImage _sizeWidthIconResource;
        private BitmapImage _deleteIconResource;
        private BitmapImage _warningIconResource;
        private BitmapImage _addIconResource;
        private BitmapImage _add2IconResource;
        private BitmapImage _searchIconResource;
        private BitmapImage _assignIconResource;
        private BitmapImage _saveIconResource;
        private BitmapImage _partnerCentralconResource;
        private BitmapImage _locationsIconResource;
        private BitmapImage _favoriteIconResource;
        private BitmapImage _unFavoriteIconResource;
        private BitmapImage _sharedIconResource;
        private BitmapImage _unSharedIconResource;
        private BitmapImage _tagIconResource;
        private BitmapImage _downloadIconResource;
        private BitmapImage _outsideSourceIconResource;
        private BitmapImage _refreshIconResource;
        private BitmapImage _iconSwitchAlternate;
        private BitmapImage _arrowRightResource;
        private BitmapImage _arrowLeftResource;
        private BitmapImage _importResource;
        private BitmapImage _uploadResource;
        private BitmapImage _doneResource;
        /// <summary>
        /// This field and _doneResource cache two different files, done_25_32.png and done_27.png.
        /// Reading both properties loads two separate images.
        /// </summary>
        private BitmapImage _done2532Resource;    
        

        /// <summary>
        /// This caches failed_27.png for IconFailed. It is a different file from every error icon
        /// further down.
        /// </summary>
        private BitmapImage _failedResource;

        /// <summary>
        /// The check and X icons come in a 16 and a 12 variant. Each variant has its own field and
        /// file, so a view that shows both sizes holds two cached images.
        /// </summary>
        private BitmapImage _check16IconResource;
        private BitmapImage _x16IconResource;
        private BitmapImage _check12IconResource;
        private BitmapImage _x12IconResource;

        /// <summary>
        /// This caches line86X1.png for IconLine86X1. It is read like any icon even though the file
        /// name suggests a line graphic.
        /// </summary>
        private BitmapImage _line86X1Resource;

        //design central logos
        private BitmapImage _newDesign24X24Resource;
        /// <summary>
        /// From here down to _browseHover24X24Resource the fields mostly pair a plain file with a
        /// hover file. After both properties of a pair have been read once, switching between them
        /// at run time swaps two images that are already cached.
        /// </summary>
        private BitmapImage _newDesignHover24X24Resource;
        private BitmapImage _openDesign24X24Resource;
        private BitmapImage _openDesignHover24X24Resource;
        private BitmapImage _discovery24X24Resource;
        private BitmapImage _discoveryHover24X24Resource;
        private BitmapImage _kstore24X24Resource;
        private BitmapImage _kstoreHover24X24Resource;
        private BitmapImage _openDesignCentral24X24Resource;
        private BitmapImage _openDesignCentralHover24X24Resource;
        private BitmapImage _file12X12Resource;
        private BitmapImage _file14X14Resource;
        private BitmapImage _blank14X14Resource;
        private BitmapImage _browse24X24Resource;
        private BitmapImage _browseHover24X24Resource;

        /// <summary>
        /// This caches solbetiaLogo.png for IconSolbetiaLogo, an instance property.
        /// </summary>
        private BitmapImage _solbetiaLogoResource;
        private BitmapImage _nLogo16X16Resource;
        /// <summary>
        /// From here on most caches are static fields. Like the instance fields they start as null,
        /// and the static constructor leaves them untouched. They belong to the type rather than to
        /// Instance, and some of them are read by instance properties, such as
        /// IconConfigurator22X23, and others by static ones, such as IconXClose10X10.
        /// </summary>
        private static BitmapImage _configurator22X23Resource;
        private static BitmapImage _configuratior44X46Resource;
        private static BitmapImage _configuratior66X69Resource;
        private static BitmapImage _properties21X22Resource;
        private static BitmapImage _properties42X44Resource;
        private static BitmapImage _properties63X66Resource;
        private static BitmapImage _advancedFind23X23Resource;
        private static BitmapImage _advancedFind46X46Resource;
        private static BitmapImage _advancedFind69X69Resource;
        private static BitmapImage _error18X18Resource;
        private static BitmapImage _error36X36Resource;
        private static BitmapImage _error54X54Resource;
      
        /// <summary>
        /// The hover error files use 20, 40 and 60 suffixes rather than the 18, 36 and 54 of the
        /// plain error files above. Each one is cached on its own.
        /// </summary>
        private static BitmapImage _errorHover20X20Resource;
        private static BitmapImage _errorHover40X40Resource;
        private static BitmapImage _errorHover60X60Resource;

        /// <summary>
        /// These two are instance fields placed among static ones. Their properties IconUser16X16
        /// and IconGroup16X16 are instance members, so they must be read through Instance.
        /// </summary>
        private BitmapImage _user16X16Resource;
        private BitmapImage _group16X16Resource;
        private static BitmapImage _xClose10X10Resource;
        private static BitmapImage _xClose14X14Resource;
        private static BitmapImage _xCloseHover14X14Resource;
        private static BitmapImage _fixed20X20Resource;
        private static BitmapImage _fixedHover20X20Resource;

        /// <summary>
        /// These three caches back IconNotfication, IconError and IconCheck, which load
        /// notification.png, error.png and check.png. Those files are separate from the sized error
        /// and check files cached above.
        /// </summary>
        private static BitmapImage _NotficationResource;
        private static BitmapImage _ErrorResource;
        private static BitmapImage _CheckResource;

        #endregion

        #region Constructor

        /// <summary>
        /// Private, so the static constructor is the only place that creates an instance. That
        /// keeps all the instance caches in one object.
        /// </summary>
        private ResourceUtils()
        {
        }

        #endregion

        /// <summary>
        /// Singleton.
        /// </summary>
        static ResourceUtils()
        {
            // The runtime runs this once, before the first use of any static member. So Instance
            // is ready before any caller can read it or a static icon property.
            Instance = new ResourceUtils();
        }

        /// <summary>
        /// Gets the ResourceUtils singleton instance.
        /// </summary>
        public static ResourceUtils Instance { get; }

        #region Pubic properties

        /// <summary>
        /// Pattern for every icon below: return the cached image, or build it from the pack URI on
        /// first read and store it. If building throws, for example because the resource is not
        /// embedded in Solbetia.WpfControls.Base, nothing is stored and the next read tries again.
        /// </summary>
        public BitmapImage IconCut =>
            _cutIconResource
            ?? (_cutIconResource =
                new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/cut.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// The pack URI resolves inside the Solbetia.WpfControls.Base assembly whatever assembly is
        /// calling. The file must be compiled into that assembly as a Resource.
        /// </summary>
        public BitmapImage IconCopy =>
            _copyIconResource
            ?? (_copyIconResource =
                new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/copy.png", UriKind.RelativeOrAbsolute)));

           /// <summary>
           /// This loads Paste.png, whose name starts with a capital letter unlike most of the
           /// other file names here. It follows the same cache-or-build pattern.
           /// </summary>
           public BitmapImage IconPaste =>
            _pasteIconResource
            ?? (_pasteIconResource =
                new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/Paste.png", UriKind.RelativeOrAbsolute)));
        /// <summary>
        /// Same pattern for hide.png. The image is built once and returned from _hideIconResource
        /// afterwards.
        /// </summary>
        public BitmapImage IconHide =>
            _hideIconResource
            ?? (_hideIconResource =
                new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/hide.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// Same pattern for showAll.png, cached in _showAllIconResource.
        /// </summary>
        public BitmapImage IconShowAll =>
            _showAllIconResource
            ?? (_showAllIconResource =
                new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/showAll.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// This loads limit_16.png. The _16 suffix in this and several later file names is part of
        /// the resource path, and the URI must match the embedded file name.
        /// </summary>
        public BitmapImage IconLimit =>
           _limitIconResource
           ?? (_limitIconResource =
               new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/limit_16.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// Same pattern for power_16.png, cached in _powerIconResource.
        /// </summary>
        public BitmapImage IconPower =>
            _powerIconResource
            ?? (_powerIconResource =
                new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/power_16.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// Same pattern for sizeWidth_16.png, cached in _sizeWidthIconResource.
        /// </summary>
        public BitmapImage IconSizeWidth =>
            _sizeWidthIconResource
            ?? (_sizeWidthIconResource =
                new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/sizeWidth_16.png", UriKind.RelativeOrAbsolute)));
        /// <summary>
        /// This is the same cache-or-build pattern with the field read on the declaration line. The
        /// behaviour matches the other icons.
        /// </summary>
        public BitmapImage IconDelete => _deleteIconResource
            ?? (_deleteIconResource =
                new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/delete_16.png", UriKind.RelativeOrAbsolute)));
        /// <summary>
        /// Same pattern for warning_16.png. It is a different file from the error icons further
        /// down.
        /// </summary>
        public BitmapImage IconWarning =>
            _warningIconResource
            ?? (_warningIconResource =
                new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/warning_16.png", UriKind.RelativeOrAbsolute)));
        /// <summary>
        /// This loads add_16.png into _addIconResource.
        /// </summary>
        public BitmapImage IconAdd =>
            _addIconResource
            ?? (_addIconResource =
                new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/add_16.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// This loads Add.icon.png into its own field. It returns a different image object from
        /// IconAdd even if both are read, because the two properties use separate files and caches.
        /// </summary>
        public BitmapImage IconAdd2 =>
            _add2IconResource
            ?? (_add2IconResource =
                new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/Add.icon.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// Same pattern for search_16.png, cached in _searchIconResource.
        /// </summary>
        public BitmapImage IconSearch =>
            _searchIconResource
            ?? (_searchIconResource =
                new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/search_16.png", UriKind.RelativeOrAbsolute)));
        /// <summary>
        /// Same pattern for assign_16.png, cached in _assignIconResource.
        /// </summary>
        public BitmapImage IconAssign =>
           _assignIconResource
           ?? (_assignIconResource =
               new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/assign_16.png", UriKind.RelativeOrAbsolute)));
        /// <summary>
        /// Same pattern for save_16.png, cached in _saveIconResource.
        /// </summary>
        public BitmapImage IconSave =>
            _saveIconResource
            ?? (_saveIconResource =
                new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/save_16.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// The property name and the field name are spelled differently from the file
        /// PartnerCentral.png. Only the URI decides which resource is loaded.
        /// </summary>
        public BitmapImage IconPatnerCentral =>
            _partnerCentralconResource
            ?? (_partnerCentralconResource =
                new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/PartnerCentral.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// Same pattern for locations.png, cached in _locationsIconResource.
        /// </summary>
        public BitmapImage IconLocations =>
            _locationsIconResource
            ?? (_locationsIconResource =
                new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/locations.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// This and IconUnFavorite load two separate files, so a toggle that shows both states
        /// caches two images.
        /// </summary>
        public BitmapImage IconFavorite =>
            _favoriteIconResource
            ?? (_favoriteIconResource =
                new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/favorite_16.png", UriKind.RelativeOrAbsolute)));

        public BitmapImage IconUnFavorite =>
            _unFavoriteIconResource
            ?? (_unFavoriteIconResource =
                new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/unFavorite_16.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// This loads share_16.png while its counterpart IconUnShared loads unShared_16.png. The
        /// two file names don't follow the same form, so each URI has to match its own file.
        /// </summary>
        public BitmapImage IconShared =>
            _sharedIconResource
            ?? (_sharedIconResource =
                new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/share_16.png", UriKind.RelativeOrAbsolute)));

        public BitmapImage IconUnShared =>
            _unSharedIconResource
            ?? (_unSharedIconResource =
                new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/unShared_16.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// Same pattern for tag_16.png, cached in _tagIconResource.
        /// </summary>
        public BitmapImage IconTag =>
            _tagIconResource
            ?? (_tagIconResource =
                new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/tag_16.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// Same pattern for download_16.png, cached in _downloadIconResource.
        /// </summary>
        public BitmapImage IconDownload =>
            _downloadIconResource
            ?? (_downloadIconResource =
                new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/download_16.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// Same pattern for outsideSource_16.png, cached in _outsideSourceIconResource.
        /// </summary>
        public BitmapImage IconOutsideSource =>
            _outsideSourceIconResource
            ?? (_outsideSourceIconResource =
                new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/outsideSource_16.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// Same pattern for refresh_16.png, cached in _refreshIconResource.
        /// </summary>
        public BitmapImage IconRefresh =>
            _refreshIconResource
            ?? (_refreshIconResource =
                new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/refresh_16.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// The backing field _iconSwitchAlternate has no Resource suffix, but it is used the same
        /// way. The file is switch14X12.png.
        /// </summary>
        public BitmapImage IconSwitchAlternate =>
            _iconSwitchAlternate
            ?? (_iconSwitchAlternate =
            new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/switch14X12.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// The left and right arrow properties appear in the opposite order to their field
        /// declarations. The order has no effect, since each property touches only its own field.
        /// </summary>
        public BitmapImage IconArrowLeft =>
            _arrowLeftResource
            ?? (_arrowLeftResource =
            new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/ArrowLeft.png", UriKind.RelativeOrAbsolute)));

       public BitmapImage IconArrowRight =>
            _arrowRightResource
            ?? (_arrowRightResource =
            new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/ArrowRight.png", UriKind.RelativeOrAbsolute)));


        /// <summary>
        /// Same pattern for import_16.png, cached in _importResource.
        /// </summary>
        public BitmapImage IconImport =>
            _importResource
            ?? (_importResource =
                new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/import_16.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// This and the done and failed icons load files with a _27 suffix, unlike the _16 files
        /// above.
        /// </summary>
        public BitmapImage IconUpload =>
          _uploadResource
          ?? (_uploadResource =
              new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/upload_27.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// This loads done_27.png into _doneResource.
        /// </summary>
        public BitmapImage IconDone =>
          _doneResource
          ?? (_doneResource =
              new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/done_27.png", UriKind.RelativeOrAbsolute)));
        /// <summary>
        /// This loads done_25_32.png. It is cached separately from IconDone, so the two never share
        /// an image object.
        /// </summary>
        public BitmapImage IconDone2532 =>
          _done2532Resource
          ?? (_done2532Resource =
              new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/done_25_32.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// This loads failed_27.png into _failedResource.
        /// </summary>
        public BitmapImage IconFailed =>
          _failedResource
          ?? (_failedResource =
              new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/failed_27.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// This returns the 16 check image from check16.png. The 12 variant is Icon12Checked.
        /// </summary>
        public BitmapImage Ico16nChecked =>
            _check16IconResource
            ?? (_check16IconResource =
                new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/check16.png", UriKind.RelativeOrAbsolute)));


        /// <summary>
        /// This loads x16.png, the 16 partner of Icon12X.
        /// </summary>
        public BitmapImage Icon16X =>
            _x16IconResource
            ?? (_x16IconResource =
                new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/x16.png", UriKind.RelativeOrAbsolute)));

       /// <summary>
       /// This loads check12.png into _check12IconResource.
       /// </summary>
       public BitmapImage Icon12Checked =>
            _check12IconResource
            ?? (_check12IconResource =
                new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/check12.png", UriKind.RelativeOrAbsolute)));


        /// <summary>
        /// This loads x12.png into _x12IconResource.
        /// </summary>
        public BitmapImage Icon12X =>
            _x12IconResource
            ?? (_x12IconResource =
                new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/x12.png", UriKind.RelativeOrAbsolute)));

       /// <summary>
       /// This loads line86X1.png into _line86X1Resource.
       /// </summary>
       public BitmapImage IconLine86X1 =>
          _line86X1Resource
          ?? (_line86X1Resource =
              new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/line86X1.png", UriKind.RelativeOrAbsolute)));


        // design central icons
        public BitmapImage IconNewDesign24X24 =>
            _newDesign24X24Resource
            ?? (_newDesign24X24Resource =
                new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/newDesign24x24.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// The property name drops a letter compared with its field. It loads
        /// newDesignHover24x24.png, the hover partner of IconNewDesign24X24.
        /// </summary>
        public BitmapImage IconNewDesigHover24X24 =>
          _newDesignHover24X24Resource
          ?? (_newDesignHover24X24Resource =
              new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/newDesignHover24x24.png", UriKind.RelativeOrAbsolute)));


        /// <summary>
        /// This loads openDesign24X24.png. Its hover partner is IconOpenDesignHover24X24.
        /// </summary>
        public BitmapImage IconOpenDesign24X24 =>
          _openDesign24X24Resource
          ?? (_openDesign24X24Resource =
              new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/openDesign24X24.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// This loads openDesignHover24X24.png into _openDesignHover24X24Resource.
        /// </summary>
        public BitmapImage IconOpenDesignHover24X24 =>
          _openDesignHover24X24Resource
          ?? (_openDesignHover24X24Resource =
              new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/openDesignHover24X24.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// This loads discovery24x24.png. Its hover partner is IconDiscoveryHover24X24.
        /// </summary>
        public BitmapImage IconDiscovery24X24 =>
         _discovery24X24Resource
         ?? (_discovery24X24Resource =
             new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/discovery24x24.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// This loads discoveryHover24x24.png into _discoveryHover24X24Resource.
        /// </summary>
        public BitmapImage IconDiscoveryHover24X24 =>
         _discoveryHover24X24Resource
         ?? (_discoveryHover24X24Resource =
             new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/discoveryHover24x24.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// This loads k-store24x24.png. The hyphen is part of the resource file name.
        /// </summary>
        public BitmapImage IconKStore24X24 =>
         _kstore24X24Resource
         ?? (_kstore24X24Resource =
             new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/k-store24x24.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// This loads k-storeHover24X24.png into _kstoreHover24X24Resource.
        /// </summary>
        public BitmapImage IconKStoreHover24X24 =>
          _kstoreHover24X24Resource
          ?? (_kstoreHover24X24Resource =
              new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/k-storeHover24X24.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// Its field is named _openDesignCentral24X24Resource, but the URI loads
        /// DesignCentral24x24.png.
        /// </summary>
        public BitmapImage IconDesignCentral24X24 =>
         _openDesignCentral24X24Resource
         ?? (_openDesignCentral24X24Resource =
             new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/DesignCentral24x24.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// This loads DesignCentralHover24x24.png into _openDesignCentralHover24X24Resource.
        /// </summary>
        public BitmapImage IconDesignCentralHover24X24 =>
         _openDesignCentralHover24X24Resource
         ?? (_openDesignCentralHover24X24Resource =
             new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/DesignCentralHover24x24.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// This and IconFile14X14 load two separate files, file12x12.png and file14x14.png.
        /// </summary>
        public BitmapImage IconFile12X12 =>
         _file12X12Resource
         ?? (_file12X12Resource =
             new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/file12x12.png", UriKind.RelativeOrAbsolute)));

        public BitmapImage IconFile14X14 =>
         _file14X14Resource
         ?? (_file14X14Resource =
             new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/file14x14.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// This loads blank14x14.png, which is the same size as IconFile14X14.
        /// </summary>
        public BitmapImage IconBlank14X14 =>
         _blank14X14Resource
         ?? (_blank14X14Resource =
             new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/blank14x14.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// This loads browse24x24.png. Its hover partner is IconBrowseHover24X24.
        /// </summary>
        public BitmapImage IconBrowse24X24 =>
            _browse24X24Resource
            ?? (_browse24X24Resource =
                new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/browse24x24.png", UriKind.RelativeOrAbsolute)));
        /// <summary>
        /// This loads browseHover24x24.png into _browseHover24X24Resource.
        /// </summary>
        public BitmapImage IconBrowseHover24X24 =>
         _browseHover24X24Resource
         ?? (_browseHover24X24Resource =
             new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/browseHover24x24.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// This loads solbetiaLogo.png into _solbetiaLogoResource.
        /// </summary>
        public BitmapImage IconSolbetiaLogo =>
         _solbetiaLogoResource
         ?? (_solbetiaLogoResource =
             new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/solbetiaLogo.png", UriKind.RelativeOrAbsolute)));


        /// <summary>
        /// This loads Nlogo16x16.png into _nLogo16X16Resource.
        /// </summary>
        public BitmapImage IconNlogo16x16 =>
         _nLogo16X16Resource
         ?? (_nLogo16X16Resource =
             new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/Nlogo16x16.png", UriKind.RelativeOrAbsolute)));


        /// <summary>
        /// This is an instance property with an instance field, so it is read as
        /// Instance.IconUser16X16.
        /// </summary>
        public BitmapImage IconUser16X16 =>
            _user16X16Resource
            ?? (_user16X16Resource =
                new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/user16x16.png", UriKind.RelativeOrAbsolute)));



        /// <summary>
        /// This loads group16x16.png into _group16X16Resource, and it is also read through
        /// Instance.
        /// </summary>
        public BitmapImage IconGroup16X16 =>
            _group16X16Resource
            ?? (_group16X16Resource =
            new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/group16x16.png", UriKind.RelativeOrAbsolute)));


        /// <summary>
        /// This is static, so it is read on the type without Instance. It passes no UriKind, and
        /// the one-argument Uri constructor treats the text as absolute, which this pack URI is.
        /// </summary>
        public static BitmapImage IconXClose10X10 =>
            _xClose10X10Resource
            ?? (_xClose10X10Resource =
                new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/x_10x10.png")));

      
        /// <summary>
        /// This is an instance property whose cache is a static field. The image is stored on the
        /// type, and it is still reached only through Instance.
        /// </summary>
        public BitmapImage IconConfigurator22X23 =>
            _configurator22X23Resource
            ?? (_configurator22X23Resource =
                
            new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/configurator22X23.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// This loads configurator44X46.png. Its property and field spell the word differently from
        /// the file name, but only the URI matters.
        /// </summary>
        public BitmapImage IconConfiguratior44X46 =>
            _configuratior44X46Resource
            ?? (_configuratior44X46Resource =
           
            new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/configurator44X46.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// This is static with no UriKind, like IconXClose10X10. It loads x14x14.png.
        /// </summary>
        public static BitmapImage IconXClose14X14 =>
            _xClose14X14Resource
            ?? (_xClose14X14Resource =
                
            new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/x14x14.png")));


        /// <summary>
        /// This is another instance property backed by a static field. It loads
        /// configurator66X69.png.
        /// </summary>
        public BitmapImage  IconConfiguratior66X69 =>
            _configuratior66X69Resource
            ?? (_configuratior66X69Resource =
                
            new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/configurator66X69.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// IconProperties21X22 is an instance property, while IconProperties42X44 and
        /// IconProperties63X66 are static. Callers reach this one through Instance and the other
        /// two through the type.
        /// </summary>
        public BitmapImage IconProperties21X22 =>
            _properties21X22Resource
            ?? (_properties21X22Resource =
            new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/Properties21X22.png", UriKind.RelativeOrAbsolute)));


        /// <summary>
        /// This is the static hover partner of IconXCloseHover14X14's plain version,
        /// IconXClose14X14. It loads xHover14x14.png and passes no UriKind.
        /// </summary>
        public static BitmapImage IconXCloseHover14X14 =>
            _xCloseHover14X14Resource
                   ?? (_xCloseHover14X14Resource =
                       
            new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/xHover14x14.png")));

        /// <summary>
        /// This is static and loads Properties42X44.png.
        /// </summary>
        public static BitmapImage  IconProperties42X44 =>
            _properties42X44Resource
            ?? (_properties42X44Resource =
            new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/Properties42X44.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// This is static and loads Properties63X66.png.
        /// </summary>
        public static BitmapImage  IconProperties63X66 =>
            _properties63X66Resource
            ?? (_properties63X66Resource =
            new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/Properties63X66.png", UriKind.RelativeOrAbsolute)));


        /// <summary>
        /// This is static and loads advanced-find23X23.png. ImageAdvancedFind22X23 below names the
        /// same file as URI text.
        /// </summary>
        public static BitmapImage IconAdvancedFind23X23 =>
            _advancedFind23X23Resource
            ?? (_advancedFind23X23Resource =
            new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/advanced-find23X23.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// This is static and loads advanced-find46X46.png.
        /// </summary>
        public static BitmapImage  IconAdvancedFind46X46 =>
            _advancedFind46X46Resource
            ?? (_advancedFind46X46Resource =
            new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/advanced-find46X46.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// This is static and loads advanced-find69X69.png.
        /// </summary>
        public static BitmapImage IconAdvancedFind69X69 =>
            _advancedFind69X69Resource
            ?? (_advancedFind69X69Resource =
            new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/advanced-find69X69.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// This is static and loads error18X18.png. IconError loads a different file, error.png.
        /// </summary>
        public static BitmapImage IconError18X18 =>
           _error18X18Resource
           ?? (_error18X18Resource =
           new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/error18X18.png", UriKind.RelativeOrAbsolute)));


        /// <summary>
        /// This is static and loads error36X36.png.
        /// </summary>
        public static BitmapImage  IconError36X36 =>
            _error36X36Resource
            ?? (_error36X36Resource =
            new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/error36X36.png", UriKind.RelativeOrAbsolute)));


        /// <summary>
        /// This is static and loads notification.png. The property and field names are kept as
        /// spelled.
        /// </summary>
        public static BitmapImage IconNotfication =>
            _NotficationResource
            ?? (_NotficationResource =
            new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/notification.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// This is static and loads error.png, a file separate from the sized error icons.
        /// </summary>
        public static BitmapImage IconError =>
            _ErrorResource
            ?? (_ErrorResource =
            new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/error.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// This is static and loads check.png, separate from check16.png and check12.png.
        /// </summary>
        public static BitmapImage IconCheck =>
            _CheckResource
            ?? (_CheckResource =
            new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/check.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// This is static and loads error54X54.png.
        /// </summary>
        public static BitmapImage  IconError54X54 =>
            _error54X54Resource
            ?? (_error54X54Resource =
            new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/error54X54.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// This is static and loads errorHover20X20.png.
        /// </summary>
        public static BitmapImage  IconErrorHover20X20 =>
            _errorHover20X20Resource
            ?? (_errorHover20X20Resource =
            new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/errorHover20X20.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// This is static and loads errorHover40X40.png.
        /// </summary>
        public static BitmapImage  IconErrorHover40X40 =>
            _errorHover40X40Resource
            ?? (_errorHover40X40Resource =
            new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/errorHover40X40.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// This is static and loads errorHover60X60.png.
        /// </summary>
        public static BitmapImage  IconErrorHover60X60 =>
            _errorHover60X60Resource
            ?? (_errorHover60X60Resource =
            new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/errorHover60X60.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// This is static and loads fixed20X20.png. Its hover partner is IconFixedHover20X20.
        /// </summary>
        public static BitmapImage IconFixed20X20 =>
              _fixed20X20Resource
                  ?? (_fixed20X20Resource =
            new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/fixed20X20.png", UriKind.RelativeOrAbsolute)));

        /// <summary>
        /// This is static and loads fixedHover20X20.png.
        /// </summary>
        public static BitmapImage IconFixedHover20X20 =>
            _fixedHover20X20Resource
            ?? (_fixedHover20X20Resource =
            new BitmapImage(new Uri("pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/fixedHover20X20.png", UriKind.RelativeOrAbsolute)));
        #endregion

        /// <summary>
        /// This returns URI text, not an image, and nothing is cached. A caller that builds a
        /// BitmapImage from it on each use gets a new object each time. It names the same file as
        /// IconConfigurator22X23.
        /// </summary>
        public static string ImageConfiguration22X23 => "pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/configurator22X23.png";

        /// <summary>
        /// Despite the 22X23 in its name, this points at Properties21X22.png, the same file
        /// IconProperties21X22 loads.
        /// </summary>
        public static string ImageProperties22X23 => "pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/Properties21X22.png";

        /// <summary>
        /// This points at advanced-find23X23.png, the same file IconAdvancedFind23X23 loads.
        /// </summary>
        public static string ImageAdvancedFind22X23 => "pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/advanced-find23X23.png";

        /// <summary>
        /// From here on the files have no image property in this class. Their only entry point is
        /// this URI text, and each file must still be embedded in the assembly to load.
        /// </summary>
        public static string ImageVip23X12 => "pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/vip23X12.png";

        public static string ImageCiscoOne58X12 => "pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/ciscoOne58X12.png";

        public static string ImageEox23X12 => "pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/eox23X12.png";

        /// <summary>
        /// This and ImageServiceModule87X11 are plain string properties like the others. They
        /// return the same literal on every read.
        /// </summary>
        public static string ImageAlternates69X12 => "pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/alternates69X12.png";
        public static string ImageServiceModule87X11 => "pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/serviceModule87X11.png";

        public static string ImageServices52X11 => "pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/services52X11.png";

        public static string ImagePromotions69X11 => "pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/promotions69X11.png";

        public static string ImageDna26X12 => "pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/dna26X12.png";

        /// <summary>
        /// This points at summary32X36.png.
        /// </summary>
        public static string ImageSummary32X36 => "pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/summary32X36.png";

        /// <summary>
        /// The property name is kept as spelled, and it points at analytics20X18.png. The 40X36
        /// version is a separate file.
        /// </summary>
        public static string ImageAnalytlics20X18 => "pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/analytics20X18.png";

        public static string ImageAnalytics40X36 => "pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/analytics40X36.png";

        /// <summary>
        /// This is the only URI here that names a .jpg rather than a .png. It still resolves inside
        /// the Resources folder of the assembly.
        /// </summary>
        public static string ImageBomAnalyzerSummaryNotification => "pack://application:,,,/Solbetia.WpfControls.Base;component/Resources/bomAnalyzerSummaryNotification.jpg";
    }
}
