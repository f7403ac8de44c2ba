/*
 * Contract for objects exposing an AMC grouping convention: category and speciality codes, AMC
 * code and designation, convention type, secondary endpoint and signatory.
 */
namespace Selvolia.Medical.Objects
{
    public interface IAmcGroupingConvention
    {
        eCategoryCode CategoryCode { get; set; }
        eSpecialityCode SpecialityCode { get; set; }
        string AmcCode { get; set; }
        string AmcDesignation { get; set; }
        string ConventionType { get; set; }
        string SecondaryEndPoint { get; set; }
        string SignatoryCode { get; set; }
        string SignatoryName { get; set; }
    }
}
