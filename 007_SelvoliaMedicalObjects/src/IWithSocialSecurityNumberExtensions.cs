/*
 * Copies the social security number from the right-hand object onto this one.
 */
namespace Selvolia.Medical.Objects
{
	public static class IWithSocialSecurityNumberExtensions
	{
		public static void InitWith(this IWithSocialSecurityNumber _this, IWithSocialSecurityNumber _rhs)
		{
			_this.SocialSecurityNumber = _rhs.SocialSecurityNumber;
		}
	}
}
