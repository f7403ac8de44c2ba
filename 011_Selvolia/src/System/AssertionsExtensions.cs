using Selvolia;

namespace System {
}
