/*
 * Support says which node types Extract can turn into a string.
 */
using System.Linq.Expressions;

namespace Selvolia {
    public interface ILambdaExpressionPathResolver {
        bool Support(ExpressionType _type);
        string Extract(Expression _expr);
    }
}
