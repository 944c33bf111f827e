// Stand-in for Enterprise Library 5 Logging.Filters: the filter contract, the enabled switch and the
// helper that runs the writer's filters.
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Practices.EnterpriseLibrary.Logging.Filters
{
    public interface ILogFilter
    {
        /// <summary>True lets the entry be logged.</summary>
        bool Filter(LogEntry log);

        string Name { get; }
    }

    /// <summary>Lets every entry through while enabled and none while disabled.</summary>
    public class LogEnabledFilter : ILogFilter
    {
        public LogEnabledFilter(string name, bool enabled)
        {
            Name = name;
            Enabled = enabled;
        }

        public string Name { get; private set; }

        public bool Enabled { get; set; }

        public bool Filter(LogEntry log)
        {
            return Enabled;
        }
    }

    /// <summary>
    /// Runs the writer's filters in order; an entry is logged only when all let it through. A filter
    /// that throws does not stop the entry.
    /// </summary>
    public class LogFilterHelper
    {
        // Named as in Enterprise Library: callers replace this list through reflection.
        private IEnumerable<ILogFilter> filters;

        public LogFilterHelper(IEnumerable<ILogFilter> filters)
        {
            this.filters = filters ?? new List<ILogFilter>();
        }

        public bool CheckFilters(LogEntry log)
        {
            foreach (var filter in filters)
            {
                try
                {
                    if (!filter.Filter(log))
                        return false;
                }
                catch (System.Exception)
                {
                }
            }
            return true;
        }

        public T GetFilter<T>() where T : class, ILogFilter
        {
            return filters.OfType<T>().FirstOrDefault();
        }
    }
}
