/*
 * Holds a date, a decimal amount and a note, which the constructor sets to today's date at
 * midnight, zero and an empty string.
 */
using System;
using Is3.Islemler;


namespace Obnero.Ortak
{

    public class Aux_Invc_PayBy
    {
        public DateTime PayBy { get; set; }
        public decimal Amount { get; set; }
        public string Note { get; set; }

        public Aux_Invc_PayBy()
        {
            this.PayBy = DateTime.Today;
            this.Amount = decimal.Zero;
            this.Note = "";
        }
    }

}
