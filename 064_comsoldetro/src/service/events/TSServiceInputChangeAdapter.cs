/*
 * Base listener for service input changes that unpacks each event into
 * TSServiceInputChangeEventData: a group event's data list is walked element by element, so an
 * empty list makes no calls, and a single event's data is delivered directly. The data overload
 * does nothing, so subclasses override only that one.
 */
using com.soldetro.util.events;

namespace com.soldetro.service.events
{
    [System.Serializable]
    public class TSServiceInputChangeAdapter : java.io.Serializable.__Interface, TSServiceInputChangeListener {
        private const long serialVersionUID = -669352216315198646L;

        public TSServiceInputChangeAdapter() {
        }/*TSServiceInputChangeAdapter*/

        public virtual void serviceInputChanged (TSServiceInputChangeEvent tssice){

            if ( tssice.isGroupEvent() ){
                for(java.util.Iterator iterator = ((TSGroupEventData)tssice.getData()).getDataList().iterator(); iterator.hasNext();){

                    serviceInputChanged((TSServiceInputChangeEventData) iterator.next());
                }
            } else {

                serviceInputChanged((TSServiceInputChangeEventData) tssice.getData());
                }
        }/*serviceInputChanged*/

        public virtual void serviceInputChanged(TSServiceInputChangeEventData tssiced){
        }/*serviceInputChanged*/
    }/*TSServiceInputChangeAdapter*/
}
