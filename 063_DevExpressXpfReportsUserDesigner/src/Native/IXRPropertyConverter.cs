/*
 * Converts property values both ways between PropertyType and VirtualPropertyType, with the owning
 * object passed in.
 */
using System;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public interface IXRPropertyConverter {
		object Convert(object value, object owner);
		object ConvertBack(object value, object owner);
		Type VirtualPropertyType { get; }
		Type PropertyType { get; }
	}
}
