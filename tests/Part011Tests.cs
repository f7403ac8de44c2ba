/*
 * Unit tests for a general helper library: French social security number, phone and e-mail checks;
 * Easter-based feasts, holidays, ages and weeks; date and integer ranges; collection extensions;
 * fixed-width padding and reading; per-object serialisation entries; enum descriptions; and
 * document format extensions. The types declared first are fixtures. They are an enum with single
 * and context-keyed descriptions, two plain classes for property copying, and a serialisable class
 * that counts its initialisation. One test swaps the current culture and restores it in a finally
 * block so that later tests see the original culture.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Selvolia.IO;
using Selvolia.Imaging;
using Selvolia.Inputs;
using Selvolia.Reflection;
using Selvolia.Serialization;
using Xunit;
using SReader = Selvolia.IO.StringReader;

namespace Selvolia.Tests
{
    /// <summary>
    /// Red and Green have a plain description, Blue has none, and Yellow has only context-keyed
    /// descriptions (1 and 2). The plain description lookup ignores those context-keyed
    /// descriptions.
    /// </summary>
    public enum ePart011Color
    {
        [Description("Rouge")] Red, [Description("Vert")] Green, Blue,
        [MultipleDescription("Court", 1)] [MultipleDescription("Libellé long", 2)] Yellow
    }

    public class Part011Address { public string City { get; set; } }
    /// <summary>
    /// Country is read-only and always returns "France", which lets the reflection test show that a
    /// matching source property is skipped.
    /// </summary>
    public class Part011Place { public string City { get; set; } public string Country => "France"; }

    /// <summary>
    /// InitCount records how many times the override actually runs, so the test can prove that
    /// initialisation happens once.
    /// </summary>
    public class Part011Person : SpecificSerialisation<Part011Person>
    {
        public Part011Address Address { get; set; } = new Part011Address();
        public int InitCount;
        protected override void InitSerialization() => InitCount++;
    }

    public class Part011Tests
    {
        /// <summary>
        /// Builds a date at midnight, which keeps the many date literals below short.
        /// </summary>
        static DateTime D(int y, int m, int d) => new DateTime(y, m, d);

        // --- Social security number (NIR): key = 97 - (first 13 digits mod 97) ---
        [Theory]
        [InlineData("185057800608491", true)] [InlineData("185057800608490", false)] // 1850578006084 -> 91
        [InlineData("185052A00608435", true)] [InlineData("185052B00608462", true)]  // 2A -> 19, 2B -> 18
        [InlineData("185052C00608435", false)] // non-digit left in the body
        [InlineData("18505780060849", false)] [InlineData("  ", false)]
        public void CheckSocialSecurityNumber_VerifiesKey(string nir, bool expected)
            => Assert.Equal(expected, Validator.CheckSocialSecurityNumber(nir));
        /// <summary>
        /// A non-numeric key makes the check throw FormatException instead of returning false.
        /// </summary>
        [Fact] public void CheckSocialSecurityNumber_NonNumericKey_Throws()
            => Assert.Throws<FormatException>(() => Validator.CheckSocialSecurityNumber("1850578006084XY"));
        /// <summary>
        /// Spaces and dashes are stripped and the 15 characters are regrouped as 1, 2, 2, 2, 3, 3,
        /// 2. Blank input gives an empty string, and 14 characters throw FormatException.
        /// </summary>
        [Fact] public void FormatForAlbus_RemovesSeparatorsAndGroups() {
            Assert.Equal("1 85 05 2A 006 084 35", SocialSecurityNumberHelper.FormatForAlbus(" 1-85-05-2A 006 084 35 "));
            Assert.Equal(string.Empty, SocialSecurityNumberHelper.FormatForAlbus(" "));
            Assert.Throws<FormatException>(() => SocialSecurityNumberHelper.FormatForAlbus("18505780060849"));
        }

        // --- Phone and e-mail ---
        [Fact] public void PhoneHelper_AddSeparator_CutsInPairs() {
            // RemoveSeparators leaves 0612345678, which is then cut into pairs joined by the
            // default dot. With "-" and false, the odd length "12345" keeps its last digit alone;
            // with the defaults, the same odd length throws ArgumentException.
            Assert.Equal("06.12.34.56.78", PhoneHelper.AddSeparator(PhoneHelper.RemoveSeparators("06 12-34.56 78")));
            Assert.Equal("12-34-5", PhoneHelper.AddSeparator("12345", "-", false));
            Assert.Throws<ArgumentException>(() => PhoneHelper.AddSeparator("12345"));
        }
        [Fact] public void PhoneHelper_Assert_CallsThrowerOnlyOnMismatch() {
            // The thrower runs only for the input that fails, "01 23", so one call is expected.
            int calls = 0;
            PhoneHelper.Assert("0123456789", () => calls++);
            PhoneHelper.Assert("01 23", () => calls++);
            Assert.Equal(1, calls);
        }
        [Theory]
        [InlineData("0612345678", true, true)] [InlineData("0112345678", true, false)]
        [InlineData("+33612345678", false, false)]
        public void PhoneNumberChecks(string phone, bool isPhone, bool isPortable) {
            // A 06 number is a valid phone and a mobile, a 01 number is a phone only, and the +33
            // form is accepted by neither check.
            Assert.Equal(isPhone, phone.IsValidPhoneNumber());
            Assert.Equal(isPortable, phone.IsValidPortableNumber());
        }
        /// <summary>
        /// A null address gives false rather than an exception, and a domain without a dot is
        /// rejected.
        /// </summary>
        [Theory]
        [InlineData("jean.dupont@exemple.fr", true)] [InlineData("jean@exemple", false)] [InlineData(null, false)]
        public void IsValidEmail(string email, bool expected) => Assert.Equal(expected, email.IsValidEmail());

        // --- French dates ---
        [Theory]
        [InlineData(2024, 3, 31)] [InlineData(2025, 4, 20)]
        [InlineData(1954, 4, 18)] [InlineData(1981, 4, 19)] // H = 28 and H = 29 corrections
        public void EasterSunday(int year, int month, int day)
            => Assert.Equal(D(year, month, day), DateTimeTools.SpecialDates.GetDimanchePaquesDate(year));
        /// <summary>
        /// From Easter 2024 (31 March): Monday is +1 day (1 April), Good Friday is -2 (29 March),
        /// Ascension is +39 (9 May) and Pentecost Monday is +50 (20 May). Passing Easter Monday
        /// where a date is expected throws ArgumentException.
        /// </summary>
        [Fact] public void MovableFeasts_FollowEaster() {
            Assert.Equal(D(2024, 4, 1), DateTimeTools.SpecialDates.GetLundiPaquesDate(2024));
            Assert.Equal(D(2024, 3, 29), DateTimeTools.SpecialDates.GetVendrediSaintDate(2024));
            Assert.Equal(D(2024, 5, 9), DateTimeTools.SpecialDates.GetJeudiAscensionDate(2024));
            Assert.Equal(D(2024, 5, 20), DateTimeTools.SpecialDates.GetLundiPentecoteDate(2024));
            Assert.Throws<ArgumentException>(() => DateTimeTools.SpecialDates.GetJeudiAscensionDate(D(2024, 4, 1)));
        }
        [Theory]
        [InlineData(2024, 5, 9, true, true)] [InlineData(2025, 7, 14, true, true)] // Ascension, 14 July (a Monday)
        [InlineData(2024, 6, 9, true, true)] [InlineData(2024, 5, 10, false, false)] // a Sunday, a plain Friday
        [InlineData(2025, 8, 15, true, true)] // 15 August (a Friday)
        [InlineData(2024, 12, 26, false, true)] [InlineData(2024, 3, 29, false, true)] // Alsace: 26/12, Good Friday
        public void Holidays(int y, int m, int d, bool france, bool alsace) {
            // Sundays count as holidays in both lists. The Alsace list is wider, adding 26
            // December and Good Friday to the national days.
            Assert.Equal(france, DateTimeTools.Holidays.IsFranceHolidays(D(y, m, d)));
            Assert.Equal(alsace, DateTimeTools.Holidays.IsAlsaceHolidays(D(y, m, d)));
        }
        /// <summary>
        /// The person is born 12 May 2000. The age rises on the anniversary itself (19, then 20),
        /// and a date before the birth gives 0, not a negative age.
        /// </summary>
        [Theory]
        [InlineData(2020, 5, 11, 19)] [InlineData(2020, 5, 12, 20)] [InlineData(2000, 1, 1, 0)]
        public void ComputeAge_CountsReachedAnniversaries(int y, int m, int d, int age)
            => Assert.Equal(age, DateTimeTools.ComputeAge(D(2000, 5, 12), D(y, m, d)));
        /// <summary>
        /// The week's end is the Sunday at midnight, so week 1 of 2024 runs from 1 to 7 January.
        /// </summary>
        [Fact] public void GetPeriodForWeek_FirstWeekOfAYearStartingOnTheFirstDay() // 1 January 2024 is a Monday
            => Assert.Equal(new TimeRange(D(2024, 1, 1), D(2024, 1, 7)), DateTimeTools.GetPeriodForWeek(2024, DayOfWeek.Monday, 1));
        [Fact] public void DateTimeDefaultValue_ReadUnderACultureWithAnotherCalendar() {
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            // The expected values are Gregorian dates, so the constants must not depend on the
            // current culture's calendar.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("fa-IR");   // Persian dates
            try { Assert.Equal((new DateTime(9999, 12, 31, 23, 59, 59), new DateTime(1899, 12, 30)), (DateTimeDefaultValue.Max, DateTimeDefaultValue.SqlServerEmptyDatetime)); }
            finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
        }

        // --- Ranges ---
        [Fact] public void TimeRange_YearCtorAndUnion() {
            // A year range ends on 31 December at midnight. The union takes the earliest start and
            // the latest end, whatever the input order and even with a gap between the inputs. An
            // empty input gives null.
            var year = new TimeRange(2024);
            Assert.Equal((D(2024, 1, 1), D(2024, 12, 31)), (year.Start, year.End));
            var first = new TimeRange(D(2024, 3, 1), D(2024, 3, 5));
            TimeRange union = TimeRange.GetUnion(new[] { first, new TimeRange(D(2024, 1, 10), D(2024, 1, 20)) });
            Assert.Equal(new TimeRange(D(2024, 1, 10), D(2024, 3, 5)), union);
            Assert.Equal(D(2024, 3, 1), first.Start); // inputs untouched
            Assert.Null(Range<int>.GetUnion(new Range<int>[0]));
        }
        [Fact] public void Range_Contains_ExcludesBothBounds() {
            // Integer ranges exclude both bounds, so 1 and 5 fall outside (1, 5), and a start
            // above the end makes the range empty.
            var r = new Range<int>(1, 5);
            Assert.Equal(new[] { false, true, false }, new[] { 1, 3, 5 }.Select(v => r.Contains(v)).ToArray());
            Assert.True(new Range<int>(5, 1).IsEmpty);
        }
        [Theory]
        [InlineData(0, 82800, true)]                                         // End at midnight: the next 24 hours count
        [InlineData(86399, 86399, true)] [InlineData(86399, 129600, false)]  // End at 23:59:59: up to that second only
        [InlineData(0, -777600, true)]                                       // Start is included
        public void TimeRange_Contains_EndRules(int endSeconds, int valueSeconds, bool expected) {
            // Traced: 82800 s after midnight on 10 January is 23:00, inside a range ending at
            // midnight. 129600 s is 11 January at 12:00, past an end at 23:59:59. -777600 s is 1
            // January at 00:00, the start itself.
            var range = new TimeRange(D(2024, 1, 1), D(2024, 1, 10).AddSeconds(endSeconds));
            Assert.Equal(expected, range.Contains(D(2024, 1, 10).AddSeconds(valueSeconds)));
        }
        /// <summary>
        /// The midnight-end rule still holds when the end is the last day a DateTime can represent.
        /// </summary>
        [Fact] public void TimeRange_Contains_EndOnMaxDayIsOpen()
            => Assert.True(new TimeRange(D(2024, 1, 1), D(9999, 12, 31)).Contains(new DateTime(9999, 12, 31, 12, 0, 0)));
        [Fact] public void TimeRange_GetMonthsAndDays_SplitRange() {
            // Months are cut at month boundaries but keep the range's own first and last day, and
            // February 2024 ends on the 29th. Days, unlike months, end at 23:59:59.
            var months = new TimeRange(D(2024, 1, 15), D(2024, 3, 10)).GetMonths();
            Assert.Equal(new[] { new TimeRange(D(2024, 1, 15), D(2024, 1, 31)), new TimeRange(D(2024, 2, 1), D(2024, 2, 29)),
                                 new TimeRange(D(2024, 3, 1), D(2024, 3, 10)) }, months.ToArray());
            var days = new TimeRange(D(2024, 2, 28), D(2024, 3, 1)).GetDays();
            Assert.Equal(3, days.Count);
            Assert.Equal(new DateTime(2024, 2, 29, 23, 59, 59), days[1].End);
        }
        [Theory]
        [InlineData(false, 3)] [InlineData(true, 2)]
        public void TimeRange_GetWeeks_CutsOnFirstDayOfWeek(bool includeFirstDays, int count) {
            // Saturday 06/01/2024 to Tuesday 16/01/2024, weeks starting on Monday
            var weeks = new TimeRange(D(2024, 1, 6), D(2024, 1, 16)).GetWeeks(DayOfWeek.Monday, includeFirstDays);
            Assert.Equal(count, weeks.Count);
            Assert.Equal(new TimeRange(D(2024, 1, 6), includeFirstDays ? D(2024, 1, 14) : D(2024, 1, 7)), weeks[0]);
            Assert.Equal(new TimeRange(D(2024, 1, 15), D(2024, 1, 16)), weeks.Last());
        }
        [Fact] public void TimeRange_Build_MergesConsecutiveDays() {
            // The input is unsorted, and 2 January at 10:00 collapses onto 2 January. The 1st and
            // 2nd merge into one range, and the missing 3rd leaves the 4th alone.
            var ranges = TimeRange.Build(new[] { D(2024, 1, 4), D(2024, 1, 2).AddHours(10), D(2024, 1, 1), D(2024, 1, 2) });
            Assert.Equal(new[] { new TimeRange(D(2024, 1, 1), D(2024, 1, 2)), new TimeRange(D(2024, 1, 4), D(2024, 1, 4)) }, ranges.ToArray());
        }

        // --- Collections ---
        [Theory]
        [InlineData(new[] { 1, 2, 3 }, new[] { 3, 2, 1 }, eContentComparable.Equal)]
        [InlineData(new[] { 1, 2 }, new[] { 2, 1, 3 }, eContentComparable.OtherContainsAll)]
        [InlineData(new[] { 1, 2, 3 }, new[] { 3, 1 }, eContentComparable.ContainsAll)]
        [InlineData(new[] { 1, 1, 2 }, new[] { 1, 2, 2 }, eContentComparable.Different)]
        [InlineData(new[] { 1, 2, 4 }, new[] { 1, 5 }, eContentComparable.Different)]
        public void CompareContentTo(int[] left, int[] right, eContentComparable expected)
            => Assert.Equal(expected, left.CompareContentTo(right, (a, b) => a == b));
        /// <summary>
        /// Without a comparer, comparable items are matched by CompareTo, so {3, 1, 2} contains all
        /// of {2, 3}. In the cases above, [1, 1, 2] against [1, 2, 2] is Different, so duplicates
        /// are counted, not just distinct values.
        /// </summary>
        [Fact] public void CompareContentTo_ComparableType_UsesCompareTo()
            => Assert.Equal(eContentComparable.ContainsAll, new[] { 3, 1, 2 }.CompareContentTo(new[] { 2, 3 }));
        /// <summary>
        /// Items that are not comparable and have no comparer make the comparison throw
        /// NotImplementedException.
        /// </summary>
        [Fact] public void CompareContentTo_NonComparableType_Throws()
            => Assert.Throws<NotImplementedException>(() => new[] { new object() }.CompareContentTo(new[] { new object() }));
        [Fact] public void ToDictionaryList_And_Aggregate_GroupByKey() {
            var words = new[] { "avion", "bateau", "auto", "bus", "ane" };
            // Each group keeps the source order. The aggregate sums the lengths: a gives avion 5 +
            // auto 4 + ane 3 = 12, and b gives bateau 6 + bus 3 = 9.
            var lists = words.ToDictionaryList<char, string, List<string>>(w => w[0]);
            Assert.Equal(new[] { "avion", "auto", "ane" }, lists['a']);
            Assert.Equal(new[] { "bateau", "bus" }, lists['b']);
            var lengths = words.ToDictionaryAggregate(w => w[0], g => g.Sum(w => w.Length));
            Assert.Equal((12, 9), (lengths['a'], lengths['b']));
        }
        [Fact] public void LeftJoin_KeepsUnmatchedLeftItems() {
            var right = new[] { (Id: 1, Name: "a"), (Id: 1, Name: "b"), (Id: 3, Name: "c") };
            // Key 1 matches two right items and yields two rows. Key 2 matches none, so the
            // selector receives the default tuple, whose null Name concatenates to "2:".
            var joined = IEnumerableGExtensions.LeftJoin(new[] { 1, 2, 3 }, right, l => l, r => r.Id, (l, r) => l + ":" + r.Name);
            Assert.Equal(new[] { "1:a", "1:b", "2:", "3:c" }, joined.ToArray());
        }
        [Fact] public void Split_BySizeAndByPredicate() {
            // A size split of 7 items by 3 gives 3, 3, 1. A predicate split starts a new chunk at
            // each matching item, which heads that chunk. A sequence whose first item matches
            // throws InvalidOperationException.
            Assert.Equal(new[] { 3, 3, 1 }, Enumerable.Range(1, 7).Split(3).Select(c => c.Count()).ToArray());
            var parts = "aHbcHd".ToCharArray().Split(ch => ch == 'H').Select(p => new string(p.ToArray()));
            Assert.Equal(new[] { "a", "Hbc", "Hd" }, parts.ToArray());
            Assert.Throws<InvalidOperationException>(() => "Hab".ToCharArray().Split(ch => ch == 'H'));
        }
        [Fact] public void MinOrDefault_ReturnsDefaultOnlyWhenEmpty() {
            // The default comes back only for an empty sequence. The selector overload maps
            // lengths 1 and 9 to 9, and on an empty int sequence it returns its default, 0.
            Assert.Equal("none", new string[0].MinOrDefault("none"));
            Assert.Equal("a", new[] { "c", "a", "b" }.MinOrDefault("none"));
            Assert.Equal(-1, new int?[0].MinOrDefault(-1));
            Assert.Equal(9, new[] { "c", "abcdefghi" }.MaxOrDefault(0, s => s.Length));
            Assert.Equal(-1, new int[0].MinOrDefault(-1));
            Assert.Equal(0, new int[0].MaxOrDefault(0, i => i * 2));
        }
        [Fact] public void Reflect_CopiesEachPropertyAndLeavesAReadOnlyTargetOne() {
            var place = new Part011Place();
            // City is copied from the anonymous object. The target's read-only Country keeps
            // "France" without an exception.
            PropertyReflector.Reflect(new { City = "Lyon", Country = "Italie" }, place);
            Assert.Equal(("Lyon", "France"), (place.City, place.Country));
        }

        // --- Fixed-width text ---
        [Theory]
        [InlineData(ePadding.Left, "42", "00042")] [InlineData(ePadding.Right, "42", "42000")]
        [InlineData(ePadding.None, "42", "42")]
        public void Padding_Apply(ePadding direction, string value, string expected)
            => Assert.Equal(expected, new Padding(5, direction, '0').Apply(value));
        /// <summary>
        /// The theory above pads "42" to width 5 with '0' on the chosen side, or leaves it as it is
        /// with None. Here, a null value throws ArgumentNullException and the undefined direction 9
        /// throws InvalidEnumException.
        /// </summary>
        [Fact] public void Padding_Errors() {
            Assert.Throws<ArgumentNullException>(() => new Padding(5).Apply(null));
            Assert.Throws<InvalidEnumException<ePadding>>(() => new Padding(5, (ePadding)9).Apply("x"));
        }
        [Fact] public void StringReader_ReadsFixedWidthFields() {
            // The input is 23 characters. The date takes 8 characters and the name 10, leaving
            // position 18. ReadToSeparator(",", 2) returns "a,b" but also consumes the second
            // comma, giving position 22. A failed Read(2) leaves the position at 22, and with no
            // comma left ReadToSeparator throws IOException.
            using var reader = new SReader("20240315DUPONT    a,b,c");
            Assert.Equal(D(2024, 3, 15), reader.ReadDate("yyyyMMdd"));
            Assert.Equal("DUPONT    ", reader.Read(10));
            Assert.Equal("a,b", reader.ReadToSeparator(",", 2));
            Assert.Equal(22, reader.Position);
            Assert.Throws<IndexOutOfRangeException>(() => reader.Read(2));
            Assert.Equal(22, reader.Position);
            Assert.Throws<IOException>(() => reader.ReadToSeparator(","));
            Assert.Equal("c", reader.ReadLine()); // no newline left: the rest
            reader.Rewind("c");                   // a field running past the end gives the default
            // With only "c" left, a four-character yyyy field runs past the end and the given
            // default date is returned.
            Assert.Equal(D(2000, 1, 1), reader.ReadDate("yyyy", D(2000, 1, 1)));
        }

        // --- Specific serialisation ---
        [Fact] public void SpecificSerialisation_ExpressionKeyAndDeferredValue() {
            // The expression key is the last member name, "City". The value is a Func<object>
            // evaluated on demand, so it sees the city set after registration. Registering "City"
            // again throws InvalidOperationException.
            var person = new Part011Person();
            person.AddSerialisation(p => p.Address.City);
            person.Address.City = "Ajaccio";
            var pair = Assert.Single(person.GetSerialisation());
            Assert.Equal("City", pair.Key);
            Assert.Equal("Ajaccio", ((Func<object>)pair.Value)());
            Assert.Throws<InvalidOperationException>(() => person.AddSerialisation("City", 1));
        }
        [Fact] public void SpecificSerialisation_InitOnceAndOnlySerializationClears() {
            var person = new Part011Person();
            ISpecificSerialisation s = person;
            // Two calls through the interface run the override once. Setting IsOnlySerialization
            // to false empties the registered entries.
            s.InitSerialization();
            s.InitSerialization();
            Assert.Equal(1, person.InitCount);
            person.AddSerialisation("Name", "x");
            s.IsOnlySerialization = false;
            Assert.Empty(person.GetSerialisation());
        }

        // --- Enum descriptions ---
        [Fact] public void EnumReflector_DescriptionsBothWays() {
            // Blue falls back to "Pas de description". GetAllDescriptions lists only values with a
            // plain description, so Blue and Yellow are left out. The lookup is case-sensitive, so
            // "vert" is not found and the out value is null.
            Assert.Equal("Rouge", EnumReflector.GetDescription(ePart011Color.Red));
            Assert.Equal("Pas de description", EnumReflector.GetDescription(ePart011Color.Blue));
            Assert.Equal(ePart011Color.Green, EnumReflector.FromDescription(typeof(ePart011Color), "Vert"));
            Assert.Equal(new[] { "Rouge", "Vert" }, EnumReflector.GetAllDescriptions(typeof(ePart011Color)).ToArray());
            Assert.False(EnumReflector.DescriptionExists(typeof(ePart011Color), "vert", out object found));
            Assert.Null(found);
        }
        [Fact] public void MultipleDescription_PicksByContext() {
            // Context 2 picks the long label and an unknown context gives null. The plain lookup
            // still ignores these descriptions, and a null context throws ArgumentNullException.
            Assert.Equal("Libellé long", MultipleDescriptionAttribute.GetDescription(ePart011Color.Yellow, 2));
            Assert.Null(MultipleDescriptionAttribute.GetDescription(ePart011Color.Yellow, 3));
            Assert.Equal("Pas de description", EnumReflector.GetDescription(ePart011Color.Yellow));
            Assert.Throws<ArgumentNullException>(() => MultipleDescriptionAttribute.GetDescription(ePart011Color.Yellow, null));
        }

        // --- File types ---
        [Theory]
        [InlineData(" .JPG ", true)] [InlineData("png", false)]
        public void FileExtensionHelper_IsJpg(string ext, bool expected) => Assert.Equal(expected, FileExtensionHelper.IsJpg(ext));
        [Fact] public void eDocFormat_ExtensionRoundTrip() {
            // Every format must round-trip through its extension both with and without the dot,
            // and "tif" is also accepted as Tiff.
            foreach (eDocFormat f in Enum.GetValues(typeof(eDocFormat))) {
                Assert.Equal(f, eDocFormatHelper.FromExtension(f.ToExtension()));
                Assert.Equal(f, eDocFormatHelper.FromExtension(f.ToDotExtension()));
            }
            Assert.Equal(eDocFormat.Tiff, eDocFormatHelper.FromExtension("tif"));
        }
        [Fact] public void eDocFormat_Errors() {
            // An unknown extension and a blank one throw ArgumentException, and an undefined
            // format value throws InvalidEnumException.
            Assert.Throws<ArgumentException>(() => eDocFormatHelper.FromExtension("gif"));
            Assert.Throws<ArgumentException>(() => eDocFormatHelper.FromExtension(" "));
            Assert.Throws<InvalidEnumException<eDocFormat>>(() => ((eDocFormat)42).ToExtension());
        }
    }
}
