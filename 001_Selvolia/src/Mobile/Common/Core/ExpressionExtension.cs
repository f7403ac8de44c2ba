/*
 * Combines predicate expressions for queries into one conjunction, starting from an always-true
 * filter.
 */
using System;

namespace Selvolia.Mobile.Common.Core {
	public static class ExpressionExtension {
		public static System.Linq.Expressions.Expression<Func<T, bool>> AndAlso<T>(this System.Linq.Expressions.Expression<Func<T, bool>> _expr1, System.Linq.Expressions.Expression<Func<T, bool>> _expr2) {

			// A null second predicate leaves the first unchanged, so null clauses are skipped.
			if (_expr2 == null) return _expr1;

			// Both conditions on the first one's parameter: sqlite-net cannot translate an Invoke.
			return _expr1.And(_expr2);

		}

		public static System.Linq.Expressions.Expression<Func<T, bool>> Concat<T>(params System.Linq.Expressions.Expression<Func<T, bool>>[] _whereClauses) {
			// Seed predicate: with a null or empty array the result matches everything.
			System.Linq.Expressions.Expression<Func<T, bool>> whereClause = cp => true;

			if (_whereClauses != null) {
				_whereClauses.ForEach(w => whereClause = AndAlso(whereClause, w));
			}

			return whereClause;
		}
	}
}
