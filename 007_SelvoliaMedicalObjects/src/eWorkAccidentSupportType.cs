/*
 * Kind of supporting paper for a work accident, values 0 to 3; None is the default.
 */
namespace Selvolia.Medical.Objects
{
    public enum eWorkAccidentSupportType : short
    {
        None,
        Cerfa,
        Certificat,
        Declaration
    }
}
