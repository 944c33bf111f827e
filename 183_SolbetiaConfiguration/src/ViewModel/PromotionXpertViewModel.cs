/*
 * Exposes one PromotionXpert canvas setting to the options window. IsEnabledPromXOnCanvas reads
 * and writes a PromotionXpertModel created in the constructor. LoadCore loads the model and then
 * raises a notification for every public property, and ApprovalExecute saves through the model and
 * returns its result.
 */
using Solbetia.Configuration.Models;
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Solbetia.Configuration.ViewModel
{
    public class PromotionXpertViewModel : OptionControlBaseViewModel
    {
        private PromotionXpertModel _model;
        /// <summary>
        /// The tab icon and the section icon use the same IconsResource entry.
        /// </summary>
        public override String MainTitleImagePath { get { return System.IO.Path.Combine(@"db\Icons\Options Window Icons", IconsResource.Partner_Central); } }
        public override String TabDescription { get { return "PromotionXpert is a tool that enables the network designer to drive more profitability with automated vendor certification and incentive reward tracking, monitoring, and management."; } }

        public string PromotionXpertImagePath { get { return System.IO.Path.Combine(@"db\Icons\Options Window Icons", IconsResource.Partner_Central); } }

        public bool IsEnabledPromXOnCanvas
        {
            get { return _model.IsEnabledPromXOnCanvas; }
            set
            {
                _model.IsEnabledPromXOnCanvas = value;
                RaisePropertyChanged(() => IsEnabledPromXOnCanvas);
            }
        }
        public PromotionXpertViewModel()
        {
            _model = new PromotionXpertModel();
        }
        protected override void LoadCore()
        {
            _model.Load();
            // Each public property is re-announced by name after loading so bindings read the
            // loaded value.
            foreach (PropertyInfo p in typeof(PromotionXpertViewModel).GetProperties())
            {
                RaisePropertyChanged(p.Name);
            }
        }
        public override bool ApprovalExecute()
        {
            // Returns the model's save result unchanged.
            return _model.Save();
        }

        public override void HelpExecute()
        {
            DaldeTix.HelpManager.RunHelp("PromotionXpert");
        }
    }
}
