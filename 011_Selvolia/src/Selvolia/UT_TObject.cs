using Xunit;

namespace Selvolia {
}
