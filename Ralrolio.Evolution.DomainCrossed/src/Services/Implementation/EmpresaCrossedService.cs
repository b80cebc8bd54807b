using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting.Modules;
using Ralrolio.Evolution.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.DomainCrossed.Services.Implementation
{
    /// <summary>
    /// Work on a company that crosses the modules of the suite: each module's entities may point
    /// at the company, and the company's own service does not know them.
    /// </summary>
    public class EmpresaCrossedService
    {
        public EmpresaCrossedService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter)
        {
            RepositoryFactory = repositoryFactory;
            TypeAdapter = typeAdapter;
        }

        protected IRepositoryFactory RepositoryFactory { get; private set; }

        protected ITypeAdapter TypeAdapter { get; private set; }

        /// <summary>
        /// Clears every reference to the company held by an entity of any loaded module (a
        /// property of type <see cref="Empresa"/>), and saves, so the company can be deleted.
        /// </summary>
        public void BorrarReferenciasDeEmpresa(int empresaId)
        {
            MethodInfo borrar = GetType().GetMethod("BorrarReferencias", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (Type type in Modules.AllClasses.Where(t => t.IsClass && !t.IsAbstract && typeof(Entity).IsAssignableFrom(t)))
            {
                foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                                                      .Where(p => p.PropertyType == typeof(Empresa) && p.CanWrite))
                    borrar.MakeGenericMethod(type).Invoke(this, new object[] { empresaId, property });
            }
        }

        private void BorrarReferencias<T>(int empresaId, PropertyInfo property) where T : class
        {
            // x => x.Empresa.Id == empresaId
            ParameterExpression x = Expression.Parameter(typeof(T), "x");
            Expression id = Expression.Property(Expression.Property(x, property), "Id");
            var apunta = Expression.Lambda<Func<T, bool>>(Expression.Equal(id, Expression.Constant(empresaId)), x);
            List<T> entities = RepositoryFactory.GetAll<T>().Where(apunta).ToList();
            foreach (T entity in entities)
            {
                // The reference is read first so that a lazily loaded one is known before it is cleared.
                if (property.GetValue(entity, null) == null) continue;
                property.SetValue(entity, null, null);
                RepositoryFactory.SaveOrUpdate(entity);
            }
        }
    }
}
