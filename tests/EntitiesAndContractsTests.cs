/*
 * Exercises the shared entity contract and the small helper extensions of the medical model
 * through xUnit facts and theories. Each test builds its inputs inline and asserts on return
 * values, mutated fields or thrown exception types. The entity tests drive Amo through the
 * IEntityObject interface for copying (InitWith), three-way Merge and IsSame. Private stub classes
 * implement IWithNames and IWithKM so their extension methods can run without real entities. The
 * rest checks category codes read from practitioner numbers, name casing, kilometre selection, the
 * toolbox login result, French labels of wound and treatment enums, and how sync result pages
 * merge.
 */
using System;
using Selvolia.Data.Entity;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Medical.Mobile.WebApi;
using Selvolia.Medical.Objects;
using Selvolia.Medical.SesamVitale.Objects;
using Xunit;

namespace Selvolia.Tests
{
    public class EntitiesAndContractsTests
    {
        /// <summary>
        /// Minimal IWithNames implementation, so the name extension methods (GetFullName,
        /// GetFullNameFriendly, GetAvatarHash) can be called on plain values, including null name
        /// parts.
        /// </summary>
        private sealed class Person : IWithNames { public string LastName { get; set; } public string FirstName { get; set; } }

        /// <summary>
        /// Minimal IWithKM implementation: three kilometre counters plus the type that selects
        /// among them, read by GetKilometersNumbers and by the InitWith and Equals extensions.
        /// </summary>
        private sealed class Km : IWithKM { public int KMS { get; set; } public int KMM { get; set; } public int KMP { get; set; } public eKilometerType KMT { get; set; } }

        /// <summary>
        /// Builds an Amo with only Id and Name set; the default name keeps calls short when only
        /// the Id matters.
        /// </summary>
        private static Amo NewAmo(Guid id, string name = "CPAM") => new Amo { Id = id, Name = name };

        // ---- 009: entity copy / merge / compare ----

        [Fact]
        public void InitWith_CopiesFieldsAndReportsChangeOnlyOnce()
        {
            var id = Guid.NewGuid();
            var cabinet = Guid.NewGuid();
            var target = NewAmo(id, "Old");
            var source = new Amo { Id = id, Name = "CPAM Lyon", CaisseCode = "691", CabinetId = cabinet };
            // InitWith and Merge are called through the IEntityObject interface. All three flags
            // stay false in this test.
            IEntityObject entity = target;
            // The first copy writes Name, CaisseCode and CabinetId onto the target and returns
            // true because fields changed.
            Assert.True(entity.InitWith(source, false, false, false));
            Assert.Equal("CPAM Lyon", target.Name);
            Assert.Equal("691", target.CaisseCode);
            Assert.Equal(cabinet, target.CabinetId);
            // A second copy from the same source finds nothing left to change, so it returns
            // false: the result reports a change, not the act of copying.
            Assert.False(entity.InitWith(source, false, false, false));
        }

        [Fact]
        public void InitWith_OtherId_ThrowsBeforeCopying()
        {
            IEntityObject target = NewAmo(Guid.NewGuid(), "Old");
            // The ids differ, so InitWith throws InvalidOperationException. The next assertion
            // shows the throw comes before any field is copied, since Name is still Old.
            Assert.Throws<InvalidOperationException>(() => target.InitWith(NewAmo(Guid.NewGuid(), "New"), false, false, false));
            Assert.Equal("Old", ((Amo)target).Name);
        }

        [Fact]
        public void InitWithAndMerge_NullOrOtherEntityType_AreRejected()
        {
            // Guid.Empty is accepted as an id here; only the argument checks are under test.
            IEntityObject target = NewAmo(Guid.Empty);
            Assert.Throws<ArgumentNullException>(() => target.InitWith(null, false, false, false));
            // A Zone source is another entity type and surfaces as InvalidCastException, not as an
            // argument error.
            Assert.Throws<InvalidCastException>(() => target.InitWith(new Zone(), false, false, false));
            // Merge also checks its arguments: a null updated version throws ArgumentNullException
            // even though the historical and edited versions are valid.
            Assert.Throws<ArgumentNullException>(() => target.Merge(NewAmo(Guid.Empty), null, NewAmo(Guid.Empty)));
        }

