using I18NPortable;
using Newtonsoft.Json;
using Selvolia.Medical.AlbuSoins.App;
using System;

namespace Selvolia.Mobile.Common.Core
{
    /// <summary>
    /// Represents the view model for the photo picker screen.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class PhotoPickerViewModel
        : PhotoPickerViewModel<Factory, eViewKind, DatabaseManager, LogManager, Guid>
    {
        #region Properties

        /// <summary>
        /// Opt-in serialization means only members marked like this one are written to JSON.
        /// </summary>
        [JsonProperty]
        public Guid PatientId { get; set; }

        /// <summary>
        /// The title of the screen.
        /// </summary>
        public override string ScreenTitle => "selectPhoto".Translate();

        #endregion Properties

        #region Initializers

        /// <summary>
        /// Initializes a new instance of the <see cref="PhotoPickerViewModel"/> class.
        /// </summary>
        public PhotoPickerViewModel()
            : base(Factory.Singleton)
        {
            AddInitiator<AddElementViewModel>(vm =>
            {
                // The patient comes from the calling screen; when opened from the patient form, it
                // is left unchanged.
                PatientId = vm.PatientId;

                Init(() => Factory.Singleton.Navigator.StartView(eViewKind.AddPhoto, false, false, true, true), 0);
            });

            AddInitiator<PatientFormViewModel>(vm =>
            {
                // From the patient form, the action passed to Init pops the current view rather
                // than starting a new one.
                Init(() => Factory.Singleton.Navigator.PopCurrentView(false), 0);
            });
        }

        #endregion Initializers
    }
}
