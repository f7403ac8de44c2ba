/*
 * Pair of float bounds. DefaultMinMaxValues builds a new zero-to-zero pair on each call, so a
 * caller can change its copy without affecting others.
 */
namespace Selvolia.Medical.AlbuSoins.App
{
    public class MinMaxFloatValues
    {
        public MinMaxFloatValues(float _minValue, float _maxValue)
        {
            MinValue = _minValue;
            MaxValue = _maxValue;
        }

        public static MinMaxFloatValues DefaultMinMaxValues()
        {
            return new MinMaxFloatValues(0f,0f);
        }

        public float MinValue { get; set; }
        public float MaxValue { get; set; }
    }
}
