/*
 * Lets the user pick where a wound sits on a body figure that can be shown from the front or the
 * back, and keeps a readable label for the choice. When opened from AddSuiviPlaiesViewModel, the
 * initiator copies the wound's saved location, side and details, and then watches Location and
 * Front to rebuild TextLocation. ManIsFront holds which side of the figure is on screen, while
 * Front records the side of the chosen location. Each body-part command stores both values
 * together, so the recorded side always matches the figure the user tapped. Paired limbs are
 * mirrored when the figure is seen from the back.
 */
using System;
using System.Reactive.Subjects;
using Newtonsoft.Json;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;
using I18NPortable;
using ReactiveUI;
using System.Reactive.Linq;
using System.Windows.Input;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// OptIn means only Location, Front and Details are written to JSON; the display orientation,
    /// the labels and the cached commands are rebuilt rather than serialized.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class SuiviPlaiesLocationViewModel : ViewModel
    {
        #region Properties
        Selvolia.Medical.AlbuSoinsV2.Objects.eWoundLocation location;
        /// <summary>
        /// Orientation currently drawn; changed only by the front/back commands and used by every
        /// body-part command to decide mirroring and the recorded side.
        /// </summary>
        bool manIsFront;
        /// <summary>
        /// Side recorded with the location, copied from ManIsFront at the moment a body part is
        /// tapped, so switching the figure afterwards does not change it.
        /// </summary>
        bool front;
        string textLeft;
        string textRight;
        string textLocation;
        /// <summary>
        /// Backing fields for lazily built commands; each getter creates its command once and then
        /// returns the same instance.
        /// </summary>
        ICommand btFrontCommand;
        ICommand btBackCommand;
        ICommand btDeleteLocation;
        ICommand btLocationHead;
        ICommand btLocationEpauleDroite;
        ICommand btLocationEpauleGauche;
        ICommand btLocationBrasDroit;
        ICommand btLocationBrasGauche;
        ICommand btLocationAvantBrasDroit;
        ICommand btLocationAvantBrasGauche;
        ICommand btLocationMainDroite;
        ICommand btLocationMainGauche;
        ICommand btLocationTorse;
        ICommand btLocationAbdomen;
        ICommand btLocationHanche;
        ICommand btLocationCuisseDroite;
        ICommand btLocationCuisseGauche;
        ICommand btLocationJambeDroite;
        ICommand btLocationJambeGauche;
        ICommand btLocationPiedDroit;
        ICommand btLocationPiedGauche;

        /// <summary>
        /// Field initializers run before the constructor, so both labels are translated once per
        /// instance and reused for every left/right swap.
        /// </summary>
        string d = "d".Translate();
        string g = "g".Translate();

        #endregion

        public SuiviPlaiesLocationViewModel()
        {
            // Runs with the calling AddSuiviPlaiesViewModel, whose Wound supplies the starting
            // values.
            AddInitiator<AddSuiviPlaiesViewModel>(vm =>
            {
                Location = vm.Wound.Location;
                // Both start from LocationFront, so the figure opens on the side where the saved
                // location was recorded.
                ManIsFront = vm.Wound.LocationFront;
                Front = vm.Wound.LocationFront;
                Details = vm.Wound.LocationDetails;
                // The two labels are always opposite: front view gives TextLeft = d and TextRight
                // = g, back view gives the reverse, matching the two orientation commands.
                TextLeft = ManIsFront ? d : g;
                TextRight = ManIsFront ? g : d;
                TextLocation = "";
                // WhenAnyValue emits the current pair on subscribing, so the blank text set just
                // above is replaced at once; every later change to Location or Front recomputes
                // it.
                this.WhenAnyValue(x => x.Location, x => x.Front).Subscribe(_ =>
                {
                    TextLocation = eWoundLocationHelper.ToText(Location, Front);
                });
            });
        }
        /// <summary>
        /// Only closes the screen; the selected values are already held in this view model's
        /// properties.
        /// </summary>
        public void Save()
        {
            Factory.Navigator.PopCurrentView(true);
        }

        #region Binders

        public override string ScreenTitle
        {
            get
            {
                return "selectLocation".Translate();
            }
        }

        /// <summary>
        /// Setting this raises change notification, which feeds the subscription that rebuilds
        /// TextLocation.
        /// </summary>
        [JsonProperty]
        public Selvolia.Medical.AlbuSoinsV2.Objects.eWoundLocation Location
        {
            get { return location; }
            set { this.RaiseAndSetIfChanged(ref location, value); }
        }

        /// <summary>
        /// Not marked JsonProperty, so it is not serialized.
        /// </summary>
        public bool ManIsFront
        {
            get { return manIsFront; }
            set { this.RaiseAndSetIfChanged(ref manIsFront, value); }
        }

        [JsonProperty]
        public bool Front
        {
            get { return front; }
            set { this.RaiseAndSetIfChanged(ref front, value); }
        }

        /// <summary>
        /// A plain auto-property with no change notification, unlike the other bound properties.
        /// </summary>
        [TWPropertyBinding(UIComponentName = "etDetail")]
        [JsonProperty]
        public string Details { get; set; }

        [OWPropertyBinding(UIComponentName = "vLocationLeft")]
        public string TextLeft
        {
            get { return textLeft; }
            set { this.RaiseAndSetIfChanged(ref textLeft, value); }
        }
        [OWPropertyBinding(UIComponentName = "vLocationRight")]
        public string TextRight
        {
            get { return textRight; }
            set { this.RaiseAndSetIfChanged(ref textRight, value); }
        }

        [OWPropertyBinding(UIComponentName = "etLocation")]
        public string TextLocation
        {
            get { return textLocation; }
            set { this.RaiseAndSetIfChanged(ref textLocation, value); }
        }

        /// <summary>
        /// Bound only on Android; switches the figure to the front and swaps the labels without
        /// touching Location or Front.
        /// </summary>
        [CommandBinding(Platform = eBindingPlatform.Android, UIComponentName = "vLocationFront")]
        public ICommand BtFrontCommand
        {
            get
            {
                return btFrontCommand ?? (btFrontCommand = BuildCommand(() =>
                {
                    ManIsFront = true;
                    TextLeft = d;
                    TextRight = g;
                }));
            }
        }
        /// <summary>
        /// Back view: the labels swap so g is on the left, and later limb taps are mirrored.
        /// </summary>
        [CommandBinding(Platform = eBindingPlatform.Android, UIComponentName = "vLocationBack")]
        public ICommand BtBackCommand
        {
            get
            {
                return btBackCommand ?? (btBackCommand = BuildCommand(() =>
                {
                    ManIsFront = false;
                    TextLeft = g;
                    TextRight = d;
                }));
            }
        }
        /// <summary>
        /// Clears the location to None but leaves Front as it was; the subscription still rebuilds
        /// TextLocation for the new pair.
        /// </summary>
        [CommandBinding(Platform = eBindingPlatform.Android, UIComponentName = "ivDelete")]
        public ICommand BtDeleteLocation
        {
            get
            {
                return btDeleteLocation ?? (btDeleteLocation = BuildCommand(() =>
                {
                    Location = eWoundLocation.None;
                }));
            }
        }
        /// <summary>
        /// Midline parts such as the head use the same location on either side; only Front records
        /// which side was tapped.
        /// </summary>
        [CommandBinding(UIComponentName = "vManHead")]
        public ICommand BtLocationHead
        {
            get
            {
                return btLocationHead ?? (btLocationHead = BuildCommand(() =>
                {
                    Front = ManIsFront;
                    Location = eWoundLocation.Head;
                }));
            }
        }
        [CommandBinding(UIComponentName = "vManEpauleDroite")]
        public ICommand BtLocationEpauleDroite
        {
            get
            {
                // Mirrored limb: on the front view this gives ShoulderRight, on the back view the
                // same view gives ShoulderLeft, since the figure's sides are reversed when seen
                // from behind.
                return btLocationEpauleDroite ?? (btLocationEpauleDroite = BuildCommand(() =>
                {
                    Front = ManIsFront;
                    Location = ManIsFront ? eWoundLocation.ShoulderRight : eWoundLocation.ShoulderLeft;
                }));
            }
        }
        [CommandBinding(UIComponentName = "vManEpauleGauche")]
        public ICommand BtLocationEpauleGauche
        {
            get
            {
                // Mirror of the right-shoulder command: ShoulderLeft from the front, ShoulderRight
                // from the back.
                return btLocationEpauleGauche ?? (btLocationEpauleGauche = BuildCommand(() =>
                {
                    Front = ManIsFront;
                    Location = ManIsFront ? eWoundLocation.ShoulderLeft : eWoundLocation.ShoulderRight;
                }));
            }
        }
        [CommandBinding(UIComponentName = "vManBrasDroit")]
        public ICommand BtLocationBrasDroit
        {
            get
            {
                return btLocationBrasDroit ?? (btLocationBrasDroit = BuildCommand(() =>
                {
                    Front = ManIsFront;
                    Location = ManIsFront ? eWoundLocation.ArmRight : eWoundLocation.ArmLeft;
                }));
            }
        }
        [CommandBinding(UIComponentName = "vManBrasGauche")]
        public ICommand BtLocationBrasGauche
        {
            get
            {
                return btLocationBrasGauche ?? (btLocationBrasGauche = BuildCommand(() =>
                {
                    Front = ManIsFront;
                    Location = ManIsFront ? eWoundLocation.ArmLeft : eWoundLocation.ArmRight;
                }));
            }
        }
        [CommandBinding(UIComponentName = "vManAvantBrasDroit")]
        public ICommand BtLocationAvantBrasDroit
        {
            get
            {
                return btLocationAvantBrasDroit ?? (btLocationAvantBrasDroit = BuildCommand(() =>
                {
                    Front = ManIsFront;
                    Location = ManIsFront ? eWoundLocation.ForearmRight : eWoundLocation.ForearmLeft;
                }));
            }
        }
        [CommandBinding(UIComponentName = "vManAvantBrasGauche")]
        public ICommand BtLocationAvantBrasGauche
        {
            get
            {
                return btLocationAvantBrasGauche ?? (btLocationAvantBrasGauche = BuildCommand(() =>
                {
                    Front = ManIsFront;
                    Location = ManIsFront ? eWoundLocation.ForearmLeft : eWoundLocation.ForearmRight;
                }));
            }
        }
        [CommandBinding(UIComponentName = "vManMainDroite")]
        public ICommand BtLocationMainDroite
        {
            get
            {
                return btLocationMainDroite ?? (btLocationMainDroite = BuildCommand(() =>
                {
                    Front = ManIsFront;
                    Location = ManIsFront ? eWoundLocation.HandRight : eWoundLocation.HandLeft;
                }));
            }
        }
        [CommandBinding(UIComponentName = "vManMainGauche")]
        public ICommand BtLocationMainGauche
        {
            get
            {
                return btLocationMainGauche ?? (btLocationMainGauche = BuildCommand(() =>
                {
                    Front = ManIsFront;
                    Location = ManIsFront ? eWoundLocation.HandLeft : eWoundLocation.HandRight;
                }));
            }
        }
        [CommandBinding(UIComponentName = "vManTorse")]
        public ICommand BtLocationTorse
        {
            get
            {
                return btLocationTorse ?? (btLocationTorse = BuildCommand(() =>
                {
                    Front = ManIsFront;
                    Location = eWoundLocation.Torso;
                }));
            }
        }
        [CommandBinding(UIComponentName = "vManAbdomen")]
        public ICommand BtLocationAbdomen
        {
            get
            {
                return btLocationAbdomen ?? (btLocationAbdomen = BuildCommand(() =>
                {
                    Front = ManIsFront;
                    Location = eWoundLocation.Abdomen;
                }));
            }
        }
        /// <summary>
        /// Midline part: always Hip, with Front taken from the current orientation.
        /// </summary>
        [CommandBinding(UIComponentName = "vManHanche")]
        public ICommand BtLocation
        {
            get
            {
                return btLocationHanche ?? (btLocationHanche = BuildCommand(() =>
                {
                    Front = ManIsFront;
                    Location = eWoundLocation.Hip;
                }));
            }
        }
        [CommandBinding(UIComponentName = "vManCuisseDroite")]
        public ICommand BtLocationCuisseDroite
        {
            get
            {
                // Example: with ManIsFront false this records Front = false and ThighLeft.
                return btLocationCuisseDroite ?? (btLocationCuisseDroite = BuildCommand(() =>
                {
                    Front = ManIsFront;
                    Location = ManIsFront ? eWoundLocation.ThighRight : eWoundLocation.ThighLeft;
                }));
            }
        }
        [CommandBinding(UIComponentName = "vManCuisseGauche")]
        public ICommand BtLocationCuisseGauche
        {
            get
            {
                return btLocationCuisseGauche ?? (btLocationCuisseGauche = BuildCommand(() =>
                {
                    Front = ManIsFront;
                    Location = ManIsFront ? eWoundLocation.ThighLeft : eWoundLocation.ThighRight;
                }));
            }
        }
        [CommandBinding(UIComponentName = "vManJambeDroite")]
        public ICommand BtLocationJambeDroite
        {
            get
            {
                return btLocationJambeDroite ?? (btLocationJambeDroite = BuildCommand(() =>
                {
                    Front = ManIsFront;
                    Location = ManIsFront ? eWoundLocation.LegRight : eWoundLocation.LegLeft;
                }));
            }
        }
        [CommandBinding(UIComponentName = "vManJambeGauche")]
        public ICommand BtLocationJambeGauche
        {
            get
            {
                return btLocationJambeGauche ?? (btLocationJambeGauche = BuildCommand(() =>
                {
                    Front = ManIsFront;
                    Location = ManIsFront ? eWoundLocation.LegLeft : eWoundLocation.LegRight;
                }));
            }
        }
        [CommandBinding(UIComponentName = "vManPiedDroit")]
        public ICommand BtLocationPiedDroit
        {
            get
            {
                return btLocationPiedDroit ?? (btLocationPiedDroit = BuildCommand(() =>
                {
                    Front = ManIsFront;
                    Location = ManIsFront ? eWoundLocation.FootRight : eWoundLocation.FootLeft;
                }));
            }
        }
        [CommandBinding(UIComponentName = "vManPiedGauche")]
        public ICommand BtLocationPiedGauche
        {
            get
            {
                // Same mirroring rule as every paired limb: FootLeft on the front view, FootRight
                // on the back view.
                return btLocationPiedGauche ?? (btLocationPiedGauche = BuildCommand(() =>
                {
                    Front = ManIsFront;
                    Location = ManIsFront ? eWoundLocation.FootLeft : eWoundLocation.FootRight;
                }));
            }
        }
        #endregion
    }
}
