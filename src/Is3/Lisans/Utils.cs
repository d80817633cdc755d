/*
 * Lists Linux disks from sysfs. It first finds the device mounted at "/" in /proc/mounts, then
 * turns each /sys/block entry not starting with loop or ram into a HardDrive with model, a
 * rotational-based type, serial and partition names. A HardDrive starts with every text field set
 * to BOSH and an empty list, so a value that was never read equals BOSH.
 */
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

        /// <summary>
        /// The disks of this machine (from /sys/block); the one holding the root file system is
        /// marked as the system drive. Disks with no serial are left out unless asked for.
        /// </summary>
        public static List<HardDrive> fnGetHddDrives(bool withSerialNumbersOnly = true)
        {
            var cevap = new List<HardDrive>();
            if (!System.IO.Directory.Exists("/sys/block"))
                return cevap;

            // Stays BOSH when /proc/mounts can't be read or has no "/" mount, and then no drive
            // gets SystemDrive set.
            string rootDevice = BOSH;
            try
            {
                foreach (var satir in System.IO.File.ReadAllLines("/proc/mounts"))
                {
                    // Fields are space separated, device first and mount point second: "/dev/sda2
                    // / ext4 ..." gives rootDevice "sda2". A later "/" line overwrites an earlier
                    // one.
                    var parca = satir.Split(' ');
                    if (parca.Length > 1 && parca[1] == "/")
                        rootDevice = System.IO.Path.GetFileName(parca[0]);
                }
            }
            catch (Exception) { }

            foreach (var dir in System.IO.Directory.GetDirectories("/sys/block"))
            {
                string ad = System.IO.Path.GetFileName(dir);
                if (ad.StartsWith("loop") || ad.StartsWith("ram"))
                    continue;

                // Reads one sysfs attribute, trimming its trailing newline; a missing or
                // unreadable file gives BOSH instead of throwing.
                string oku(string dosya)
                {
                    try { return System.IO.File.Exists(dosya) ? System.IO.File.ReadAllText(dosya).Trim() : BOSH; }
                    catch (Exception) { return BOSH; }
                }

                // A queue/rotational value of "0" gives SSD; any other value, BOSH included, gives
                // HDD.
                var drv = new HardDrive
                {
                    DeviceId = "/dev/" + ad,
                    Model = oku(System.IO.Path.Combine(dir, "device", "model")),
                    Type = oku(System.IO.Path.Combine(dir, "queue", "rotational")) == "0" ? "SSD" : "HDD",
                    // A virtio disk keeps its serial in the block device's own folder.
                    SerialNo = oku(System.IO.Path.Combine(dir, System.IO.File.Exists(System.IO.Path.Combine(dir, "device", "serial")) ? "device" : "", "serial")),
                };
                // Partitions are subfolders named after the disk, e.g. sda1 and sda2 under
                // /sys/block/sda; these names go into the list.
                foreach (var bolum in System.IO.Directory.GetDirectories(dir, ad + "*"))
                    drv.lstLogicalPartitions_DriveLetters.Add(System.IO.Path.GetFileName(bolum));
                // The disk is marked whether root is the whole disk (sda) or one of its partitions
                // (sda2).
                if (rootDevice != BOSH && (rootDevice == ad || drv.lstLogicalPartitions_DriveLetters.Contains(rootDevice)))
                    drv.SystemDrive = "/";

                // The filter runs after SystemDrive is set, so with withSerialNumbersOnly true a
                // system disk without a serial is dropped as well.
                if (withSerialNumbersOnly && drv.SerialNo == BOSH)
                    continue;
                cevap.Add(drv);
            }

            return cevap;
        }
    }
}
