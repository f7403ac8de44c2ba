/*
 * Holds a mutable static parameter limit of 900, shared by all callers.
 */
namespace Selvolia.Mobile.Common.Core
{
  public class SQLiteConst
  {
    public static int ParamsLimit = 900;
  }
}
