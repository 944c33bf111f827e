/*
 * Exposes a tracked object plus a PropertyChanged-style event for changes to its properties.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public interface IObjectTracker {
		event PropertyChangedEventHandler ObjectPropertyChanged;
		object Object { get; }
	}
}
