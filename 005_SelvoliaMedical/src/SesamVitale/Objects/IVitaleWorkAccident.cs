/*
 * Holds a base AmoCode and two numbered slots. Each slot repeats an AMO code, a BGDH code and an
 * identifier, and each code has a matching ADRi rights-support code.
 */
namespace Selvolia.Medical.SesamVitale.Objects
{
	public interface IVitaleWorkAccident : IVitaleDataSource
	{
		string AmoCode { get; set; }
		string AmoCode1 { get; set; }
		string BgdhCode1 { get; set; }
		string Identifier1 { get; set; }
		string AmoCode2 { get; set; }
		string BgdhCode2 { get; set; }
		string Identifier2 { get; set; }

		/// <summary>
		/// The three ADRi codes match AmoCode, slot 1 and slot 2 by suffix.
		/// </summary>
		string ADRiRightsSupportCode { get; set; }
		string ADRiRightsSupportCode1 { get; set; }
		string ADRiRightsSupportCode2 { get; set; }
	}
}
