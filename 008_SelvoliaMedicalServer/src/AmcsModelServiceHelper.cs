using Selvolia.Medical.Objects;
using Selvolia.Medical.SesamVitale.Objects;
using System.Collections.Generic;
using System.Linq;

namespace Selvolia.Medical.Server
{
	/// <summary>
	/// Builds the complementary insurance (AMC) support from a scanned data matrix code.
	/// </summary>
	public class AmcsModelServiceHelper
	{
		#region Functions

		/// <summary>
		/// Build AMC service input object from a data matrix string value.
		/// </summary>
		/// <param name="_qrCode">Data matrix value.</param>
		/// <param name="_amcsQuery">AMC database query.</param>
		/// <param name="_speciality">Medical speciality to filter AMCs with the data matrix title.</param>
		/// <returns>The AMC service input.</returns>
		public static AmcSupport BuildAmcData(string _qrCode, IQueryable<Amc> _amcsQuery, eSpecialityCode _speciality)
		{
			// Parse data matrix.
			IAmcDataMatrixData _amcDataMatrix = AmcDataMatrixInterpreter.Parse(_qrCode);

			// Get the convention type.
			string[] _conventionTypes = _amcDataMatrix.Conventions
																								.Where(c => c.IsSpecialitySupported(_speciality))
																								.Select(c => c.ConventionType)
																								.ToArray();
			// Stays empty when no convention supports the speciality; the search loop then runs
			// zero times and no AMC is set.
			string _conventionType = "";
			if (_conventionTypes.Length != 0)
				_conventionType = _conventionTypes.First();

			// Build the object.
			AmcSupport _result = new AmcSupport
			{
				// For AMC search.
				AmcCode = _amcDataMatrix.AmcCode.PadLeft(AmcHelper.AmcCodeLength, '0'),
				SecondaryEndPoint = _amcDataMatrix.SecondaryCriterion,
				AssuredIdentification = _amcDataMatrix.AdherentNumber,
				ManagementType = eAmcManagementType.Bilateral,

				// CMU flag
				CmuOrAmeType = eCmuOrAmeType.Cmu,
				DataMatrix = _qrCode
			};

			// If several convention types are supported by the given speciality, we need to search with other convention type.
			// This case should be very rare (really?).
			// We prefer to return the result of all AMCs matching the search, that we fusion them (names).
			IEnumerable<Amc> _updatedAmcsQuery = _amcsQuery;
			// With several convention types the query is materialized once, so each search pass
			// reads the same in-memory rows instead of querying again.
			if (_conventionTypes.Length > 1)
				_updatedAmcsQuery = _updatedAmcsQuery.ToArray();
			Amc[] _amcs = new Amc[0];
			foreach (string _overridenConventionType in _conventionTypes)
			{
				// Try to find the AMC with the retrieved informations.
				_result.ConventionType = _overridenConventionType;
				// Each pass searches with the convention type currently set on the result object,
				// so that property is overwritten here and restored below.
				Amc[] _partialResult = Amc.GetAmcs(_updatedAmcsQuery, _result, null);
				_amcs = _amcs.Concat(_partialResult).ToArray();
			}

			// Distinct
			_amcs = _amcs.Distinct().ToArray();

			// Null when nothing matched; the first match is kept as the representative AMC.
			_result.Amc = _amcs.FirstOrDefault();
			// Restores the first supported convention type after the per-type search passes.
			_result.ConventionType = _conventionType;

			// When several AMCs match, their names are joined with " - " onto the first one, for
			// example "A - B - C" for three matches.
			if (_amcs.Length > 1)
			{
				string _amcName = "";
				for (int i = 0; i <= _amcs.Length - 1; i++)
				{
					if (i == 0)
						_amcName = _amcs[i].Name;
					else
						_amcName = _amcName + " - " + _amcs[i].Name;
				}
				// This renames the first AMC object itself, not a copy held by the result.
				_result.Amc.Name = _amcName;
			}

			return _result;
		}
		#endregion
	}
}
