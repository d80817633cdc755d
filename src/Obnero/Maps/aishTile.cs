/*
 * SQLite row type for a cached map tile in table Tiles; only attributed properties are mapped, and
 * id is assigned by autoincrement.
 */
using System;
using SQLite;

namespace Obnero.Maps
{
    [Table("Tiles", OnlyAttributedFields = true)]
    public class aishTile
    {
        [PrimaryKey, AutoIncrement]
        public long id { get; set; }
        [Column]
        public long X { get; set; }
        [Column]
        public long Y { get; set; }
        [Column]
        public int Zoom { get; set; }
        [Column]
        public int Type { get; set; }
        [Column]
        public DateTime CacheTime { get; set; }
        [Column]
        public byte[] Tile { get; set; }
    }
}
