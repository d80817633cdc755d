using DeviceId;
using DeviceId.Encoders;
using DeviceId.Formatters;
using System;
using System.Collections.Generic;
using Obnero.Ortak;
using static Obnero.Ortak.OrtElz;

namespace Is3.Lisans
{
    public static class Utils
    {
        /// <summary>
        /// All text fields start as empty strings and the drive letter list as empty, so readers
        /// need no null checks.
        /// </summary>
        public class HardDrive
        {
            public string DeviceId { get; set; }
            public string Model { get; set; }
            public string Type { get; set; }
            public string SerialNo { get; set; }
            public string Signature { get; set; }
            public string SystemDrive { get; set; }

            public List<String> lstLogicalPartitions_DriveLetters { get; set; }
            public HardDrive()
            {
                DeviceId = BOSH;
                Model = BOSH;
                Type = BOSH;
                SerialNo = BOSH;
                Signature = BOSH;
                SystemDrive = BOSH;
                lstLogicalPartitions_DriveLetters = new List<String>();
            }
        }
    }
}
