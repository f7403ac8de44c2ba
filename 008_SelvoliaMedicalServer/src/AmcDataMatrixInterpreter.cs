/*
 * Turns a scanned AMC DataMatrix string into IAmcDataMatrixData. The static Parse checks the
 * "AMC#" prefix, reads the version field and hands off to a version-specific subclass; only "1" is
 * accepted. Version 1 runs a chain of methods: each one takes one '#'-terminated field from the
 * front of the remaining text and passes the rest on, ending with the conventions. Any mismatch
 * throws FormatException with a French message that quotes the whole code.
 */
using System.Text.RegularExpressions;
using Selvolia.Medical.Objects;
using System.Linq;
using System.Collections.Generic;

namespace Selvolia.Medical.Server
{
    public abstract class AmcDataMatrixInterpreter
    {
        protected AmcDataMatrixInterpreter()
        {
        }

        /// <summary>
        /// A null code throws NullReferenceException from StartsWith, not FormatException. Example:
        /// for "AMC#1#12345678#0#987#PAI#TPK", VERSION captures "1" and qrCodeRest becomes
        /// "12345678#0#987#PAI#TPK".
        /// </summary>
        public static IAmcDataMatrixData Parse(string _qrCode)
        {
            if (!_qrCode.StartsWith(AmcDataMatrixStart)) throw new System.FormatException("Le DataMatrix lu ne commence pas par « AMC# ».");
            var r = new Regex(@"^AMC#(?<VERSION>[\w]*)#");
            var match = r.Match(_qrCode);
            // Matching fails when the version holds a non-word character or has no closing '#', as
            // in "AMC#1.2#...".
            if (match.Success)
            {
                string version = match.Groups["VERSION"].Value;
                string qrCodeRest = _qrCode.Substring(match.Length);
                switch (version)
                {
                    case "1":
                        return new AmcDataMatrixInterpreter_V1().Parse(_qrCode, qrCodeRest);
                    // Reached for input that starts "AMC##".
                    case "":
                        throw new System.FormatException("La version du DataMatrix n'est pas définie.");
                    default:
                        throw new System.FormatException("La version « " + version + " » du DataMatrix n'est pas supportée.");
                }
            }
            else throw new System.FormatException("Impossible de déterminer la version du DataMatrix de l'AMC.");
        }

        private const string AmcDataMatrixStart = "AMC#";

        /// <summary>
        /// Receives the full code for error messages and the text left after the version field.
        /// </summary>
        protected abstract IAmcDataMatrixData Parse(string _qrCode, string _qrCodeRest);

        /// <summary>
        /// Mutable holder that the version 1 chain fills field by field.
        /// </summary>
        class AmcDataMatrixData : IAmcDataMatrixData
        {
            public string AmcCode { get; set; }
            public string SecondaryCriterion { get; set; }
            public string AdherentNumber { get; set; }
            public IEnumerable<IAmcDataMatrixConvention> Conventions { get; set; }
        }

        class AmcDataMatrixConvention : IAmcDataMatrixConvention
        {
            public AmcDataMatrixConvention(string _qrCode, string _value)
            {
                // The first two word characters give the type and the rest the domain, which needs
                // at least one character. So "TPK" gives "TP" and "K", while "TP" or "" throws.
                var r = new Regex(@"^(?<CONVENTION_TYPE>\w\w)(?<DOMAIN>.+)$");
                var match = r.Match(_value);
                if (match.Success)
                {
                    ConventionType = match.Groups["CONVENTION_TYPE"].Value;
                    domain = match.Groups["DOMAIN"].Value;
                }
                else throw new System.FormatException("Impossible de déterminer le type de convention et le domain à partir de « " + _value + " » pour le DataMatrix « " + _qrCode + " ».");
            }

            private string domain;

