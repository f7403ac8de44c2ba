/*
 * Section header row that uses its section name as its own title. Its empty detail keeps
 * ShowDetails false.
 */
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class SeePatientSectionItem : SeePatientItem
    {
        public SeePatientSectionItem(string _sectionTitle) : base(_sectionTitle, "", _sectionTitle)
        {
            IsSection = true;
        }
    }
}
