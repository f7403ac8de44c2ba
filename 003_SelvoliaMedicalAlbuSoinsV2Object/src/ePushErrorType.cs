/*
 * Error codes a push can report, one being a missing referenced sequence.
 */
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoinsV2.Objects
{
    public enum ePushErrorType
    {
        Unknown = 0,
        ReferencedSequenceDoesNotExist
    }
}
