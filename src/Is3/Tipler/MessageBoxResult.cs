/*
 * Dialog outcomes with fixed values, where Yes and No are 6 and 7 and 3 to 5 are not assigned.
 */
namespace Is3.Tipler
{
    public enum MessageBoxResult { None = 0, OK = 1, Cancel = 2, Yes = 6, No = 7 }
}
