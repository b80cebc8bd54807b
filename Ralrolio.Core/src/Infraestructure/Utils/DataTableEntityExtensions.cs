using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace Ralrolio.Core.Infraestructure.Utils
{
    /// <summary>
    /// Objects to table rows and back, column by public property name.
    /// </summary>
    public static class DataTableEntityExtensions
    {
        /// <summary>
        /// A table of one row with the public properties of <paramref name="item"/>.
        /// </summary>
        public static DataTable CopyToDataTable<T>(this T item)
        {
            return ToDataTable(new[] { item });
        }

        /// <summary>
        /// A table with a row for each item: a new <typeparamref name="TTarget"/> takes the item's
        /// values by property name (as text where the target holds text), then <paramref name="fill"/> completes it.
        /// </summary>
        public static DataTable CopyToDataTable<TSource, TTarget>(this IEnumerable<TSource> items, Action<TSource, TTarget> fill) where TTarget : new()
        {
            PropertyInfo[] origen = typeof(TSource).GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetIndexParameters().Length == 0).ToArray();
            var targets = new List<TTarget>();
            foreach (TSource item in items)
            {
                var target = new TTarget();
                foreach (PropertyInfo destino in Writable(typeof(TTarget)))
                {
                    PropertyInfo fuente = origen.FirstOrDefault(p => p.Name == destino.Name);
                    if (fuente != null && destino.PropertyType.IsAssignableFrom(fuente.PropertyType))
                        destino.SetValue(target, fuente.GetValue(item, null), null);
                    else if (fuente != null && destino.PropertyType == typeof(string))
                        destino.SetValue(target, fuente.GetValue(item, null)?.ToString(), null);
                }
                if (fill != null) fill(item, target);
                targets.Add(target);
            }
            return ToDataTable(targets);
        }

        /// <summary>
        /// A <typeparamref name="T"/> for each row, its properties set from the columns of the same name.
        /// </summary>
        public static IList<T> ToListEntities<T>(this DataTable table) where T : new()
        {
            return table.Rows.Cast<DataRow>().Select(row => row.ToEntity<T>()).ToList();
        }

        /// <summary>
        /// A <typeparamref name="T"/> with its properties set from the row's columns of the same name
        /// (empty columns leave them as they are).
        /// </summary>
        public static T ToEntity<T>(this DataRow row) where T : new()
        {
            var entity = new T();
            foreach (PropertyInfo property in Writable(typeof(T)))
            {
                if (!row.Table.Columns.Contains(property.Name) || row.IsNull(property.Name)) continue;
                Type tipo = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                object valor = row[property.Name];
                property.SetValue(entity, tipo.IsEnum ? Enum.ToObject(tipo, valor) : Convert.ChangeType(valor, tipo), null);
            }
            return entity;
        }

        private static DataTable ToDataTable<T>(IEnumerable<T> items)
        {
            var table = new DataTable(typeof(T).Name);
            PropertyInfo[] properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetIndexParameters().Length == 0).ToArray();
            foreach (PropertyInfo property in properties)
                table.Columns.Add(property.Name, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType);
            foreach (T item in items)
                table.Rows.Add(properties.Select(p => p.GetValue(item, null) ?? DBNull.Value).ToArray());
            return table;
        }

        private static IEnumerable<PropertyInfo> Writable(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite && p.GetIndexParameters().Length == 0);
        }
    }
}
