/*
 * Travel allowance codes with implicit values 0 to 3 in order, so IK is the default.
 */
namespace Selvolia.Medical.Objects
{
    public enum eTravelAllowanceCode : int
    {
    IK,
    IKM,
    IKS,
    IFA
    }
}
