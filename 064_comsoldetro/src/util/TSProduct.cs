/*
 * Serializable holder of a product version string that starts as PRODUCT_VERSION ("9.2") and can
 * be replaced through setProductVersionString by subclasses or same-assembly code.
 */
using System;
namespace com.soldetro.util
{
	[Serializable()]
	public class TSProduct : System.Object, java.io.Serializable.__Interface
	{
	    public const string NONE = "Unknown";
	    protected internal const string PRODUCT_VERSION = "9.2";
		private string productVersionString;
		private const long serialVersionUID = 1L;
		
		public TSProduct()
		{
	        productVersionString = PRODUCT_VERSION;
		}
		
		public virtual System.String getProductVersionString()
		{
			return productVersionString;
		}
		
		protected internal virtual void  setProductVersionString(System.String str)
		{
			productVersionString = str;
		}
	}
}
