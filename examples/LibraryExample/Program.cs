/*
 * Turns a text command into one call of the Selvolia helpers and prints the result. Main passes
 * Run either the command-line arguments joined with spaces, or each nonblank line of standard
 * input in turn. Run dispatches on the first word and passes the remaining words, rejoined, as the
 * argument. Parse and argument errors are printed as a single line instead of ending the loop.
 */
using System;
using System.Globalization;
using System.Linq;
using Selvolia;
using Selvolia.Inputs;
using Selvolia.Medical.Objects;
using Selvolia.Medical.Server;

namespace Selvolia.Examples
{
    /// <summary>
    /// Runs the libraries' main jobs on commands given on the command line, or one a line on
    /// standard input.
    /// </summary>
    public static class Program
    {
        const string Usage = @"commands:
  nir <15 characters>          social security number key check and display
  phone <number>               French phone number check and display
  holidays <year>              Easter, Ascension and Pentecost Monday of a year
  holiday <dd/MM/yyyy>         whether a day is a French (and Alsace) public holiday
  datamatrix <code>            reads an AMC data matrix, e.g. AMC#1#12345678#CSR#ADH#RO*
  fse <state>                  rules of an FSE/DRE state, e.g. Paid
  cotation <qty> <code> <coef> NGAP cotation text, e.g. 2 AMI 4.5";

        public static void Main(string[] _args)
        {
            // With arguments, one command runs and the program exits without printing the usage
            // text.
            if (_args.Length > 0)
                Run(string.Join(" ", _args));
            else
            {
                Console.WriteLine(Usage);
                string line;
                // ReadLine returns null at end of input, which ends the loop. Blank lines are
                // skipped, and other lines are trimmed before dispatch.
                while ((line = Console.ReadLine()) != null)
                    if (line.Trim().Length > 0)
                        Run(line.Trim());
            }
        }

        static void Run(string _command)
        {
            // RemoveEmptyEntries makes repeated spaces harmless. If the text has no words at all,
            // words[0] throws IndexOutOfRangeException, which the filter below catches and prints.
            string[] words = _command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // The argument is every word after the command, joined with single spaces. For
            // example, "nir  1 85 05" passes "1 85 05" to the helpers.
            string arg = string.Join(" ", words.Skip(1));
            try
            {
                switch (words[0])
                {
                    case "nir":
                        Console.WriteLine(Validator.CheckSocialSecurityNumber(arg) ? "key valid: " + SocialSecurityNumberHelper.FormatForAlbus(arg) : "key invalid");
                        break;
                    case "phone":
                        Console.WriteLine(PhoneHelper.Check(arg) ? "valid: " + PhoneHelper.AddSeparator(arg) : "invalid");
                        break;
                    case "holidays":
                        // A year that is not an integer throws FormatException, which is printed
                        // as an error.
                        int year = int.Parse(arg);
                        Console.WriteLine("Easter {0:dd/MM/yyyy}, Ascension {1:dd/MM/yyyy}, Pentecost Monday {2:dd/MM/yyyy}",
                            DateTimeTools.SpecialDates.GetDimanchePaquesDate(year), DateTimeTools.SpecialDates.GetJeudiAscensionDate(year), DateTimeTools.SpecialDates.GetLundiPentecoteDate(year));
                        break;
                    case "holiday":
                        // The invariant culture and the exact pattern require a two-digit day, a
                        // two-digit month and a four-digit year. A single-digit day fails with
                        // FormatException.
                        DateTime day = DateTime.ParseExact(arg, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                        Console.WriteLine("France: {0}, Alsace: {1}", DateTimeTools.Holidays.IsFranceHolidays(day) ? "holiday" : "working day", DateTimeTools.Holidays.IsAlsaceHolidays(day) ? "holiday" : "working day");
                        break;
                    case "datamatrix":
                        IAmcDataMatrixData data = AmcDataMatrixInterpreter.Parse(arg);
                        // Each convention is listed by its type, and " (speech therapists)" is
                        // added when it supports the Orthophoniste speciality.
                        Console.WriteLine("AMC code {0}, secondary criterion {1}, adherent {2}, conventions {3}", data.AmcCode, data.SecondaryCriterion, data.AdherentNumber,
                            string.Join(", ", data.Conventions.Select(c => c.ConventionType + (c.IsSpecialitySupported(eSpecialityCode.Orthophoniste) ? " (speech therapists)" : ""))));
                        break;
                    case "fse":
                        // Matching ignores case, so "paid" and "Paid" give the same state. A name
                        // that is not a member throws ArgumentException, which is caught below.
                        eFseDreState state = (eFseDreState)Enum.Parse(typeof(eFseDreState), arg, true);
                        Console.WriteLine("{0}: \"{1}\", paid {2}, rejected {3}, canceled {4}, batched {5}", state, eFseDreStateHelper.ShortDescription(state),
                            eFseDreStateHelper.IsPaid(state), eFseDreStateHelper.IsRejected(state), eFseDreStateHelper.IsCanceled(state), eFseDreStateHelper.IsBatched(state));
                        break;
                    case "cotation":
                        // This case reads words by position, not arg, so any words after the
                        // fourth are ignored. The coefficient uses the invariant culture, so "2
                        // AMI 4.5" always calls ToCotationText(2, "AMI", 4.5m).
                        Console.WriteLine(Ngap.ToCotationText(int.Parse(words[1]), words[2], decimal.Parse(words[3], CultureInfo.InvariantCulture)));
                        break;
                    default:
                        // An unknown command word prints the list of commands again.
                        Console.WriteLine(Usage);
                        break;
                }
            }
            catch (Exception ex) when (ex is FormatException || ex is ArgumentException || ex is IndexOutOfRangeException || ex.GetType().Name.StartsWith("InvalidEnumException"))
            {
                // Only the message is printed. Exceptions of other types are not caught here and
                // leave Run.
                Console.WriteLine("error: " + ex.Message);
            }
        }
    }
}
