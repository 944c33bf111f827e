/*
 * Callback taking a project guid string and returning a sequence of HubFileData.
 */
using System.Collections.Generic;
using Solbetia.WpfControls.Model.HubProjectRepository;

namespace Solbetia.WpfControls.ViewModels.HubProjectRepository
{
    public delegate IEnumerable<HubFileData> GetAttachments(string projGuid);
}
