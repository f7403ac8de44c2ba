namespace Selvolia {
}
