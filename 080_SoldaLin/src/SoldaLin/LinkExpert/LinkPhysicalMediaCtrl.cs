/*
 * Shows and edits physical-media settings for one or several links. Init picks a mode from the
 * list size: one item fills every field from it, while several only show a media type they all
 * share. UpdateCtr then writes the physical-media text back into each item of the list given to
 * Init.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NreAPI;

namespace SoldaLin.LinkExpert
{
    public partial class LinkPhysicalMediaCtrl : UserControl
    {
        public event EnableApplyEventHandler EnableApply;

        private List<LinkPhysicalMedia> _list = null;
        private LinkPhysicalMedia _single = null;

        public LinkPhysicalMediaCtrl()
        {
            InitializeComponent();
        }

        public bool Init(List<LinkPhysicalMedia> list)
        {
            _list = list;

            // With exactly one item its values fill all fields; any other count goes through the
            // shared-value path.
            _single = list.Count == 1 ? list[0] : null;

            bool ok = false;
            if (_single != null)
            {
                ok = InitSingleConfig();
            }
            else
            {
                ok = InitMultipleConfig();
            }

            return ok;
        }

        private bool InitSingleConfig()
        {
            if (_single == null)
                return false;

            textBoxMediaType.Text = _single.MediaType;
            comboBoxPhysicalMedia.Text = _single.PhysicalMedia;
            // Speed, length and type are shown as text only; just the physical media is written
            // back.
            comboBoxLinkSpeed.Text = _single.LinkSpeed.ToString();
            comboBoxCableLenght.Text = _single.CableLenght.ToString();
            comboBoxCableType.Text = _single.CableType.ToString();
            labelLenghtUnit.Text = _single.LenghtUnit;
            labelSpeedUnit.Text = _single.SpeedUnit;
            
            return true;
        }

        private bool InitMultipleConfig()
        {
            if (_list == null)
                return false;

            if (_list[0] != null)
            {
                string temp = _list[0].MediaType;
                int count = 0;
                // Counts items whose MediaType matches the first; a null item never matches. For
                // Fiber, Fiber, Copper the count is 2 of 3, so the box is blanked.
                foreach (var item in _list)
                {
                    if (item != null && temp == item.MediaType)
                    {
                        count++;
                    }
                }
                if (count == _list.Count)
                {
                    textBoxMediaType.Text = temp;
                }
                else
                {
                    textBoxMediaType.Text = string.Empty;
                }
            }

            return true;
        }

        /// <summary>
        /// Depends on Init having stored the list; each item gets the same physical-media text.
        /// </summary>
        public bool UpdateCtr()
        {
            foreach (var item in _list)
            {
                UpdateItem(item);
            }
            return true;
        }

        private bool UpdateItem(LinkPhysicalMedia item)
        {

            // A disabled combo box, or a disabled parent (the designer starts this control
            // disabled), leaves the items unchanged.
            if (comboBoxPhysicalMedia.Enabled)
            {
                // Writes the physical media selection into PhysicalMedia for every item.
                item.PhysicalMedia = comboBoxPhysicalMedia.Text;
            }

            return true;
        }

        private void FireEnableApply(bool enable)
        {
            if (EnableApply != null)
                EnableApply(this, enable);
        }
    }
}
