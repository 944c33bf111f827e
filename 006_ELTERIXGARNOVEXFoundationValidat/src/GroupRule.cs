/*
 * Checks that a group of categories is present together, each category with its own wanted amount.
 * SetAndValidateParamters splits the single parameter on Constants.Seperator.
 * InitializeRuleInstance turns each piece into a Member. SatisfyRuleInternal adds each matching
 * device's quantity to that member's Counted and queues the device for removal. GetErrorData
 * compares each count with its wanted amount and returns an error only when the group is partly
 * satisfied. EvaluateOption accepts every option.
 */
using System;
using System.Collections.Generic;
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    internal class GroupRule : ValidationRule, IValidationRule
    {
        private const int GroupIndex = 0;

        private List<Member> Group { get;  set; }


        public GroupRule()
        {
            MinParameters = 1;
            MaxParameters = 1;
        }


        protected sealed override bool SetAndValidateParamters(ValidationInputData input)
        {
            if (!base.SetAndValidateParamters(input))
                return false;

            // Replaces the parameter array with the group entries, so InitializeRuleInstance sees
            // one member per element; fewer than two entries fail validation.
            input.Parameters = input.Parameters[GroupIndex].Split(Constants.Seperator);
            if (input.Parameters.Length < 2)
                return false;
          
            return true;
        }


        public sealed override bool InitializeRuleInstance(ValidationInputData input)
        {
            if (!base.InitializeRuleInstance(input))
                return false;

            var splitted = input.Parameters;
            Group = new List<Member>();
            var internalSplitted = new string[splitted.Length];
            for (var i = 0; i < splitted.Length; i++)
            {
                var amount = 1;
                // Each entry is either a category or category$amount. For "A$2-B", A wants 2 and B
                // wants 1. An amount that does not parse becomes 0, because int.TryParse writes 0
                // on failure. An entry with more than one '$' keeps the default of 1.
                internalSplitted = splitted[i].Split('$');
                if (internalSplitted.Length == 2)
                    int.TryParse(internalSplitted[1], out amount);

                Group.Add(new Member());
                Group[i] = Member.CreateFriend(internalSplitted[0], amount);
            }

            return true;
        }


        protected sealed override void SatisfyRuleInternal(ValidateableSKU device, int level)
        {
            foreach (var category in device.AllCategories)
            {
                for (var i = 0; i < Group.Count; i++)
                {
                    var member = Group[i];
                    if (member.Category != category)
                        continue;

                    member.Counted += int.Parse(device.Quantity.ToString());

                    // Member is a struct, so the list indexer returns a copy; the increased count
                    // survives only because the copy is written back.
                    Group[i] = member;
                    
                    ErrorData.AddPhysicalComponentToRemoveList(device);
                }
            }
        }


        public ValidationRuleErrorData GetErrorData()
        {
            var satisfied = 0;

            var physicalComponents = new Dictionary<ValidateableSKU, int>();
            foreach (var member in Group)
            {
                if (member.Counted >= member.WantedAmount)
                {
                    satisfied++;
                    continue;
                }

                // After each unsatisfied member's call, the entries in ErrorData.AddComponents are
                // gathered into physicalComponents, which replaces AddComponents once all members
                // are visited.
                ErrorData.SetOptionalComponents(member.Category, 1);
                foreach (var component in ErrorData.AddComponents)
                    physicalComponents.Add(component.Key, component.Value);
            }

            // Returns null when no member is satisfied and also when every member is. With
            // A$1-B$1, one A and no B, satisfied is 1 of 2, so an error suggesting B is returned.
            if (satisfied == 0)
                return null;

            ErrorData.AddComponents = physicalComponents;

            if (satisfied >= Group.Count)
                return null;

            return ErrorData;
        }


        public bool EvaluateOption(Option option)
        {
            return true;
        }

        private struct Member
        {
            public string Category { get; set; }

            public int WantedAmount { get; set; }

            public int Counted { get; set; }


            public static Member CreateFriend(string category, int wantedamount)
            {
                return new Member { Category = category, WantedAmount = wantedamount, Counted = 0 };
            }
        }
    }
}
