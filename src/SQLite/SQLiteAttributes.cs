using System;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace SQLite
{
    /// <summary>
    /// The program's table attribute. Beyond the table name it says whether only members marked
    /// [Column] (or [PrimaryKey]) are stored, whether the table is a temporary one, and whether
    /// CreateTable must leave it alone (a view made elsewhere).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class TableAttribute : Attribute
    {
        public string Name { get; set; }
        public bool WithoutRowId { get; set; }
        public bool OnlyAttributedFields { get; set; }
        public bool IsTemporaryTable { get; set; }
        public bool doNotCreate { get; set; }

        public TableAttribute(string name)
        {
            Name = name;
        }
    }

    /// <summary>
    /// Marks a stored member; without a name the column takes the member's name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class ColumnAttribute : Attribute
    {
        public string Name { get; set; }

        public ColumnAttribute()
        {
        }

        public ColumnAttribute(string name)
        {
            Name = name;
        }
    }

    /// <summary>
    /// sqlite-net keeps one mapping a type for all connections. Before anything maps the program's
    /// table types, their mappings are put there as the attributes above describe them: the table
    /// and column names, and with OnlyAttributedFields only the marked members.
    /// </summary>
    public static class SQLiteOrmMappings
    {
        static readonly BindingFlags _ozel = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic;

        [ModuleInitializer]
        internal static void fnKaydetHepsini()
        {
            Type[] tipler;
            try { tipler = typeof(SQLiteOrmMappings).Assembly.GetTypes(); }
            catch (ReflectionTypeLoadException exc) { tipler = exc.Types.Where(bir => bir != null).ToArray(); }

            foreach (var tip in tipler.Where(bir => bir.GetCustomAttribute<TableAttribute>(false) != null))
            {
                try { fnKaydet(tip); }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// The mapping of a type as the program describes it; made and registered on first use.
        /// </summary>
        public static TableMapping fnVerMapping(Type tip)
        {
            var mappings = _mappings();
            lock (mappings)
            {
                if (mappings.TryGetValue(tip.FullName, out var map)) return map;
            }
            return fnKaydet(tip);
        }

        static System.Collections.Generic.Dictionary<string, TableMapping> _mappings() =>
            (System.Collections.Generic.Dictionary<string, TableMapping>)typeof(SQLiteConnection).GetField("_mappings", _ozel).GetValue(null);

        static TableMapping fnKaydet(Type tip)
        {
            var map = new TableMapping(tip, CreateFlags.None);
            var tabloAttr = tip.GetCustomAttribute<TableAttribute>(false);
            if (tabloAttr != null)
            {
                var columns = map.Columns.AsEnumerable();
                if (tabloAttr.OnlyAttributedFields)
                {
                    columns = columns.Where(col =>
                    {
                        var uye = (MemberInfo)typeof(TableMapping.Column).GetField("_member", _ozel).GetValue(col);
                        return uye.IsDefined(typeof(ColumnAttribute), true) || uye.IsDefined(typeof(PrimaryKeyAttribute), true);
                    });
                }
                var sutunlar = columns.ToArray();
                foreach (var col in sutunlar)
                {
                    var uye = (MemberInfo)typeof(TableMapping.Column).GetField("_member", _ozel).GetValue(col);
                    var adi = uye.GetCustomAttribute<ColumnAttribute>(true)?.Name;
                    if (!string.IsNullOrEmpty(adi)) _set(col, "Name", adi);
                }
                _set(map, "Columns", sutunlar);
                // sqlite-net lists the columns an insert writes when it makes the mapping; they follow the kept ones.
                typeof(TableMapping).GetField("_insertColumns", _ozel).SetValue(map, sutunlar.Where(col => !col.IsAutoInc).ToArray());
                typeof(TableMapping).GetField("_insertOrReplaceColumns", _ozel).SetValue(map, sutunlar);
                if (!string.IsNullOrEmpty(tabloAttr.Name)) _set(map, "TableName", tabloAttr.Name);
                _set(map, "WithoutRowId", tabloAttr.WithoutRowId);
                _set(map, "GetByPrimaryKeySql", map.PK != null
                    ? string.Format("select * from \"{0}\" where \"{1}\" = ?", map.TableName, map.PK.Name)
                    : string.Format("select * from \"{0}\" limit 1", map.TableName));
            }

            var mappings = _mappings();
            lock (mappings)
            {
                mappings[tip.FullName] = map;
            }
            return map;
        }

        static void _set(object obje, string ozellik, object deger) =>
            obje.GetType().GetField($"<{ozellik}>k__BackingField", _ozel).SetValue(obje, deger);

        /// <summary>
        /// CreateTable for a table the program makes with its own SQL (the stock tables with their
        /// composite keys, the passport table): with isVarIseDokunma only the mapping is taken and
        /// the table is left to that SQL. A type marked doNotCreate is never made here.
        /// </summary>
        public static CreateTableResult CreateTable<T>(this SQLiteConnection dCon, CreateFlags createFlags, bool isVarIseDokunma)
        {
            var map = dCon.GetMapping<T>();
            if (typeof(T).GetCustomAttribute<TableAttribute>(false)?.doNotCreate == true)
                return CreateTableResult.Migrated;
            if (isVarIseDokunma)
                return CreateTableResult.Migrated;
            return (CreateTableResult)(int)dCon.CreateTable<T>(createFlags);
        }
    }
}
