/*
 * Builder collects the target, the texts and a hide listener, and show() builds the prompt, which
 * wraps a PromptDialog holding that same builder. The dialog's content is two text rows made from
 * the primary and secondary text, and the prompt's getters read their values back through
 * dialog.Builder. When the dialog is dismissed, the listener gets onHidePrompt with a null event
 * and false, then onHidePromptComplete, in that order.
 */
using System;
using Android.App;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using AndroidX.AppCompat.Widget;

namespace Selvolia.Mobile.Common.Droid
{
    /// <summary>
    /// A tutorial prompt over a target view (a C# port of MaterialTapTargetPrompt, lowerCamel API
    /// kept): it shows a title and a text over the screen until the user taps; then the hide
    /// listener is told. It is shown as a dialog, so it lies over the screen until dismissed.
    /// </summary>
    public class MaterialTapTargetPrompt
    {
        readonly PromptDialog dialog;

        /// <summary>
        /// Private, so show() is the only way to get a prompt; the dialog is created here but not
        /// shown.
        /// </summary>
        MaterialTapTargetPrompt(Builder builder)
        {
            dialog = new PromptDialog(builder.Activity, builder);
        }

        /// <summary>
        /// These read the builder when called, so builder setters used after show() change what
        /// they return.
        /// </summary>
        public View Target => dialog.Builder.Target;
        public string PrimaryText => dialog.Builder.PrimaryText;
        public string SecondaryText => dialog.Builder.SecondaryText;
        /// <summary>
        /// Follows the dialog, so it turns false once the prompt is dismissed.
        /// </summary>
        public bool IsShowing => dialog.IsShowing;

        public void dismiss() => dialog.Dismiss();

        public interface IOnHidePromptListener
        {
            void onHidePrompt(MotionEvent e, bool tappedTarget);
            void onHidePromptComplete();
        }

        /// <summary>
        /// Adapts two delegates to the interface; either may be null, and a null one is simply
        /// skipped.
        /// </summary>
        public class HidePromptListener : IOnHidePromptListener
        {
            readonly Action<MotionEvent, bool> onHide;
            readonly Action onHideComplete;

            public HidePromptListener(Action<MotionEvent, bool> onHidePrompt, Action onHidePromptComplete)
            {
                onHide = onHidePrompt;
                onHideComplete = onHidePromptComplete;
            }

            public void onHidePrompt(MotionEvent e, bool tappedTarget) => onHide?.Invoke(e, tappedTarget);
            public void onHidePromptComplete() => onHideComplete?.Invoke();
        }

        public class Builder
        {
            public Builder(Activity activity) { Activity = activity; }
            internal Activity Activity { get; }
            internal View Target { get; private set; }
            internal string PrimaryText { get; private set; }
            internal string SecondaryText { get; private set; }
            internal int Icon { get; private set; }
            internal IOnHidePromptListener HideListener { get; private set; }

            public Builder setTarget(View target) { Target = target; return this; }
            public Builder setCaptureTouchEventOutsidePrompt(bool capture) => this;
            public Builder setCaptureTouchEventOnFocal(bool capture) => this;
            public Builder setAnimationInterpolator(IInterpolator interpolator) => this;
            public Builder setPrimaryText(string text) { PrimaryText = text; return this; }
            public Builder setSecondaryText(string text) { SecondaryText = text; return this; }
            public Builder setIcon(int resId) { Icon = resId; return this; }
            public Builder setOnHidePromptListener(IOnHidePromptListener listener) { HideListener = listener; return this; }

            /// <summary>Shows the prompt; null when there is no target to show it over.</summary>
            public MaterialTapTargetPrompt show()
            {
                // Without a target no dialog is made, so callers must check for null before
                // calling dismiss().
                if (Target == null) return null;
                var prompt = new MaterialTapTargetPrompt(this);
                // The dialog is shown before the prompt is returned, so a prompt is only handed
                // out once it is on screen.
                prompt.dialog.Show();
                return prompt;
            }
        }

        /// <summary>The prompt on screen: a tap anywhere (any press) hides it.</summary>
        class PromptDialog : Dialog
        {
            public PromptDialog(Activity activity, Builder builder) : base(activity)
            {
                Builder = builder;
                // The primary text appears twice: as the dialog title and as the first row.
                SetTitle(builder.PrimaryText);
                // A LinearLayout is horizontal by default, so the two texts sit side by side.
                var layout = new LinearLayout(activity);
                layout.AddView(new AppCompatTextView(activity) { Text = builder.PrimaryText ?? "" });
                layout.AddView(new AppCompatTextView(activity) { Text = builder.SecondaryText ?? "" });
                SetContentView(layout);
                // The listener is read from the builder when the dialog is dismissed, so one set
                // after show() is still called.
                DismissEvent += (s, e) =>
                {
                    builder.HideListener?.onHidePrompt(null, false);
                    builder.HideListener?.onHidePromptComplete();
                };
            }

            public Builder Builder { get; }
        }
    }
}
