/*
 * AboutTypeEditor is a designer editor for About-style properties. ShowAbout derives a serial and
 * a code from iph80dr.a and opens a web page through Process.Start with them, a build number and
 * iph80dp.a() as the node id. It then returns fixed about text to use as the property value.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Security.Permissions;
using nsoftware.core;

using System.Runtime.InteropServices;
namespace nsoftware.core {
[ComVisibleAttribute(false)]
public class AboutTypeEditor : UITypeEditor {
  public Object ShowAbout(int productId, ITypeDescriptorContext context, IServiceProvider provider, Object value) {
    int x = 0;
    string serial = null;
    try {
      // Exceptions are swallowed; serial stays null and x stays 0.
      serial = iph80dr.a(productId, null, ref x, ref serial, false); } catch (System.Exception) { }
    // The code letter is 'A' shifted by x, so x = 2 gives 'C'.
    char y = (char) ('A' + x);
    string url = "http://www.vendor.example/about/?prod=IHN8A" + "&code=" + y + "&bld=" + "2938" + "&nodeid=" + iph80dp.a() + "&sno=" + serial;
    System.Diagnostics.Process.Start(url);
    return "IP*Works! SSH V8 - www.vendor.example";
  }

  public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
    // With no instance, base.GetEditStyle applies and no edit button is shown; otherwise Modal
    // gives the designer an ellipsis button that calls EditValue.
    if (context == null || context.Instance == null)
      return base.GetEditStyle(context);

    return UITypeEditorEditStyle.Modal;
  }
}
}
