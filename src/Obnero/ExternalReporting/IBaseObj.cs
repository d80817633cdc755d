/*
 * Describes the common fields of exported report records (numeric key, string ids, status,
 * revision, edit time), plus an internal hook that adjusts decimal values before Parquet output.
 */
using System;

namespace Obnero.ExternalReporting
{
    public interface IBaseObj
    {
        long auto_id { get; set; }

        string id { get; set; }

        string id_editedby { get; set; }

        string status { get; set; }

        string revision { get; set; }

        DateTime editedon { get; set; }
    }

    internal interface ISanitizeDecimalsForParquet
    {
        void fnSanitizeDecimals();
    }
}