        [Theory, InlineData(true), InlineData(false)]
        public void InitWith_TimeStampChangeCountsOnlyWhenAsked(bool includeTimeStampChanges)
        {
            var id = Guid.NewGuid();
            var target = NewAmo(id);
            var source = NewAmo(id);
            // Only the timestamp differs between the two otherwise identical Amo objects.
            source.TimeStampDatas = new byte[] { 1, 2 };
            // With the third flag set, the stamp is copied in both cases, as the next assertion
            // shows. The fourth flag alone decides whether that copy makes InitWith return true,
            // so the result equals the theory parameter.
            Assert.Equal(includeTimeStampChanges, ((IEntityObject)target).InitWith(source, false, true, includeTimeStampChanges));
            Assert.Equal(new byte[] { 1, 2 }, target.TimeStampDatas);
        }

        [Fact]
        public void Merge_KeepsEditsUnlessUpdatedCopyChangedTheField()
        {
            var id = Guid.NewGuid();
            // Three-way merge inputs: historical is the common base, updated the newer stored copy
            // and edited the local change. Name goes A, A, B; PhoneNumber goes 01, 02, 03;
            // CabinetId differs in all three.
            var historical = new Amo { Id = id, Name = "A", PhoneNumber = "01", CabinetId = Guid.NewGuid() };
            var updated = new Amo { Id = id, Name = "A", PhoneNumber = "02", CabinetId = Guid.NewGuid() };
            var edited = new Amo { Id = id, Name = "B", PhoneNumber = "03", CabinetId = Guid.NewGuid() };
            var target = NewAmo(id);
            ((IEntityObject)target).Merge(historical, updated, edited);
            // Only the edit changed Name (A to B) and the update left it alone, so the edited
            // value survives.
            Assert.Equal("B", target.Name);
            // The update changed PhoneNumber (01 to 02), so the updated value wins over the edited
            // 03.
            Assert.Equal("02", target.PhoneNumber);
            // CabinetId is expected from the historical version, even though both later versions
            // changed it.
            Assert.Equal(historical.CabinetId, target.CabinetId);
        }

        [Theory, InlineData(true), InlineData(false)]
        public void Merge_VersionWithOtherId_Throws(bool updatedDiffers)
        {
            var id = Guid.NewGuid();
            // Exactly one of updated and edited carries a different id; either case must throw
            // InvalidOperationException.
            var updated = NewAmo(updatedDiffers ? Guid.NewGuid() : id);
            var edited = NewAmo(updatedDiffers ? id : Guid.NewGuid());
            Assert.Throws<InvalidOperationException>(() => ((IEntityObject)NewAmo(id)).Merge(NewAmo(id), updated, edited));
        }

        [Fact]
        public void IsSame_ComparesStoredFieldsAndRejectsNull()
        {
            var amo = new Amo { Id = Guid.NewGuid(), Name = "CPAM", RegimeCode = "01" };
            // The Amo copy constructor gives an object that IsSame accepts. Changing a single
            // stored field, RegimeCode, then makes the comparison false.
            var copy = new Amo(amo);
            Assert.True(amo.IsSame(copy, false));
            copy.RegimeCode = "02";
            Assert.False(amo.IsSame(copy, false));
            Assert.Throws<ArgumentNullException>(() => amo.IsSame(null, false));
        }

        [Theory, InlineData(false, true), InlineData(true, false)]
        public void IsSame_StampsComparedOnlyWithMedicalProperties(bool includeMedical, bool expected)
        {
            var amo = NewAmo(Guid.NewGuid());
            // Only UserStamp differs. With the medical-properties flag false the stamps are
            // ignored and IsSame is true; with it true the difference makes it false.
            var copy = new Amo(amo) { UserStamp = Guid.NewGuid() };
            Assert.Equal(expected, amo.IsSame(copy, includeMedical));
        }

        // ---- 009: practitioner category, speciality, names ----

        [Theory, InlineData("756123456", eCategoryCode.Infirmier), InlineData("75612345", eCategoryCode.None), InlineData(null, eCategoryCode.None)]
        public void GetCategoryCode_ReadsThirdDigitOfNineCharNumber(string number, eCategoryCode expected)
            => Assert.Equal(expected, eCategoryCodeHelper.GetCategoryCode(number));

