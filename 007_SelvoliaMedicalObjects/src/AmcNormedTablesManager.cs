/*
 * Selects the AMC conventions that apply to an AMC support and a care category, using the
 * convention, grouping and correspondence tables held in arrays. Each public entry point first
 * stores the support in the AmcSupport field, and every private helper reads that field, so a
 * result always depends on the support passed by the latest public call. GetApplicableConventions
 * branches on single or separate management. Each branch derives an AMC code, access criteria and
 * compatible groupings, then joins grouped conventions with plain ones and sets their operator
 * code. The result is finally filtered by agreement type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Selvolia.Medical.Objects
{
	public class AmcNormedTablesManager
	{
		/// <summary>
		/// Enumerables that the lazy getters below turn into the cached arrays when an array is
		/// still null.
		/// </summary>
		private IEnumerable<AmcConvention> conventionsSource;
		private IEnumerable<AmcGrouping> groupingsSource;
		private IEnumerable<AmcCorrespondence> correspondencesSource;
		private AmcConvention[] _conventions;
		private AmcGrouping[] _groupings;
		private AmcCorrespondence[] _correspondences;
		/// <summary>
		/// Support under evaluation, set by CheckCorrespondences and GetApplicableConventions; the
		/// private helpers dereference it, so they need one of those calls first.
		/// </summary>
		private AmcSupport AmcSupport;



		public AmcNormedTablesManager(AmcConvention[] _conventions, AmcGrouping[] _groupings, AmcCorrespondence[] _correspondences, eSpecialityCode _specialityCode, eCategoryCode[] _categoriesCode)
		{
			this._conventions = _conventions;
			this._groupings = _groupings;
			this._correspondences = _correspondences;
			SpecialityCode = _specialityCode;
			CategoriesCode = _categoriesCode;
			conventionsSource = null;
			groupingsSource = null;
			correspondencesSource = null;
		}



		private eSpecialityCode SpecialityCode { get; set; }



		private eCategoryCode[] CategoriesCode { get; set; }
		/// <summary>
		/// Materialized once from the source, then served from the cached array.
		/// </summary>
		public AmcConvention[] Conventions
		{
			get
			{
				if(_conventions == null)
					_conventions = conventionsSource.ToArray();
				return _conventions;
			}
		}
		public AmcGrouping[] Groupings
		{
			get
			{
				if(_groupings == null)
					_groupings = groupingsSource.ToArray();
				return _groupings;
			}
		}
		public AmcCorrespondence[] Correspondences
		{
			get
			{
				if(_correspondences == null)
					_correspondences = correspondencesSource.ToArray();
				return _correspondences;
			}
		}



		/// <summary>
		/// Null when there is no AMC support; throws when an AMC support exists but its AMO support
		/// was never set.
		/// </summary>
		private AmoSupport amoSupport
		{
			get
			{
				AmoSupport rValue = null;
				if(AmcSupport != null)
				{
					if(AmcSupport.IsAmoSupportSetted() == false)
						throw new NullReferenceException("La propriété amoSupport de amcSupport n'a pas été affectée.");
					rValue = AmcSupport.GetAmoSupport();
				}
				return rValue;
			}
		}



		/// <summary>
		/// Matches correspondence rows on mutnum and the AMO secondary endpoint. Several matches
		/// sharing one AmcCode count as a single result: codes A, A give just the first row, while
		/// A, B keep both and signal ambiguity.
		/// </summary>
		private AmcCorrespondence[] GetCorrespondences()
		{
			string mutnum = AmcSupport.Mutnum;
			string secondaryEndPoint = GetAmoSupportSecondaryEndPoint();
			AmcCorrespondence[] rValue = Correspondences.Where(ac => ac.IsLikeMutnumAndAmoCode(mutnum, secondaryEndPoint)).ToArray();
			if(rValue.Count() > 1)
			{
				var groups = rValue.GroupBy(c => c.AmcCode);
				if(groups.Count() == 1)
					return new[] { rValue[0] };
			}
			return rValue;
		}



		/// <summary>
		/// True when the lookup leaves more than one distinct AMC code.
		/// </summary>
		private bool IsSeveralCorrespondences()
		{
			AmcCorrespondence[] correspondences = GetCorrespondences();
			return correspondences.Length > 1;
		}



		/// <summary>
		/// A correspondence lookup is needed only in single management when the support carries no
		/// AMC code.
		/// </summary>
		private bool IsCorrespondenceRequired()
		{
			bool rValue = false;
			AmcSupport amcSupport = AmcSupport;
			if(amcSupport.IsSingleManagement() && (amcSupport.AmcCode == null || amcSupport.AmcCode.Length == 0))
			{
				rValue = true;
			}
			return rValue;
		}



		/// <summary>
		/// Throws on an ambiguous lookup; returns an empty string when nothing matches.
		/// </summary>
		private string GetCorrespondenceAmcCode()
		{
			AmcCorrespondence[] correspondences = GetCorrespondences();
			if(correspondences.Length > 1)
				throw new InvalidOperationException(GetSeveralCorrespondencesMessageInfos());
			return correspondences.Length > 0 ? correspondences[0].AmcCode : "";
		}



		/// <summary>
		/// Cuts the AMC support's secondary endpoint into parts at offsets 0–2, 2–5 and 5–9, so
		/// that value needs at least nine characters.
		/// </summary>
		private string GetSeveralCorrespondencesMessageInfos()
		{
			CheckAmcSupport();
			AmcCorrespondence[] correspondences = GetCorrespondences();

			string mutnum = AmcSupport.Mutnum;
			string amoSecondaryEndPoint = AmcSupport.SecondaryEndPoint;
			string orgCode = amoSecondaryEndPoint.Substring(0, 2);
			string amoCode = amoSecondaryEndPoint.Substring(2, 3);
			string siret = amoSecondaryEndPoint.Substring(5, 4);
			string rValue = "La recherche de l'AMC associée au numéro de mutuelle « " + mutnum + " » pour l'organisme obligatoire « " + orgCode + " " + amoCode + " " + siret + " » donne " + correspondences.Length + " résultats au lieu de un ou aucun.%l%lLa table de correspondances est invalide.%l%lIl n'est pas possible de déterminer la convention applicable pour cette mutuelle.%l%lVeuillez vérifier la table des correspondances.";
			return rValue;
		}



		/// <summary>
		/// Uses the support's AMC code, or for single management with an empty code and a known
		/// mutnum, the correspondence lookup. Non-empty codes shorter than eight characters are
		/// left-padded with zeros: "1234" becomes "00001234". Empty codes stay empty and longer
		/// ones are unchanged. AmcCode must not be null here.
		/// </summary>
		private string GetAmcCode()
		{
			string amcCode = AmcSupport.AmcCode;
			if(amcCode.Length == 0 && AmcSupport.IsSingleManagement())
			{
				if(AmcSupport.Mutnum != null && AmcSupport.Mutnum.Length > 0)
				{
					amcCode = GetCorrespondenceAmcCode();
				}
			}
			if(amcCode.Length > 0 && amcCode.Length < 8)
				amcCode = amcCode.PadLeft(8, '0');
			return amcCode;
		}



		private AmcConventionAccessCriterion[] GetConventionAccessCriterionsWithVitaleEdi()
		{
			AmcConventionAccessCriterion[] rValue = AmcSupport.GetVitaleEdiConventionAccessCriterions();
			return rValue;
		}



		private string GetAmoSupportSecondaryEndPoint()
		{
			string rValue = (amoSupport != null) ? amoSupport.GetSecondaryEndPoint() : "";
			return rValue;
		}



		/// <summary>
		/// Single management yields one criterion: the single-management convention type with the
		/// AMO endpoint. Separate management takes the support's Vitale/EDI criteria for Vitale
		/// card and ADRi, where null gives none. For certificates and patient files it builds one
		/// criterion from the support's own type and endpoint, unless both are empty. When neither
		/// mode applies, the result is empty if the computed type is None and an exception
		/// otherwise.
		/// </summary>
		public AmcConventionAccessCriterion[] GetConventionAccessCriterions()
		{
			List<AmcConventionAccessCriterion> rValue = new List<AmcConventionAccessCriterion>();
			if(AmcSupport.IsSingleManagement())
			{
				string conventionType = AmcConvention.SingleManagementConventionType;
				string secondaryEndPoint = GetAmoSupportSecondaryEndPoint();
				rValue.Add(new AmcConventionAccessCriterion(conventionType, secondaryEndPoint));
			}
			else if(AmcSupport.IsSeparateManagement())
			{
				switch(AmcSupport.RightsSupportType)
				{
					case eRightsSupportType.VitaleCard:
					case eRightsSupportType.ADRi:
						rValue.AddRange(GetConventionAccessCriterionsWithVitaleEdi() ?? new AmcConventionAccessCriterion[0]);
						break;
					case eRightsSupportType.OrganizationCertificate:
					case eRightsSupportType.PatientFile:
						string conventionType = AmcSupport.ConventionType;
						string secondaryEndPoint = AmcSupport.SecondaryEndPoint;
						if(conventionType.Length > 0 || secondaryEndPoint.Length > 0)
						{
							rValue.Add(new AmcConventionAccessCriterion(conventionType, secondaryEndPoint));
						}
						break;
					default:
						throw new InvalidEnumException<eRightsSupportType>(AmcSupport.RightsSupportType);
				}
			}
			else if(AmcSupport.ComputedManagementType != Medical.SesamVitale.Objects.eAmcManagementType.None)
				throw new InvalidOperationException("Le mode de gestion unique ou séparée du support AMC n'est pas clairement défini.");
			return rValue.ToArray();
		}

		

		/// <summary>
		/// Narrows the groupings by speciality and category, then by AMC code, then by any
		/// criterion. A filter is skipped when the AMC code is empty or there are no criteria, so
		/// missing data widens the result instead of emptying it.
		/// </summary>
		private AmcGrouping[] GetCompatibleGroupings(string _amcCode, AmcConventionAccessCriterion[] _accessCriterions, eCategoryCode _categoryCode)
		{
			var rValue = Groupings.Where(ag => ag.SpecialityCode == SpecialityCode && ag.CategoryCode == _categoryCode).ToArray();
			if(rValue.Length > 0)
			{
				if(_amcCode.Length > 0)
				{
					rValue = rValue.Where(ag => ag.IsLikeAmcCode(_amcCode)).ToArray();
				}
				if(rValue.Length > 0)
				{
					if(_accessCriterions != null && _accessCriterions.Length > 0)
					{
						rValue = rValue.Where(grouping => _accessCriterions.Any(ac => grouping.IsLikeCriterion(ac.ConventionType, ac.SecondaryEndPoint))).ToArray();
					}
				}
			}
			return rValue;
		}



		/// <summary>
		/// With no criteria or no conventions, returns an unfiltered copy.
		/// </summary>
		private AmcConvention[] FilterConventionWithAccessCriterions(AmcConvention[] _conventions, AmcConventionAccessCriterion[] _accessCriterions)
		{
			AmcConvention[] rValue = null;
			if(_conventions.Length > 0 && _accessCriterions != null && _accessCriterions.Length > 0)
			{
				rValue = _conventions.Where(convention => _accessCriterions.Any(ac => convention.IsLikeCriterion(ac.ConventionType, ac.SecondaryEndPoint))).ToArray();
			}
			else
				rValue = _conventions.ToArray();
			return rValue;
		}



		/// <summary>
		/// Fills the operator code used in output, falling back to the AMC code when a convention
		/// has none of its own.
		/// </summary>
		private void InitOperatorCode(AmcConvention[] _conventions, string _amcCode)
		{
			_conventions.ForEach(convention =>
			{
				if(string.IsNullOrEmpty(convention.OperatorCode))
					convention.SsvGroup1330_OperatorCode = _amcCode;
				else
					convention.SsvGroup1330_OperatorCode = convention.OperatorCode;
			});
		}



		/// <summary>
		/// Keeps conventions of this speciality and category that pass the access criteria. Grouped
		/// ones (ConventionGrouped 1) are kept when a compatible grouping shares their signatory
		/// code. Non-grouped ones (ConventionGrouped 0) are kept when their formatted AmcCode
		/// equals the formatted AMC code, or all are kept when there is no AMC code. Both sets are
		/// united.
		/// </summary>
		private AmcConvention[] GetApplicableConventionsForSingleManagement(eCategoryCode _categoryCode)
		{
			var conventions = Conventions.Where(convention => convention.SpecialityCode == SpecialityCode && convention.CategoryCode == _categoryCode).ToArray();
			AmcConvention[] groupedConventions = null;
			AmcConvention[] simpleConventions = null;
			AmcConvention[] rValue = null;

			string amcCode = GetAmcCode();
			AmcConventionAccessCriterion[] accessCriterions = GetConventionAccessCriterions();
			AmcConvention[] filteredConventions = FilterConventionWithAccessCriterions(conventions, accessCriterions);

			AmcGrouping[] groupings = GetCompatibleGroupings(amcCode, accessCriterions, _categoryCode);
			if(groupings.Length > 0)
			{
				// Join yields a convention once per matching grouping; the Union below drops
				// repeats according to the type's equality.
				groupedConventions = filteredConventions.Where(convention => convention.ConventionGrouped == 1).Join(groupings, convention => convention.SignatoryCode, grouping => grouping.SignatoryCode, (convention, grouping) => convention).ToArray();
			}

			AmcConvention[] notGroupedConventions = filteredConventions.Where(convention => convention.ConventionGrouped == 0).ToArray();
			if(string.IsNullOrEmpty(amcCode) == false)
				simpleConventions = notGroupedConventions.Where(convention => convention.AmcCode.FormatAmcCode() == amcCode.FormatAmcCode()).ToArray();
			else
				simpleConventions = notGroupedConventions;
			if(groupedConventions != null && groupedConventions.Length > 0)
				rValue = groupedConventions.Union(simpleConventions).ToArray();
			else
				rValue = simpleConventions;

			// A known AMC code that matched nothing falls back to every non-grouped convention,
			// rather than returning none.
			if(rValue.Length == 0 && string.IsNullOrEmpty(amcCode) == false)
			{
				rValue = notGroupedConventions;
			}

			InitOperatorCode(rValue, amcCode);
			return rValue;
		}



		/// <summary>
		/// Single-management convention types are excluded. Grouped matches join on signatory code
		/// plus convention type. Simple matches compare SignatoryCode, not AmcCode, with the AMC
		/// code, and only those are passed through the access criteria. There is no fallback when
		/// nothing matches.
		/// </summary>
		private AmcConvention[] GetApplicableConventionsForSeparateManagement(eCategoryCode _categoryCode)
		{

			var conventions = Conventions.Where(convention => convention.ConventionType != AmcConvention.SingleManagementConventionType && convention.SpecialityCode == SpecialityCode && convention.CategoryCode == _categoryCode).ToArray();
			AmcConvention[] groupedConventions = null;
			AmcConvention[] simpleConventions = null;
			AmcConvention[] rValue = null;

			string amcCode = GetAmcCode();
			AmcConventionAccessCriterion[] accessCriterions = GetConventionAccessCriterions();

			AmcGrouping[] groupings = GetCompatibleGroupings(amcCode, accessCriterions, _categoryCode);
			if(groupings.Length > 0)
			{
				groupedConventions = conventions.Join(groupings, convention => convention.SignatoryCode + convention.ConventionType, grouping => grouping.SignatoryCode + grouping.ConventionType, (convention, grouping) => convention).ToArray();
			}

			simpleConventions = conventions.Where(convention => convention.SignatoryCode.FormatAmcCode() == amcCode.FormatAmcCode()).ToArray();
			simpleConventions = FilterConventionWithAccessCriterions(simpleConventions, accessCriterions);
			if(groupedConventions != null && groupedConventions.Length > 0)
			{
				rValue = groupedConventions.Union(simpleConventions).ToArray();
			}
			else
				rValue = simpleConventions;

			InitOperatorCode(rValue, amcCode);
			return rValue;
		}



		private void CheckAmcSupport()
		{
			if(AmcSupport == null)
				throw new NullReferenceException("Le support AMC n'a pas été défini sur la propriété _amcSupport.");
		}



		/// <summary>
		/// Each table needs either a source or an array; otherwise it throws, so a false return
		/// never occurs.
		/// </summary>
		private bool CheckTablesLoaded()
		{
			bool rValue = (conventionsSource != null || _conventions != null) && (groupingsSource != null || _groupings != null) && (correspondencesSource != null || _correspondences != null);
			if(rValue == false)
				throw new NullReferenceException("Les listes de conventions, regroupements et correspondances doivent d'abord être chargées.");
			return rValue;
		}



		/// <summary>
		/// False only in single management with no AMC code when the correspondences give several
		/// distinct AMC codes. The tables are checked only in that case.
		/// </summary>
		public bool CheckCorrespondences(AmcSupport _amcSupport)
		{
			this.AmcSupport = _amcSupport;
			CheckAmcSupport();
			bool rValue = true;
			if(IsCorrespondenceRequired())
			{
				CheckTablesLoaded();
				rValue = !IsSeveralCorrespondences();
			}
			return rValue;
		}



		/// <summary>
		/// Tables are checked before the support is stored. Management type None yields an empty
		/// array, and any other undefined mode throws.
		/// </summary>
		public AmcConvention[] GetApplicableConventions(AmcSupport _amcSupport, eAmcThirdPayingService _amcThirdPayingService, eCategoryCode _categoryCode)
		{
			CheckTablesLoaded();
			this.AmcSupport = _amcSupport;
			CheckAmcSupport();
			AmcConvention[] conventions = null;
			if(AmcSupport.IsSingleManagement())
				conventions = GetApplicableConventionsForSingleManagement(_categoryCode);
			else if(AmcSupport.IsSeparateManagement())
				conventions = GetApplicableConventionsForSeparateManagement(_categoryCode);
			else if(AmcSupport.ComputedManagementType == Medical.SesamVitale.Objects.eAmcManagementType.None)
				conventions = new AmcConvention[0];
			else
				throw new InvalidOperationException("Le mode de gestion unique ou séparée n'est pas clairement défini sur le support AMC.");

			// Filtre sur Tiers payant ou non.
			string agreementType = null;
			// BothThirdPaying maps to an empty string, which skips the filter below. The other two
			// values keep only conventions whose AgreementType equals the mapped constant.
			switch(_amcThirdPayingService)
			{
				case eAmcThirdPayingService.BothThirdPaying:
					agreementType = "";
					break;
				case eAmcThirdPayingService.OffThirdPaying:
					agreementType = eAmcNormedTableAgreementType.OffThirdPaying;
					break;
				case eAmcThirdPayingService.ThirdPaying:
					agreementType = eAmcNormedTableAgreementType.ThirdPaying;
					break;
				default:
					throw new InvalidOperationException($"La valeur {_amcThirdPayingService} de eAmcNormedTableAgreementType n'est pas gérée");
			}
			if(agreementType != "")
				conventions = conventions.Where(ac => ac.AgreementType == agreementType).ToArray();

			return conventions;
		}



		/// <summary>
		/// Builds a patient-file support from the AMC and AMO records. Management is single when
		/// the AMC convention type is the single-management type, and separate otherwise. Results
		/// for each category given to the constructor are concatenated without agreement filtering,
		/// so a convention can appear once per category.
		/// </summary>
		public AmcConvention[] GetApplicableConventions(Amc _amc, Amo _amo)
		{
			AmcSupport amcSupport = new AmcSupport
			{
				RightsSupportType = eRightsSupportType.PatientFile,
				Mutnum = _amc.MutNum,
				AmcCode = _amc.AmcCode,
				ConventionType = _amc.ConventionType,
				SecondaryEndPoint = _amc.SecondaryEndPoint,
				CmuOrAmeType = eMutnumHelper.ToCmuOrAmeType(_amc.MutNum, false),
				ContentType = eMutnumHelper.ToAmcSupportContentType(_amc.MutNum, Medical.SesamVitale.Objects.eAmcSupportContentType.Full, false),
				DataType = eAmcDataType.None,
				ManagementType = (AmcConvention.IsSingleManagementConventionType(_amc.ConventionType) == true ? Medical.SesamVitale.Objects.eAmcManagementType.Single : Medical.SesamVitale.Objects.eAmcManagementType.Separate),
			};
			AmoSupport amoSupport = new AmoSupport() { Amo = _amo };
			amcSupport.SetAmoSupport(amoSupport);

			var conventions = CategoriesCode.SelectMany(categoryCode => GetApplicableConventions(amcSupport, eAmcThirdPayingService.BothThirdPaying, categoryCode)).ToArray();
			return conventions;
		}



		/// <summary>
		/// SingleOrDefault returns null when no convention has the key and throws when more than
		/// one does.
		/// </summary>
		public AmcConvention GetApplicableConventionFromCompositeKey(AmcSupport _amcSupport, eAmcThirdPayingService _amcThirdPayingService, eCategoryCode _categoryCode, string _conventionCompositeKey)
		{
			AmcConvention[] conventions = GetApplicableConventions(_amcSupport, _amcThirdPayingService, _categoryCode);
			var r = conventions.SingleOrDefault(ac => ac.GetCompositeKey() == _conventionCompositeKey);
			return r;
		}



		public bool IsConventionApplicable(AmcSupport _amcSupport, eAmcThirdPayingService _amcThirdPayingService, eCategoryCode _categoryCode, string _compositeKey)
		{
			AmcConvention r = GetApplicableConventionFromCompositeKey(_amcSupport, _amcThirdPayingService, _categoryCode, _compositeKey);
			return r != null;
		}



		/// <summary>
		/// Compared through the convention's composite key, not by reference.
		/// </summary>
		public bool IsConventionApplicable(AmcSupport _amcSupport, eAmcThirdPayingService _amcThirdPayingService, eCategoryCode _categoryCode, AmcConvention _convention)
		{
			bool r = IsConventionApplicable(_amcSupport, _amcThirdPayingService, _categoryCode, _convention.GetCompositeKey());
			return r;
		}
	}
}
