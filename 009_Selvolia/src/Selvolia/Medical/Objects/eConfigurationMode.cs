// ReSharper disable once CheckNamespace
namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// The values are implicit (Production 0, Development 1, Testing 2), so
    /// default(eConfigurationMode) is Production.
    /// </summary>
    public enum eConfigurationMode
    {
        Production,
        Development, //bouchon
        Testing
    }

    public static class eConfigurationModeExtensions
    {
        /// <summary>
        /// Production gives true and Development or Testing give false; any other value, such as a
        /// cast from 3, throws InvalidEnumException.
        /// </summary>
        public static bool IsProduction(this eConfigurationMode _this)
        {
            switch (_this)
            {
                case eConfigurationMode.Production:
                    return true;

                case eConfigurationMode.Development:
                case eConfigurationMode.Testing:
                    return false;

                default:
                    throw new InvalidEnumException<eConfigurationMode>(_this);
            }
        }
    }
}
