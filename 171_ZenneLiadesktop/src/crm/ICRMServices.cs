/*
 * Declares the contract for CRM operations on the desktop, each returning true on success.
 * Init(Context) has to be called before the others. Every parameter except Init's context and
 * Link's object type name is optional with a null default, so a caller can pass nothing and let
 * the implementation fill in defaults. The last parameter of each operation accepts a ready action
 * or synchronizer that replaces the one the implementation would build.
 */
namespace ZenneLia.desktop.crm
{
    using ZenneLia.desktop.classes;
    using ZenneLia.desktop.crm.classes;
    using ZenneLia.desktop.crm.interfaces;
    using ZenneLia.desktop.interfaces;

    using SolreTo.interfaces.crm;

    using RenveRix.common;
    using RenveRix.common.xml;
    using static RenveRix.common.Consts.Delegates;

    /// <summary>
    /// Abstract class rather than interface, so implementations override each abstract member, as
    /// CRMServices does.
    /// </summary>
    public abstract class ICRMServices
    {
        public abstract bool Init(Context ctx);
        public abstract bool Login(ICRMConnector connector = null, Context context = null,
            ICommonGui commonGui = null, ICRMLoginGui loginGui = null, 
            ICRMLoginXml loginXml = null, string loginXmlPath = null,
            ICRMLoginAction loginActionDependecy = null);

        public abstract bool ShowDetails(Context context = null, CRMXml.BaseObject baseObject = null,
            ICRMProjectLinkAttributes crmProjectLinkAttributes = null,
            ICRMProjectAttributesGui crmProjectAttributesGui = null,
            ICRMShowDetailsAction showDetailsDependency = null);

        public abstract bool Detach(ICRMConnector connector = null, Context context = null, ICRMDetachGui detachGui = null,
            ICommonGui commonGui = null, ICRMLoginAction loginClientObject = null, CRMXml.BaseObject baseObject = null,
            ICRMDetachAction detachActionDependency = null);

        /// <summary>
        /// objectTypeName is the only required argument and is handed unchanged to the link action.
        /// </summary>
        public abstract bool Link(string objectTypeName, ICRMConnector connector = null, Context context = null,
            ICRMLinkGui linkGui = null, ICommonGui commonGui = null, ICRMLoginAction loginClientObject = null,
            string crmSystemName = null,
            ICRMLinkAction linkActionDependency = null
        );

        public abstract bool Synchronize(ICRMConnector connector = null, Context context = null,
            ICRMLoginAction loginAction = null, ISynchronizerLogic synchronizerLogic = null, 
            IUploadFilesGui uploadFilesGui = null, IUploadProgressGui uploadProgressGui = null, ICommonGui commonGui = null,
            string systemName = null, 
            CancelSyncDelegate cancelSynchDelegate = null, 
            IConnectorsSynchronizer connSynchDependency = null);

        public abstract bool Customize(ICRMConnector connector = null, Context context = null,
            ICRMServices crmServices = null, ICRMLoginAction loginAction = null,
            ICRMSettingsAction settingsActionDependency = null);
    }
}
