/*
 * Represents a pair of patient ids as an unordered pair: equality, both operators and the hash all
 * ignore which id is stored first.
 */
using System;

namespace Selvolia.Medical.AlbuSoinsV2.Synchro
{
    public class MergePatientParameters : IEquatable<MergePatientParameters>
    {
        public MergePatientParameters()
        {
        }

        public MergePatientParameters(Guid p1, Guid p2)
        {
            PatientId1 = p1;
            PatientId2 = p2;
        }

        public Guid PatientId1 { get; set; }
        public Guid PatientId2 { get; set; }

        public override int GetHashCode()
        {
            // XOR is symmetric, so (A, B) and (B, A) hash alike, as the equality needs; a pair
            // with two equal ids hashes to zero.
            return PatientId1.GetHashCode() ^ PatientId2.GetHashCode();
        }

        public static bool operator ==(MergePatientParameters _mpd1, MergePatientParameters _mpd2)
        {
            if (ReferenceEquals(_mpd1, _mpd2))
                return true;
            if ((object)_mpd1 == null)
                return false;
            if ((object)_mpd2 == null)
                return false;

            // Matches in the same order or crosswise; two nulls are equal through ReferenceEquals,
            // and one null alone is not.
            return _mpd1.PatientId1 == _mpd2.PatientId1 && _mpd1.PatientId2 == _mpd2.PatientId2 || (_mpd1.PatientId1 == _mpd2.PatientId2 && _mpd1.PatientId2 == _mpd2.PatientId1);
        }

        public static bool operator !=(MergePatientParameters _id1, MergePatientParameters _id2)
        {
            return !(_id1 == _id2);
        }

        public override string ToString()
        {
            return PatientId1.ToString() + "_" + PatientId2.ToString();
        }

        public override bool Equals(object obj)
        {
            // Any other type becomes null through the as cast and so compares unequal.
            return Equals(obj as MergePatientParameters);
        }

        public bool Equals(MergePatientParameters other)
        {
            if ((object)other == null)
                return false;
            // Same rule as ==, so hashed collections and the operator agree.
            return PatientId1 == other.PatientId1 && PatientId2 == other.PatientId2 || PatientId1 == other.PatientId2 && PatientId2 == other.PatientId1;
        }
    }
}
