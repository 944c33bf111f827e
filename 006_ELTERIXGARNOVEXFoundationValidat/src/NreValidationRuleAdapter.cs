/*
 * Connects the validation rules manager to the NreAPI Rule base. Evaluate passes this device,
 * Expand and HandledIndex to ValidationRulesManager.ValidateDevice. It then forwards each returned
 * error's suggested additions and removals to the base lists and joins the distinct wordings into
 * the rule title. CheckOptions hands the option list to the same manager. Subclasses only choose
 * HandledIndex, which defaults to 1; Expand defaults to false.
 */
namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using NreAPI;

    public abstract class NreValidationRuleAdapter : Rule
    {
        private IValidationRulesManager ValidationRulesManager { get; set; }

        private int _handledIndex;

        public NreValidationRuleAdapter()
        {
            ValidationRulesManager = new ValidationRulesManager();
            RulesMessages = new StringBuilder();

            HandledIndex = 1;
            Expand = false;
        }

        protected int HandledIndex
        {
            get { return this._handledIndex; }
            set { this._handledIndex = value; }
        }

        private bool _expand;

        protected bool Expand
        {
            get { return this._expand; }
            set { this._expand = value; }
        }


        public sealed override int Evaluate()
        {
            var errorData = ValidationRulesManager.ValidateDevice(ThisDevice.AsValidateableSKU(), Expand, HandledIndex);
            // Returns 1 for no problem. It returns -1 only when at least one wording was
            // collected, but additions and removals are forwarded either way.
            if(errorData == null || errorData.Count == 0)
                return 1;
            foreach (var sum in errorData)
            {
                AppendToAddList(sum.AttachDevice, sum.AddComponents);
                AppendToRemoveList(sum.RemoveComponents);
                
                AddMessage(sum.Wording);
            }

            if (RulesMessages.Length == 0)
                return 1;

            // The collected wording becomes the rule title only when not expanding.
            if (!Expand)
                SetRuleTitle(RulesMessages.ToString());

            return -1;
        }

        private StringBuilder _rulesMessages;
        private StringBuilder RulesMessages
        {
            get { return _rulesMessages; }
            set { _rulesMessages = value; }
        }

        private void AddMessage(string message)
        {
            // Messages are joined with no separator, and a message is skipped when its text is
            // already contained; "Add fan" after "Add fan tray" is dropped.
            if (message == null || RulesMessages.ToString().Contains(message))
                return;
            this.RulesMessages.Append(message);
        }

        private void AppendToAddList(ValidateableSKU ruledDevice, Dictionary<ValidateableSKU, int> optionalComponents)
        {
            if (optionalComponents.Count == 0)
                return;

            foreach (var component in optionalComponents.Keys)
                AppendToAddList(ruledDevice.TheDevice, component.TheDevice, optionalComponents[component]);
        }

        private void AppendToRemoveList(Dictionary<ValidateableSKU, int> components)
        {
            if (components.Count == 0)
                return;

            foreach (var component in components.Keys)
                if (component != null && !component.IsFixed)
                    AppendToRemoveList(component.TheDevice, components[component]);
        }

        public sealed override bool CheckOptions(List<Option> options)
        {
            return ValidationRulesManager.CheckOptions(ThisDevice.AsValidateableSKU(), CurrentDevice.AsValidateableSKU(), options);
        }

        public sealed override bool IsVreRule()
        {
            return true;
        }
    }
}
