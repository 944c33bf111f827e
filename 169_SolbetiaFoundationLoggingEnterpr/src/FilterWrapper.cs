/*
 * Adapts a custom IFilter to Enterprise Library's ILogFilter, so the filter sees each LogEntry as
 * ILog.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.Filters;

namespace Solbetia.Foundation.Logging.EnterpriseLibrary
{
   internal class FilterWrapper : ILogFilter
   {
      private Interfaces.IFilter _filter;

      public FilterWrapper(Interfaces.IFilter filter)
      {
         if (filter == null)
         {
            throw new ArgumentNullException("Filter");
         }

         _filter = filter;
      }

      public bool Filter(LogEntry log)
      {
         // Setters on the wrapper write through to this same LogEntry, so edits made by the filter
         // persist.
         return _filter.Filter(new LogEntityWrapper(log));
      }

      public string Name
      {
         get { return _filter.Name; }
      }
   }
}
