/*
 * A single argument, numeric value and System.Drawing color, all settable with no checks.
 */
using System.Drawing;

namespace Common.Stats
{
    public class DataPoint
    {
        public string Argument { get; set; }

        public double Value { get; set; }

        public Color Color { get; set; }
    }
}
