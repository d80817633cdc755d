/*
 * Four explicit codes, from None = 0 to UnLock = 3.
 */
using Newtonsoft.Json;
using Is3.Islemler;




namespace Is3.Tipler
{
    public enum enHint_EKD : long { None = 0, YanlisOlarakIsharetle = 1, Lock = 2, UnLock = 3 }

}
