/*
 * Declares enumerations whose members name visual elements, templates, colors and sizes for each
 * control family, with no logic, shared state or required call order. No member has an explicit
 * value, so each takes its zero-based position in declaration order.
 */
namespace DevExpress.Xpf.WindowsUI.ThemeKeys {

    public enum HamburgerMenuSvgPalettes {

        SvgPaletteInMenu,

        SvgPaletteInSubMenu,
    }

    /// <summary>
    /// Members are numbered 0 through 10, so Padding is 0 and MenuFlyoutSeparatorForeground is 10.
    /// Inserting a member above an existing one shifts that member's integer value, which matters
    /// wherever values are stored or compared as numbers.
    /// </summary>
    public enum MenuFlyoutElements {

        Padding,

        FontSize,

        Background,

        SelectedBackground,

        Foreground,

        SelectedForeground,

        PressedForeground,

        SelectionPadding,

        PressedBackground,

        MenuFlyoutSeparatorTemplate,

        MenuFlyoutSeparatorForeground,
    }

    /// <summary>
    /// Background here is 0, the same integer as Background in the other enums. Only the enum type
    /// keeps the two apart.
    /// </summary>
    public enum MessageBoxElements {

        Background,

        WindowBackground,
    }

    public enum NavigationBarElements {

        Background,

        ItemTemplate,

        ButtonTemplate,

        ItemHoverForegroundColor,

        ItemSelectedForegroundColor,

        CustomizationButtonContentTemplate,

        CustomizationArrowControlTemplate,

        CustomizationSeparatorControlTemplate,

        CustomizationFormFloatSize,

        CustomizationFormMinWidth,

        CustomizationFormMinHeight,
    }

    /// <summary>
    /// ItemsPanel is declared after ItemTemplateSelector, not beside ItemsPanelHorizontal and
    /// ItemsPanelVertical, so its value is 7.
    /// </summary>
    public enum PageViewElements {

        Background,

        Foreground,

        Template,

        ItemTemplate,

        ItemsPanelHorizontal,

        ItemsPanelVertical,

        ItemTemplateSelector,

        ItemsPanel,

        TemplateLeft,

        TemplateRight,

        TemplateBottom,

        HeaderMargin,

        HeaderButtonTemplate,
    }

    public enum SlideViewElements {

        Background,

        Template,

        ItemTemplate,

        ItemHeaderTemplate,

        InteractiveHeader,
    }

    /// <summary>
    /// The fourteen members run from 0 to 13, with TileNavButtonDropDownButtonMargin last.
    /// </summary>
    public enum TileNavPaneElements {

        TileNavButtonTemplate,

        TileSelectorItemTemplate,

        TileBarArrowTemplate,

        TileButtonControlTemplate,

        TileNavButtonSeparatorTemplate,

        TileNavPaneBackground,

        TileNavPaneFlyoutBackground,

        TileSelectorItemBackground,

        TileSelectorItemSelection,

        TileSelectorItemForeground,

        TileNavButtonForegroundColor,

        TileNavButtonForeground,

        TileSelectorItemForegroundColor,

        TileNavButtonDropDownButtonMargin,
    }

    /// <summary>
    /// The eleven members run from 0 (BackButtonTemplate) to 10 (PopupWindowTemplate).
    /// </summary>
    public enum WindowsUIElements {

        BackButtonTemplate,

        ForwardButtonTemplate,

        FlipViewTemplate,

        FlipViewItemTemplate,

        FadingButtonTemplate,

        DXFrameTemplate,

        PageAdornerControlTemplate,

        NavigationErrorPageTemplate,

        FlyoutCommandButtonTemplate,

        ScrollableControlButtonTemplate,

        PopupWindowTemplate,
    }
}
