/*
 * Represents one optional product row whose UI-facing setters do not store values. Those setters
 * hand the requested quantity or redundency to the owning panel's handlers. UpdateQty and
 * UpdateRedundency are the write path: they set the fields and raise the notifications, and
 * UpdateQty also derives the selected flag from the quantity. A positive ROQ fixes the displayed
 * quantity, blocks quantity editing and sets the amount requested on selection.
 */
using Solbetia.Guided.Config.ViewModel.Base;
using Solbetia.Guided.Config.ViewModel.Panels;
using System.Collections.ObjectModel;

namespace Solbetia.Guided.Config.ViewModel.Parts
{
    public class OptionalItem : EntityBase
    {
        /// <summary>
        /// The stored quantity. UpdateQty writes it, and so does the Qty setter when the panel has
        /// no QtyChangedEvent.
        /// </summary>
        public int qtyToWrite;
        private OptinalGroupPanel panel;
        public bool isRedunencySelected;
        public bool IsRedundencyAvailable;
        public bool isSelectedVal;        
        public string DescriptionValue;
        public int ROQ;
        public ObservableCollection<OptionalItem> children = new ObservableCollection<OptionalItem>();
        /// <summary>
        /// The panel must not be null. The Qty, IsSelected and QuantityToPresent setters use it
        /// without a null check, and only RedunencySelected checks it.
        /// </summary>
        public OptionalItem(OptinalGroupPanel inpanel)
        {
            this.panel = inpanel; 
        }
        public int Qty
        {
            get { return qtyToWrite; }
            set
            {
                if (qtyToWrite != value)
                {                    
                    // With a handler assigned, the value is not stored and the handler decides.
                    // Without one, the value is stored and "Qty" is notified, but IsSelected and
                    // QuantityToPresent are not refreshed.
                    if(panel.QtyChangedEvent != null)  //let panel decide
                        panel.QtyChangedEvent(this, value);                 
                    else
                    {
                        qtyToWrite = value;
                        NotifyPropertyChanged("Qty");
                    }
                }
            }
        }
        public bool RedunencySelected
        {
            get { return isRedunencySelected; }
            set
            {
                if (value != isRedunencySelected)
                {
                    if (panel != null && panel.SetRedundencyEvent != null)
                    {
                        panel.SetRedundencyEvent(this, value);
                    }
                }
            }
        }

        /// <summary>
        /// Example: going from 0 to 3 sets isSelectedVal to true and raises "IsSelected". Going
        /// from 3 to 5 raises only the two quantity notifications.
        /// </summary>
        public void UpdateQty(int param)
        {
            qtyToWrite = param;
            NotifyPropertyChanged("Qty");
            NotifyPropertyChanged("QuantityToPresent");
            if (isSelectedVal != (param > 0) )
            {
                isSelectedVal = param > 0;
                NotifyPropertyChanged("IsSelected");
            }
        }

        public void UpdateRedundency(bool flag)
        {
            // Notifies even when the flag is unchanged, unlike the other setters.
            isRedunencySelected = flag;
            NotifyPropertyChanged("RedunencySelected");
        }
        public string ProductName
        {
            get { return NameValue; }
        }

        public string Description
        {
            get { return DescriptionValue; }
        }
        public ObservableCollection<OptionalItem> Children
        {
            get
            {
                return children;
            }
            set
            {
                if (value != children)
                {
                    children = value;
                    NotifyPropertyChanged("Children");
                }
            }
        }
        public bool IsSelected
        {
            get
            {
                return isSelectedVal;
            }
            set //used by UI
            {
                // Without a handler, the UI change is ignored. Deselecting requests 0. Selecting
                // requests ROQ when it is positive, otherwise 1, so ROQ 4 requests 4.
                if (value != isSelectedVal
                    && panel.QtyChangedEvent != null)
                {
                    if (value == false)
                    {
                        panel.QtyChangedEvent(this, 0);
                    }
                    else
                    {
                        if (ROQ > 0)
                        {
                            panel.QtyChangedEvent(this, ROQ);
                        }
                        else
                        {
                            panel.QtyChangedEvent(this, 1);
                        }
                    }
                }
            }
        }
        public bool IsQuantityEditingEnable
        {
             get
             {
                return ROQ == 0;
             }
        }
        public int QuantityToPresent
        {
            get { return QuanityToPresentLogic(); }
            set {
                 // The comparison uses the presented value. With ROQ 4, setting 4 sends nothing,
                 // while setting 2 sends 2 to the handler.
                 if (QuanityToPresentLogic() != value
                    && panel.QtyChangedEvent != null)
                 {
                     panel.QtyChangedEvent(this, value);
                 }                   
            }
        }

        public bool RedundencyAvailable
        {
            get { return IsRedundencyAvailable; }
        }

        private int QuanityToPresentLogic()
        {
            // A positive ROQ overrides the stored quantity for display. Otherwise qtyToWrite is
            // shown.
            if (ROQ > 0)
            {
                return ROQ;
            }
            return qtyToWrite;
        }

        public bool IsRedundencyEditable
        {
            get
            {
                return isRedundencyEditable;
            }
            set
            {
                // This flag is stored directly and never goes through the panel, unlike the other
                // editable values.
                if (isRedundencyEditable != value)
                {
                    isRedundencyEditable = value;
                    NotifyPropertyChanged("IsRedundencyEditable");
                }
            }
        }

        private bool isRedundencyEditable;
    }
}
