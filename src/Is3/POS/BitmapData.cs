/*
 * Turns a boolean dot grid, indexed as Dots[x, y], into ESC/POS bytes that print the grid as a
 * 24-dot bit image. The height is padded up to a whole number of 24-row bands, and dots outside
 * the grid read as blank. fnSlice packs each band column by column into three bytes per column.
 * fnVerPrintEdilecekHaliniForReceiptPrinter wraps each band with the bit-image command and the low
 * and high width bytes, adds line-spacing and alignment commands around the image, and caches the
 * result.
 */
#region using
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

#endregion

namespace Is3.POS
{
  public class BitmapData
  {
    /// <summary>
    /// Rows the print head covers in one pass. It sets the band height and the padding unit.
    /// </summary>
    public int verticalPixelCountThatPrintHeaderPrintsAtOnce { get { return 24; } }

    public bool[,] Dots { get; set; }
    public int Height { get; set; }
    public int Width { get; set; }
    byte[] _sluj_bytes_for_print;

    public byte[] fnVerByteHalini()
    {
      return fnVerPrintEdilecekHaliniForReceiptPrinter(this);
    }

    public static byte[] fnVerPrintEdilecekHaliniForReceiptPrinter(BitmapData _blk)
    {
      // The bytes are built once and cached in _sluj_bytes_for_print. Later changes to Dots, Width
      // or Height are not reflected, because the cached array is returned.
      if (_blk._sluj_bytes_for_print == null)
      {
        // The width bytes are low then high; a Width of 384 gives 0x80, 0x01. Each band is sent as
        // the bit-image command, the width bytes, 3 times Width data bytes, and a line feed.
        var diz = new List<byte>();
        // The low and high width bytes. These serve as the nL nH after the bit-image command.
        byte[] _width_Hi_Lo = new byte[] { (byte)(_blk.Width & 0xFF), (byte)((_blk.Width >> 8) & 0xFF) };

        diz.AddRange(KomutlarPOS.SetDefaultLineSpacing);
        diz.AddRange(KomutlarPOS.LineSpacing_Narrow_24);
        diz.AddRange(KomutlarPOS.Align_Center);


        _blk.fnSlice().ForEach(tek =>
        {
          diz.AddRange(KomutlarPOS.Select_BitImageMode_24dotsDoubleDensity);
          diz.AddRange(_width_Hi_Lo);
          diz.AddRange(tek);
          diz.AddRange(KomutlarPOS.NewLine);
        });

        diz.AddRange(KomutlarPOS.LineSpacing_Normal_33);
        diz.AddRange(KomutlarPOS.Align_Left);
        diz.AddRange(KomutlarPOS.NewLine);

        _blk._sluj_bytes_for_print = diz.ToArray();
      }

      return _blk._sluj_bytes_for_print;
    }

    /// <summary>
    /// Height rounded up to a multiple of 24. For example, 50 leaves a remainder of 2, so 22 is
    /// added, giving 72; a height of 48 stays 48.
    /// </summary>
    public int sluj_boyBunaTamamla
    {
      get
      {
        int taze_height = Height;
        int v0 = Height % verticalPixelCountThatPrintHeaderPrintsAtOnce;
        if (v0 > 0)
        {
          int v1 = verticalPixelCountThatPrintHeaderPrintsAtOnce - v0;
          taze_height += v1;
        }
        return taze_height;
      }
    }

    public string sluj_size_info
    {
      get
      {
        // Reports width and padded height joined by the IKS symbol wrapped in spaces.
        string rya = Width.ToString() + UtilsTorrizo.ExtensionsWrapIn.inSpace(UtilsTorrizo.ConstantsTorrizo.Symb.IKS) + sluj_boyBunaTamamla.ToString();
        return rya;
      }
    }

