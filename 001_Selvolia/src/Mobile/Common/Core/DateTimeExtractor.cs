/*
 * Holds a single settable DateTime value for callers to read or assign.
 */
using System;

namespace Selvolia.Mobile.Common.Core
{
  public class DateTimeExtractor
  {
    public DateTime DateTime { get; set; }
  }
}
