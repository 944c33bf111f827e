/*
 * Backs the UsageXpert settings page, where the participation flag, the anonymity flag and the
 * read-only IsForce flag all read an UsageXpertModel created in the constructor. LoadCore loads
 * the model and then re-announces every public property. ApprovalExecute saves through the model
 * and returns its result.
 */
using Solbetia.Configuration.Models;
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Solbetia.Configuration.ViewModel
{
    public class UsageXpertViewModel : OptionControlBaseViewModel
    {
        private UsageXpertModel _model;
        public override String MainTitleImagePath { get { return System.IO.Path.Combine(@"db\Icons\Options Window Icons", IconsResource.Account_settings); } }
        public override String TabDescription { get { return "General settings for UsageXpert"; } }

        public string ImprovementProgramImagePath { get { return System.IO.Path.Combine(@"db\Icons\Options Window Icons", IconsResource.Social_network); } }

        public bool ParticipateImprovementProgram
        {
            get { return _model.ParticipateImprovementProgram; }
            set
            {
                _model.ParticipateImprovementProgram = value;
                RaisePropertyChanged(() => ParticipateImprovementProgram);
                // SendDataAnonimously is re-announced too, so its binding re-reads the model
                // whenever participation changes.
                RaisePropertyChanged(() => SendDataAnonimously);
            }
        }

        public bool SendDataAnonimously
        {
            get { return _model.SendDataAnonimously; }
            set
            {
                _model.SendDataAnonimously = value;
                RaisePropertyChanged(() => SendDataAnonimously);
            }
        }

        /// <summary>
        /// Read-only with no setter, so its bound value refreshes only through the sweep in
        /// LoadCore.
        /// </summary>
        public bool IsForce { get { return _model.IsForce; } }

        public UsageXpertViewModel()
        {
            _model = new UsageXpertModel();
        }
        protected override void LoadCore()
        {
            _model.Load();
            // The sweep runs after the model loads, so every binding reads the loaded flags.
            foreach (PropertyInfo p in typeof(UsageXpertViewModel).GetProperties())
            {
                RaisePropertyChanged(p.Name);
            }
        }
        public override bool ApprovalExecute()
        {
            return _model.Save();
        }

        public override void HelpExecute()
        {
            // Opens help on the topic string "Usage Xpert".
            DaldeTix.HelpManager.RunHelp("Usage Xpert");
        }
    }
}
