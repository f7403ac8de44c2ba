using Xunit;


namespace Selvolia {
}
