/*
 * Declares a read-only Guid that implementers expose to identify an instance.
 */
using System;

namespace UtilsTorrizo.Misc;

public interface I_UniqueId
{
    Guid UniqueId { get; }
}
