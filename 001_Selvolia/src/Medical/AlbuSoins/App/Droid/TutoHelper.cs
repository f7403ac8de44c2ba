/*
 * Shows a material tap-target prompt that highlights one view with a title and message, and
 * reports when the prompt is hidden.
 */
using System;
using Android.App;
using Android.Views;
using Android.Views.Animations;
using AndroidX.Interpolator.View.Animation;
using Selvolia.Mobile.Common.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public class TutoHelper
    {
        public static void Show(Activity activity, View target, string title, string message, Action onPromptHidden, int icon = 0) 
        {
            MaterialTapTargetPrompt.Builder prompt = new MaterialTapTargetPrompt.Builder(activity);
            prompt.setTarget(target);
            // Touches outside the prompt and on the highlighted focal area are both captured by
            // the prompt.
            prompt.setCaptureTouchEventOutsidePrompt(true);
            prompt.setCaptureTouchEventOnFocal(true);
            prompt.setAnimationInterpolator(new FastOutSlowInInterpolator());
            prompt.setPrimaryText(title);
            prompt.setSecondaryText(message);
            // onPromptHidden may be null, and then hiding the prompt does nothing.
            prompt.setOnHidePromptListener(new MaterialTapTargetPrompt.HidePromptListener(null, () => {
                onPromptHidden?.Invoke();
            }));

            // Zero, the default, sets no icon. Android resource ids are non-zero, so 0 can stand
            // for none.
            if (icon > 0) {
                prompt.setIcon(icon);
            }

            prompt.show();
        }
	}
}
