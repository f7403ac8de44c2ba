/*
 * Checks medical business rules and server-side helpers: AMC lookup from normed tables and
 * data-matrix codes, FSE/DRE state predicates, NGAP cotation text, allowance-code restrictions,
 * planning slot choice, accountancy report groupings, and the sync and push result contracts. The
 * AMC tests share static readonly Amc arrays built by a small factory; every case reads them and
 * none changes them. The planning matcher runs through an in-memory subclass of
 * RdvsPlanningMatcherBase whose overrides serve fixed zones, practitioners and plannings.
 * MatchRdvWithPlanning therefore runs end to end and reports its results through the three
 * callbacks it receives. Prescription renewal uses a subclass whose two overridden steps do
 * nothing, so only the reset logic is exercised.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selvolia.Medical.Objects;
using Selvolia.Medical.Server;
using Selvolia.Medical.SesamVitale.Objects;
using Xunit;

namespace Selvolia.Tests
{
    public class MedicalRulesTests
    {
        // ---- 007: AMC normed tables ----

        static Amc A(string name, string conventionType, string sep, string mutnum = "", string amcCode = "")
            => new Amc { Name = name, ConventionType = conventionType, SecondaryEndPoint = sep, MutNum = mutnum, AmcCode = amcCode };

        /// <summary>
        /// Multiple-management fixture: four AMCs share the code 0012345678 with different
        /// convention types and end points, and one carries another code. Only the ro entry has
        /// convention type RO.
        /// </summary>
        static readonly Amc[] MultipleAmcs =
        {
            A("a1", "SP", "111", amcCode: "0012345678"), A("a2", "SP", "222", amcCode: "0012345678"),
            A("ro", "RO", "", amcCode: "0012345678"), A("a4", "TP", "333", amcCode: "0012345678"),
            A("other", "SP", "111", amcCode: "0099999999"),
        };

        /// <summary>
        /// The searched code 12345678 is formatted to 0012345678 before comparing, which is why it
        /// matches the fixture. Convention type compares regardless of case, since sp matches SP.
        /// </summary>
        [Theory]
        [InlineData("12345678", "", "", "a1,a2,a4")]   // AMC code only, "RO" excluded
        [InlineData("12345678", "sp", "", "a1,a2")]    // narrowed by convention type
        [InlineData("12345678", "SP", "222", "a2")]    // then by secondary end point
        [InlineData("12345678", "TP", "999", "a4")]    // one match left: later criteria not applied
        [InlineData("12345678", "XX", "", "")]
        [InlineData("", "SP", "111", "")]              // no AMC code: nothing
        public void GetAmcs_MultipleManagement_NarrowsByAmcCodeConventionTypeAndEndPoint(string amcCode, string conventionType, string sep, string expected)
        {
            // The AMO getter passed is null, yet multiple management still finds matches.
            var support = new AmcSupport { ManagementType = eAmcManagementType.MultipleManagement, AmcCode = amcCode, ConventionType = conventionType, SecondaryEndPoint = sep };
            Assert.Equal(expected, string.Join(",", Amc.GetAmcs(MultipleAmcs, support, null).Select(a => a.Name)));
        }

        /// <summary>
        /// Single-management fixture: RO AMCs keyed by mutnum, some with '?' wildcards in the end
        /// point or mutnum, plus one SP entry that must never be returned.
        /// </summary>
        static readonly Amc[] SingleAmcs =
        {
            A("r1", "RO", "01031????", mutnum: "12345678"), A("r2", "RO", "02???????", mutnum: "55555555"),
            A("generic", "RO", "?????????", mutnum: "88888888"), A("byCode", "RO", "", mutnum: "77777777", amcCode: "9876543210"),
            A("wild", "RO", "", mutnum: "4444????"), A("notRo", "SP", "", mutnum: "12345678"),
        };

        /// <summary>
        /// Each case also reads the AMO built below. The lookup compares that AMO's end point with
        /// each candidate's SecondaryEndPoint, where '?' matches any single digit.
        /// </summary>
        [Theory]
        [InlineData("12345678", "", "r1")]        // end point 01031???? matches AMO code 01+031+9881
        [InlineData("55555555", "", "generic")]   // r2 has another end point: pure generic fallback
        [InlineData("44441234", "", "wild")]      // '?' in a stored mutnum matches one digit
        [InlineData("", "9876543210", "byCode")]  // AMC code compared after formatting
        [InlineData("", "12345678", "r1")]        // unmatched AMC code 0012345678 used as mutnum 12345678
        [InlineData("", "", "")]                  // neither mutnum nor AMC code
        public void GetAmcs_SingleManagement_MatchesRoAmcsThroughAmoEndPoint(string mutnum, string amcCode, string expected)
        {
            var support = new AmcSupport { ManagementType = eAmcManagementType.SingleManagement, Mutnum = mutnum, AmcCode = amcCode };
            Func<Amo> amo = () => new Amo { RegimeCode = "1", CaisseCode = "31", CentreCode = "9881" };
            // Joining the matched names into one string checks both which AMCs matched and their
            // order.
            Assert.Equal(expected, string.Join(",", Amc.GetAmcs(SingleAmcs, support, amo).Select(a => a.Name)));
        }

        [Fact]
        public void GetAmcs_SingleManagement_WithoutCompleteAmoCode_FindsNothing()
        {
            var support = new AmcSupport { ManagementType = eAmcManagementType.SingleManagement, Mutnum = "12345678" };
            // The regime and caisse are already padded here, yet a blank centre code leaves the
            // AMO code incomplete, so nothing matches. A null AMO getter likewise gives an empty
            // result, not an exception.
            Assert.Empty(Amc.GetAmcs(SingleAmcs, support, () => new Amo { RegimeCode = "01", CaisseCode = "031", CentreCode = " " }));
            Assert.Empty(Amc.GetAmcs(SingleAmcs, support, null));
        }

        /// <summary>
        /// FormatAmcCode trims, then left-pads to ten digits: 12345678 becomes 0012345678 and "  42
        /// " becomes 0000000042. An all-zero code counts as no code unless onlyZeroAllowed keeps it
        /// as ten zeros. A blank code stays empty either way.
        /// </summary>
        [Theory]
        [InlineData("12345678", false, "0012345678")]
        [InlineData("  42 ", false, "0000000042")]
        [InlineData("000", false, "")]
        [InlineData("000", true, "0000000000")]
        [InlineData("   ", true, "")]
        public void FormatAmcCode_PadsToTenDigitsAndTreatsZerosAsNoCode(string code, bool onlyZeroAllowed, string expected)
            => Assert.Equal(expected, code.FormatAmcCode(onlyZeroAllowed));

        /// <summary>
        /// Both codes are formatted to ten digits first. Each '?' in the grouping code then matches
        /// one character, which must be a digit (a letter fails), and the whole value has to match.
        /// </summary>
        [Theory]
        [InlineData("12345?????", "1234567890", true)]
        [InlineData("12345?????", "1234A67890", false)]
        [InlineData("12??", "1299", true)]             // both sides padded: 00000012?? / 0000001299
        [InlineData("1?", "12345", false)]              // whole-value match only
        [InlineData("12345678", "0012345678", true)]    // no wildcard: equality after formatting
        [InlineData("12345678", "12345679", false)]
        public void AmcGrouping_IsLikeAmcCode_HandlesWildcards(string groupingCode, string amcCode, bool expected)
            => Assert.Equal(expected, new AmcGrouping { AmcCode = groupingCode }.IsLikeAmcCode(amcCode));

        /// <summary>
        /// Convention types must be equal, regardless of case. End points compare through the
        /// grouping's '?' wildcards, and a blank end point on either side matches anything.
        /// </summary>
        [Theory]
        [InlineData("01031????", "sp", "010319881", true)]
        [InlineData("01031????", "SP", "020319881", false)]
        [InlineData("01031????", "TP", "010319881", false)]
        [InlineData("01031????", "SP", " ", true)]       // blank criterion end point
        [InlineData("", "SP", "999999999", true)]        // blank grouping end point
        public void IsLikeCriterion_ComparesConventionTypeAndWildcardEndPoint(string groupingSep, string conventionType, string sep, bool expected)
            => Assert.Equal(expected, new AmcGrouping { ConventionType = "SP", SecondaryEndPoint = groupingSep }.IsLikeCriterion(conventionType, sep));

        [Theory]
        [InlineData("75500017", eCmuOrAmeType.CmuC)]
        [InlineData("11111119", eCmuOrAmeType.HospitalizedCmuc)]
        [InlineData("12345678", eCmuOrAmeType.None)]
        public void MutnumHelper_MapsReservedMutnums(string mutnum, eCmuOrAmeType expected)
        {
            // The reserved mutnums map to the eCmuOrAmeType values listed when the flag is false.
            // Passing true with an ordinary mutnum throws ArgumentException instead of returning
            // None.
            Assert.Equal(expected, eMutnumHelper.ToCmuOrAmeType(mutnum, false));
            Assert.Throws<ArgumentException>(() => eMutnumHelper.ToCmuOrAmeType("12345678", true));
        }

        // ---- 007: FSE/DRE states, NGAP, planning, accountancy ----

        [Fact]
        public void DetermineStates_SelectsStatesMatchingHelperRule()
        {
            // DetermineStates returns the eFseDreState values for which the predicate holds. The
            // arrays are compared as sequences, so their order is part of the expectation.
            Assert.Equal(new[] { eFseDreState.PaidByUser, eFseDreState.Paid }, eFseDreStateHelper.DetermineStates(eFseDreStateHelper.IsPaid));
            Assert.Equal(new[] { eFseDreState.PaidAndCanceled, eFseDreState.RejectedAndCanceled, eFseDreState.CanceledAndRejected, eFseDreState.CanceledAndPaid, eFseDreState.Canceled },
                eFseDreStateHelper.DetermineStates(eFseDreStateHelper.IsCanceled));
        }

        /// <summary>
        /// The columns are paid, rejected, canceled and batched. CanceledAndPaid is canceled yet
        /// still batched, plain Canceled is not batched, and BatchAssigned meets none of the four.
        /// Deferred and BatchedNegativeArl count as rejected and batched.
        /// </summary>
        [Theory]
        [InlineData(eFseDreState.Paid, true, false, false, true)]
        [InlineData(eFseDreState.CanceledAndPaid, false, false, true, true)]
        [InlineData(eFseDreState.Canceled, false, false, true, false)]
        [InlineData(eFseDreState.BatchAssigned, false, false, false, false)]
        [InlineData(eFseDreState.BatchedNegativeArl, false, true, false, true)]
        [InlineData(eFseDreState.Deferred, false, true, false, true)]
        public void FseDreState_PaidRejectedCanceledBatchedRules(eFseDreState state, bool paid, bool rejected, bool canceled, bool batched)
            => Assert.Equal((paid, rejected, canceled, batched), (eFseDreStateHelper.IsPaid(state), eFseDreStateHelper.IsRejected(state), eFseDreStateHelper.IsCanceled(state), eFseDreStateHelper.IsBatched(state)));

        [Fact]
        public void FseDreState_UserFlagsAndUnknownValue()
        {
            // The out overloads also set a user flag: it is true for PaidByUser and RejectedByUser
            // and false for plain Rejected.
            Assert.True(eFseDreStateHelper.IsPaid(eFseDreState.PaidByUser, out bool paidByUser) && paidByUser);
            Assert.True(eFseDreStateHelper.IsRejected(eFseDreState.RejectedByUser, out bool rejectedByUser) && rejectedByUser);
            Assert.True(eFseDreStateHelper.IsRejected(eFseDreState.Rejected, out bool rejectedUser) && !rejectedUser);
            // An undefined state value throws rather than returning false.
            Assert.Throws<InvalidEnumException<eFseDreState>>(() => eFseDreStateHelper.IsPaid((eFseDreState)123));
        }

        /// <summary>
        /// The doubles are converted to decimal because attribute arguments cannot be decimal. A
        /// quantity above 1 prefixes the code, and the coefficient is written with a comma and no
        /// trailing zeros (4,5 and 4). A zero coefficient is dropped, and a counting above 1 wraps
        /// the whole in "3 x (...)".
        /// </summary>
        [Theory]
        [InlineData(1, 2, "AMI", 4.5, "2 AMI 4,5")]
        [InlineData(1, 1, "AMI", 4.0, "AMI 4")]
        [InlineData(1, 1, "AMI", 0.0, "AMI")]
        [InlineData(3, 2, "AMI", 4.0, "3 x (2 AMI 4)")]
        public void Ngap_ToCotationText(int counting, int quantity, string code, double coefficient, string expected)
            => Assert.Equal(expected, Ngap.ToCotationText((short?)counting, (short?)quantity, code, (decimal)coefficient));

        [Theory]
        [InlineData("AMX", true, false, true)]
        [InlineData("BSB", false, false, true)]
        [InlineData("IFI", false, true, false)]
        [InlineData("amx", false, false, false)]
        [InlineData("AMI", false, false, false)]
        public void AllowanceCodes_AmxIfiAndNightHolidayTravelRestrictions(string code, bool isAmx, bool isIfi, bool restricted)
        {
            // Only upper-case AMX counts as an AMX code. In every case the three restriction
            // checks agree: AMX and BSB forbid night, public-holiday and travel increases, while
            // IFI and AMI forbid none.
            Assert.Equal((isAmx, isIfi), (eAllowanceCode.IsAmxCode(code), eAllowanceCode.IsIfiCode(code)));
            Assert.Equal((restricted, restricted, restricted),
                (eAllowanceCode.IsNightIncreaseForbidden(code), eAllowanceCode.IsPublicHolidayIncreaseForbidden(code), eAllowanceCode.IsTravelAllowanceForbidden(code)));
        }

        /// <summary>
        /// Slot starts are 6:00, 13:00 and 17:00. A time falls in the latest slot whose start it
        /// has reached.
        /// </summary>
        static readonly PlanningSlotParameter Slots = new PlanningSlotParameter
        { MorningStart = new TimeSpan(6, 0, 0), AfternoonStart = new TimeSpan(13, 0, 0), EveningStart = new TimeSpan(17, 0, 0) };

        /// <summary>
        /// Cabinet care with permanency enabled gives Permanency. Without permanency, or for
        /// Domicile, the hour picks the slot, and each slot start is inclusive: 13:00 is already
        /// Afternoon.
        /// </summary>
        [Theory]
        [InlineData(eRdvCareLocationType.Cabinet, 15, 0, true, ePlanningType.Permanency)]
        [InlineData(eRdvCareLocationType.Cabinet, 15, 0, false, ePlanningType.Afternoon)]
        [InlineData(eRdvCareLocationType.Domicile, 12, 59, true, ePlanningType.Morning)]
        [InlineData(eRdvCareLocationType.Domicile, 13, 0, true, ePlanningType.Afternoon)]
        [InlineData(eRdvCareLocationType.Domicile, 17, 0, true, ePlanningType.Evening)]
        public void DeterminePlanningType_ByCareLocationAndSlot(eRdvCareLocationType location, int hour, int minute, bool usePermanency, ePlanningType expected)
            => Assert.Equal(expected, new Rdv { CareLocation = location, RdvDateTime = new DateTime(2024, 3, 4, hour, minute, 0) }.DeterminePlanningType(Slots, usePermanency));

        [Fact]
        public void DeterminePlanningType_DefaultLocationAndErrors()
        {
            // At 5:00 the time lies before MorningStart.
            var rdv = new Rdv { RdvDateTime = new DateTime(2024, 3, 4, 5, 0, 0) };
            // The third argument supplies the care location because this Rdv has none. Cabinet
            // with permanency still gives Permanency before the first slot.
            Assert.Equal(ePlanningType.Permanency, rdv.DeterminePlanningType(Slots, true, eRdvCareLocationType.Cabinet));
            Assert.Throws<InvalidOperationException>(() => rdv.DeterminePlanningType(Slots, true, eRdvCareLocationType.Domicile)); // before morning
            // Assert.Throws matches the exact type, so the call must throw System.Exception
            // itself, not a subclass.
            Assert.Throws<Exception>(() => rdv.DeterminePlanningType(Slots));                                                      // no care location
        }

        [Fact]
        public void AccountancyReport_TreasuryDiaryHoldsEverythingButVariousOperations()
        {
            // Enum.GetValues counts every declared eAccountancyWritingType. The treasury diary
            // must hold all but three of them, the same count as the VariousOperation group in the
            // theory below, and OpeningBalanceSheet is among those left out.
            int all = Enum.GetValues(typeof(eAccountancyWritingType)).Length;
            eAccountancyWritingType[] treasury = eAccountancyReportType.TreasuryDiary.GetAccountancyWritingTypeForReport();
            Assert.Equal(all - 3, treasury.Length);
            Assert.DoesNotContain(eAccountancyWritingType.OpeningBalanceSheet, treasury);
            Assert.Contains(eAccountancyWritingType.CashDeposit, treasury);
            // The Expense report uses exactly the Expense main-type group, in the same order.
            Assert.Equal(eAccountancyWritingMainTypeHelper.GetAccountancyWritingTypes(eAccountancyWritingMainType.Expense),
                eAccountancyReportType.Expense.GetAccountancyWritingTypeForReport());
        }

        /// <summary>
        /// Group sizes are 10 revenue, 8 expense, 6 financial movement and 3 various-operation
        /// types. Each member of a group must map back to its main type through GetMainType.
        /// </summary>
        [Theory]
        [InlineData(eAccountancyWritingMainType.Revenue, 10)]
        [InlineData(eAccountancyWritingMainType.Expense, 8)]
        [InlineData(eAccountancyWritingMainType.FinancialMovement, 6)]
        [InlineData(eAccountancyWritingMainType.VariousOperation, 3)]
        public void AccountancyWritingTypes_GroupsAreInverseOfGetMainType(eAccountancyWritingMainType mainType, int count)
        {
            eAccountancyWritingType[] types = eAccountancyWritingMainTypeHelper.GetAccountancyWritingTypes(mainType);
            Assert.Equal(count, types.Length);
            Assert.All(types, t => Assert.Equal(mainType, eAccountancyWritingTypeHelper.GetMainType(t)));
        }

        /// <summary>
        /// All three reports can filter by account, but the breakdown answer differs: true for
        /// Revenue, false for TreasuryDiary and null for Ledger.
        /// </summary>
        [Theory]
        [InlineData(eAccountancyReportType.Revenue, true)]
        [InlineData(eAccountancyReportType.TreasuryDiary, false)]
        [InlineData(eAccountancyReportType.Ledger, null)]
        public void AccountancyReport_AccountFilterOnBreakdown(eAccountancyReportType report, bool? expected)
            => Assert.Equal((true, expected), (report.IsAccountFilterable(), report.CanFilterByAccountOnBreakdown()));

        [Fact]
        public void AccountancyRules_RejectVariousOperationFilterAndUndefinedType()
        {
            // VariousOperationDiary cannot filter by account at all, and asking about its
            // breakdown filter throws a plain Exception. Undefined has no main type and throws.
            Assert.False(eAccountancyReportType.VariousOperationDiary.IsAccountFilterable());
            Assert.Throws<Exception>(() => eAccountancyReportType.VariousOperationDiary.CanFilterByAccountOnBreakdown());
            Assert.Throws<InvalidEnumException<eAccountancyWritingType>>(() => eAccountancyWritingTypeHelper.GetMainType(eAccountancyWritingType.Undefined));
        }

        // ---- 008: server ----

        [Fact]
        public void DataMatrix_Parse_ReadsFieldsAndConventions()
        {
            // Fields are separated by '#': the prefix AMC, version 1, the AMC code, the secondary
            // criterion and the adherent number. Then come the convention fields, each a
            // convention type (RO, SP here) followed by speciality letters.
            IAmcDataMatrixData data = AmcDataMatrixInterpreter.Parse("AMC#1#12345678#CSR#ADH#RO*#SPI/rest");
            IAmcDataMatrixConvention[] conventions = data.Conventions.ToArray();
            Assert.Equal(("12345678", "CSR", "ADH"), (data.AmcCode, data.SecondaryCriterion, data.AdherentNumber));
            Assert.Equal(new[] { "RO", "SP" }, conventions.Select(c => c.ConventionType));
            Assert.True(conventions[0].IsSpecialitySupported(eSpecialityCode.Infirmier));    // '*' accepts all
            Assert.True(conventions[1].IsSpecialitySupported(eSpecialityCode.Orthophoniste)); // 'I'
            Assert.False(conventions[1].IsSpecialitySupported(eSpecialityCode.Orthoptiste));  // no 'K'
            // Infirmier on a convention that lists specific letters throws InvalidEnumException,
            // whereas the '*' convention accepted it.
            Assert.Throws<InvalidEnumException<eSpecialityCode>>(() => conventions[1].IsSpecialitySupported(eSpecialityCode.Infirmier));
        }

        /// <summary>
        /// Each malformed code must throw FormatException with a message containing the given
        /// French fragment. The cases are a wrong prefix, a missing version, the unsupported
        /// version 2 and an empty AMC code.
        /// </summary>
        [Theory]
        [InlineData("QR#1#12345678#CSR#ADH#RO*", "ne commence pas")]
        [InlineData("AMC##12345678#CSR#ADH#RO*", "n'est pas définie")]
        [InlineData("AMC#2#12345678#CSR#ADH#RO*", "« 2 »")]
        [InlineData("AMC#1##CSR#ADH#RO*", "est vide")]
        public void DataMatrix_Parse_RejectsMalformedCodes(string code, string messagePart)
            => Assert.Contains(messagePart, Assert.Throws<FormatException>(() => AmcDataMatrixInterpreter.Parse(code)).Message);

        [Fact]
        public void RemoveRdvsWithAbsences_DropsPatientRdvsInsideAbsence()
        {
            Guid p = Guid.NewGuid(), q = Guid.NewGuid();
            var day = new DateTime(2024, 3, 4);
            Rdv R(Guid? patient, int hour) => new Rdv { RdvId = Guid.NewGuid(), PatientId = patient, RdvDateTime = day.AddHours(hour) };
            Rdv perso = R(null, 11), during = R(p, 11), atEnd = R(p, 12), other = R(q, 11);
            // The absence covers patient p from 10:00 to 12:00. during (11:00) falls inside and is
            // dropped. atEnd at exactly 12:00 is kept, so the end bound is exclusive. perso has no
            // patient and other belongs to q, so both stay.
            var absence = new Absence { PatientId = p, StartDateTime = day.AddHours(10), EndDateTime = day.AddHours(12) };
            // The result draws on both arrays: perso comes from the first, atEnd and other from
            // the second. during, present in both, is absent from the result.
            Rdv[] kept = RdvsPlanningMatcherBase.RemoveRdvsWithAbsences(new[] { perso, during }, new[] { during, atEnd, other }, new[] { absence });
            // Ids are sorted on both sides, so the check ignores the order of the returned array.
            Assert.Equal(new[] { perso, atEnd, other }.Select(r => r.RdvId).OrderBy(id => id), kept.Select(r => r.RdvId).OrderBy(id => id));
        }

        /// <summary>
        /// Adapter that turns a delegate into an IRdvTreatmentInfoGetter, so each override below
        /// can supply its loading logic inline.
        /// </summary>
        sealed class Getter<TRdv, TInfo, TProperty> : IRdvTreatmentInfoGetter<TRdv, TInfo, TProperty> where TRdv : IPlanningMatchableRdv where TInfo : RdvTreatmentInfoItem<TProperty>
        {
            public Func<TRdv[], TInfo[]> Loader;
            public TInfo[] Load(TRdv[] _rdvs) => Loader(_rdvs);
        }

        /// <summary>The matcher's storage as memory: patients' zones, zones, practitioners and plannings; every treatment is a home visit.</summary>
        sealed class InMemoryPlanningMatcher : RdvsPlanningMatcherBase
        {
            /// <summary>
            /// Fixture data the test assigns before the matcher runs; the load overrides read these
            /// arrays.
            /// </summary>
            public PatientZoneInfo[] Patients; public Zone[] Zones; public HpExecute[] Hps; public Planning[] Plannings;
            /// <summary>
            /// Returns no treatment zone info, so a treatment can never be the zone source here.
            /// </summary>
            protected override IRdvTreatmentInfoGetter<TRdv, RdvTreatmentZoneInfo, Guid?> GetRdvTreatmentZoneInfoGetter<TRdv>()
                => new Getter<TRdv, RdvTreatmentZoneInfo, Guid?> { Loader = rdvs => new RdvTreatmentZoneInfo[0] };
            /// <summary>
            /// Each rdv passed in gets exactly one care-location entry, keyed by its RdvId.
            /// </summary>
            protected override IRdvTreatmentInfoGetter<TRdv, RdvTreatmentCareLocationInfo, eCareLocationType> GetRdvTreatmentCareLocationInfoGetter<TRdv>()
                => new Getter<TRdv, RdvTreatmentCareLocationInfo, eCareLocationType> { Loader = rdvs => rdvs.Select(r => new RdvTreatmentCareLocationInfo { RdvId = r.RdvId, CareLocation = eCareLocationType.Domicile }).ToArray() };
            protected override int SelectBySplitCount => 100;
            /// <summary>
            /// Returns only the requested zones, keyed by ZoneId.
            /// </summary>
            protected override Dictionary<Guid, Zone> GetZonesDictionary(Guid[] _zoneIds) => Zones.Where(z => _zoneIds.Contains(z.ZoneId)).ToDictionary(z => z.ZoneId);
            protected override ZonePriorityInfo[] GetZoneInfos(Guid[] _zoneIds) => new ZonePriorityInfo[0];
            /// <summary>
            /// Returns every practitioner whatever was requested, keyed by HpExecuteId.
            /// </summary>
            protected override Dictionary<Guid, HpExecute> GetHpExecutesWithPhysicalDictionary() => Hps.ToDictionary(h => h.HpExecuteId);
            /// <summary>
            /// Filters by an inclusive date range and by the nullable zone ids requested. The
            /// permanency planning has no zone, so it loads only when null is among those ids.
            /// </summary>
            protected override Planning[] LoadPlannings(DateTime _from, DateTime _to, Guid?[] _zoneIds) => Plannings.Where(p => p.Date >= _from && p.Date <= _to && _zoneIds.Contains(p.ZoneId)).ToArray();
            protected override PlanningSlotParameter LoadPlanningSlotParams() => null;
            protected override PatientZoneInfo[] LoadPatientZoneInfos(Guid[] _patientIds) => Patients.Where(p => _patientIds.Contains(p.PatientId)).ToArray();
            /// <summary>
            /// Localities have no zones, so locality is never the zone source here.
            /// </summary>
            protected override LocalityZoneInfo[] LoadLocalityZoneInfos(Guid[] _localityIds) => new LocalityZoneInfo[0];
        }

        [Fact]
        public void MatchRdvWithPlanning_GivesEachRdvItsZoneCareLocationAndThePractitionerOnDuty()
        {
            var day = new DateTime(2024, 3, 4);
            var zone = new Zone { ZoneId = Guid.NewGuid() };
            HpExecute morning = new HpExecute { HpExecuteId = Guid.NewGuid() }, afternoon = new HpExecute { HpExecuteId = Guid.NewGuid() }, office = new HpExecute { HpExecuteId = Guid.NewGuid() };
            // P builds a planning for the test day. The morning and afternoon plannings sit in the
            // patient's zone; the permanency planning has no zone.
            Planning P(ePlanningType type, Guid? zoneId, HpExecute hp) => new Planning { Date = day, Type = type, ZoneId = zoneId, HpExecuteId = hp.HpExecuteId };
            var patient = new PatientZoneInfo { PatientId = Guid.NewGuid(), PatientZoneId = zone.ZoneId };
            var matcher = new InMemoryPlanningMatcher
            {
                Patients = new[] { patient }, Zones = new[] { zone }, Hps = new[] { morning, afternoon, office },
                Plannings = new[] { P(ePlanningType.Morning, zone.ZoneId, morning), P(ePlanningType.Afternoon, zone.ZoneId, afternoon), P(ePlanningType.Permanency, null, office) },
            };
            var home = new Rdv { RdvId = Guid.NewGuid(), Type = eRdvType.Patient, PatientId = patient.PatientId, RdvDateTime = day.AddHours(9) };   // home visit, morning, patient's zone
            var perso = new Rdv { RdvId = Guid.NewGuid(), Type = eRdvType.Perso, RdvDateTime = day.AddHours(15) };                                   // no zone, office by default
            // A perso rdv at 9:00 that names the afternoon practitioner as its invoiced one.
            var invoiced = new Rdv { RdvId = Guid.NewGuid(), Type = eRdvType.Perso, RdvDateTime = day.AddHours(9), InvoicedHpExecuteId = afternoon.HpExecuteId };
            var careLocations = new Dictionary<Guid, eRdvCareLocationType>();

            // The three callbacks receive the matched practitioner, zone and care location. Here
            // they write onto the rdvs or into the dictionary so the assertions can read them.
            matcher.MatchRdvWithPlanning(new[] { home, perso, invoiced }, (r, hp) => r.HpExecute = hp, (r, z) => r.Zone = z, (r, c) => careLocations[r.RdvId] = c);

            // The invoiced practitioner overrides the planning: invoiced gets afternoon although
            // 9:00 lies in the morning.
            Assert.Equal((morning, office, afternoon), (home.HpExecute, perso.HpExecute, invoiced.HpExecute));
            // home takes the patient's zone with source Zone. perso has no patient, so it gets no
            // zone and source Unknown.
            Assert.Equal((zone, eRdvZoneSource.Zone, (Zone)null, eRdvZoneSource.Unknown), (home.Zone, home.ZoneSource, perso.Zone, perso.ZoneSource));
            // perso is expected at the Cabinet even though the care-location getter reports
            // Domicile for every rdv.
            Assert.Equal((eRdvCareLocationType.Domicile, eRdvCareLocationType.Cabinet), (careLocations[home.RdvId], careLocations[perso.RdvId]));
        }

        [Theory]
        [InlineData("IRTPL", eRdvZoneSource.InvoicedRdv, 'I')]
        [InlineData("=RTPL", eRdvZoneSource.Rdv, 'R')]   // invoiced zone equal to the rdv zone
        [InlineData("RTPL", eRdvZoneSource.Rdv, 'R')]
        [InlineData("TPL", eRdvZoneSource.Treatment, 'T')]
        [InlineData("PL", eRdvZoneSource.Zone, 'P')]
        [InlineData("L", eRdvZoneSource.Locality, 'L')]
        [InlineData("", eRdvZoneSource.Unknown, ' ')]
        public void BuildRdvZoneId_FollowsPriorityInvoicedRdvTreatmentPatientLocality(string setZones, eRdvZoneSource expectedSource, char expectedZone)
        {
            Guid? Z(char c) => setZones.Contains(c) ? new Guid("0000000" + ("IRTPL".IndexOf(c) + 1) + "-0000-0000-0000-000000000000") : (Guid?)null;
            var info = new RdvZoneInfo<Rdv>
            {
                Rdv = new Rdv { InvoicedZoneId = setZones.Contains('=') ? Z('R') : Z('I'), ZoneId = Z('R') },
                TreatmentZoneId = Z('T'), PatientZoneId = Z('P'), LocalityZoneId = Z('L'),
            };
            // BuildRdvZoneId returns the first zone set in the priority order and reports its
            // origin through source. An empty setZones gives null with source Unknown.
            Guid? zone = info.BuildRdvZoneId(out eRdvZoneSource source);
            Assert.Equal((expectedSource, expectedZone == ' ' ? null : Z(expectedZone)), (source, zone));
        }

        /// <summary>
        /// Both overridden steps do nothing, so the test observes only what
        /// PreparePrescriptionForRenewMobile resets itself.
        /// </summary>
        class TestPrescriptionRenewer : PrescriptionRenewerBase
        {
            protected override void CalculateNewTreatmentPeriod(Prescription _prescription) { }
            protected override void ReorderRenewTreatmentCares(Prescription _prescription) { }
        }

        [Fact]
        public void PreparePrescriptionForRenewMobile_ResetsToDraftAndTurnsS7IntoS6()
        {
            var care = new TreatmentCare { AldQuestionAsked = true, AldRelated = true };
            var treatment = new Treatment();
            treatment.TreatmentCares.Add(care);
            var prescription = new Prescription
            {
                State = ePrescriptionState.EditedFromEvbeTec, SecureType = eSecureType.S7, PrescriptionDate = new DateTime(2024, 1, 2),
                TreatmentRenewed = true, PrescriptionAldAsked = true, AldForcing = true, AmcRightsForcing = true, AmcRightsForcingAsked = true,
            };
            // Every prescription, treatment and care flag is set beforehand, so each reset shows
            // up.
            prescription.Treatments.Add(treatment);
            new TestPrescriptionRenewer().PreparePrescriptionForRenewMobile(prescription);
            // State returns to Draft, S7 becomes S6, and the date becomes
            // DateTimeDefaultValue.JavaScriptEmptyDate rather than null.
            Assert.Equal((ePrescriptionState.Draft, eSecureType.S6, (DateTime?)DateTimeDefaultValue.JavaScriptEmptyDate),
                (prescription.State, prescription.SecureType, prescription.PrescriptionDate));
            Assert.False(prescription.TreatmentRenewed || prescription.PrescriptionAldAsked || prescription.AldForcing || prescription.AmcRightsForcing || prescription.AmcRightsForcingAsked);
            // The reset reaches down to the treatment cares and clears their ALD flags too.
            Assert.False(care.AldQuestionAsked || care.AldRelated);
        }

        [Theory]
        [InlineData(eSynchronizerType.Amc, "Amc")]
        [InlineData(eSynchronizerType.TreatmentInterval, "TreatmentInterval")]
        [InlineData(eSynchronizerType.TodoPrescription, "TodoPrescriptionFullInfo")]
        [InlineData(eSynchronizerType.Error, null)]
        public void SyncResult_GetFromTarget_ReturnsMatchingResult(eSynchronizerType target, string property)
        {
            var sr = new SyncResult();
            Assert.Same(property == null ? null : typeof(SyncResult).GetProperty(property).GetValue(sr), sr.GetFromTarget(target));
            Assert.Throws<InvalidEnumException<eSynchronizerType>>(() => sr.GetFromTarget(eSynchronizerType.None));
        }

        [Theory]
        [InlineData(false, 3, 2)]
        [InlineData(true, 2, 1)]   // the duplicate is removed from the source itself; the target's copy is kept
        public void SyncResult_AddFrom_MergesKeepsEarliestTimeAndRemovesDuplicates(bool removeDuplicates, int expectedCount, int expectedLeftInSource)
        {
            Guid cabinet = Guid.NewGuid(), shared = Guid.NewGuid();
            // The target's server time is 10:05 and the source's is 10:00.
            var target = new SyncResult { ServerDateTime = new DateTime(2024, 3, 4, 10, 5, 0) };
            target.Amc.Items.Add(new Amc { AmcId = shared, CabinetId = cabinet, Name = "mine" });
            var source = new SyncResult { ServerDateTime = new DateTime(2024, 3, 4, 10, 0, 0) };
            source.Amc.Items.Add(new Amc { AmcId = shared, CabinetId = cabinet, Name = "theirs" });
            // source holds one Amc with the same AmcId and CabinetId as the target's, one new Amc,
            // and one deleted rdv identifier.
            source.Amc.Items.Add(new Amc { AmcId = Guid.NewGuid(), CabinetId = cabinet });
            source.Rdv.DeleteFullIds.Add(new AppFullIdentifier(Guid.NewGuid(), cabinet));
            target.AddFrom(source, removeDuplicates);
            // AddFrom keeps the earlier ServerDateTime, 10:00.
            Assert.Equal(new DateTime(2024, 3, 4, 10, 0, 0), target.ServerDateTime);
            // Without duplicate removal both source Amc entries are appended (1+2=3) and source
            // keeps its 2. With removal the target ends with 2 and source with 1. Either way the
            // target's own entry stays first.
            Assert.Equal((expectedCount, "mine", expectedLeftInSource), (target.Amc.Items.Count, target.Amc.Items[0].Name, source.Amc.Items.Count));
            // The deleted identifiers are merged as well.
            Assert.Single(target.Rdv.DeleteFullIds);
        }

        [Theory]
        [InlineData(0, 0, 0, false)]
        [InlineData(1, 0, 0, true)]
        [InlineData(0, 1, 0, true)]
        [InlineData(0, 0, 1, true)]
        public void Result_HasUpdate_WhenDeletedIdsOrItems(int fullIds, int legacyIds, int items, bool expected)
        {
            // SplitStart with no items must not count as an update here; only deletions or items
            // do.
            var result = new EntityResult<Amc> { SplitStatus = eSplitStatus.SplitStart };
            for (int i = 0; i < fullIds; i++) result.DeleteFullIds.Add(new AppFullIdentifier(Guid.NewGuid(), Guid.Empty));
#pragma warning disable CS0612
            // DeletedIds is used with the obsolete-member warning suppressed; either deletion list
            // alone is enough for HasUpdate.
            for (int i = 0; i < legacyIds; i++) result.DeletedIds.Add(Guid.NewGuid());
#pragma warning restore CS0612
            for (int i = 0; i < items; i++) result.Items.Add(new Amc());
            Assert.Equal(expected, result.HasUpdate);
        }

        /// <summary>
        /// Stub that exposes only an item count, so ResultCommon.HasUpdate can be checked against
        /// split status and count alone.
        /// </summary>
        class PagedResult : ResultCommon
        {
            public int Count;
            public override int GetItemsCount() => Count;
        }

        /// <summary>
        /// HasUpdate is true only for SplitStart with a count of 5000. A null or NotSplited status,
        /// and a SplitEnd page of 4999, give false.
        /// </summary>
        [Theory]
        [InlineData(null, 5000, false)]
        [InlineData(eSplitStatus.NotSplited, 5000, false)]
        [InlineData(eSplitStatus.SplitStart, 5000, true)]   // full page: more may follow
        [InlineData(eSplitStatus.SplitEnd, 4999, false)]
        public void ResultCommon_HasUpdate_WhenSplitPageIsFull(eSplitStatus? status, int count, bool expected)
            => Assert.Equal(expected, new PagedResult { SplitStatus = status, Count = count }.HasUpdate);

        [Fact]
        public void PushError_SetAsConcurrencyError_IsReportedByPushResult()
        {
            var serverDate = new DateTime(2024, 3, 4, 10, 0, 0);
            // PushError takes two ids and a message. A fresh PushResult reports no error.
            var error = new PushError(Guid.NewGuid(), Guid.NewGuid(), "conflict");
            var push = new PushResult();
            Assert.False(push.HasError);
            // SetAsConcurrencyError sets the type to Concurrency and stores the server date as
            // ConcurrencyInfo.
            error.SetAsConcurrencyError(serverDate);
            push.Rdv.Errors.Add(error);
            Assert.Equal((ePushErrorType.Concurrency, (DateTime?)serverDate), (error.Type, error.ConcurrencyInfo));
            Assert.True(push.HasError);
            // An error added to a per-entity list (Rdv here) shows up in PushErrors and makes
            // HasError true.
            Assert.Same(error, push.PushErrors.Single());
            var pushedErrors = new PushResult();
            pushedErrors.Error.Errors.Add(new PushError(Guid.NewGuid(), Guid.NewGuid(), "refused"));   // a pushed error log refused
            // Errors in the Error list count toward HasError as well.
            Assert.True(pushedErrors.HasError);
        }
    }
}
