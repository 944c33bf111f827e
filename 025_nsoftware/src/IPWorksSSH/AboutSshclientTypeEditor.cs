/*
 * Design-time type editor whose EditValue passes context, provider and value, with the fixed code
 * 92, to its base class's a method.
 */
using System;
using System.ComponentModel;
using nsoftware.core;

namespace nsoftware.IPWorksSSH {

    [System.Runtime.InteropServices.ComVisible(false)]
    public class AboutSshclientTypeEditor : iph80cz {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
            return base.a(92, context, provider, value);
        }
    }
}
