/*
 * Three operation codes numbered 1 to 3, so the default 0 has no member.
 */
using System.Management;
using System.Security.Principal;
using System.Security.AccessControl;



namespace Is3.Tipler
{
    public enum enDbIslemi : long {  Ekle = 1,  Degistir = 2,  Sil = 3  }
}
