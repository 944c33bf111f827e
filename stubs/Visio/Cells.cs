// Stand-in for Visio's ShapeSheet cells (Microsoft.Office.Interop.Visio.Cell): a value in Visio's internal units
// (inches for lengths, radians for angles), read and written in other units, and the formula it came from. A formula
// that is a number with a unit ("12 pt", "25 mm"), a quoted text, or a cell times a number ("Width*0.5") is
// evaluated; any other formula is kept as written.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Visio
{
    internal static class Units
    {
        private static readonly Dictionary<string, short> Names = new Dictionary<string, short>(StringComparer.OrdinalIgnoreCase)
        {
            { "in", 65 }, { "in.", 65 }, { "inch", 65 }, { "inches", 65 }, { "mm", 71 }, { "cm", 69 }, { "m", 73 }, { "ft", 66 },
            { "pt", 50 }, { "pt.", 50 }, { "deg", 81 }, { "rad", 83 }, { "", 32 }
        };

        /// <summary>How many of the unit make one internal unit (an inch or a radian).</summary>
        internal static double Factor(object units)
        {
            short code;
            if (units is string)
            {
                if (!Names.TryGetValue(((string)units).Trim(), out code))
                    throw new COMException("Invalid unit: " + units);
            }
            else
                code = units == null || units is System.Reflection.Missing ? (short)32 : Convert.ToInt16(units, CultureInfo.InvariantCulture);
            switch (code)
            {
                case 71: return 25.4;
                case 69: return 2.54;
                case 73: return 0.0254;
                case 66: return 1.0 / 12;
                case 50: return 72;
                case 81: return 180 / Math.PI;
                default: return 1;
            }
        }
    }

    public class Cell
    {
        private static readonly Regex NumberWithUnit = new Regex(@"^\s*(-?[0-9]*\.?[0-9]+(?:[eE][-+]?[0-9]+)?)\s*([A-Za-z.]*)\s*$");
        private static readonly Regex Product = new Regex(@"^\s*([A-Za-z][\w.]*)\s*\*\s*(-?[0-9]*\.?[0-9]+)\s*$");
        private double value;
        private string formula;
        private string text;

        internal Cell(Shape shape, string name, double value)
        {
            Shape = shape;
            Name = name;
            this.value = value;
        }

        public Shape Shape { get; private set; }
        public string Name { get; private set; }

        /// <summary>The section the cell's row is in: geometry, controls, characters or the shape's own cells.</summary>
        public short Section
        {
            get
            {
                if (Name.StartsWith("Geometry", StringComparison.OrdinalIgnoreCase))
                    return (short)((short)VisSectionIndices.visSectionFirstComponent + (Name[8] - '1'));
                if (Name.StartsWith("Controls.", StringComparison.OrdinalIgnoreCase)) return (short)VisSectionIndices.visSectionControls;
                if (Name.StartsWith("Char.", StringComparison.OrdinalIgnoreCase)) return (short)VisSectionIndices.visSectionCharacter;
                return (short)VisSectionIndices.visSectionObject;
            }
        }

        public double ResultIU
        {
            get { return Value; }
            set { Set(value); }
        }

        public double this[object UnitsNameOrCode]
        {
            get { return Value * Units.Factor(UnitsNameOrCode); }
            set { Set(value / Units.Factor(UnitsNameOrCode)); }
        }

        /// <summary>A cell times a number follows that cell ("Width*0.5" stays half the width).</summary>
        private double Value
        {
            get
            {
                Match m;
                if (formula != null && (m = Product.Match(formula)).Success && Shape.Exists(m.Groups[1].Value) && !string.Equals(m.Groups[1].Value, Name, StringComparison.OrdinalIgnoreCase))
                    return Shape[m.Groups[1].Value].ResultIU * double.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture);
                return value;
            }
        }

        public string get_ResultStr(object UnitsNameOrCode)
        {
            return text ?? this[UnitsNameOrCode].ToString(CultureInfo.CurrentCulture);
        }

        public void set_ResultForce(object UnitsNameOrCode, double result)
        {
            this[UnitsNameOrCode] = result;
        }

        public string Formula
        {
            get { return formula ?? Value.ToString("0.################", CultureInfo.InvariantCulture); }
            set { SetFormula(value); }
        }

        public string FormulaU { get { return Formula; } set { SetFormula(value); } }
        public string FormulaForce { get { return Formula; } set { SetFormula(value); } }
        public string FormulaForceU { get { return Formula; } set { SetFormula(value); } }

        /// <summary>Glues this end of a one-dimensional shape (BeginX/EndX) to the shape of the other cell.</summary>
        public void GlueTo(Cell CellObject)
        {
            Shape.Glue(this, CellObject);
        }

        private void Set(double result)
        {
            value = result;
            formula = null;
            text = null;
        }

        internal void SetFormula(string f)
        {
            f = f ?? "";
            Match m;
            if (f.Length >= 2 && f[0] == '"' && f[f.Length - 1] == '"')
            {
                text = f.Substring(1, f.Length - 2).Replace("\"\"", "\"");
                value = 0;
            }
            else if ((m = NumberWithUnit.Match(f)).Success)
            {
                value = double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) / Units.Factor(m.Groups[2].Value);
                text = null;
            }
            else if ((m = Product.Match(f)).Success && Shape.Exists(m.Groups[1].Value))
            {
                value = Shape[m.Groups[1].Value].ResultIU * double.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture);
                text = null;
            }
            formula = f;
        }

        /// <summary>The cell as saved: its value, its formula when it has one of its own.</summary>
        internal void Load(double v, string f)
        {
            value = v;
            if (f != null)
                SetFormula(f);
        }

        internal string OwnFormula { get { return formula; } }
    }

    /// <summary>A shape's cells by name (Shape.Cells["PinX"]).</summary>
    public class CellsByName
    {
        private readonly Shape shape;
        internal CellsByName(Shape shape) { this.shape = shape; }
        public Cell this[string localeSpecificCellName] { get { return shape[localeSpecificCellName]; } }
    }
}
