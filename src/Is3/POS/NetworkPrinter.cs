/*
 * Sends a print job to a network printer as raw bytes over one TCP connection, by default to port
 * 9100.
 */
using System;
using System.Net.Sockets;
using System.Text;
using Is3.Dil;
using Is3.Islemler;
using Obnero.Ortak;

namespace Is3.POS
{
    public static class NetworkPrinter
    {
        public static bool Print(string strMesaj, string ip, int port = 9100)
        {
            // Text goes through SafeString and is encoded as ASCII, so characters outside ASCII
            // become question marks.
            strMesaj = Obnero.Ortak.Uzantilar_String.SafeString(strMesaj);
            return Print(Encoding.ASCII.GetBytes(strMesaj), ip, port);
        }

        public static bool Print(byte[] data, string ip, int port = 9100)
        {
            try
            {
                TcpClient tcp = new TcpClient();
                tcp.Connect(ip, port);
                NetworkStream ns = tcp.GetStream();
                ns.Write(data, 0, data.Length);
                ns.Flush();
                ns.Close();
                tcp.Close();
                return true;
            }
            catch (Exception ex)
            {
                // Any failure from connecting to writing is caught: the failure text, the ip, the
                // port and the exception message, with OrtElz separators between them, are logged,
                // and false is returned.
                HataBelirsiz.fnMesajEkle(klYazi.Anx(
                    klYazi.Anx(klYazi.Anx(klYazi.Anx(klYazi.Anx(klYazi.Anx(klYazi.Anx(enYazilar.receiptPrinter_networkPrinter_printJobFailed,Obnero.Ortak.OrtElz.inProbel(Obnero.Ortak.OrtElz.DIKCYZYK)), ip), Obnero.Ortak.Uzantilar_String.SafeString(Obnero.Ortak.OrtElz.COLON)),Obnero.Ortak.Uzantilar_String.SafeString(port)), Obnero.Ortak.OrtElz.NOKTA),Obnero.Ortak.OrtElz.PROBEL), ex.Message)
                );
                return false;
            }
        }
    }
}
