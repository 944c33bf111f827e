// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridCell (Infragistics Windows Forms): the cell's own style (its
// editor, over the column's when not Default), its tip and its own value list (kept: the stand-in grid shows no
// tips and offers no value lists).
namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridCell
    {
        public ColumnStyle Style { get; set; }
        public string ToolTipText { get; set; }
        public ValueList ValueList { get; set; }
    }
}
