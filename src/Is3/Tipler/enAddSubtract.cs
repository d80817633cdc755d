/*
 * Two explicit values, add = 1 and subtract = 2, so the default 0 matches neither.
 */
using System.Reflection.Emit;
using System.Data.Common;
using System.Transactions;
using Is3.POS;

using Is3.Islemler;




namespace Is3.Tipler
{
    public enum enAddSubtract : long { add = 1, subtract = 2 }
}
