using Selvolia;

namespace Selvolia {
}
