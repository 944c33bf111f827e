/*
 * Keeps one shared instance that maps hardware and software service-level descriptions to IDs, and
 * level codes to descriptions, then uses those maps to write chosen levels into a
 * ServiceLevelInfo. Callers fill the two level lists, and FillHashTables must run before
 * UpdateServicesInfo can resolve any description. GetRootItem hands the scope and lists to
 * ServicesApplier, which must be set first.
 */
using System;
using System.Collections.Generic;
using DxAPI;
using NreAPI;
using System.Collections;
using System.Windows.Input;


namespace NNetApplyServices
{
    public class ApplyServices
	{
		#region Private Fields

		#region Services Parameters
		OperationScope _Scope;
		List<ServiceLevel> _HWSerLevelList = new List<ServiceLevel>();
		List<ServiceLevel> _SWSerLevelList = new List<ServiceLevel>();
        /// <summary>
        /// A description equal to this skips lookup and leaves that field of the ServiceLevelInfo
        /// unchanged.
        /// </summary>
        private const string NONE_SERVICE_LEVEL = "None";
		#endregion

		#region Other Fields
		static ApplyServices _sMngr = null;
		List<Device> _CalranexDeviceList = new List<Device>();
		#endregion

		#region Commands

		ICommand _OKCommand = new OkCommand();
		ICommand _CancelCommand = new CancelCommand();

		#endregion

		#endregion private Fields

		#region Constructor

		public ApplyServices()
		{
			// Each new instance replaces the shared one, so the most recently constructed instance
			// is the one ServiceManager returns.
			ServiceManager = this;
			HWSL2ID = new Hashtable();
			SWSL2ID = new Hashtable();
			Code2HWSL = new Hashtable();
			Code2SWSL = new Hashtable();
		}

		#endregion Constructor

		#region Public Properties

		public DxServicesApplier ServicesApplier { get; set; }

		public Hashtable HWSL2ID { get; private set; }
		public Hashtable SWSL2ID { get; private set; }
		public Hashtable Code2HWSL { get; private set; }
		public Hashtable Code2SWSL { get; private set; }
		public ICommand OKCmd { get { return _OKCommand; } }
		public ICommand CancelCmd { get { return _CancelCommand; } }
		public OperationScope Scope { get { return _Scope; } set { _Scope = value; } }
		public List<ServiceLevel> HWSerLevelList { get { return _HWSerLevelList; } }

		
		public List<ServiceLevel> SWSerLevelList { get { return _SWSerLevelList; } }
		public List<Device> CalranexDeviceList { get { return _CalranexDeviceList; } }

		/// <summary>
		/// Creates an instance on first read only if no constructor has run yet.
		/// </summary>
		public static ApplyServices ServiceManager
		{
			get
			{
				if (_sMngr == null)
				{
					_sMngr = new ApplyServices();
				}
				return _sMngr;
			}
			private set { _sMngr = value; }
		}
		#endregion Public Properties

		#region Update Hardware and Software Service Level

		public static bool StartApplyCalranexServices()
		{
			ServiceManager.InitApplyServices();
            return true;
		}
		

		/// <summary>
		/// Returns false on the first unknown description; if the hardware description is known but
		/// the software one is not, HwServiceLevel has already been written when false is returned.
		/// </summary>
		public bool UpdateServicesInfo(ServiceLevelInfo levelInfo, string HWSL, string SWSL)
		{
			if (!HWSL.Equals(NONE_SERVICE_LEVEL))
			{
				if (!HWSL2ID.Contains(HWSL))
				{
					return false;
				}
				levelInfo.HwServiceLevel = HWSL2ID[HWSL].ToString();
			}

			if (!SWSL.Equals(NONE_SERVICE_LEVEL))
			{
				if (!SWSL2ID.Contains(SWSL))
				{
					return false;
				}
				levelInfo.SwServiceLevel = SWSL2ID[SWSL].ToString();
			}
			return true;
		}
		#endregion Update Hardware and Software Service Level

		#region Services Applier

		public void InitApplyServices()
		{
        }

        public ApplyServiceItem GetRootItem(OperationScope nScope, List<ServiceLevel> hwServices, List<ServiceLevel> swServices, List<Device> calranexDeviceList)
		{
			// The scope is passed as its integer value; a null ServicesApplier throws
			// NullReferenceException here.
			return ServicesApplier.CreateTree((int)nScope, hwServices, swServices, calranexDeviceList);
		}

        #endregion Services Applier

       

        #region Utilities helper methods
		/// <summary>
		/// Hashtable.Add throws ArgumentException on a duplicate key, so duplicate descriptions or
		/// levels, or a second call without clearing, throw.
		/// </summary>
		public void FillHashTables()
		{
			foreach (ServiceLevel serviceLevel in _HWSerLevelList)
			{
				HWSL2ID.Add(serviceLevel.Description, serviceLevel.ID);
				Code2HWSL.Add(serviceLevel.Level, serviceLevel.Description);
			}
			foreach (ServiceLevel serviceLevel in _SWSerLevelList)
			{
				SWSL2ID.Add(serviceLevel.Description, serviceLevel.ID);
				Code2SWSL.Add(serviceLevel.Level, serviceLevel.Description);
			}
		}
		#endregion Utilities helper methods
	}
}
