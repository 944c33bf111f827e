/*
 * Wraps a list of port configurations and decides how a page presents them: as an aggregate port,
 * as a single port, or as a group. The aggregate port comes from the constructor argument, or from
 * the first port if that port is itself an aggregate. A single port is recorded only when there is
 * exactly one non-aggregate port. CreateAggrPort reuses an existing aggregate port for a group or
 * creates a new one, and BackToDefault undoes only a port this model created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NreAPI;

namespace SoldaLin.LinkExpert
{
    public class PortModel : IPortModel
    {
        private List<PortConfig> _list;
        private PortConfig _single;
        private ELinkXpertMode _configMode;
        private VlanManager _VlanManager;
        private bool _aggrPortCreated;

        public PortModel(List<PortConfig> list, ELinkXpertMode mode, VlanManager vlanManager, PortConfig agrrPort = null)
        {
            Init(list, mode, vlanManager, agrrPort);
        }

        private void Init(List<PortConfig> list, ELinkXpertMode mode, VlanManager vlanManager, PortConfig agrrPort)
        {
            _VlanManager = vlanManager;
            // If the list is null, empty or starts with null, the model keeps no list, the mode
            // stays at its default, and no aggregate or single port is set.
            if (list != null && list.Count > 0 && list[0] != null)
            {
                _list = list;
                _configMode = mode;
                InitAggregate(list, agrrPort);
            }
        }

        private void InitAggregate(List<PortConfig> list, PortConfig agrrPort)
        {
            if (agrrPort != null)
            {
                AggregPort = agrrPort;
                return;
            }

            // Only the first port is checked; for example, the list [A, B] with A aggregate gives
            // AggregPort = A and leaves SinglePort null.
            if (_list[0].Aggregate)
            {
                AggregPort = _list[0];
                return;
            }

            // Reached only when no aggregate was found, so a one-element list [P] with P not
            // aggregate gives SinglePort = P.
            if (list.Count == 1)
            {
                _single = list[0];
            }
        }

        public PortConfig CreateAggrPort(String AggrgationGroup)
        {
            if ((PortsList != null) && (PortsList.Count != 0) && (PortsList[0] != null) && (PortsList[0].AggregationHelper != null))
            {
                // Separates any aggregate port made by an earlier call first, so this model holds
                // at most one port it created.
                BackToDefault();
                // A port found by group name is reused without being marked as created, so
                // BackToDefault will leave it alone.
                AggregPort = PortsList[0].AggregationHelper.GetAgrrPort(AggrgationGroup);
                if (AggregPort == null)
                {
                    AggregPort = new PortConfig(PortsList[0]);
                    AggregPort.SetAggregate(AggrgationGroup);
                    _aggrPortCreated = true;
                }
            }
            // If the guard fails, the current AggregPort is returned unchanged.
            return AggregPort;
        }

        public void BackToDefault()
        {
            // Only a port made in CreateAggrPort is separated; an aggregate passed in or found in
            // the list is kept.
            if (_aggrPortCreated && AggregPort!=null)
            {
                AggregPort.Separate();
                AggregPort = null; 
                _aggrPortCreated = false;
            }
        }

        public List<PortConfig> Ports2Update
        {
            get {
                if (AggregPort == null)
                {
                    return PortsList;
                }
                // Returns a new list with the aggregate port last, e.g. [P1, P2] plus A gives [P1,
                // P2, A]; without an aggregate, the model's own list is returned.
                return new List<PortConfig>(PortsList){ AggregPort };
            }
        }

        public virtual PortConfig PresentedPort
        {
            get {
                // Priority order is aggregate port, then single port, then the first port of the
                // list.
                if (Aggregated) return AggregPort;

                if (SinglePort != null) return SinglePort;

                return PortsList[0];
            }
        }

        public List<PortConfig> PortsList
        {
            get { return _list; }
        }

        public PortConfig SinglePort
        {
            get { return _single; }
        }

        public ELinkXpertMode ConfigMode
        {
            get { return _configMode; }
        }

        public PortConfig AggregPort { get; set; }

        public bool Aggregated
        {
            // Follows AggregPort directly, so CreateAggrPort, BackToDefault or the setter change
            // this value.
            get { return AggregPort != null; }
        }

        public bool PortMode
        {
            get { return _configMode == ELinkXpertMode.PortAggrConfig || _configMode == ELinkXpertMode.PortVLANConfig || _configMode==ELinkXpertMode.PortConfig; }
        }

        public VlanManager VlanManager
        {
            get { return _VlanManager; }
        }
    }
}
