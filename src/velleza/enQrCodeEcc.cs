/*
 * Declares a long-backed enum whose four members take values 0 through 3 in declaration order.
 */
using Avalonia;
using Avalonia.Controls.Shapes;
using Avalonia.Input;
using Avalonia.Media;
using ZXing.QrCode.Internal;

namespace velleza
{
  public enum enQrCodeEcc : long
  {
    L,
    M,
    Q,
    H
  }
}
