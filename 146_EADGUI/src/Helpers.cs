// CliXml names the namespace EADGUI.Helpers; none of its types is among the part's files, and CliXml uses none.
namespace EADGUI.Helpers
{
}
