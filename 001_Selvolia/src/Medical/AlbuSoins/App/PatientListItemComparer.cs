using System;
using System.Collections.Generic;

namespace Selvolia.Medical.AlbuSoins.App
{
	public class PatientListItemComparer : IComparer<PatientListItem>
	{
        /// <summary>
        /// A row without a patient or full name sorts first; when both lack one, they compare
        /// as equal.
        /// </summary>
        public int Compare(PatientListItem x, PatientListItem y)
		{
			if (x.Patient == null || x.Patient.GetFullName() == null)
				return (y.Patient == null || y.Patient.GetFullName() == null) ? 0 : -1;

			if (y.Patient == null || y.Patient.GetFullName() == null)
				return 1;

			if (x.Patient.GetFullName() == y.Patient.GetFullName()) 
			{
				return 0;
			}
			else 
			{
				// Culture-aware comparison of full names.
				return String.Compare(x.Patient.GetFullName(), y.Patient.GetFullName());
			}
		}
	}
}
