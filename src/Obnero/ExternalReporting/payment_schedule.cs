/*
 * SQLite row for one scheduled payment of an invoice. The second constructor takes the envelope,
 * invoice and book ids from the invoice, and the due date and amount from one pay-by entry.
 */
using System;
using UtilsTorrizo;


namespace Obnero.ExternalReporting
{
    [SQLite.Table( "payment_schedule" )]
    public class payment_schedule
    {
        [SQLite.PrimaryKey]
        [SQLite.AutoIncrement]
        public long auto_id { get; set; }

        /// <summary>
        /// Indexed so that rows can be looked up by envelope or by invoice.
        /// </summary>
        [SQLite.Indexed]
        public string? id_parent_envelope { get; set; }

        [SQLite.Indexed]
        public string? id_parent_invoice { get; set; }
        
        public string? id_book { get; set; }
        public DateTime date_due { get; set; }
        public decimal amount { get; set; }


        public payment_schedule() {}

        public payment_schedule( tx_invoice invc, Ortak.Aux_Invc_PayBy fromThis )
        {
            id_parent_envelope = invc.id_parent_envelope;
            id_parent_invoice = invc.id;
            id_book=invc.id_book;
            date_due = fromThis.PayBy;
            amount = fromThis.Amount;
        }
    }
}