    /// <summary>
    /// Each 24-dot band gives 3 bytes per column. Every group of 8 is reversed before packing and
    /// the three are emitted in the order first, second, third.
    /// </summary>
    public List<List<byte>> fnSlice()
    {
      var taezeGrid = new List<List<byte>>();
      // Band count comes from the padded height, so the last band may reach past Height.
      // fnVerPixeli returns false for those rows, which prints them blank.
      int sekizUlusy_sany = sluj_boyBunaTamamla / verticalPixelCountThatPrintHeaderPrintsAtOnce;

      for (int k = 0; k < sekizUlusy_sany; k++)
      {
        var galan = new List<byte>();

        for (int dw_x = 0; dw_x < Width; dw_x++)
        {

          bool[] _sekiz1 = new bool[8];
          bool[] _sekiz2 = new bool[8];
          bool[] _sekiz3 = new bool[8];

          for (int myrda_y = 0; myrda_y < verticalPixelCountThatPrintHeaderPrintsAtOnce; myrda_y++)
          {
            int maks_suraj_y = k * verticalPixelCountThatPrintHeaderPrintsAtOnce + myrda_y;
            var tokenbPixel = fnVerPixeli(dw_x, maks_suraj_y);

            if (myrda_y < 8)
            {
              _sekiz1[myrda_y] = tokenbPixel;
            }
            else if (myrda_y < 16)
            {
              _sekiz2[myrda_y - 8] = tokenbPixel;
            }
            else
            {
              _sekiz3[myrda_y - 16] = tokenbPixel;
            }

          }

          // Reversing each group of 8 before ConvertToByte(params bool[]) makes the top dot of the
          // group the most significant bit. That overload maps index 0 to the lowest bit, so a
          // group with only its top dot set becomes 0x80.
          Array.Reverse(_sekiz1);
          Array.Reverse(_sekiz2);
          Array.Reverse(_sekiz3);

          var sekiz1_byte = ConvertToByte(_sekiz1);
          var sekiz2_byte = ConvertToByte(_sekiz2);
          var sekiz3_byte = ConvertToByte(_sekiz3);

          galan.Add(sekiz1_byte);
          galan.Add(sekiz2_byte);
          galan.Add(sekiz3_byte);
        }

        taezeGrid.Add(galan);
      }

      return taezeGrid;
    }

    public bool fnVerPixeli(int x, int y)
    {
      // Any coordinate outside the grid reads as an empty dot instead of indexing Dots, which
      // covers both the padding rows and the negative indices.
      if (x < 0 || x >= Width || y < 0 || y >= Height)
      {
        return false;
      }

      return Dots[x, y];

    }

    /// <summary>
    /// In this overload index 0 is the most significant bit (128) and index 7 the least, the
    /// opposite of the bool[] overload. It throws unless exactly 8 bits are given.
    /// </summary>
    public byte ConvertToByte(BitArray bits)
    {
      if (bits.Count != 8)
      {
        throw new ArgumentException("illegal number of bits");
      }
      byte b = 0;
      if (bits.Get(7)) b++;
      if (bits.Get(6)) b += 2;
      if (bits.Get(5)) b += 4;
      if (bits.Get(4)) b += 8;
      if (bits.Get(3)) b += 16;
      if (bits.Get(2)) b += 32;
      if (bits.Get(1)) b += 64;
      if (bits.Get(0)) b += 128;
      return b;
    }
    public byte ConvertToByte(IEnumerable<bool> diz) => ConvertToByte(diz.ToArray());
    /// <summary>
    /// BitArray over a one-byte buffer maps index i to bit i, so index 0 is the least significant
    /// bit. A null array or a length other than 8 throws ArgumentException.
    /// </summary>
    public byte ConvertToByte(params bool[] bits)
    {
      if (bits == null || bits.Length != 8)
      {
        throw new ArgumentException("illegal number of bits");
      }
      byte[] asqt1 = new byte[1];
      BitArray b = new BitArray(asqt1);
      for (int i = 0; i < 8; i++) b.Set(i, bits[i]);
      b.CopyTo(asqt1, 0);
      return asqt1[0];
    }

  }
}
