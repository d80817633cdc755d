/*
 * Keeps a process-wide map from a type key to the object last stored under it. putObject replaces
 * any earlier entry for that key, and getObject returns null for unknown keys.
 */
using System.Collections.Generic;

namespace AvaCommon
{
    public static class MyCopyPaste
    {
        private static Dictionary<string, object> _dic_items;
        static MyCopyPaste()
        {
            _dic_items = new();
        }

        public static void putObject(string uniq_obj_type, object obj) 
        {
            if (_dic_items.ContainsKey(uniq_obj_type))
                _dic_items[uniq_obj_type] = obj;
            else
                _dic_items.Add(uniq_obj_type, obj);
        }

        public static object getObject(string uniq_obj_type) 
        {
            if (_dic_items.ContainsKey(uniq_obj_type))
                return _dic_items[uniq_obj_type];

            return null;
        }
    }
}
