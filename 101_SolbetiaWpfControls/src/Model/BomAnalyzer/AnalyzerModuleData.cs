/*
 * One module entry shown under a device: its type, name, label/value pairs and an optional
 * alternate SKU. Only the Alternates type makes the alternate switch enabled and visible. Each
 * instance gets a fresh GUID, which CompareTo uses only to tell whether two entries are the same
 * one.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Solbetia.WpfControls.Base.MVVM;
using Solbetia.WpfControls.Converters;
using Solbetia.WpfControls.Utils;

namespace Solbetia.WpfControls.Model.BomAnalyzer
{
    public class AnalyzerModuleData : ViewModelBase, IComparable
    {
        private bool _switchAlternateEnable;
        private Visibility _switchAlternateVisible;

        public AnalyzerModuleData(ModuleType moduleType, string moduleName, List<Tuple<string, string>> data = null, Tuple<long, long, string> alternateSku = null)
        {
            ModuleType = moduleType;
            ModuleName = moduleName;
            // A null list becomes an empty one, so Data is not null after construction unless
            // reassigned.
            Data = data ?? new List<Tuple<string, string>>();
            if (alternateSku != null)
                AlternateSku = alternateSku;
            SwitchAlternateEnable = ModuleType.Equals(ModuleType.Alternates);
            // Written to the field, so no notification is raised; Hidden still reserves the
            // switch's layout space.
            _switchAlternateVisible = ModuleType.Equals(ModuleType.Alternates) ? Visibility.Visible : Visibility.Hidden;

            // New for each instance, so two entries with equal content still compare as different.
            Id = Guid.NewGuid().ToString();
        }

        public string ModuleName { get; set; }
        public ModuleType ModuleType { get; set; }
        public List<Tuple<string, string>> Data { get; set; }

        public Tuple<long, long, string> AlternateSku { get; set; }

        public bool SwitchAlternateEnable
        {
            get { return _switchAlternateEnable; }
            set
            {
                if (SwitchAlternateEnable == value) return;
                _switchAlternateEnable = value;
                RaisePropertyChanged("SwitchAlternateEnable");
            }
        }

        public Visibility SwitchAlternateVisible
        {
            get { return _switchAlternateVisible; }
            set
            {
                if (SwitchAlternateVisible == value) return;
                _switchAlternateVisible = value;
                RaisePropertyChanged("SwitchAlternateVisible");
            }
        }

        protected string Id { get; set; }

        public int CompareTo(object obj)
        {
            if (obj == null)
                return 1;
            var equipmentModuleData = obj as AnalyzerModuleData;
            // Returns 0 only for an entry with the same Id and 1 otherwise, including for null or
            // another type. It never gives -1, so it marks identity rather than an order.
            return equipmentModuleData == null ? 1 : (Id.Equals(equipmentModuleData.Id) ? 0 : 1);
        }
    }
}
