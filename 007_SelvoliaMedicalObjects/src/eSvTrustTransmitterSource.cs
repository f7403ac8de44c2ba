/*
 * Records whether a trusted transmitter came from the software or from the customer, stored as a
 * byte.
 */
namespace Selvolia.Medical.Objects
{
    public enum eSvTrustTransmitterSource : byte
    {
        Software = 0,
        Customer = 1,
    }
}
