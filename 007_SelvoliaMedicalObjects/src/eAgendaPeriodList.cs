using System.ComponentModel;
namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// eAgendaPeriodList : Mode d'affichage des jours
	/// </summary>
	public enum eAgendaPeriodList
	{
		/// <summary>
		/// 1 jour
		/// </summary>
		[Description("un jour")]
		Day = 0,

		/// <summary>
		/// 1 semaine
		/// </summary>
		[Description("une semaine")]
		Week = 1,
	}
}