            public string ConventionType { get; private set; }
            /// <summary>
            /// A '*' anywhere in the domain accepts every code. It is checked before the switch, so
            /// even codes the switch does not handle return true. Otherwise Orthophoniste needs
            /// 'I', Orthoptiste needs 'K', and any other code throws.
            /// </summary>
            public bool IsSpecialitySupported(Objects.eSpecialityCode _code)
            {
                if (domain.Contains('*')) return true;
                switch (_code)
                {
                    case eSpecialityCode.Orthophoniste:
                        return domain.Contains('I');
                    case eSpecialityCode.Orthoptiste:
                        return domain.Contains('K');
                    default:
						throw new InvalidEnumException<eSpecialityCode>(_code);
                }
            }
        }

        class AmcDataMatrixInterpreter_V1 : AmcDataMatrixInterpreter
        {
            #region implementation de AmcDataMatrixInterpreter

            /// <summary>
            /// With rest "12345678#0#987#PAI#TPK", the AMC code is "12345678" and "0#987#PAI#TPK"
            /// moves on.
            /// </summary>
            protected override IAmcDataMatrixData Parse(string _qrCode, string _qrCodeRest)
            {
                var result = new AmcDataMatrixData();
                var r = new Regex(@"^(?<AMC_CODE>[\w]*)#");
                var match = r.Match(_qrCodeRest);
                if (match.Success)
                {
                    result.AmcCode = match.Groups["AMC_CODE"].Value;
                    // Only the AMC code must be non-empty; the criterion and adherent number may
                    // be empty, for example "##" there.
                    if (result.AmcCode == "") throw new System.FormatException("Le N° AMC encodé dans le DataMatrix « " + _qrCode + " » est vide.");
                    CompleteSecondaryCriterion(_qrCode, result, _qrCodeRest.Substring(match.Length));
                }
                else throw new System.FormatException("Impossible de déterminer le n° AMC à partir du DataMatrix « " + _qrCode + " »");
                return result;
            }

            #endregion

            void CompleteSecondaryCriterion(string _qrCode, AmcDataMatrixData _data, string _qrCodeRest)
            {
                var r = new Regex(@"^(?<CSR>[\w]*)#");
                var match = r.Match(_qrCodeRest);
                if (match.Success)
                {
                    _data.SecondaryCriterion = match.Groups["CSR"].Value;
                    // From "0#987#PAI#TPK" this stores "0" and passes "987#PAI#TPK".
                    CompleteAdherentNumber(_qrCode, _data, _qrCodeRest.Substring(match.Length));
                }
                else throw new System.FormatException("Impossible de déterminer le critère secondaire à partir du DataMatrix « " + _qrCode + " »");
            }

            void CompleteAdherentNumber(string _qrCode, AmcDataMatrixData _data, string _qrCodeRest)
            {
                var r = new Regex(@"^(?<ADHERENT_NUMBER>[\w]*)#");
                var match = r.Match(_qrCodeRest);
                if (match.Success)
                {
                    _data.AdherentNumber = match.Groups["ADHERENT_NUMBER"].Value;
                    // From "987#PAI#TPK" this stores "987" and passes "PAI#TPK".
                    _data.Conventions = ParseConventions(_qrCode, _qrCodeRest.Substring(match.Length));
                }
                else throw new System.FormatException("Impossible de déterminer le n° d'adhérent à partir du DataMatrix « " + _qrCode + " »");
            }

            /// <summary>
            /// Trace for "PAI#TPK": with no '/', the trimmed text splits into "PAI" and "TPK",
            /// giving types "PA" and "TP" with domains "I" and "K". Text from the first '/' on is
            /// dropped, and that branch skips Trim. A trailing '#' leaves an empty piece that the
            /// convention regex rejects.
            /// </summary>
            IEnumerable<IAmcDataMatrixConvention> ParseConventions(string _qrCode, string _qrCodeRest)
            {
				int index = _qrCodeRest.IndexOf("/");
				string convs = null;
				if (index == -1)
					convs = _qrCodeRest.Trim();
				else convs = _qrCodeRest.Substring(0, index);
                // ToArray builds every convention at once, so a bad piece throws during Parse
                // rather than on a later enumeration.
                return convs.Split(new[] { "#" }).Select(v => new AmcDataMatrixConvention(_qrCode, v)).ToArray();
            }
        }
    }
}
