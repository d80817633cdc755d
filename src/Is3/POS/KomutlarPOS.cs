using System.Collections.Generic;
namespace Is3.POS
{
  public static class KomutlarPOS
  {
    // ESC 3 n - Set line spacing
    public static byte[] LineSpacing_Narrow_24 { get; private set; }
    // ESC 3 n - Set line spacing
    public static byte[] LineSpacing_Normal_33 { get; private set; }
    // ESC a n - Set justification to the left
    public static byte[] Align_Left { get; private set; }
    // ESC a n - Set justification to the center
    public static byte[] Align_Center { get; private set; }
    // ESC a n - Set justification to the right
    public static byte[] Align_Right { get; private set; }
    // ESC * m nL nH - Select bit-image mode
    public static byte[] Select_BitImageMode_24dotsDoubleDensity { get; private set; }
    // LF
    public static byte[] NewLine { get; private set; }
    // ESC 2
    public static byte[] SetDefaultLineSpacing { get; private set; }
    /// <summary>
    /// ESC d n feeds n lines forward; ESC e n feeds n lines in reverse.
    /// </summary>
    public static byte[] FeedLines { get; private set; }
    public static byte[] FeedLinesBack { get; private set; }



    public static byte fnToByte(this char ch) => (byte)ch;

    static KomutlarPOS()
    {
      LineSpacing_Narrow_24 = new byte[] { 27, '3'.fnToByte(), 24 };
      LineSpacing_Normal_33 = new byte[] { 27, '3'.fnToByte(), 33 };
      Align_Left = new byte[] { 27, 'a'.fnToByte(), 00 };
      Align_Center = new byte[] { 27, 'a'.fnToByte(), 01 };
      Align_Right = new byte[] { 27, 'a'.fnToByte(), 02 };
      Select_BitImageMode_24dotsDoubleDensity = new byte[] { 27, '*'.fnToByte(), 33 };
      NewLine = new byte[] { '\n'.fnToByte() };
      // ESC 2 sets the default line spacing.
      SetDefaultLineSpacing = new byte[] { 27, '2'.fnToByte() };

      FeedLines = new byte[] { 27, 'd'.fnToByte() };
      FeedLinesBack = new byte[] { 27, 'e'.fnToByte() };
    }
    public static byte[] fnFeedLines(int nLines, bool backWards)
    {
      var diz = new List<byte>();

      if (backWards)
      {
        diz.AddRange(FeedLinesBack);
      }
      else
      {
        diz.AddRange(FeedLines);
      }

      // The line count must fit in a single byte; out-of-range counts fall back to 5.
      if (nLines < 0 || nLines > 255)
      {
        nLines = 5;
      }
      diz.Add((byte)nLines);

      return diz.ToArray();
    }
  }
}
