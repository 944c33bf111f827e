/*
 * Defines a family of buttons that finish building their look in a one-shot Loaded handler instead
 * of the constructor, so values set by subclass constructors or markup are in place first. Plain
 * text buttons get a fixed height of 23. Icon buttons wrap an image and the current Content into a
 * horizontal panel. Icon-only buttons get a style whose template is a single image, switched to a
 * hover image by a mouse-over trigger. Concrete classes only choose an image resource and a
 * localized caption, and most constructors skip this work inside the designer.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Solbetia.WpfControls.Base.Resources;
using Solbetia.WpfControls.Base.Utils;

namespace Solbetia.WpfControls.Base.Controls
{
    /// <summary>
    /// Common base for text and icon buttons; TextField is filled in only by ElterixIconButton when
    /// it builds its panel.
    /// </summary>
    public abstract class ElterixButtonBase : Button
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        protected ElterixButtonBase()
        {
            // In the designer no Loaded handler is attached, so the fixed height is not applied at
            // design time.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            Loaded += ElterixButton_Loaded;
        }

        /// <summary>
        /// Obtiene o establece el valor.
        /// </summary>
        protected ElterixTextBlock TextField { get; set; }

        /// <summary>
        /// Loaded runs after constructors and XAML have set values, so this local value of 23
        /// replaces any Height given in markup.
        /// </summary>
        protected void ElterixButton_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing makes this a one-time step; Loaded can fire again when the element is
            // removed and re-added to the visual tree.
            Loaded -= ElterixButton_Loaded;

            Height = 23;
        }
    }

    /// <summary>
    /// Icon-plus-text button: subclasses set ImageSource, and usually Content, in their
    /// constructors; on load these become a StackPanel holding a 16x16 image and a text block.
    /// </summary>
    public abstract class ElterixIconButton : ElterixButtonBase
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        protected ElterixIconButton()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            // This handler is added after the base constructor's, so on load both the height of 23
            // and the icon layout are applied.
            Loaded += ElterixIconButton_Loaded;
        }

        /// <summary>
        /// Obtiene o establece el valor.
        /// </summary>
        protected Image Icon { get; set; }

        /// <summary>
        /// Obtiene o establece el valor.
        /// </summary>
        protected StackPanel Panel { get; set; }

        /// <summary>
        /// Obtiene o establece el valor.
        /// </summary>
        protected ImageSource ImageSource { get; set; }

        /// <summary>
        /// ImageSource and Content are read only at load time, so values set before loading are
        /// used, while later changes to ImageSource have no effect on the shown icon.
        /// </summary>
        protected void ElterixIconButton_Loaded(object sender, RoutedEventArgs e)
        {
            // This must stay one-shot: on a second load Content would already be the StackPanel,
            // and its ToString text would become the caption.
            Loaded -= ElterixIconButton_Loaded;

            var icon = new Image()
            {
                Source = ImageSource,
                Width = 16,
                Height = 16,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Center
            };

            // Content is reduced to its string form, so a non-string Content keeps only its
            // ToString text and null gives an empty caption; for example ElterixSaveButton's
            // Resource.IDS_SAVE_NAME becomes this text.
            TextField = new ElterixTextBlock()
            {
                Text = Content == null ? string.Empty : Content.ToString(),
                Margin = new Thickness(5, 0, 0, 0),
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Center
            };


            // The panel stacks the icon and the caption left to right; the 5-unit left margin on
            // the text separates them.
            Panel = new StackPanel { Orientation = Orientation.Horizontal };
            Panel.Children.Clear();
            Panel.Children.Add(icon);
            Panel.Children.Add(TextField);

            // After this, Content is the StackPanel rather than the caption, so code that needs
            // the caption text should read TextField.Text.
            Content = Panel;
        }
    }

    /// <summary>
    /// Icon-only button whose whole template is one image, swapped for a hover image while the
    /// mouse is over it. It derives from Button, not ElterixButtonBase, so the fixed height of 23 does
    /// not apply.
    /// </summary>
    public abstract class ElterixIconNoTextButton : Button
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        protected ElterixIconNoTextButton()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            Loaded += ElterixIconNoTextButton_Loaded;
        }

        /// <summary>
        /// Width and Height are set before the design-mode check, so the fixed size also shows in
        /// the designer; for example ElterixXButton passes 14 and 14.
        /// </summary>
        protected ElterixIconNoTextButton(int width, int height)
        {
            Width = width;
            Height = height;

            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            Loaded += ElterixIconNoTextButton_Loaded;
        }

        /// <summary>
        /// Obtiene o establece el valor.
        /// </summary>
        protected BitmapImage BitmapImage { get; set; }

        /// <summary>
        /// Obtiene o establece el valor.
        /// </summary>
        protected BitmapImage BitmapImageMouseOver { get; set; }

        /// <summary>
        /// This flag is read when the style is built on load, so a subclass must set it in its
        /// constructor; when true the style clears the border thickness and brush.
        /// </summary>
        protected bool IsElterixTransparent { get; set; }

        /// <summary>
        /// Builds two ControlTemplates, each consisting of one Image, and a Style whose IsMouseOver
        /// trigger swaps the normal template for the hover one; since the image is the whole visual
        /// tree, Content is never shown.
        /// </summary>
        protected void ElterixIconNoTextButton_Loaded(object sender, RoutedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            Loaded -= ElterixIconNoTextButton_Loaded;

            // The ElterixImageBase objects are only used to read back Source and
            // SnapsToDevicePixels; the images actually shown are new ones created from the
            // factories.
            var icon = new ElterixImageBase(BitmapImage);
            var iconOver = new ElterixImageBase(BitmapImageMouseOver);

            // The template targets the abstract base type, so the same construction works for
            // every icon-only subclass.
            var template = new ControlTemplate(typeof(ElterixIconNoTextButton));
            var fe = new FrameworkElementFactory(typeof(Image));

            fe.SetValue(Image.SourceProperty, icon.Source);
            fe.SetValue(Image.SnapsToDevicePixelsProperty, icon.SnapsToDevicePixels);
            // Layout rounding together with pixel snapping keeps the bitmap aligned to whole
            // device pixels so small icons stay sharp.
            fe.SetValue(UseLayoutRoundingProperty, true);
            template.VisualTree = fe;


            var templateHover = new ControlTemplate(typeof(ElterixIconNoTextButton));
            var feHover = new FrameworkElementFactory(typeof(Image));

            feHover.SetValue(Image.SourceProperty, iconOver.Source);
            feHover.SetValue(Image.SnapsToDevicePixelsProperty, iconOver.SnapsToDevicePixels);
            feHover.SetValue(UseLayoutRoundingProperty, true);

            templateHover.VisualTree = feHover;


            var style = new Style(typeof(ElterixIconNoTextButton));
            style.Setters.Add(new Setter(HorizontalAlignmentProperty, HorizontalAlignment.Center));
            style.Setters.Add(new Setter(VerticalAlignmentProperty, VerticalAlignment.Center));

            if (IsElterixTransparent)
            {
                style.Setters.Add(new Setter(BorderThicknessProperty, new Thickness(0)));
                style.Setters.Add(new Setter(BorderBrushProperty, Brushes.Transparent));
            }

            style.Setters.Add(new Setter
            {
                Property = TemplateProperty,
                Value = template
            });

            // The trigger replaces the entire template, not just the image source, so entering and
            // leaving the button re-applies the other template.
            var trigger = new Trigger { Property = IsMouseOverProperty, Value = true };
            trigger.Setters.Add(new Setter
            {
                Property = TemplateProperty,
                Value = templateHover
            });

            style.Triggers.Add(trigger);

            // Assigning Style as a local value replaces any style given in markup or by an
            // implicit style for this type.
            Style = style;
        }
    }

    /// <summary>
    /// Text-only button; its only behaviour is the height of 23 applied on load by the base class.
    /// </summary>
    public class ElterixButton : ElterixButtonBase
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ElterixButton()
        {
        }
    }

    public class ElterixAddButton : ElterixIconButton
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ElterixAddButton()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            // No caption is set here, so the text beside the icon is whatever Content the user
            // assigns, or empty.
            ImageSource = ResourceUtils.Instance.IconAdd;
        }
    }

    public class ElterixAdd2Button : ElterixIconButton
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ElterixAdd2Button()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            ImageSource = ResourceUtils.Instance.IconAdd2;
        }
    }

    public class ElterixDeleteButton : ElterixIconButton
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ElterixDeleteButton()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            ImageSource = ResourceUtils.Instance.IconDelete;
        }
    }

    public class ElterixSearchButton : ElterixIconButton
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ElterixSearchButton()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            ImageSource = ResourceUtils.Instance.IconSearch;
            // This is only a default caption; Content set later in markup overrides it before
            // Loaded builds the panel.
            Content = Resource.IDS_SEARCH_NAME;
        }
    }

    public class ElterixSaveButton : ElterixIconButton
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ElterixSaveButton()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            ImageSource = ResourceUtils.Instance.IconSave;
            Content = Resource.IDS_SAVE_NAME;
        }
    }

    public class ElterixDownloadButton : ElterixIconButton
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ElterixDownloadButton()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            ImageSource = ResourceUtils.Instance.IconDownload;
        }
    }

    public class ElterixAssignButton : ElterixIconButton
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ElterixAssignButton()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            ImageSource = ResourceUtils.Instance.IconAssign;
        }
    }

    public class ElterixRefreshButton : ElterixIconButton
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ElterixRefreshButton()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            ImageSource = ResourceUtils.Instance.IconRefresh;
            Content = Resource.IDS_REFRESH_NAME;
        }
    }

    public class ElterixSwitchAlternateButton : ElterixIconButton
    {
        /// <summary>
        /// Text and background brushes are parsed from hex colour strings once per instance; the
        /// background string is white.
        /// </summary>
        private readonly SolidColorBrush ForeGroundColor = (SolidColorBrush) new BrushConverter().ConvertFrom("#117899");
        private readonly SolidColorBrush BackgroundColor = (SolidColorBrush) new BrushConverter().ConvertFrom("#ffffff");
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ElterixSwitchAlternateButton()
        {
            // This constructor has no design-mode check, so the icon resource and caption are also
            // read in the designer.
            ImageSource = ResourceUtils.Instance.IconSwitchAlternate;
            Content = Resource.IDS_SWITCH_ALTERNATE_NAME;
            // Foreground and Background are set as local values; the TextBlock created on load
            // inherits Foreground through the element tree.
            Foreground = ForeGroundColor;
            Background = BackgroundColor;
        }
    }

    /// <summary>
    /// Text-only button with a localized caption, so it keeps the height of 23 from
    /// ElterixButtonBase.
    /// </summary>
    public class ElterixCloseButton : ElterixButton
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ElterixCloseButton()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            Content = Resource.IDS_CLOSE_NAME;
        }
    }

    public class ElterixApplyButton : ElterixButton
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ElterixApplyButton()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            Content = Resource.IDS_APPLY_NAME;
        }
    }

    public class ElterixOkButton : ElterixButton
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ElterixOkButton()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            Content = Resource.IDS_OK_NAME;
        }
    }

    public class ElterixCancelButton : ElterixButton
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ElterixCancelButton()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            Content = Resource.IDS_CANCEL_NAME;
        }
    }

    public class ElterixShareButton : ElterixIconButton
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ElterixShareButton()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            ImageSource = ResourceUtils.Instance.IconShared;
            Content = Resource.IDS_SHARE_NAME;
        }
    }

    public class ElterixButtonArrowLeft : ElterixIconButton
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ElterixButtonArrowLeft()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            ImageSource = ResourceUtils.Instance.IconArrowLeft;
        }
    }

    public class ElterixButtonArrowRight : ElterixIconButton
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ElterixButtonArrowRight()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            ImageSource = ResourceUtils.Instance.IconArrowRight;
        }
    }

    public class ElterixImportButton : ElterixIconButton
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ElterixImportButton()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            ImageSource = ResourceUtils.Instance.IconImport;
                        // Import is one of the icon buttons that provides both an icon and a
                        // default caption.
                        Content = Resource.IDS_IMPORT_NAME;
        }
    }

    /// <summary>
    /// Transparent 14x14 icon-only button whose normal and hover bitmaps are wired into the style
    /// built on load.
    /// </summary>
    public class ElterixXButton : ElterixIconNoTextButton
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ElterixXButton()
            : base(14, 14)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            // These bitmaps come from static members of ResourceUtils, not from
            // ResourceUtils.Instance as the icon-and-text buttons use.
            BitmapImage = ResourceUtils.IconXClose14X14;
            BitmapImageMouseOver = ResourceUtils.IconXCloseHover14X14;
            // Set before Loaded fires, so the generated style removes the border for this button.
            IsElterixTransparent = true;
        }
    }

    public class ElterixError18X18Button : ElterixIconNoTextButton
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ElterixError18X18Button()
            : base(18, 18)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            // The normal and hover states use two distinct bitmap resources, and the button size
            // stays at 18x18 from the base constructor.
            BitmapImage = ResourceUtils.IconError18X18;
            BitmapImageMouseOver = ResourceUtils.IconErrorHover20X20;
            IsElterixTransparent = true;
        }
    }

    public class ElterixError36X36Button : ElterixIconNoTextButton
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ElterixError36X36Button()
            : base(36, 36)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            BitmapImage = ResourceUtils.IconError36X36;
            BitmapImageMouseOver = ResourceUtils.IconErrorHover40X40;
            IsElterixTransparent = true;
        }
    }

    public class ElterixError54X54Button : ElterixIconNoTextButton
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ElterixError54X54Button()
            : base(54, 54)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            BitmapImage = ResourceUtils.IconError54X54;
            BitmapImageMouseOver = ResourceUtils.IconErrorHover60X60;
            IsElterixTransparent = true;
        }
    }

    /// <summary>
    /// Transparent 20x20 icon-only button built the same way as the error buttons, with its own
    /// normal and hover bitmaps.
    /// </summary>
    public class ElterixFixed20X20Button : ElterixIconNoTextButton
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ElterixFixed20X20Button()
            : base(20,20)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            BitmapImage = ResourceUtils.IconFixed20X20;
            BitmapImageMouseOver = ResourceUtils.IconFixedHover20X20;
            IsElterixTransparent = true;
        }
    }

}
