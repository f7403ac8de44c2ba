/*
 * Time scales with explicit values, so Week 0 comes before Day 1.
 */
namespace Selvolia {
    public enum eScaleTime {
        Week = 0,
        Day = 1,
        Month = 2,
        Year = 3
    }
}
