// Stand-in for Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs and its handler (Infragistics Windows Forms):
// the layout the grid has just built from its data source.
using System;

namespace Infragistics.Win.UltraWinGrid
{
    public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);

    public class InitializeLayoutEventArgs : EventArgs
    {
        public InitializeLayoutEventArgs(UltraGridLayout layout)
        {
            Layout = layout;
        }

        public UltraGridLayout Layout { get; private set; }
    }
}
