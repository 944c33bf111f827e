/*
 * Holds a two-level sort key for a validation message: a group order, then an order within the
 * group.
 */
using System.Runtime.Serialization;

namespace Solbetia.Foundation.Configurator.Contract
{
    [DataContract]
    public class MessageDisplayOrder
    {
        int groupOrder;
        int messageOrder;

        public MessageDisplayOrder(int groupOrder, int messageOrder)
        {
            GroupOrder = groupOrder;
            MessageOrder = messageOrder;
        }

        [DataMember]
        public int GroupOrder
        {
            get { return groupOrder; }
            set { groupOrder = value; }
        }
        
        [DataMember]
        public int MessageOrder
        {
            get { return messageOrder; }
            set { messageOrder = value; }
        }

        /// <summary>
        /// Joins the two numbers with a comma, for example group 2 and message 5 give "2,5".
        /// </summary>
        public override string ToString()
        {
            return GroupOrder.ToString() + "," + MessageOrder.ToString();
        }
    }
}
