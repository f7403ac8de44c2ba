using System;
using System.Collections.Generic;
using System.Linq;
using I18NPortable;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The app's helpers on the 003 entities: timeline texts, patient avatar and geolocation,
    /// pinning, and the unit, plausible range and last reading of a vital sign.
    /// </summary>
    public static class EntityExtensions
    {
        #region Evenement

        /// <summary>
        /// Pins or unpins the event and saves it. Pinning first unpins the patient's other pinned
        /// event, so at most one stays pinned. A synced event is marked Updated so the change is
        /// pushed; other statuses (new, deleted, sample) are kept.
        /// </summary>
        public static void PinInDb(this Evenement _event, bool _pinned)
        {
            var db = Factory.Singleton.DatabaseManager;
            if (_pinned)
            {
                var current = db.GetCurrentPinnedEvent(_event.PatientId);
                if (current != null && current.EvenementId != _event.EvenementId)
                    current.PinInDb(false);
            }

            _event.IsPinned = _pinned;
            if (_event.SyncStatus == eSyncStatus.Synced)
                _event.SyncStatus = eSyncStatus.Updated;
            db.Update(_event);
        }

        /// <summary>
        /// Timeline title of a treatment event, e.g. "Traitement : insuline retard x 18 - unités".
        /// The text recorded when the treatment was given wins; without it the treatment's current
        /// name and dosage are used.
        /// </summary>
        public static string GetEventTitle(this Evenement _event, Dictionary<Guid, Traitement> _traitements)
        {
            if (!string.IsNullOrWhiteSpace(_event.Description))
                return _event.Description.GetEventTitleCore();

            Traitement traitement = null;
            if (_event.EvenementDetailId.HasValue)
                _traitements?.TryGetValue(_event.EvenementDetailId.Value, out traitement);
            return (traitement?.GetEventDescription() ?? "").GetEventTitleCore();
        }

        /// <summary>
        /// Timeline text of a vital-sign event: name, value and unit, e.g.
        /// "Tension artérielle : 15/8 cmHg" (blood pressure is stored as "15#8"). An unknown vital
        /// sign is shown as "Constante".
        /// </summary>
        public static string GetEventDescription(this Evenement _event, Dictionary<Guid, Constante> _constantes)
        {
            Constante constante = null;
            if (_event.EvenementDetailId.HasValue)
                _constantes?.TryGetValue(_event.EvenementDetailId.Value, out constante);

            var value = _event.Description?.Replace("#", "/");
            if (constante == null)
                return $"{"constante".Translate()} : {value}";

            var unit = constante.GetUnitDisplay();
            return $"{constante.Nom} : {value}" + (string.IsNullOrEmpty(unit) ? "" : " " + unit);
        }

        #endregion

        #region Traitement

        /// <summary>
        /// Text recorded on the event when the treatment is given: the name followed by the
        /// dosage, e.g. "insuline retard x 18 - unités", or the name alone.
        /// </summary>
        public static string GetEventDescription(this Traitement _traitement)
        {
            var dosage = _traitement.GetDosageQuantityFormeText();
            return string.IsNullOrEmpty(dosage) ? _traitement.Nom : $"{_traitement.Nom} {dosage}";
        }

        /// <summary>
        /// Title of a treatment entry from its name or description, e.g. "Traitement : insuline
        /// retard", like the "Soin : …" title of care acts.
        /// </summary>
        public static string GetEventTitleCore(this string _nom)
        {
            return $"{"treatment".Translate()} : {_nom}";
        }

        #endregion

        #region Patient

        /// <summary>
        /// The patient's photo (its local file, or its download address when it is not on the
        /// device), otherwise the default avatar resource (small with _littleAvatar, e.g. "ic_man2",
        /// big otherwise, e.g. "man2").
        /// </summary>
        public static string GetAvatar(this Patient _patient, bool _littleAvatar = false)
        {
            if (_patient.PhotoId.HasValue)
                return PathHelper.GetPhotoPath(_patient.PhotoId.Value);

            return _littleAvatar ? _patient.LittleAvatarImgPath : _patient.BigAvatarImgPath;
        }

        /// <summary>
        /// The id of another patient on the device with the same names and birth date, if any.
        /// </summary>
        public static Guid? FindDuplicate(this Patient _patient)
        {
            return Factory.Singleton.DatabaseManager.GetPatients(true, p => p.PatientId != _patient.PatientId && p.DateNaissance == _patient.DateNaissance)
                .FirstOrDefault(p => string.Equals((p.Nom ?? "").Trim(), (_patient.Nom ?? "").Trim(), StringComparison.OrdinalIgnoreCase)
                    && string.Equals((p.Prenom ?? "").Trim(), (_patient.Prenom ?? "").Trim(), StringComparison.OrdinalIgnoreCase))
                ?.PatientId;
        }

        /// <summary>
        /// Geocodes the patient's address into Latitude and Longitude and returns true when found.
        /// Otherwise (no address, no answer, error) both are reset to 0, which the app reads as
        /// "not located", and false is returned. The patient is not saved.
        /// </summary>
        public static bool UpdateLocalization(this Patient _patient)
        {
            var address = _patient.GetCompleteAddress();
            GpsCoordinates coordinates = null;
            if (!string.IsNullOrWhiteSpace(address))
            {
                try
                {
                    coordinates = Factory.Singleton.DeviceManager.GetCoordinatesFromAddress(address);
                }
                catch (Exception e)
                {
                    Factory.Singleton.LogManager.AddError(e, _patient.PatientId);
                }
            }

            _patient.Latitude = coordinates?.Latitude ?? 0;
            _patient.Longitude = coordinates?.Longitude ?? 0;
            return coordinates != null;
        }

        #endregion

        #region Constante

        /// <summary>
        /// The patient's latest non-deleted reading of this vital sign, or null if there is none.
        /// </summary>
        public static Evenement GetLastValue(this Constante _constante, Guid _patientId)
        {
            var constanteId = _constante.ConstanteId;
            return Factory.Singleton.DatabaseManager
                .GetEvenements(_patientId, e => e.Type == eEvenementType.Constante && e.EvenementDetailId == constanteId)
                .OrderByDescending(e => e.DateCreation)
                .FirstOrDefault();
        }

        /// <summary>
        /// The vital sign a reading is of.
        /// </summary>
        public static Constante GetConstante(this Evenement _event)
        {
            return Factory.Singleton.DatabaseManager.Find<Constante>(_event.EvenementDetailId.Value);
        }

        /// <summary>
        /// The values of a reading: one, or a systole and a diastole stored as "15#8".
        /// </summary>
        public static string[] SplitValues(this Constante _constante, string _value)
        {
            return (_value ?? "").Split('#');
        }

        /// <summary>
        /// True for the predefined blood pressure, entered as a systole and a diastole.
        /// </summary>
        public static bool IsTensionArterielle(this Constante _constante)
        {
            return _constante.ConstanteId == GlobalConsts.TensionArterielleId;
        }

        /// <summary>
        /// Unit of a predefined vital sign, e.g. "cmHg" or "°C"; empty for a user-defined one.
        /// </summary>
        public static string GetUnitDisplay(this Constante _constante)
        {
            switch (ConstanteHelper.GetEnumValue(_constante.ConstanteId))
            {
                case eConstanteType.AVK: return "INR";
                case eConstanteType.Diurese: return "mL";
                case eConstanteType.Douleurs: return "sur 10";
                case eConstanteType.FrequenceRespiratoire: return "mouvements/min";
                case eConstanteType.Glycemie: return "g/L";
                case eConstanteType.Pouls: return "battements/min";
                case eConstanteType.SaturationO2: return "%";
                case eConstanteType.Temperature: return "°C";
                case eConstanteType.TensionArterielle: return "cmHg";
                default: return "";
            }
        }

        /// <summary>
        /// Plausible range of a predefined vital sign, in its unit (for blood pressure, each of
        /// systole and diastole). A value outside it is only confirmed with the user. A
        /// user-defined vital sign has no range: every value is accepted.
        /// </summary>
        public static MinMaxFloatValues GetMinMaxValues(this Constante _constante)
        {
            switch (ConstanteHelper.GetEnumValue(_constante.ConstanteId))
            {
                case eConstanteType.AVK: return new MinMaxFloatValues(0.5f, 10f);
                case eConstanteType.Diurese: return new MinMaxFloatValues(0f, 5000f);
                case eConstanteType.Douleurs: return new MinMaxFloatValues(0f, 10f);
                case eConstanteType.FrequenceRespiratoire: return new MinMaxFloatValues(5f, 60f);
                case eConstanteType.Glycemie: return new MinMaxFloatValues(0.2f, 6f);
                case eConstanteType.Pouls: return new MinMaxFloatValues(30f, 220f);
                case eConstanteType.SaturationO2: return new MinMaxFloatValues(50f, 100f);
                case eConstanteType.Temperature: return new MinMaxFloatValues(34f, 43f);
                case eConstanteType.TensionArterielle: return new MinMaxFloatValues(3f, 30f);
                default: return new MinMaxFloatValues(float.MinValue, float.MaxValue);
            }
        }

        #endregion
    }
}
