/*
 * Row of a patient list that is either a patient entry or a section header. The patient
 * constructors read the avatar, so the patient must not be null. The section constructor leaves
 * Patient null, which is what IsContent tests. LatestEventDate stays DateTime.MinValue unless the
 * date constructor sets it.
 */
using System;
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App
{
	public class PatientListItem
	{
        public PatientListItem(Patient _patient)
		{
			Patient = _patient;
			AvatarImgPath = Patient.GetAvatar(true);
		}

		public PatientListItem(Patient _patient, DateTime _latestEventDate) : this(_patient)
		{
			LatestEventDate = _latestEventDate;
		}

        public PatientListItem(string sectionText)
		{
			SectionText = sectionText;
		}

        public Patient Patient { get; set; }
		public string AvatarImgPath { get; set; }
		public string SectionText { get; set; }
		public DateTime LatestEventDate { get; set; }

		public bool IsContent
		{
			get
			{
				return Patient != null;
			}
		}
    }
}
