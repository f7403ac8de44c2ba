using System.Linq.Expressions;
using Selvolia.Extensions;
using Selvolia.Linq;
using Selvolia.Serialization;
using Selvolia.Types;
using Selvolia.Reflection;
using System.Xml.Serialization;

namespace System {
}
