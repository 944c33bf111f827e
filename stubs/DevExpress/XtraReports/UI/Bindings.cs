// Stands in for DevExpress.XtraReports.UI's expression bindings (an event, a property and the expression that sets
// it) and legacy data bindings (a property bound to a data source's member), each kept in its control's collection.
using System.Collections.ObjectModel;
using System.Linq;

namespace DevExpress.XtraReports.UI
{
    public class ExpressionBinding
    {
        public ExpressionBinding(string propertyName, string expression) : this("BeforePrint", propertyName, expression)
        {
        }

        public ExpressionBinding(string eventName, string propertyName, string expression)
        {
            EventName = eventName;
            PropertyName = propertyName;
            Expression = expression;
        }

        public string EventName { get; set; }

        public string PropertyName { get; set; }

        public string Expression { get; set; }
    }

    public class ExpressionBindingCollection : Collection<ExpressionBinding>
    {
        /// <summary>The binding of the property for the event, or null.</summary>
        public ExpressionBinding this[string eventName, string propertyName]
        {
            get { return this.FirstOrDefault(x => x.EventName == eventName && x.PropertyName == propertyName); }
        }
    }

    public class XRBinding
    {
        public XRBinding(string propertyName, object dataSource, string dataMember)
        {
            PropertyName = propertyName;
            DataSource = dataSource;
            DataMember = dataMember;
        }

        public string PropertyName { get; private set; }

        public object DataSource { get; private set; }

        public string DataMember { get; private set; }
    }

    public class XRBindingCollection : Collection<XRBinding>
    {
        /// <summary>The binding of the property, or null.</summary>
        public XRBinding this[string propertyName]
        {
            get { return this.FirstOrDefault(x => x.PropertyName == propertyName); }
        }
    }
}
