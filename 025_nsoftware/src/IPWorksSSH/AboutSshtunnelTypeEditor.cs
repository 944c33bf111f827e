/*
 * Design-time type editor whose EditValue passes the fixed code 81, the descriptor context, the
 * service provider and the current value to the inherited method a, and returns its result.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Runtime.InteropServices;
using nsoftware.core;

namespace nsoftware.IPWorksSSH {
  [System.Runtime.InteropServices.ComVisible(false)]
  public class AboutSshtunnelTypeEditor : iph80cz { 
    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
      return base.a(81, context, provider, value);
    }
  }
}
