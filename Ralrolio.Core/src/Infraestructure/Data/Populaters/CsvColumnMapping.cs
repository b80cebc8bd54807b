using System;

namespace EntityFramework.Utilities.Seeder
{
    /// <summary>
    /// How one CSV column fills an entity when it is not a plain property of it: the action
    /// receives the entity and the column's text. The core's CSV populaters and the seeding of
    /// EntityFramework.Utilities share this one type, under the seeder's namespace.
    /// </summary>
    public class CsvColumnMapping<T>
    {
        public delegate void ActionByRef(ref T entity, object csvColumnValue);

        public CsvColumnMapping(string csvColumnName, Action<T, object> action)
        {
            CsvColumnName = csvColumnName;
            Action = action;
        }

        public CsvColumnMapping(string csvColumnName, ActionByRef action)
            : this(csvColumnName, (entity, value) => action(ref entity, value))
        {
        }

        public string CsvColumnName { get; private set; }

        public Action<T, object> Action { get; private set; }

        public void Execute(T entity, object csvColumnValue)
        {
            Action(entity, csvColumnValue);
        }
    }
}
