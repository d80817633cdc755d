/*
 * View model for a form that builds a key message from a chosen year, a month or period,
 * sentetik_id and bellik. It signs the message with zalsafen.Keygen using a PEM key read from disk
 * and puts the result on the clipboard. The constructor fills both lists and preselects defaults,
 * and Tiklandi_Generate reads whatever is selected when it is invoked.
 */
using Is3.VMler;
using Obnero;
using Obnero.Ortak;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Obnero
{
    using UtilsTorrizo;
    public class vmKeygen : vmBase
    {
        /// <summary>
        /// Both lists are filled once in the constructor and are never replaced afterwards.
        /// </summary>
        public List<IdToString<long>> lst_years { get; private set; }
        public List<IdToString<long>> lst_months { get; private set; }

        IdToString<long> _month;
        public IdToString<long> month
        {
            get { return _month; }
            set { _month = value; OnPropertyChanged(nameof(month)); }
        }

        IdToString<long> _year;
        public IdToString<long> year
        {
            get { return _year; }
            set { _year = value; OnPropertyChanged(nameof(year)); }
        }

        string _sentetik_id = OrtElz.BOSH;
        public string sentetik_id
        {
            get { return _sentetik_id; }
            set { _sentetik_id = value; OnPropertyChanged(nameof(sentetik_id)); }
        }

        string _bellik = OrtElz.BOSH;
        public string bellik
        {
            get { return _bellik; }
            set { _bellik = value; OnPropertyChanged(nameof(bellik)); }
        }

        public vmKeygen()
        {

            // Twelve consecutive years starting at the current one, Y through Y+11, each using the
            // year number as both Id and text.
            lst_years = Enumerable.Range(DateTime.Today.Year, 12).Select(tek => new IdToString<long>(tek, tek.ToString())).ToList();

            // Ids 1 to 12 are calendar months, the quarters use 15, 30, 45 and 60, and the full
            // year uses -1. Whichever Id is selected goes into the generated message.
            lst_months = new List<IdToString<long>>() {
                new IdToString<long>(1, "January"),
                new IdToString<long>(2, "February"),
                new IdToString<long>(3, "March"),
                new IdToString<long>(4, "April"),
                new IdToString<long>(5, "May"),
                new IdToString<long>(6, "June"),
                new IdToString<long>(7, "July"),
                new IdToString<long>(8, "August"),
                new IdToString<long>(9, "September"),
                new IdToString<long>(10, "October"),
                new IdToString<long>(11, "November"),
                new IdToString<long>(12, "December"),
                new IdToString<long>(15, "Quarter 1"),
                new IdToString<long>(30, "Quarter 2"),
                new IdToString<long>(45, "Quarter 3"),
                new IdToString<long>(60, "Quarter 4"),
                new IdToString<long>(-1, "Year (full)"),
            };

            year = lst_years.First();


            var y = DateTime.Today;

            var mo = y.Month;
            // From the 20th onward the default moves to the next month: the 25th of March
            // preselects April, while the 10th of March keeps March. December is excluded here by
            // mo < 12.
            if (y.Day >= 20 && mo < 12)
            {
                mo += 1;
            }

            // From the 20th of December, the default rolls over to January and the second entry of
            // lst_years, which is the following year.
            if (y.Month == 12 && y.Day >= 20)
            {
                year = lst_years[1];
                mo = 1;
            }


            // mo is always between 1 and 12 here, so First always finds a calendar month entry.
            month = lst_months.Where(tek => tek.Id == mo).First();



        }




        public async void Tiklandi_Generate()
        {
            // The key file is read on each click, and a missing file throws before any key is
            // generated.
            var keyText = System.IO.File.ReadAllText("D:\\Projeler\\Obnero_Baska\\asymm_key_aish.pem");

            var dur = zalsafen.Keygen.Generate(new zalsafen.Keygen.GeneratedKey()
            {
                lastEditBy = "keygen_admin",
                CommunicationChannel = "manual",
                MessageText = year?.Id + OrtElz.NOKTA + month?.Id + OrtElz.NOKTA + sentetik_id + OrtElz.NOKTA + bellik.SafeString()

            }, keyText);
            // When the result signals a halt, nothing is copied or shown.
            if (await dur.isHaltProcessingNeeded(true))
            {
                return;
            }

            // The signed key text is taken from the result's tag as a string, then copied to the
            // clipboard and shown to the user.
            var endResult = dur.fnGetTag<string>();

            await OrtElz.OnAishPlatform.Clipboard_SetText(endResult);

            await OrtElz.OnAishPlatform.MsgBox_Basit(endResult, "Success");

        }



        public static void fnGenerateForHdd()
        {
        }



    }

}
