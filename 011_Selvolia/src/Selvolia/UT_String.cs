using Xunit;

using Selvolia.Columning;

namespace Selvolia {
}
