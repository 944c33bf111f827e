/*
 * Builds row margins for a tree from a multi-binding. values[0] is the nesting level as a boxed
 * int, values[1] is a DeviceEntityViewModel, a bool or an unset value, values[2] is a name and
 * values[3] is a width. The string parameter picks "Left" or "Right" placement. Levels 0 to 3 are
 * read from prebuilt tables, and deeper levels are computed on the spot. Non-part rows get a zero
 * margin.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Globalization;
using CcwServices.ViewModels;
using System.Windows.Controls;

namespace CcwServices.Converters
{
    public class LevelToIndentConverter : IMultiValueConverter
    {
        /// <summary>
        /// Device rows step 15 units per level instead of INDENT_SIZE. For example, level 2 gives a
        /// left margin of -15*2 - 27 = -57.
        /// </summary>
        private static readonly Thickness[] PART_THICKNESS =
            {
                new Thickness(-15 * 0 + LEFT_OFFSET, 5, 5, 5),
                new Thickness(-15 * 1 + LEFT_OFFSET, 5, 5, 5),
                new Thickness(-15 * 2 + LEFT_OFFSET, 5, 5, 5),
                new Thickness(-15 * 3 + LEFT_OFFSET, 5, 5, 5)
            };

        //Thickness(left, top, right, bottom)
        //left - Decides the spacing between Parts and left column in HW tab.
        private static readonly Thickness[] LEFT_THICKNESS =
            {
                new Thickness(-INDENT_SIZE * 0 + LEFT_OFFSET, 5, 5, 5),
                new Thickness(-INDENT_SIZE * 1 + LEFT_OFFSET, 5, 5, 5),
                new Thickness(-INDENT_SIZE * 2 + LEFT_OFFSET, 5, 5, 5),
                new Thickness(-INDENT_SIZE * 3 + LEFT_OFFSET, 5, 5, 5)
            };

        /// <summary>
        /// The left margin is fixed at -27 - 23 = -50, and the right margin grows by 23 per level.
        /// For example, level 1 gives 23 + 22 = 45.
        /// </summary>
        private static readonly Thickness[] RIGHT_THICKNESS =
            {
                new Thickness(LEFT_OFFSET - INDENT_SIZE, 5, INDENT_SIZE * 0 + RIGHT_OFFSET, 5),
                new Thickness(LEFT_OFFSET - INDENT_SIZE, 5, INDENT_SIZE * 1 + RIGHT_OFFSET, 5),
                new Thickness(LEFT_OFFSET - INDENT_SIZE, 5, INDENT_SIZE * 2 + RIGHT_OFFSET, 5),
                new Thickness(LEFT_OFFSET - INDENT_SIZE, 5, INDENT_SIZE * 3 + RIGHT_OFFSET, 5)
            };

        /// <summary>
        /// These are compile-time constants, so the static array initializers above can use them
        /// even though they are declared later.
        /// </summary>
        private const double INDENT_SIZE = 23.0;
        private const int LEFT_OFFSET = -27;
        private const int RIGHT_OFFSET = 22;

        /// <summary>
        /// Measures the width and height of s on one line, in a default-styled TextBlock with
        /// unlimited space. Null or empty text gives 0 by 0.
        /// </summary>
        public Size MeasureString(string s)
        {
            if (string.IsNullOrEmpty(s))
                return new Size(0.0, 0.0);
            else
            {
                TextBlock tb = new TextBlock()
                {
                    Text = s
                };
                tb.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                return new Size(tb.DesiredSize.Width, tb.DesiredSize.Height);
            }
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // A DeviceEntityViewModel always counts as a part. Otherwise an unset binding counts
            // as a part, and any other value is cast to bool, which throws if it is not a bool.
            bool isPart = false;
            DeviceEntityViewModel st = values[1] as DeviceEntityViewModel;
            if (st != null)
            {
                isPart = true;
            }
            else
            {
                isPart = values[1] == DependencyProperty.UnsetValue || (bool)values[1];
            }

            if (!isPart)
                return new Thickness(0.0);

            string position = parameter as string;
            string name = values[2] as string;
            double nameSize = MeasureString(name).Width;
            // Because of the short-circuit, values[3] is cast to double only when the name is
            // non-empty. A name at least as wide as that value counts as long.
            bool longName = !string.IsNullOrEmpty(name) && nameSize >= (double)values[3];
            // A negative level passes the length checks below and makes the array index throw.
            int level = ((int)values[0]);

            // Device rows ignore the position parameter and the long-name test.
            if (st != null)
            {
                if (level < PART_THICKNESS.Length)
                {
                    return PART_THICKNESS[level];
                }
                else
                {
                    return new Thickness(-15 * level + LEFT_OFFSET, 5, 5, 5);
                }
            }
            else if (position == "Left")
            {
                if (level < LEFT_THICKNESS.Length)
                {
                    if (longName)
                    {
                        // The right margin mirrors the negative left margin, so the two sum to
                        // zero. The element shifts left without changing its total width. For
                        // example, level 1 gives (-50, 5, 50, 5).
                        return new Thickness(-INDENT_SIZE * level + LEFT_OFFSET,
                                             5,
                                             INDENT_SIZE * level - LEFT_OFFSET,
                                             5);
                    }
                    else
                    {
                        return LEFT_THICKNESS[level];
                    }
                }
                else
                {
                    // Beyond the table the long-name case is not applied, so the right margin
                    // stays at 5.
                    return new Thickness(-INDENT_SIZE * level + LEFT_OFFSET, 5, 5, 5);
                }
            }
            else if (position == "Right")
            {
                if (level < RIGHT_THICKNESS.Length)
                {
                    return RIGHT_THICKNESS[level];
                }
                else
                {
                    // Beyond the table the left margin is 5, whereas the table rows use -50. For
                    // example, level 4 gives a right margin of 23*4 + 22 = 114.
                    return new Thickness(5,
                                         5,
                                         INDENT_SIZE * level + RIGHT_OFFSET,
                                         5);
                }
            }
            else
            {
                // Any position other than "Left" or "Right", including null, gives a uniform
                // margin of 5.
                return new Thickness(5);
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
