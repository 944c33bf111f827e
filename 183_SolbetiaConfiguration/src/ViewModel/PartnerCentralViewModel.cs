/*
 * An options tab with no settings: loading does nothing, approval always succeeds, and help opens
 * the "Usage Xpert" topic. It only supplies a title image and a description.
 */
using System.IO;

namespace Solbetia.Configuration.ViewModel
{
    public class PartnerCentralViewModel : OptionControlBaseViewModel
    {
        public override string MainTitleImagePath => Path.Combine("db\\Icons\\Options Window Icons", IconsResource.Partner_Central);

        public override string TabDescription => "ChannelXpert Updates";

        protected override void LoadCore()
        {            
        }
        public override bool ApprovalExecute()
        {
            return true;
        }

        public override void HelpExecute()
        {            
            DaldeTix.HelpManager.RunHelp(@"Usage Xpert");
        }
    }
}
