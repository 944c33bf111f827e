/*
 * Base listener for constraint changes that unpacks each event into TSConstraintChangeEventData: a
 * group event's data list is walked and each element is delivered in turn, and a single event's
 * data is delivered directly. The data overload is empty, so subclasses need to override only that
 * one.
 */
using com.soldetro.util.events;

namespace com.soldetro.service.events
{
    [System.Serializable]
    public class TSConstraintChangeAdapter : java.io.Serializable.__Interface, TSConstraintChangeListener {
        private const long serialVersionUID = 5146604576466723553L;

        public TSConstraintChangeAdapter() {
        }/*TSConstraintChangeAdapter*/

        public virtual void constraintChanged (TSConstraintChangeEvent tscce){

            if ( tscce.isGroupEvent() ){
                for(java.util.Iterator iterator = ((TSGroupEventData)tscce.getData()).getDataList().iterator(); iterator.hasNext();){

                    constraintChanged((TSConstraintChangeEventData) iterator.next());
                }
            } else {

                constraintChanged((TSConstraintChangeEventData) tscce.getData());
                }
        }/*constraintChanged*/

        public virtual void constraintChanged(TSConstraintChangeEventData tscced){
        }/*constraintChanged*/
    }/*TSConstraintChangeAdapter*/
}
