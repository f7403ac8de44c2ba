using Selvolia.Collections;
namespace Selvolia {
}
