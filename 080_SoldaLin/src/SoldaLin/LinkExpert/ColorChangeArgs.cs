/*
 * Carries one Color value as event data.
 */
using System;
using System.Drawing;

namespace SoldaLin.LinkExpert
{
    public class ColorChangeArgs : EventArgs
    {
        public Color color;

        public ColorChangeArgs(Color color)
        {
            this.color = color;
        }
    }
}
