/*
 * Empty class with no base type, fields, properties or methods.
 */
namespace Solbetia.WpfControls.Base.Grids
{
    public class ElterixDataViewBase
    {
    }
}
