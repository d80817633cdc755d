/*
 * Declares two long-backed enums with implicit values starting at 0, so enEtki.NoChange is 2.
 */
using Is3.Islemler;


namespace Is3.Desc
{
    public enum enGrk : long { Hokmany, Optional }
    public enum enEtki : long { Subtract, Add, NoChange }

}