        /// <summary>
        /// The third character must be a digit. GetCategoryCode throws FormatException on a letter,
        /// while a wrong length or null gives None (see the theory above).
        /// </summary>
        [Fact]
        public void GetCategoryCode_LetterInThirdPlace_Throws()
            => Assert.Throws<FormatException>(() => eCategoryCodeHelper.GetCategoryCode("75A123456"));

        /// <summary>
        /// GetFromInvoicingNumber is the non-throwing variant: a letter in third place or a short
        /// number gives null. 759123456 maps through its third digit, 9, to
        /// Orthophoniste_Orthoptiste.
        /// </summary>
        [Theory, InlineData("759123456", eCategoryCode.Orthophoniste_Orthoptiste), InlineData("75A123456", null), InlineData("7561", null)]
        public void GetFromInvoicingNumber_GivesNullWhenMalformed(string number, eCategoryCode? expected)
            => Assert.Equal(expected, eCategoryCodeHelper.GetFromInvoicingNumber(number));

        /// <summary>
        /// True only when the third digit is 0. A three-character number is too short and gives
        /// false rather than throwing.
        /// </summary>
        [Theory, InlineData("750123456", true), InlineData("756123456", false), InlineData("750", false)]
        public void IsHealthCenter_OnlyCategoryZero(string number, bool expected)
            => Assert.Equal(expected, eCategoryCodeHelper.IsHealthCenter(number));

        [Fact]
        public void FullName_ProperCasesBothOrdersAndRejectsNull()
        {
            // The upper-case last name and the lower-case first name both come out proper-cased,
            // and each hyphen-separated part gets its own capital.
            var p = new Person { LastName = "DUPONT-MARTIN", FirstName = "jean" };
            Assert.Equal("Dupont-Martin Jean", p.GetFullName());
            // GetFullName puts the last name first; GetFullNameFriendly puts the first name first.
            Assert.Equal("Jean Dupont-Martin", p.GetFullNameFriendly());
            // The extensions are static methods, so they can be called on a null IWithNames; they
            // throw ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => ((IWithNames)null).GetFullName());
        }

        /// <summary>
        /// A null part adds nothing, not even its separating space. An apostrophe also starts a new
        /// capitalised part, as in O'Neil. Both parts null give an empty string.
        /// </summary>
        [Theory, InlineData("dupont", null, "Dupont"), InlineData(null, "o'neil", "O'Neil"), InlineData(null, null, "")]
        public void FullNameFriendly_MissingPartLeavesNoSpace(string last, string first, string expected)
            => Assert.Equal(expected, new Person { LastName = last, FirstName = first }.GetFullNameFriendly());

        /// <summary>
        /// The hash sums the character codes of both names: A(65)+l(108)+B(66)+o(111) = 350, and
        /// A(65)+b(98) = 163 with a null first name. An empty last name with no first name gives 1,
        /// not 0.
        /// </summary>
        [Theory, InlineData("Al", "Bo", 350), InlineData("Ab", null, 163), InlineData("", null, 1)]
        public void AvatarHash_SumsCharsOrOneWhenEmpty(string last, string first, int expected)
            => Assert.Equal(expected, new Person { LastName = last, FirstName = first }.GetAvatarHash());

        // ---- 006: kilometres and login ----

        [Theory]
        [InlineData(eKilometerType.Plain, 3)]
        [InlineData(eKilometerType.Montain, 2)]
        [InlineData(eKilometerType.Special, 1)]
        [InlineData(eKilometerType.None, 0)]
        public void GetKilometersNumbers_PicksFieldOfType(eKilometerType type, int expected)
            => Assert.Equal(expected, new Km { KMS = 1, KMM = 2, KMP = 3, KMT = type }.GetKilometersNumbers());

        /// <summary>
        /// The cast value 9 is outside eKilometerType and throws. The theory above shows Plain
        /// reads KMP, Montain KMM, Special KMS, and None gives 0.
        /// </summary>
        [Fact]
        public void GetKilometersNumbers_UndefinedType_Throws()
            => Assert.Throws<InvalidEnumException<eKilometerType>>(() => new Km { KMT = (eKilometerType)9 }.GetKilometersNumbers());

