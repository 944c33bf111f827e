namespace ElterixGuiFramework
{
    using System.Drawing;

    using ElterixAPI;

    /// <summary>
    /// Handlers receive the field in the event arguments and can set Failed to report an error back
    /// to the host.
    /// </summary>
    public delegate void FormInitEventHandler(object sender, GarnovexControlHostEventArgs e);
    public delegate void FormExitEventHandler(object sender, GarnovexControlHostEventArgs e);
    public delegate void ValidateFieldEventHandler(object sender, GarnovexControlHostEventArgs e);
    public delegate void FormRefreshedEventHandler(object sender, GarnovexControlHostEventArgs e);

    /// <summary>
    /// The read-only events take only the arguments, without a sender.
    /// </summary>
    public delegate void OnBeforeSetGARNOVEXAsReadOnlyEventHandler(GarnovexControlSetReadOnlyEventArgs e);
    public delegate void OnAfterSetGARNOVEXAsReadOnlyEventHandler(GarnovexControlSetReadOnlyEventArgs e);

    /// <summary>Interface for all eGARNOVEX User Control "Host" objects.</summary>
    /// <remarks>When a UserControl is hosted on eGARNOVEX, all of the functionality is routed through one of these interfaces. The object may not always exist, in which case
    /// a method understands how to deal with a non existent object.</remarks>
    public interface IGarnovexControlHost
    {
        /// <summary>
        /// Host members are routed through this interface; a hosted control gets the host in
        /// InitializeControl.
        /// </summary>
        bool IsReadOnlyMode { get; }

        bool StartChangeLogging();

        bool StopChangeLogging();

        /// <summary>This event is fired when the method SetPSOasReadOnly() has been called.</summary>
        event OnBeforeSetGARNOVEXAsReadOnlyEventHandler OnBeforeSetGARNOVEXAsReadOnly;

        /// <summary>This event is fired when the method SetPSOasReadOnly() has been called.</summary>
        event OnAfterSetGARNOVEXAsReadOnlyEventHandler OnAfterSetGARNOVEXAsReadOnly;

        Color BackgroundColor { get; }

        void BeginUpdate();

        void EndUpdate();

        void BeginWaitCursor();

        void EndWaitCursor();

        IDevice FieldSource { get; }

        event FormInitEventHandler OnFormInit;

        event FormExitEventHandler OnFormExit;

        event ValidateFieldEventHandler OnValidateField;

        event FormRefreshedEventHandler OnFormRefreshed;

        bool EventFieldEnter();

        void Refresh();

        void RefreshToolbar();

        void RefreshTree();

        void Repaint();
    }

    /// <summary>Interface for all control that will appear as a child form on eGARNOVEX</summary>
    public interface ICustomField
    {
        /// <summary>
        /// Gives the control its host; the bool result reports whether initialization succeeded.
        /// </summary>
        bool InitializeControl(IGarnovexControlHost host);

        void Enable(bool bEnable);

        void Hide(bool bHide);

        void OnActivate();

        void OnDeactivate();
    }
}
