// Stand-in for EntityFramework.Utilities written for this project: batch insert, update and delete done through EF (the work is saved at once).
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace EntityFramework.Utilities
{
    public static class EFBatchOperation
    {
        public static IEFBatchOperationBase<TContext, T> For<TContext, T>(TContext context, IDbSet<T> set)
            where TContext : DbContext
            where T : class
        {
            return new EFBatchOperation<TContext, T>(context);
        }
    }

    public interface IEFBatchOperationBase<TContext, T> where T : class
    {
        void InsertAll<TEntity>(IEnumerable<TEntity> items, DbConnection connection = null) where TEntity : class, T;

        IEFBatchOperationFiltered<TContext, T> Where(Expression<Func<T, bool>> predicate);
    }

    public interface IEFBatchOperationFiltered<TContext, T>
    {
        int Delete();

        int Update<TP>(Expression<Func<T, TP>> prop, Expression<Func<T, TP>> modifier);
    }

    public class EFBatchOperation<TContext, T> : IEFBatchOperationBase<TContext, T>, IEFBatchOperationFiltered<TContext, T>
        where TContext : DbContext
        where T : class
    {
        private readonly TContext context;
        private Expression<Func<T, bool>> predicate = x => true;

        public EFBatchOperation(TContext context)
        {
            this.context = context;
        }

        /// <summary>
        /// Inserts the rows of the items' own columns: their links to other entities are not
        /// followed (and not stored), and the items are not tracked afterwards.
        /// </summary>
        public void InsertAll<TEntity>(IEnumerable<TEntity> items, DbConnection connection = null) where TEntity : class, T
        {
            List<TEntity> list = items.ToList();
            PropertyInfo[] navigations = NavigationProperties(typeof(TEntity));
            var links = new List<object[]>();
            foreach (TEntity item in list)
            {
                links.Add(navigations.Select(p => p.GetValue(item, null)).ToArray());
                foreach (PropertyInfo navigation in navigations) navigation.SetValue(item, null, null);
                context.Set<T>().Add(item);
            }
            context.SaveChanges();
            for (int i = 0; i < list.Count; i++)
            {
                context.Entry(list[i]).State = EntityState.Detached;
                for (int j = 0; j < navigations.Length; j++) navigations[j].SetValue(list[i], links[i][j], null);
            }
        }

        public IEFBatchOperationFiltered<TContext, T> Where(Expression<Func<T, bool>> predicate)
        {
            this.predicate = predicate;
            return this;
        }

        public int Delete()
        {
            List<T> list = context.Set<T>().Where(predicate).ToList();
            context.Set<T>().RemoveRange(list);
            context.SaveChanges();
            return list.Count;
        }

        /// <summary>
        /// Sets the property (a column, or the key of a linked entity as in x =&gt; x.Link.Id) of
        /// every entity that matches to the modifier's value.
        /// </summary>
        public int Update<TP>(Expression<Func<T, TP>> prop, Expression<Func<T, TP>> modifier)
        {
            var path = new List<PropertyInfo>();
            for (var member = prop.Body as MemberExpression; member != null; member = member.Expression as MemberExpression)
                path.Insert(0, (PropertyInfo)member.Member);
            Func<T, TP> value = modifier.Compile();
            List<T> list = context.Set<T>().Where(predicate).ToList();
            foreach (T entity in list)
            {
                object newValue = value(entity);
                if (path.Count == 1)
                {
                    path[0].GetSetMethod(true).Invoke(entity, new[] { newValue });
                }
                else
                {
                    // The key of a link: the entity is linked to the stored entity of that key.
                    context.Entry(entity).Reference(path[0].Name).Load();
                    path[0].SetValue(entity, newValue == null ? null : context.Set(path[0].PropertyType).Find(newValue), null);
                }
            }
            context.SaveChanges();
            return list.Count;
        }

        private PropertyInfo[] NavigationProperties(Type type)
        {
            MetadataWorkspace workspace = ((IObjectContextAdapter)context).ObjectContext.MetadataWorkspace;
            workspace.LoadFromAssembly(type.Assembly);
            EntityType entityType = workspace.GetItem<EntityType>(type.FullName, DataSpace.OSpace);
            return entityType.NavigationProperties.Select(n => type.GetProperty(n.Name)).ToArray();
        }
    }
}
