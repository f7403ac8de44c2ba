/*
 * Holds four kilometre values, KMS, KMM, KMP and KMT, where KMT picks which count applies; the
 * extensions compare, copy and read them.
 */
using Selvolia.Medical.SesamVitale.Objects;
using Newtonsoft.Json;

namespace Selvolia.Medical.Mobile.WebApi
{
	public interface IWithKM : IAlbusMobileCore
	{
		int KMS { set; get; }

		int KMM { set; get; }

		int KMP { set; get; }

		eKilometerType KMT { set; get; }
	}

	public static class IWithKMExtensions
	{
		public static bool Equals(this IWithKM @this, IWithKM toCompare)
		{
			return @this.KMT == toCompare.KMT && @this.KMM == toCompare.KMM && @this.KMS == toCompare.KMS && @this.KMP == toCompare.KMP;
		}
		public static void InitWith(this IWithKM @this, IWithKM toUse)
		{
			@this.KMT = toUse.KMT; @this.KMM = toUse.KMM; @this.KMS = toUse.KMS; @this.KMP = toUse.KMP;
		}
		/// <summary>
		/// Returns the count KMT selects, for example Montain gives KMM; None gives 0, and any
		/// other value throws InvalidEnumException.
		/// </summary>
		public static int GetKilometersNumbers(this IWithKM @this)
		{
			switch (@this.KMT)
			{
				case eKilometerType.Plain: return @this.KMP;
				case eKilometerType.Montain: return @this.KMM;
				case eKilometerType.Special: return @this.KMS;
				case eKilometerType.None: return 0;
				default: throw new InvalidEnumException<eKilometerType>(@this.KMT);
			}
		}
	}
}
