/*
 * Prompt value types with explicit hexadecimal values, None 0 through Boolean 4.
 */
namespace Selvolia {
    public enum eValuePromptType {
        None = 0x00,
        Date = 0x01,
        Int = 0x02,
        String = 0x03,
        Boolean = 0x04
    }
}
