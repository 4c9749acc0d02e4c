/*
 * Picks a resize cursor for an angle. The angle is first normalized with
 * GeometryUtilities.GetFormattedAngleTo360, then tested against arcs in turn. The result can be
 * swapped for its perpendicular counterpart through the InvertedCursors table.
 */
using System.Collections.Generic;
using System.Windows.Input;
using GALMEZA.Mathematics; 

namespace GALMEZA.UI.Wpf.Utilities
{
    public static class CursorUtilities
    {
        /// <summary>
        /// Pairs each resize cursor with its perpendicular one. The map is symmetric, so applying
        /// it twice returns the original cursor.
        /// </summary>
        public static readonly Dictionary<Cursor, Cursor> InvertedCursors = new()
        {
            {Cursors.SizeNS, Cursors.SizeWE },
            {Cursors.SizeWE, Cursors.SizeNS },
            {Cursors.SizeNWSE, Cursors.SizeNESW },
            {Cursors.SizeNESW, Cursors.SizeNWSE },
        };
        private const int _rangeTolerance = 20; 

        public static Cursor GetCursorFromAngle(double angle, bool isInverted = false)
        {
            angle = GeometryUtilities.GetFormattedAngleTo360(angle);
            // The conditional chain is checked top to bottom and the first true test picks the
            // cursor, so an angle matched by more than one test gets the earlier cursor. Arrow is
            // the result when no test matches.
            var selectedCursor = (
                GeometryUtilities.IsArcInRange(angle, 340, _rangeTolerance) || 
                GeometryUtilities.IsArcInRange(angle, 160, 200)
                    ? Cursors.SizeNS
                    : GeometryUtilities.IsArcInRange(angle, 70, 110) || 
                      GeometryUtilities.IsArcInRange(angle, 250, 290)
                        ? Cursors.SizeWE
                        : GeometryUtilities.IsArcInRange(angle, -20, 110) || 
                          GeometryUtilities.IsArcInRange(angle, 160, 290)
                            ? Cursors.SizeNWSE  
                            : GeometryUtilities.IsArcInRange(angle, 70, 200) || 
                              GeometryUtilities.IsArcInRange(angle, 250, 380)
                                ? Cursors.SizeNESW
                                : Cursors.Arrow);
            if (isInverted)
                return GetinvertedCursorFromAngle(selectedCursor);
            return selectedCursor;
        }

        /// <summary>
        /// Returns the paired cursor from InvertedCursors, or the input itself for any cursor not
        /// in the table, such as Arrow.
        /// </summary>
        public static Cursor GetinvertedCursorFromAngle(Cursor selectedCursor)
        {
            if(InvertedCursors.ContainsKey(selectedCursor))
                return InvertedCursors[selectedCursor];
            return selectedCursor;
        }
    }
}
