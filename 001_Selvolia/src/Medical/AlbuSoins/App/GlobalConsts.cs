using System;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The app's fixed values: the ids of the predefined vital signs and care acts (the same on
    /// every device and on the server), the sample patient, the feature switches and the texts
    /// that name the product.
    /// </summary>
    public static class GlobalConsts
    {
        public static readonly Guid PatientSampleId = new Guid("5a3e0d2c-0001-4c6e-9a51-000000000001");

        // Predefined vital signs (Constante).
        public static readonly Guid AvkId = new Guid("5a3e0d2c-0101-4c6e-9a51-000000000101");
        public static readonly Guid DiureseId = new Guid("5a3e0d2c-0102-4c6e-9a51-000000000102");
        public static readonly Guid DouleursId = new Guid("5a3e0d2c-0103-4c6e-9a51-000000000103");
        public static readonly Guid FrequenceRespiratoireId = new Guid("5a3e0d2c-0104-4c6e-9a51-000000000104");
        public static readonly Guid GlycemieId = new Guid("5a3e0d2c-0105-4c6e-9a51-000000000105");
        public static readonly Guid PoulsId = new Guid("5a3e0d2c-0106-4c6e-9a51-000000000106");
        public static readonly Guid Saturation02Id = new Guid("5a3e0d2c-0107-4c6e-9a51-000000000107");
        public static readonly Guid TemperatureId = new Guid("5a3e0d2c-0108-4c6e-9a51-000000000108");
        public static readonly Guid TensionArterielleId = new Guid("5a3e0d2c-0109-4c6e-9a51-000000000109");

        // Predefined care acts (Soin).
        public static readonly Guid BainPiedId = new Guid("5a3e0d2c-0201-4c6e-9a51-000000000201");
        public static readonly Guid ChangeId = new Guid("5a3e0d2c-0202-4c6e-9a51-000000000202");
        public static readonly Guid PreventionEscarreId = new Guid("5a3e0d2c-0203-4c6e-9a51-000000000203");
        public static readonly Guid ShampoingId = new Guid("5a3e0d2c-0204-4c6e-9a51-000000000204");
        public static readonly Guid SuiviPlaiesId = new Guid("5a3e0d2c-0205-4c6e-9a51-000000000205");
        public static readonly Guid ToiletteId = new Guid("5a3e0d2c-0206-4c6e-9a51-000000000206");

        /// <summary>
        /// Patients whose photo cannot be changed.
        /// </summary>
        public static readonly Guid[] AAPatientsIds = new Guid[0];

        public const bool DisableCabinets = false;
        public const bool DisableSequence = false;
        public const bool RestrictForAAAndDate = false;

        public const string SoftwareName = "AlbuSoins";
        public const string LogicielType = "votre logiciel de facturation";
        public const string WelcomeInAlbusoins = "Bienvenue dans AlbuSoins";
        public const string ContactAssistanceMailAddress = "assistance@example.org";
        public const string KnowledgebaseWebSite = "https://example.org/aide";
        public const string SuggestionWebSite = "https://example.org/suggestions";
    }
}
