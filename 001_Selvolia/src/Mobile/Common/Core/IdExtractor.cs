/*
 * Holds a single settable Guid identifier for callers to read or assign.
 */
using System;

namespace Selvolia.Mobile.Common.Core
{
  public class IdExtractor
  {
    public Guid Id { get; set; }
  }
}
