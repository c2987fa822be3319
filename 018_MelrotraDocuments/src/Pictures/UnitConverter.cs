/*
 * Converts a picture offset given as a number and a unit name into points, going through
 * millimeters and ConvertUtil.MillimeterToPoint. Top and left offsets normally stay measured from
 * the top or left; only bottom or right alignment relative to the page turns them into distances
 * from the opposite page edge.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Words;

namespace Melrotra.Documents.Pictures
{
    public class UnitConverter
    {
        /// <summary>
        /// Unit name lists, rebuilt by PrepareUnits on every conversion.
        /// </summary>
        private List<string> centimeterUnits;
        private List<string> decimeterUnits;
        private List<string> millimeterUnits;
        private List<string> micrometerUnits;
        private List<string> feetUnits;
        private List<string> inchesUnits;
        private List<string> pointUnits;
        private List<string> meterUnits;

        /// <summary>
        /// documentHeight is used as points, while pictureHeight is treated as millimeters and
        /// converted first. With unit "cm", value 2, picture height 50 and document height 842: 20
        /// mm gives about 56.69 pt, 50 mm gives about 141.73 pt, and the result is 842 - 198.43,
        /// about 643.57.
        /// </summary>
        public virtual double ConvertTopToPoints(string unit, double value, double pictureHeight, double documentHeight, string verticalAlignment, string verticalRelativeTo)
        {
            double pointValue = ConvertUtil.MillimeterToPoint(ConvertToMillimeter(unit, value));

            if (verticalAlignment.EqualsIgnoringCaseCultureInvariant("Bottom") && verticalRelativeTo.EqualsIgnoringCaseCultureInvariant("Page"))
            {
                return documentHeight - (pointValue + ConvertUtil.MillimeterToPoint(pictureHeight));
            }

            return pointValue;
        }

        /// <summary>
        /// Mirrors ConvertTopToPoints on the horizontal axis, with "Right" alignment relative to
        /// "Page" measuring the offset back from the right page edge.
        /// </summary>
        public virtual double ConvertLeftToPoints(string unit, double value, double pictureWidth, double documentWidth, string horizontalAlignment, string horizontalRelativeTo)
        {
            double pointValue = ConvertUtil.MillimeterToPoint(ConvertToMillimeter(unit, value));

            if (horizontalAlignment.EqualsIgnoringCaseCultureInvariant("Right") && horizontalRelativeTo.EqualsIgnoringCaseCultureInvariant("Page"))
            {
                return documentWidth - (pointValue + ConvertUtil.MillimeterToPoint(pictureWidth));
            }

            return pointValue;
        }

        /// <summary>
        /// Unit names are matched exactly, so "CM" or "Cm" are not recognised and end in a
        /// NotSupportedException.
        /// </summary>
        private double ConvertToMillimeter(string unit, double value)
        {
            PrepareUnits();

            if (meterUnits.Contains(unit))
            {
                return value * 1000;
            }

            if (centimeterUnits.Contains(unit))
            {
                return value * 10;
            }

            if (decimeterUnits.Contains(unit))
            {
                return value * 100;
            }

            if (millimeterUnits.Contains(unit))
            {
                return value;
            }

            if (micrometerUnits.Contains(unit))
            {
                return value / 1000;
            }

            if (feetUnits.Contains(unit))
            {
                return value * 304.8;
            }

            if (inchesUnits.Contains(unit))
            {
                return value * 25.4;
            }

            // Based on 72 points per inch and 25.4 mm per inch, so 36 pt gives 12.7 mm.
            if (pointUnits.Contains(unit))
            {
                return (value * 25.4) / 72;
            }

            throw new NotSupportedException("The Unit: " + unit + " is not supported.");
        }

        /// <summary>
        /// Must run before any Contains check, since the lists are null until it is first called.
        /// </summary>
        private void PrepareUnits()
        {
            meterUnits = new List<string> { "m", "m.", "metre", "metres", "meter", "meters" };
            centimeterUnits = new List<string> { "cm", "cm.", "centimetre", "centimetres", "centimeter", "centimeters" };
            decimeterUnits = new List<string> { "dm", "dm.", "decimetre", "decimetres", "decimeter", "decimeters" };
            millimeterUnits = new List<string> { "mm", "mm.", "millimetre", "millimetres", "millimeter", "millimeters" };
            micrometerUnits = new List<string> { "µm", "µm.", "micrometre", "micrometres", "micrometer", "micrometers" };
            feetUnits = new List<string> { "ft", "ft.", "foot", "feet" };
            inchesUnits = new List<string> { "in", "in.", "inch", "inches" };
            pointUnits = new List<string> { "pt", "pt.", "point", "points" };
        }
    }
}
