/*
 * DataPager subclass declaring no members; paging behaviour is entirely inherited.
 */
using DevExpress.Xpf.Editors.DataPager;

namespace Solbetia.WpfControls.Base.Editors
{
    public class ElterixDataPager : DataPager
    {
    }
}
