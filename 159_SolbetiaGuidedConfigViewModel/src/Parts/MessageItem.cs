/*
 * A message with its text and links exposed read-only for binding. All three fields are public and
 * filled directly by callers. sources has no property.
 */
using Solbetia.Guided.Config.ViewModel.Base;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using System.Collections.Generic;

namespace Solbetia.Guided.Config.ViewModel.Parts
{
    public class MessageItem : EntityBase
    {
        public string text;
        public List<string> links;
        public List<ItemIdentifier> sources;
        public string Text
        {
            get { return text; }
        }
        public List<string> Links
        {
            get { return links; }
        }
    }
}
