// Stand-in for Infragistics.Win.UltraWinGrid.BeforeSelectChangeEventArgs and its handler (Infragistics Windows Forms):
// a selection about to change; cancel to keep the old one.
using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
    public delegate void BeforeSelectChangeEventHandler(object sender, BeforeSelectChangeEventArgs e);

    public class BeforeSelectChangeEventArgs : CancelEventArgs
    {
        public BeforeSelectChangeEventArgs(Type type, Selected newSelections)
        {
            Type = type;
            NewSelections = newSelections;
        }

        public Type Type { get; private set; }
        public Selected NewSelections { get; private set; }
    }
}
