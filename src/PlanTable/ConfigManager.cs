using System.Collections.Generic;
using System.Linq;

namespace PlanTable
{
    /// <summary>
    /// Base of every config row; tables are keyed by Id.
    /// </summary>
    public class ConfigBase
    {
        public int Id;
    }

    /// <summary>
    /// Lookup over the tables that ConfigData registers; the tables load on the first lookup.
    /// </summary>
    public static class ConfigManager
    {
        /// <summary>
        /// Table name (the row type's name) -> rows by Id. Created here so that ConfigData's static
        /// constructor finds it ready.
        /// </summary>
        public static Dictionary<string, Dictionary<int, ConfigBase>> classDataMap = new Dictionary<string, Dictionary<int, ConfigBase>>();

        static Dictionary<int, ConfigBase> GetTable<T>() where T : ConfigBase
        {
            ConfigData.GetInstance();
            Dictionary<int, ConfigBase> table;
            classDataMap.TryGetValue(typeof(T).Name, out table);
            return table;
        }

        /// <summary>
        /// Null when the table or the row is missing.
        /// </summary>
        public static T GetConfigById<T>(int id) where T : ConfigBase
        {
            var table = GetTable<T>();
            ConfigBase cnf;
            if (table == null || !table.TryGetValue(id, out cnf))
            {
                return null;
            }
            return cnf as T;
        }

        /// <summary>
        /// Rows in the order the table lists them.
        /// </summary>
        public static List<T> GetConfigList<T>() where T : ConfigBase
        {
            var table = GetTable<T>();
            return table == null ? new List<T>() : table.Values.OfType<T>().ToList();
        }

        public static Global GetGlobalData()
        {
            return GetConfigById<Global>(1);
        }
    }

    public static class extendOfConfig
    {
        public static T GetConfigById<T>(this int id) where T : ConfigBase
        {
            return ConfigManager.GetConfigById<T>(id);
        }
    }
}
