/*
 * Location picker for SuiviPlaiesLocationViewModel that shows a figure in front or back view and
 * animates the switch between them. OnCreate ties the view model's ManIsFront to AnimateMan, which
 * swaps the figure image through a short frame animation and, with circular reveals, changes which
 * of the two selected labels is visible; two end handlers then hide the label that shrank away.
 * The animators and the FirstAnimationDone flag are kept between calls so a new switch can cancel
 * a running one and so the very first call sets the state without animating.
 */
using System;
using System.Reactive.Linq;

using Android.App;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.Views;
using AndroidX.AppCompat.Widget;

using I18NPortable;

using ReactiveUI;

using Selvolia.Medical.AlbuSoins;
using Selvolia.Medical.AlbuSoins.App.Droid;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    using Android.Animation;
    using Android.Graphics.Drawables;
    using Android.Views;
    using Android.Widget;
    using AndroidX.AppCompat.Widget;
    using AndroidX.Core.Content.Resources;
    using SuiviPlaiesLocationViewModel = Selvolia.Medical.AlbuSoins.App.SuiviPlaiesLocationViewModel;

    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class SelectLocalisationActivity : BackingResultActivity<SelectLocalisationActivity, SuiviPlaiesLocationViewModel>
    {
        /// <summary>
        /// False until AnimateMan has run once; the first call sets image and labels directly,
        /// every later call animates.
        /// </summary>
        bool FirstAnimationDone = false;
        /// <summary>
        /// Reveal and hide animators of the latest switch, kept so the next switch can cancel them
        /// mid-run.
        /// </summary>
        Animator animReveal;
        Animator animHide;
        /// <summary>
        /// View references set in FindActivityViews; tvFront, tvBack and their Selected pair come
        /// from ids named tvLocation…, the others from ids matching the field name.
        /// </summary>
        public AppCompatImageView ivMan;
        public AppCompatTextView tvFront;
        public AppCompatTextView tvBack;
        public AppCompatTextView tvFrontSelected;
        public AppCompatTextView tvBackSelected;
        public AppCompatEditText etDetail;
        public AppCompatTextView vLocationLeft;
        public AppCompatTextView vLocationRight;
        public AppCompatEditText etLocation;
        public FrameLayout vLocationFront;
        public FrameLayout vLocationBack;
        public AppCompatImageView ivDelete;
        public FrameLayout vManHead;
        public FrameLayout vManEpauleDroite;
        public FrameLayout vManEpauleGauche;
        public FrameLayout vManBrasDroit;
        public FrameLayout vManBrasGauche;
        public FrameLayout vManAvantBrasDroit;
        public FrameLayout vManAvantBrasGauche;
        public FrameLayout vManMainDroite;
        public FrameLayout vManMainGauche;
        public FrameLayout vManTorse;
        public FrameLayout vManAbdomen;
        public FrameLayout vManHanche;
        public FrameLayout vManCuisseDroite;
        public FrameLayout vManCuisseGauche;
        public FrameLayout vManJambeDroite;
        public FrameLayout vManJambeGauche;
        public FrameLayout vManPiedDroit;
        public FrameLayout vManPiedGauche;

        protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            // The callback reads ViewModel.ManIsFront at the time it runs and passes it to
            // AnimateMan.
            this.BuildBinding<bool>(x => x.ManIsFront, () => AnimateMan(ViewModel.ManIsFront));
        }

        private void AnimateMan(bool toFront)
        {
            // A running switch is stopped first; both end handlers are removed before Cancel
            // because Animator.Cancel also raises AnimationEnd, which would hide a label the new
            // switch is about to show, e.g. back then quickly front would let a stale
            // OnAnimToBackEnded set tvFrontSelected to Gone.
            if (animReveal != null && animReveal.IsRunning
                || animHide != null && animHide.IsRunning)
            {
                animHide.AnimationEnd -= OnAnimToFrontEnded;
                animHide.AnimationEnd -= OnAnimToBackEnded;
                animReveal?.Cancel();
                animHide?.Cancel();
            }

            // After the first call the figure turns through a two-frame drawable: the side image
            // (man_left toward the front, man_right toward the back) for 200 ms, then the target
            // image for 100 ms, 300 ms in all; OneShot stops on the last frame instead of looping.
            if (FirstAnimationDone)
            {
                var animationDrawable = new AnimationDrawable();
                animationDrawable.OneShot = true;
                animationDrawable.AddFrame(ResourcesCompat.GetDrawable(Resources, toFront ? Resource.Drawable.man_left : Resource.Drawable.man_right, null), 200);
                animationDrawable.AddFrame(ResourcesCompat.GetDrawable(Resources, toFront ? Resource.Drawable.man_front : Resource.Drawable.man_back, null), 100);
                ivMan.SetImageDrawable(animationDrawable);
                animationDrawable.Start();
            }
            else
            {
                // First call: the target image is shown at once, with no turn.
                ivMan.SetImageDrawable(ResourcesCompat.GetDrawable(Resources, toFront ? Resource.Drawable.man_front : Resource.Drawable.man_back, null));
            }

            // CreateCircularReveal exists only from API level 21, so older devices and the first
            // call take the plain visibility branches below.
            if (FirstAnimationDone && (int)Android.OS.Build.VERSION.SdkInt >= 21)
            {
                if (toFront)
                {
                    // The front label is revealed from the right edge at mid height of tvFront,
                    // radius 0 to its width; e.g. a 200×60 label gives center (200, 30) and radius
                    // 0→200, while the back label shrinks from its left edge, radius width→0.
                    animReveal = ViewAnimationUtils.CreateCircularReveal(tvFrontSelected,
                        tvFront.Width, tvFront.Height / 2, 0, tvFront.Width);

                    animHide = ViewAnimationUtils.CreateCircularReveal(tvBackSelected,
                        0, tvBack.Height / 2, tvBack.Width, 0);

                    // Both labels must be visible for both animations to draw; the one being
                    // hidden is set Gone only when animHide ends.
                    tvFrontSelected.Visibility = ViewStates.Visible;
                    tvBackSelected.Visibility = ViewStates.Visible;
                    // Only animHide carries an end handler; animReveal leaves its label visible.
                    animHide.AnimationEnd += OnAnimToFrontEnded;
                    animReveal.Start();
                    animHide.Start();
                }
                else
                {
                    // Mirror of the front case: reveal from the back label's left edge and shrink
                    // the front label toward its right edge.
                    animReveal = ViewAnimationUtils.CreateCircularReveal(tvBackSelected,
                        0, tvBack.Height / 2, 0, tvBack.Width);

                    animHide = ViewAnimationUtils.CreateCircularReveal(tvFrontSelected,
                        tvFront.Width, tvFront.Height / 2, tvFront.Width, 0);

                    tvBackSelected.Visibility = ViewStates.Visible;
                    tvFrontSelected.Visibility = ViewStates.Visible;
                    animHide.AnimationEnd += OnAnimToBackEnded;
                    animReveal.Start();
                    animHide.Start();
                }
            }
            else if (toFront)
            {
                tvFrontSelected.Visibility = ViewStates.Visible;
                tvBackSelected.Visibility = ViewStates.Gone;
            }
            else
            {
                tvFrontSelected.Visibility = ViewStates.Gone;
                tvBackSelected.Visibility = ViewStates.Visible;
            }
            // Set last, so the checks above still see false during the first call.
            FirstAnimationDone = true;
        }

        /// <summary>
        /// End handlers for animHide: each sets to Gone the label that has just shrunk to radius 0,
        /// leaving only the selected side visible.
        /// </summary>
        private void OnAnimToBackEnded(object sender, EventArgs e) => tvFrontSelected.Visibility = ViewStates.Gone;

        private void OnAnimToFrontEnded(object sender, EventArgs e) => tvBackSelected.Visibility = ViewStates.Gone;

        protected override int LayoutRessourceId => Resource.Layout.a_suivi_plaies_location;

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Item id TO_HOME is the OK action that the base class handles, which in turn calls
            // SaveAction.
            menu.Add(0, (int)MenuItems.TO_HOME, 0, "OK").SetShowAsActionFlags(ShowAsAction.Always);
            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// Delegates to ViewModel.Save; the view fields are not read here.
        /// </summary>
        protected override void SaveAction()
        {
            ViewModel.Save();
        }

        protected override void FindActivityViews()
        {
            // Generic lookups for the image and the four labels, plain casts for the rest; a view
            // of the wrong type under a cast id throws InvalidCastException.
            ivMan = FindViewById<AppCompatImageView>(Resource.Id.ivMan);
            tvFront = FindViewById<AppCompatTextView>(Resource.Id.tvLocationFront);
            tvBack = FindViewById<AppCompatTextView>(Resource.Id.tvLocationBack);
            tvFrontSelected = FindViewById<AppCompatTextView>(Resource.Id.tvLocationFrontSelected);
            tvBackSelected = FindViewById<AppCompatTextView>(Resource.Id.tvLocationBackSelected);
            etDetail = (AppCompatEditText)FindViewById(Resource.Id.etDetail);
            vLocationLeft = (AppCompatTextView)FindViewById(Resource.Id.vLocationLeft);
            vLocationRight = (AppCompatTextView)FindViewById(Resource.Id.vLocationRight);
            etLocation = (AppCompatEditText)FindViewById(Resource.Id.etLocation);
            vLocationFront = (FrameLayout)FindViewById(Resource.Id.vLocationFront);
            vLocationBack = (FrameLayout)FindViewById(Resource.Id.vLocationBack);
            ivDelete = (AppCompatImageView)FindViewById(Resource.Id.ivDelete);
            vManHead = (FrameLayout)FindViewById(Resource.Id.vManHead);
            vManEpauleDroite = (FrameLayout)FindViewById(Resource.Id.vManEpauleDroite);
            vManEpauleGauche = (FrameLayout)FindViewById(Resource.Id.vManEpauleGauche);
            vManBrasDroit = (FrameLayout)FindViewById(Resource.Id.vManBrasDroit);
            vManBrasGauche = (FrameLayout)FindViewById(Resource.Id.vManBrasGauche);
            vManAvantBrasDroit = (FrameLayout)FindViewById(Resource.Id.vManAvantBrasDroit);
            vManAvantBrasGauche = (FrameLayout)FindViewById(Resource.Id.vManAvantBrasGauche);
            vManMainDroite = (FrameLayout)FindViewById(Resource.Id.vManMainDroite);
            vManMainGauche = (FrameLayout)FindViewById(Resource.Id.vManMainGauche);
            vManTorse = (FrameLayout)FindViewById(Resource.Id.vManTorse);
            vManAbdomen = (FrameLayout)FindViewById(Resource.Id.vManAbdomen);
            vManHanche = (FrameLayout)FindViewById(Resource.Id.vManHanche);
            vManCuisseDroite = (FrameLayout)FindViewById(Resource.Id.vManCuisseDroite);
            vManCuisseGauche = (FrameLayout)FindViewById(Resource.Id.vManCuisseGauche);
            vManJambeDroite = (FrameLayout)FindViewById(Resource.Id.vManJambeDroite);
            vManJambeGauche = (FrameLayout)FindViewById(Resource.Id.vManJambeGauche);
            vManPiedDroit = (FrameLayout)FindViewById(Resource.Id.vManPiedDroit);
            vManPiedGauche = (FrameLayout)FindViewById(Resource.Id.vManPiedGauche);
        }
    }
}
