namespace Is3.Desc;

/// <summary>Which way goods or money move in a transaction: into the business, out of it, or neither.</summary>
public enum enDirection
{
    none,
    inbound,
    outbound
}