        [Fact]
        public void KmInitWith_CopiesAllFieldsAndEqualsComparesUnusedOnes()
        {
            var source = new Km { KMS = 1, KMM = 2, KMP = 3, KMT = eKilometerType.Plain };
            var target = new Km();
            target.InitWith(source);
            // Called through the class name because target.Equals(source) would bind to the
            // instance method object.Equals, which takes precedence over any extension method.
            Assert.True(IWithKMExtensions.Equals(target, source));
            // Changing KMS breaks equality even though the type is Plain and only KMP is read for
            // Plain, so Equals compares every field.
            target.KMS = 9;
            Assert.False(IWithKMExtensions.Equals(target, source));
        }

        [Fact]
        public void LoginToolbox_TrimsNamesAndOpensToolboxSession()
        {
            var session = Guid.NewGuid();
            // The arguments are session, login, name and first name. Surrounding spaces are
            // trimmed and the null name becomes an empty string.
            var result = LoginResult.Toolbox(session, "  jdoe ", null, " Jean ");
            Assert.Equal("jdoe", result.Login);
            Assert.Equal("", result.Name);
            Assert.Equal("Jean", result.FirstName);
            Assert.Equal(session, result.SessionId);
            // The toolbox factory also sets the fixed flags: IsGedReady, the Toolbox account type
            // and Success.
            Assert.True(result.IsGedReady);
            Assert.Equal(eAppCompteType.Toolbox, result.LoginType);
            Assert.Equal(eAccessResult.Success, result.Result);
        }

        // ---- 003: wound and treatment texts, sync result ----

        [Theory]
        [InlineData(eWoundLocation.Unknown, true, "Plaie")]
        [InlineData(eWoundLocation.PoitrineDos, true, "Plaie (Poitrine)")]
        [InlineData(eWoundLocation.PoitrineDos, false, "Plaie (Dos)")]
        public void WoundEventText_UsesVisibleFace(eWoundLocation location, bool front, string expected)
            => Assert.Equal(expected, WoundHelper.ToEventText(location, front));

        /// <summary>
        /// Each enum helper maps a value to its French label, but missing values are handled
        /// differently. A null exudate, an Unknown bandage and an undefined location give null,
        /// while an undefined cleaning value throws.
        /// </summary>
        [Fact]
        public void WoundHelpers_TextNullAndUndefined()
        {
            Assert.Equal("Hydrocolloïde", eWoundBandageHelper.ToText(eWoundBandage.Hydrocolloide));
            Assert.Equal("Sérum physiologique", eWoundCleaningHelper.ToText(eWoundCleaning.SerumPhysio));
            Assert.Equal("Moyen", eWoundExudateHelper.ToText(eWoundExudate.Moyen));
            Assert.Null(eWoundExudateHelper.ToText(null));
            Assert.Null(eWoundBandageHelper.ToText(eWoundBandage.Unknown));
            Assert.Null(eWoundLocationHelper.ToText((eWoundLocation)99, true));
            Assert.Throws<InvalidEnumException<eWoundCleaning>>(() => eWoundCleaningHelper.ToText((eWoundCleaning)99));
        }

        [Fact]
        public void WoundStage_SplitsFlagsAndRejectsCombinedSingle()
        {
            // ToTexts splits a flag combination into one label per set flag. ToText accepts a
            // single flag only and throws on a combination.
            Assert.Equal(new[] { "Rougeur", "Nécrose" }, eWoundStageHelper.ToTexts(eWoundStage.Rougeur | eWoundStage.Necrose));
            Assert.Throws<InvalidEnumException<eWoundStage>>(() => eWoundStageHelper.ToText(eWoundStage.Rougeur | eWoundStage.Necrose));
        }

        /// <summary>
        /// GetDayCount counts the set day flags: Monday|Friday gives 2 and Unknown gives 0.
        /// </summary>
        [Theory, InlineData(eTreatmentDay.Unknown, 0), InlineData(eTreatmentDay.Monday | eTreatmentDay.Friday, 2)]
        public void TreatmentDayCount_IgnoresUnknown(eTreatmentDay days, int expected)
            => Assert.Equal(expected, eTreatmentDayHelper.GetDayCount(days));

