// Stand-in for the maker's mathematics library (GALMEZA.Mathematics): angle helpers.
namespace GALMEZA.Mathematics
{
    public static class GeometryUtilities
    {
        /// <summary>
        /// Brings an angle in degrees into 0..360, so -10 gives 350 and 370 gives 10.
        /// </summary>
        public static double GetFormattedAngleTo360(double angle) => (angle % 360 + 360) % 360;

        /// <summary>
        /// True when angle lies on the arc from start to end by increasing angle, ends included; the
        /// arc may pass 0, so (340, 20) holds 350 and 10.
        /// </summary>
        public static bool IsArcInRange(double angle, double start, double end)
        {
            angle = GetFormattedAngleTo360(angle);
            start = GetFormattedAngleTo360(start);
            end = GetFormattedAngleTo360(end);
            return start <= end ? angle >= start && angle <= end : angle >= start || angle <= end;
        }
    }
}
