/*
 * Lists professional speciality codes as short values, each labelled with a System.ComponentModel
 * Description attribute that gives its display text. Names and labels don't always match (Dermato
 * is labelled Dermatologue), so code that shows labels must read the attribute rather than call
 * ToString. Besides 25 and 52, nothing is defined from 55 to 59 or from 81 to 98. Casting such a
 * number yields an unnamed value whose ToString is just the digits and which has no Description.
 */
using System.ComponentModel;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// Spécialité des professionnels (médecin / dentiste / pharmacien / vétérinaire)
    /// Valeurs donnée par l'AMELI dans le cadre de la norme tiers-payant 3S
    /// CNAME - Chapitre 8.6.5 - p28/82.
    /// </summary>
    public enum eSpecialityCode : short
    {
        // Utilisé pour les établissements qui n'ont pas de spécialité (ex : laboratoires)
        [Description("None")]
        None = 0,


        #region ---- MCS (Professionnels MCS) ----

        // Utilisé pour tous les médecins généralistes.
        [Description("Médecin")]
        MedecineGenerale = 1,

        /// <summary>
        /// A cast from short maps each number straight to its member, so renumbering a member
        /// changes what every existing number means.
        /// </summary>
        [Description("Anesthésie Réanimation")]
        AnesthesieReanimation = 2,

        [Description("Cardiologie")]
        Cardiologie = 3,

        [Description("Chirurgie Générale")]
        ChirurgieGenerale = 4,

        [Description("Dermatologue")]
        Dermato = 5,

        [Description("Radiologue")]
        Radiologie = 6,

        /// <summary>
        /// Several gynaecology codes exist (7, 70, 77 and 79), each with its own label, so grouping
        /// them needs an explicit list.
        /// </summary>
        [Description("Gynécologue")]
        GynecologieObstetrique = 7,

        [Description("Gastro-Entéro-Hépatologie")]
        GastroEnteroHepatologie = 8,

        [Description("Médecine interne")]
        MedecineInterne = 9,

        [Description("Neuro-chirurgie")]
        NeuroChirurgie = 10,

        [Description("Oto-rhino-laryngologie")]
        OtoRhinoLaryngologie = 11,

        [Description("Pédiatrie")]
        Pediatrie = 12,

        [Description("Pneumologie")]
        Pneumologie = 13,

        [Description("Rhumatologie")]
        Rhumatologie = 14,

        [Description("Ophtalmologue")]
        Ophtalmologie = 15,

        [Description("Urologie")]
        Urologie = 16,

        [Description("Neuro-Psychiatrie")]
        NeuroPsychiatrie = 17,

        [Description("Stomatologue")]
        Stomatologie = 18,

        /// <summary>
        /// Its label matches ChirurgieDentaireOdf (36), so a lookup by label alone cannot tell 19
        /// from 36.
        /// </summary>
        [Description("Chirurgien dentaire")]
        ChirurgieDentaire = 19,

        [Description("Réanimation médicale")]
        ReanimationMedicale = 20,

        /// <summary>
        /// SageFemme is 21 here but 5 in eCategoryCode, just as Infirmier is 24 against 6; the two
        /// enums share member names, not numbers, so a plain cast between them lands on a different
        /// or unnamed member.
        /// </summary>
        [Description("Sage-femme")]
        SageFemme = 21,

        [Description("Spécialiste en médecine générale avec diplôme")]
        SpecialisteMedecineGeneraleAvecDiplome = 22,

        [Description("Spécialiste en médecine générale reconnu par l’ordre")]
        SpecialisteMedecineGeneraleReconnuParLordre = 23,

        [Description("Infirmier")]
        Infirmier = 24,

        // Le code 25 est volontairement absent (cf. CNAME p28/82).

        [Description("Kinésithérapeute")]
        MasseurKine = 26,

        [Description("Pédicure Podologue")]
        Pedicure = 27,

        /// <summary>
        /// Orthophoniste and Orthoptiste get separate codes here, while eCategoryCode merges them
        /// into one member, Orthophoniste_Orthoptiste (9).
        /// </summary>
        [Description("Orthophoniste")]
        Orthophoniste = 28,

        [Description("Orthoptiste")]
        Orthoptiste = 29,

        [Description("Laboratoire d'analyses médicales")]
        Labo = 30,

        [Description("Rééducation-Réadaptation fonctionnelle")]
        ReeducationReadaptationFonctionnelle = 31,

        [Description("Neurologie")]
        Neurologie = 32,

        [Description("Psychiatrie")]
        Psychiatrie = 33,

        [Description("Gériatrie")]
        Geriatrie = 34,

        [Description("Néphrologie")]
        Nephrologie = 35,

        #endregion

        #region ---- ODF ----

        /// <summary>
        /// The ODF region is split between 36 to 38 here and 69 further down; regions only group
        /// source lines and have no effect on values.
        /// </summary>
        [Description("Chirurgien dentaire")]
        ChirurgieDentaireOdf = 36,

        [Description("Anatomo-CytoPathologue")]
        AnatomoCytoPathologie = 37,

        [Description("Directeur de laboratoire médecin")]
        DirecteurLaboratoireMedecin = 38,

        #endregion

        #region ---- FSP ----

        // Utilisé par les établissements de type "labo"
        [Description("Laboratoire d'analyses de biologie médicale polyvalent")]
        LaboratoirePolyvalent = 39,
        [Description("Laboratoire d'analyses de biologie et de cytologie pathologique")]
        LaboratoireAnalysesBiologieCytologiePathologique = 40,

        [Description("Chirurgien orthopédique")]
        ChirurgieOrthopedique = 41,

        [Description("Endocrinologie Métabolique")]
        EndocrinologieMetabolique = 42,

        #endregion

        // Spécialités pour les chirurgiens
        [Description("Chirurgien infantile")]
        ChirurgieInfantile = 43,

        [Description("Chirurgien Maxillo")]
        ChirurgieMaxillo = 44,

        /// <summary>
        /// It is distinct from Stomatologie (18, labelled Stomatologue); the two have separate
        /// numbers and separate labels.
        /// </summary>
        [Description("Chirurgien Stomatologue")]
        ChirurgieStomatologie = 45,

        [Description("Chirurgien Plastique et Esthétique")]
        ChirurgiePlastiqueEsthetique = 46,

        [Description("Chirurgien Thoracique et Cardiologie")]
        ChirurgieThoraciqueCardiologie = 47,

        [Description("Chirurgien Vasculaire")]
        ChirurgieVasculaire = 48,

        [Description("Chirurgien Viscérale et Digestive")]
        ChirurgieVisceraleDigestive = 49,

        /// <summary>
        /// Pharmacien and PharmacienMutualiste (51) have different numbers and labels, while
        /// eCategoryCode has a single Pharmacie member, numbered 2.
        /// </summary>
        [Description("Pharmacien")]
        Pharmacien = 50,
        [Description("Pharmacien mutualiste")]
        PharmacienMutualiste = 51,

        // Le code 52 est volontairement absent (cf. CNAME p28/82).

        [Description("Chirurgien Dentaire spécialité C.O.")]
        ChirurgieDentaireCo = 53,

        /// <summary>
        /// Enum.IsDefined(typeof(eSpecialityCode), (short)55) is false, so an incoming number needs
        /// such a check, since a cast alone accepts it.
        /// </summary>
        [Description("Chirurgien Dentaire spécialité M.B.D.")]
        ChirurgieDentaireMbd = 54,

        #region ---- FSE ----

        /// <summary>
        /// The FSE codes 60 to 68 are contiguous, so the test 60 &lt;= code &lt;= 68 picks out
        /// exactly these nine members.
        /// </summary>
        [Description("Fournisseurs Société")]
        FournisseursSociete = 60,

        [Description("Fournisseurs Artisan")]
        FournisseursArtisan = 61,

        [Description("Fournisseurs Association")]
        FournisseursAssociation = 62,

        [Description("Fournisseurs Orthèses")]
        FournisseursOrtheses = 63,

        [Description("Fournisseurs Optique médicale")]
        FournisseursOptiqueMedicale = 64,

        [Description("Fournisseurs Audioprothèses")]
        FournisseursAudioProtheses = 65,

        [Description("Fournisseurs Prothèses oculaires et faciales")]
        FournisseursProthesesOculairesFaciales = 66,

        [Description("Fournisseurs Podo-orthèses")]
        FournisseursPodoOrtheses = 67,

        [Description("Fournisseurs Ortho prothèses")]
        FournisseursOrthoProtheses = 68,

        #endregion
        #region ---- ODF ----

        [Description("Chirurgien Oral")]
        ChirurgieOrale = 69,

        #endregion

        /// <summary>
        /// From 70 to 80 the values run without gaps and outside any region.
        /// </summary>
        [Description("Gynécologie Médicale")]
        GynecologieMedicale = 70,

        [Description("Hématologie")]
        Hematologie = 71,

        [Description("Médecine nucléaire")]
        MedecineNucleaire = 72,

        [Description("Oncologie Médicale")]
        OncologieMedicale = 73,

        [Description("Oncologie Radiothérapique")]
        OncologieRadiotherapie = 74,

        [Description("Psychiatrie Infantile")]
        PsychiatrieInfantile = 75,

        [Description("Radiothérapie")]
        Radiotherapie = 76,

        [Description("Obstétrique")]
        Obstetrique = 77,

        [Description("Génétique médicale")]
        GenetiqueMedicale = 78,

        [Description("Gynécologie obstétrique et gynécologie médicale")]
        GynecologieObstetriqueGynecologieMedicale = 79,

        [Description("Santé publique et médecine sociale")]
        SantePubliqueMedecineSociale = 80,

        #region ---- FSE établissement ----
        /// <summary>
        /// At 99 this is the highest value and stands alone after the gap from 81; it and every
        /// other value fit in a short, the declared underlying type.
        /// </summary>
        [Description("Employée centre de santé")]
        CsEmployee = 99
        #endregion

    }
}