        [Fact]
        public void TreatmentDayIsToday_MatchesTodaysFlagOnly()
        {
            // Builds today's flag with Monday as bit 0. DayOfWeek Monday is 1, and (1+6)%7 = 0
            // gives flag 1. Sunday is 0, and (0+6)%7 = 6 gives flag 64.
            var today = (eTreatmentDay)(1 << (((int)DateTime.Today.DayOfWeek + 6) % 7));
            Assert.True(eTreatmentDayHelper.IsToday(today));
            // 127 sets all seven day bits. Clearing today's bit leaves the six other days, none of
            // which matches today.
            Assert.False(eTreatmentDayHelper.IsToday((eTreatmentDay)127 & ~today));
            Assert.False(eTreatmentDayHelper.IsToday(eTreatmentDay.Unknown));
        }

        /// <summary>
        /// A single day gives its French name. A combination gives null instead of throwing, unlike
        /// eWoundStageHelper.ToText.
        /// </summary>
        [Theory, InlineData(eTreatmentDay.Sunday, "Dimanche"), InlineData(eTreatmentDay.Monday | eTreatmentDay.Tuesday, null)]
        public void TreatmentDayText_SingleFlagOnly(eTreatmentDay day, string expected)
            => Assert.Equal(expected, eTreatmentDayHelper.ToText(day));

        /// <summary>
        /// The expected strings are exact, casing included. Two periods are joined by "et" with a
        /// lower-case second word; three form a comma list whose words keep their capitals. Unknown
        /// gives an empty string, not null.
        /// </summary>
        [Theory]
        [InlineData(eTreatmentPeriod.Unknown, "")]
        [InlineData(eTreatmentPeriod.Noon, "Midi")]
        [InlineData(eTreatmentPeriod.Morning | eTreatmentPeriod.Evening, "Matin et soir")]
        [InlineData(eTreatmentPeriod.Morning | eTreatmentPeriod.Noon | eTreatmentPeriod.Evening, "Matin, Midi et Soir")]
        public void TreatmentPeriodFullText(eTreatmentPeriod periods, string expected)
            => Assert.Equal(expected, eTreatmentPeriodHelper.ToFullText(periods));

        [Fact]
        public void SyncResultV2_GetFromTarget_ReturnsMatchingPageOrThrows()
        {
            var sync = new SyncResultV2();
            // Assert.Same shows GetFromTarget returns the very page object held by the matching
            // property, so callers can fill it in place. An undefined target throws.
            Assert.Same(sync.Sequence, sync.GetFromTarget(eSynchronizerType.Sequence));
            Assert.Same(sync.SequenceAssociation, sync.GetFromTarget(eSynchronizerType.SequenceAssociation));
            Assert.Same(sync.CabinetPatient, sync.GetFromTarget(eSynchronizerType.CabinetPatient));
            Assert.Same(sync.Patient, sync.GetFromTarget(eSynchronizerType.Patient));
            Assert.Throws<InvalidEnumException<eSynchronizerType>>(() => sync.GetFromTarget((eSynchronizerType)42));
        }

        [Fact]
        public void SyncResultV2_AddFrom_MergesPagesAndHasUpdateOnDeletionsOrItems()
        {
            Guid deletedId = Guid.NewGuid();
            var sequence = new Sequence { SequenceId = Guid.NewGuid(), Nom = "Matin" };
            // page stays empty, deletions holds only a deleted id, and items holds only one
            // entity.
            EntityResult<Sequence> page = new EntityResult<Sequence>(), deletions = new EntityResult<Sequence>(), items = new EntityResult<Sequence>();
            deletions.DeletedIds.Add(deletedId);
            items.Items.Add(sequence);
            // HasUpdate turns true as soon as either deleted ids or items are present.
            Assert.Equal((false, true, true), (page.HasUpdate, deletions.HasUpdate, items.HasUpdate));

            // AddFrom appends both lists from each source. After the two calls, page holds exactly
            // one deleted id and one item and reports an update.
            page.AddFrom(deletions);
            page.AddFrom(items);
            Assert.Equal((deletedId, sequence, true), (Assert.Single(page.DeletedIds), Assert.Single(page.Items), page.HasUpdate));
        }
    }
}
