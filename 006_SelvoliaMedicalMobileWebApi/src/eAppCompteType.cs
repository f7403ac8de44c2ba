namespace Selvolia.Medical.Mobile.WebApi
{
	/// <summary>
	/// Kind of account a login opens.
	/// </summary>
	public enum eAppCompteType
	{
		Toolbox = 0,
		Prescripteur = 1,
		AlbuSoinsReseau = 2,
		Group = 3,
		Jobbeur = 4,
		LocalAccount = 5,
		REMPLACANT = 6
	}
}
