using Selvolia.Medical.Objects;
using System;
using System.Linq;

namespace Selvolia.Medical.Server
{
	/// <summary>
	/// Base class used to renew prescription.
	/// </summary>
	public abstract class PrescriptionRenewerBase
	{
		#region Template methods

		/// <summary>
		/// Forcing prescription reset.
		/// </summary>
		/// <param name="_prescription">The prescription to reset (ereased by parameter).</param>
		protected abstract void CalculateNewTreatmentPeriod(Prescription _prescription);

		/// <summary>
		/// To override that method if wants to implement the logic to reorder treatment cares.
		/// </summary>
		/// <param name="_prescription">The prescription to reorder the treatment cares on.</param>
		protected abstract void ReorderRenewTreatmentCares(Prescription _prescription);
		#endregion

		#region Mobile

		/// <summary>
		/// Prepare the prescription in parameters to be renewed.
		/// </summary>
		/// <param name="_toRenew">Prescrition to renew.</param>
		public virtual void PreparePrescriptionForRenewMobile(Prescription _toRenew)
		{
			// Resets the prescription to an unsigned draft with an empty date, so it has to be
			// filled in and validated again.
			_toRenew.State = ePrescriptionState.Draft;
			_toRenew.PrescriptionDate = DateTimeDefaultValue.JavaScriptEmptyDate;
			_toRenew.TreatmentRenewed = false;
			_toRenew.TreatmentToRenewAsked = false;
			_toRenew.PrescriptionAld = false;
			_toRenew.PrescriptionAldAsked = false;
			// All ALD and AMC forcing flags are cleared, so the renewed prescription asks those
			// questions again.
			ResetAldForcing(_toRenew);
			// Passing false also clears the prescription's ALD question flag, not only the
			// care-level data.
			ResetAldAsking(_toRenew, false);
			ResetAmcRightsForcing(_toRenew);
			// An S7 secure type is carried over as S6; every other type is kept as it is.
			if (_toRenew.SecureType == eSecureType.S7)
			{
				_toRenew.SecureType = eSecureType.S6;
			}
		}

		/// <summary>
		/// Reset the ALD forcing.
		/// </summary>
		/// <param name="_presc">Prescription to reset.</param>
		private void ResetAldForcing(Prescription _presc)
		{
			_presc.AldForcing = false;
		}

		/// <summary>
		/// Reset the ALD asking datas for a given prescription.
		/// </summary>
		/// <param name="_presc">Prescription to reset.</param>
		/// <param name="_resetAldRelatedOnly">Indicate if we should reset only the ALD related datas (no question asked).</param>
		private void ResetAldAsking(Prescription _presc, bool _resetAldRelatedOnly)
		{
			// Prescription.
			if (!_resetAldRelatedOnly)
				_presc.PrescriptionAldAsked = false;

			// TreatmentCares.
			if (_presc.Treatments != null && _presc.Treatments.Count > 0)
			{
				// Care-level ALD data is cleared on every treatment care, including the question
				// flag; treatments with no care list are skipped.
				_presc.Treatments
							.Where(trt => trt.TreatmentCares != null)
							.SelectMany(trt => trt.TreatmentCares)
							.ForEach(tc =>
							{
								ResetAldDatas(tc, false);
							});
			}
		}

		/// <summary>
		/// Reset the AMC rights forcing.
		/// </summary>
		/// <param name="_presc">Prescription to reset.</param>
		private void ResetAmcRightsForcing(Prescription _presc)
		{
			_presc.AmcRightsForcing = false;
			_presc.AmcRightsForcingAsked = false;
		}
		#endregion

		/// <summary>
		/// Reset the ALD datas.
		/// </summary>
		/// <param name="_tc">TreatmentCare to reset.</param>
		/// <param name="_resetAldRelatedOnly">Indicate if only the ALD related datas should be reset.</param>
		protected void ResetAldDatas(TreatmentCare _tc, bool _resetAldRelatedOnly)
		{
			if (!_resetAldRelatedOnly)
				_tc.AldQuestionAsked = false;
			_tc.AldRelated = false;
		}

		/// <summary>
		/// Switch the prescription with the element to do for a new prescription.
		/// </summary>
		/// <param name="_prescription">Current prescription.</param>
		public void SwitchPrescriptionToRenew(Prescription _prescription)
		{
			// Reorder the treatment cares.
			ReorderRenewTreatmentCares(_prescription);

			// Reset any taken relationship pointer (on the independent entities only).
			if (_prescription.AmoSupport != null && _prescription.AmoSupportId != _prescription.Patient.AmoSupportId)
			{
				// A copy is made only when the prescription has its own AMO support that differs
				// from the patient's, so the patient's shared record is never reassigned.
				AmoSupport _amoSupport = new AmoSupport(_prescription.AmoSupport)
				{
					Amo = _prescription.AmoSupport.Amo
				};
				// Clearing the timestamps and giving a new ID makes the copy save as a new entity
				// instead of updating the original.
				_amoSupport.TimeStampDatas = null;
				_amoSupport.AmoSupportId = Guid.NewGuid();
				_prescription.AmoSupport = _amoSupport;
				_prescription.AmoSupportId = _amoSupport.AmoSupportId;
			}
			// The AMC support is copied only when it is set and is neither the patient's
			// attestation support nor the Vitale support.
			if (_prescription.AmcSupport != null
				&& _prescription.AmcSupportId != null
					&& (_prescription.AmcSupportId != _prescription.Patient.AttestationAmcSupportId
						&& _prescription.AmcSupportId != _prescription.Patient.VitaleAmcSupportId))
			{
				AmcSupport _amcSupport = new AmcSupport(_prescription.AmcSupport);
				_prescription.AmcSupport = _amcSupport;
				_amcSupport.TimeStampDatas = null;
				// One new ID goes both to the copy and to the prescription's foreign key, so they
				// stay in step.
				_prescription.AmcSupportId = (_amcSupport.AmcSupportId = Guid.NewGuid());
				if (_prescription.AmcSupport.AmcSupportFormula != null)
				{
					AmcSupportFormula _amcSuppFormula = new AmcSupportFormula(_prescription.AmcSupport.AmcSupportFormula);
					_prescription.AmcSupport.AmcSupportFormula = _amcSuppFormula;
					_amcSuppFormula.TimeStampDatas = null;
					// The formula copy takes the ID of its new support, so both records share the
					// same key.
					_amcSuppFormula.AmcSupportFormulaId = _amcSupport.Id;
				}
			}

			// Date/time equals to default value.
			CalculateNewTreatmentPeriod(_prescription);
		}
	}
}
