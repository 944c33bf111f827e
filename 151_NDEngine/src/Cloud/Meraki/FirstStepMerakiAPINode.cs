using NDEngine.Cloud.Meraki.Contracts;
using NDEngine.Utils;
using Newtonsoft.Json;
using NDEngine.General;
using NDEngine.General.Managers;
using NDEngine.Models;

namespace NDEngine.Cloud.Meraki
{
}
