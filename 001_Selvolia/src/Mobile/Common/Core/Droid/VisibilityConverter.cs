/*
 * Two-way binding converter between bool and Android ViewStates: true becomes Visible and false
 * becomes Gone.
 */
using System;
using System.Linq.Expressions;
using Android.Text.Method;
using Android.Views;
using ReactiveUI;

namespace Selvolia.Mobile.Common.Core.Droid
{
    class VisibilityConverter : IBindingTypeConverter
    {
        public int GetAffinityForObjects(Type fromType, Type toType)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// toType and conversionHint are ignored; only the runtime type of from chooses the branch.
        /// </summary>
        public bool TryConvert(object from, Type toType, object conversionHint, out object result)
        {
            if (from is bool)
            {
                result = (bool)from ? ViewStates.Visible : ViewStates.Gone;
                return true;
            }
            if (from is ViewStates)
            {
				// Only Visible maps back to true, so both Invisible and Gone become false.
				result = (ViewStates)from == ViewStates.Visible;
                return true;
            }

            // Any from value that is neither bool nor ViewStates, including null, throws.
            throw new NotImplementedException();
        }
    }
}
