/*
 * Reads the value reached by a dot-separated property path from one entity of type T, found by Id
 * through the repository factory, and returns it as text. GetValueProperty uses a flattening query
 * when IsCollection finds a collection on the path, and a single-value selector otherwise.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Domain.Specification.Bases;
using Ralrolio.Core.Infraestructure.Utils;


namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ColumnaPlantillaCalculator
{
    class PropertyPathColumnaPlantillaCalculator
    {
        private IRepositoryFactory RepositoryFactory { get; set; }

        /// <summary>
        /// Dot-separated property names read from T; IsCollection walks it segment by segment.
        /// </summary>
        private string PropertyPath { get; set; }
        /// <summary>
        /// Id of the one entity of type T whose values are read.
        /// </summary>
        private int EntityId { get; set; }

        public PropertyPathColumnaPlantillaCalculator(string propertyPath, int entityId, IRepositoryFactory repositoryFactory)
        {
            PropertyPath = propertyPath;
            RepositoryFactory = repositoryFactory;
            EntityId = entityId;
        }
      
        /// <summary>
        /// Returns string.Empty when no entity has EntityId, when the value is null, or when any
        /// step throws, because result is assigned only as the last step of each branch.
        /// </summary>
        public string GetValueProperty<T>() where T : Entity
        {
            string result = string.Empty;
            try
            {
                if (IsCollection<T>(PropertyPath))
                {
                    // SelectMany flattens the collection so that each element at the end of the
                    // path becomes one item, and ToMultilineString joins them all into one string.
                    result = ((IQueryable<object>)DynamicSelectorBuilder.BuildQueryWithSelectMany<T>(
                            RepositoryFactory.GetAll<T>().Where(x => x.Id == EntityId), PropertyPath))
                          .ToList().ToMultilineString();
                }
                else
                {
                    var expr = DynamicSelectorBuilder.BuildSelector<T>(PropertyPath);

                    // FirstOrDefault returns null when no entity has the Id, which leaves result
                    // empty.
                    var objectResult = RepositoryFactory.GetAll<T>()
                       .Where(x => x.Id == EntityId).Select(expr).FirstOrDefault();
                    if (objectResult != null)
                        result = objectResult.Safe();
                }
            }
            catch (Exception)
            {
                return result;
            }

            return result;
        }

        /// <summary>
        /// Walks the path by reflection from T and stops at the first segment whose property type
        /// is enumerable; string is excluded because it implements IEnumerable. For "A.B.C" with B
        /// a list, it returns true at B without looking at C, and an unknown segment returns false.
        /// </summary>
        private bool IsCollection<T>(string ruta) where T : class
        {
            var tipo = typeof(T);
            var properties = ruta.Split('.');


            var currentType = tipo;
            foreach (var propertyName in properties)
            {
                var prop = currentType.GetProperty(propertyName);
                if (prop == null)
                    return false;


                if (
                    typeof(IEnumerable).IsAssignableFrom(prop.PropertyType)  && prop.PropertyType != typeof(string))

                {
                    return true;
                }

                currentType = prop.PropertyType;
            }

            return false;
        }
    }
}
