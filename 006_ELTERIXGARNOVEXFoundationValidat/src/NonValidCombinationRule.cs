/*
 * Forbids more than one category from a set of mutually exclusive categories. The first parameter
 * lists the categories joined by Constants.Seperator, and an optional second parameter ShowSKU
 * turns on AddComponentsToWording. SatisfyRuleInternal marks each listed category seen on a device
 * and queues that device for removal. GetErrorData reports when two or more categories are marked.
 * EvaluateOption repeats the check on a copy of the marks as if the option were added, leaving the
 * rule's own marks unchanged.
 */
using System.Collections.Generic;
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class NonValidCombinationRule : ValidationRule, IValidationRule
    {
        private const int EnemiesIndex = 0;
        private const int ShowSKUIndex = 1;
        
        /// <summary>
        /// Taken from the input in CreateErrorData; when set, EvaluateOption accepts every option.
        /// </summary>
        private bool isInformational;

        private Dictionary<string, bool> Enemies { get; set; }
        private bool ShowSKUList { get; set; }


        public NonValidCombinationRule()
        {
            MinParameters = 1;
            MaxParameters = 2;

            ShowSKUList = false;
        }


        protected sealed override void CreateErrorData(ValidationInputData input)
        {
            base.CreateErrorData(input);
            isInformational = input.IsInformation;
        }
        
        protected sealed override bool SetAndValidateParamters(ValidationInputData input)
        {
            if (!base.SetAndValidateParamters(input))
                return false;

            // ShowSKU is matched exactly and read before Parameters is replaced by the split list,
            // which no longer holds the second parameter.
            if (input.Parameters.Length == 2 && input.Parameters[ShowSKUIndex] == "ShowSKU")
                ShowSKUList = true;

            input.Parameters = input.Parameters[EnemiesIndex].Split(Constants.Seperator);
            // A single category cannot conflict with anything, so fewer than two entries fail
            // validation.
            if (input.Parameters.Length < 2)
                return false;

            return true;
        }


        public sealed override bool InitializeRuleInstance(ValidationInputData input)
        {
            if (!base.InitializeRuleInstance(input))
                return false;

            Enemies = new Dictionary<string, bool>(input.Parameters.Length);
            // Duplicate names collapse into one key, so "A-A" gives one entry and can never fail.
            foreach (var enemity in input.Parameters)
                Enemies[enemity] = false;

            ErrorData.AddComponentsToWording = ShowSKUList;
            
            return true;
        }


        protected sealed override void SatisfyRuleInternal(ValidateableSKU device, int level)
        {
            foreach (var category in device.AllCategories)
            {
                bool dummy;
                if (Enemies.TryGetValue(category, out dummy))
                {
                    Enemies[category] = true;
                    ErrorData.AddPhysicalComponentToRemoveList(device);
                }
            }
        }


        public ValidationRuleErrorData GetErrorData()
        {
            int counter = 0;
            foreach (var value in Enemies.Values)
            {
                if(value)
                    counter++;
            }

            // Counts distinct marked categories, so one device carrying two listed categories is
            // enough to fail.
            if(counter <= 1)
                return null;
            
            ErrorData.SetRemoveComponentsQuantity(0, "", true);
            return ErrorData;
        }


        public bool EvaluateOption(Option option)
        {
            if (isInformational == true) return true;

            var device = option.OptionalDevice;
            if (device == null)
                return false;

            var dummyOption = new ValidateableSKU(device);

            var dummyEnemies = new Dictionary<string, bool>();
            foreach (var enemy in Enemies)
            {
                dummyEnemies.Add(enemy.Key, enemy.Value);
            }
            
            var relevant = false;
            foreach (var category in dummyOption.AllCategories)
            {
                bool dummy;
                if (dummyEnemies.TryGetValue(category, out dummy))
                {
                    relevant = true;
                    dummyEnemies[category] = true;
                }
            }

            // Options in none of the listed categories are accepted unchanged.
            if(!relevant)
                return true;

            int counter = 0;
            foreach (var value in dummyEnemies.Values)
            {
                if (value)
                    counter++;
            }

            var isOnlyOne = counter <= 1;

            // IsValid is only ever lowered here, so a rejection by an earlier rule is kept.
            if (option.IsValid)
                option.IsValid = isOnlyOne;

            if (!isOnlyOne)
            {
                option.AddFailedRuleDescriptor(GetType().Name);
                if (ErrorData != null && ErrorData.Wording != null)
                {
                    option.AddError(ErrorData.Wording);
                }
            }
            
            return true;
        }
    }
}
