/*
 * Takes a list of link helpers and splits their ports into two PortModel instances, one for the
 * source ports and one for the destination ports. Both lists are built in the same order, so index
 * i in each model belongs to the same link. The two models get the config mode but no VLAN
 * manager, which is kept only on this object. Aggregated is true only when both sides are
 * aggregated, and BackToDefault resets both sides.
 */
using System;
using System.Collections.Generic;
using NreAPI;


namespace SoldaLin.LinkExpert
{
    public class LinkModel : ILinkModel
    {
        private List<LinkHelper> _list;
        private ELinkXpertMode _configMode;
        private LinkHelper _single;
        private VlanManager _vlanManager;

        IPortModel _srcModel;
        IPortModel _destModel;
       
        public LinkModel(List<LinkHelper> list, VlanManager vlanManager, ELinkXpertMode configMode = ELinkXpertMode.LinkConfig)
        {
            Init(list, vlanManager, configMode);
        }

        private bool Init(List<LinkHelper> list, VlanManager vlanManager, ELinkXpertMode configMode)
        {
            // These fields are set before the null check, so with a null list ConfigMode and
            // VlanManager still hold values while SrcModel and DestModel stay null.
            _list = list;
            _configMode = configMode;
            _vlanManager = vlanManager;

            if (_list == null) {
                return false;
            }

            List<PortConfig> destPortList = new List<PortConfig>();
            List<PortConfig> srcPortList = new List<PortConfig>();
            foreach (LinkHelper link in _list) {
                srcPortList.Add(link.SrsPort);
                destPortList.Add(link.DestPort);
            }

            // Each side's PortModel decides for itself whether it is aggregated or single, based
            // on the first port in its list.
            _srcModel = new PortModel(srcPortList, _configMode, null, null);
            _destModel = new PortModel(destPortList, _configMode, null, null);
            // Single is set only for exactly one link; with zero or several links it stays null.
            if (_list.Count == 1) {
                _single = _list[0];
            }

            return true;
        }

        public void BackToDefault()
        {
            // The null checks cover a model whose Init returned early on a null list.
            if (DestModel != null) DestModel.BackToDefault();
            if (SrcModel != null) SrcModel.BackToDefault();
        }

        public ELinkXpertMode ConfigMode
        {
            get { return _configMode; }
        }

        public List<LinkHelper> LinkList
        {
            get { return _list; }
        }

        public IPortModel SrcModel
        {
            get { return _srcModel; }
        }

        public IPortModel DestModel
        {
            get { return _destModel; }
        }
       
        public LinkHelper Single
        {
            get { return _single; }
        }

        public bool PortMode
        {
            // True only for the three port-level modes; the default LinkConfig mode gives false.
            get { return _configMode == ELinkXpertMode.PortAggrConfig || _configMode == ELinkXpertMode.PortVLANConfig || _configMode == ELinkXpertMode.PortConfig; }
        }

        public bool Aggregated
        {
            get { return _srcModel != null && _destModel != null && _srcModel.Aggregated && _destModel.Aggregated; }
        }

        public VlanManager VlanManager
        {
            get { return _vlanManager; }
        }
    }
}
