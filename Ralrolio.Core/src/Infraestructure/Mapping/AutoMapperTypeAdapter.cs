using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AutoMapper;
using AutoMapper.Configuration;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Modules;

namespace Ralrolio.Core.Infraestructure.Mapping
{
    /// <summary>
    /// The type adapter over AutoMapper: each DTO marked [MapFrom(typeof(Entity))] maps from its
    /// entity by member name (other pairs are mapped on first use); the map of an entity subtype to a
    /// DTO subtype is part of the map of their base types; a part's AutoMapper profile maps the pairs it
    /// names instead. Collections leave out the
    /// members marked [ExplicitExpansion] on either side; single objects carry them.
    /// </summary>
    public class AutoMapperTypeAdapter : ITypeAdapter, ILifetimeDependency
    {
        private static readonly Lazy<IMapper> Full = new Lazy<IMapper>(() => CreateMapper(false));
        private static readonly Lazy<IMapper> Listing = new Lazy<IMapper>(() => CreateMapper(true));

        public TTarget Adapt<TTarget>(object source)
        {
            return source == null ? default(TTarget) : (TTarget)Full.Value.Map(source, SourceType(source), typeof(TTarget));
        }

        public List<TTarget> AdaptCollection<TSource, TTarget>(IEnumerable<TSource> source)
        {
            if (source == null) return new List<TTarget>();
            IMapper mapper = Listing.Value;
            return source.ToList().Select(item => item == null ? default(TTarget) : (TTarget)mapper.Map(item, SourceType(item), typeof(TTarget))).ToList();
        }

        /// <summary>
        /// The entity type of an object, also when EF hands back one of its proxies.
        /// </summary>
        private static Type SourceType(object source)
        {
            return System.Data.Entity.Core.Objects.ObjectContext.GetObjectType(source.GetType());
        }

        private static IMapper CreateMapper(bool leaveOutExplicitExpansions)
        {
            return new MapperConfiguration(cfg => Configure(cfg, leaveOutExplicitExpansions)).CreateMapper();
        }

        private static void Configure(IMapperConfigurationExpression cfg, bool leaveOutExplicitExpansions)
        {
            {
                cfg.CreateMissingTypeMaps = true;
                cfg.ValidateInlineMaps = false;
                // A part's own profile maps the pairs whose members differ in name; it stands in for their map by name.
                List<Profile> profiles = Modules.AllClasses.Where(t => typeof(Profile).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                    .Select(t => (Profile)Activator.CreateInstance(t)).ToList();
                var mapped = new HashSet<Tuple<Type, Type>>(profiles.SelectMany(p => ((IProfileConfiguration)p).TypeMapConfigs).Select(m => Tuple.Create(m.SourceType, m.DestinationType)));
                profiles.ForEach(cfg.AddProfile);
                var pairs = Modules.AllClasses.Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters)
                    .SelectMany(dto => dto.GetCustomAttributes(typeof(MapFromAttribute), false).Cast<MapFromAttribute>().Select(m => new { Source = m.SourceType, Dto = dto }))
                    .Where(pair => !mapped.Contains(Tuple.Create(pair.Source, pair.Dto))).ToList();
                foreach (var pair in pairs)
                {
                    IMappingExpression map = cfg.CreateMap(pair.Source, pair.Dto);
                    // A subtype's map is part of its base type's, so a member declared as the base keeps the subtype.
                    var basePair = pairs.Where(b => b.Source != pair.Source && b.Source.IsAssignableFrom(pair.Source) && b.Dto != pair.Dto && b.Dto.IsAssignableFrom(pair.Dto))
                        .OrderByDescending(b => Depth(b.Dto)).FirstOrDefault();
                    if (basePair != null) map.IncludeBase(basePair.Source, basePair.Dto);
                    if (!leaveOutExplicitExpansions) continue;
                    foreach (PropertyInfo member in pair.Dto.GetProperties().Where(p => p.CanWrite && IsExplicitExpansion(p, pair.Source)))
                        map.ForMember(member.Name, o => o.Ignore());
                }
            }
        }

        private static int Depth(Type type)
        {
            return type.BaseType == null ? 0 : 1 + Depth(type.BaseType);
        }

        private static bool IsExplicitExpansion(PropertyInfo dtoMember, Type entity)
        {
            if (Attribute.IsDefined(dtoMember, typeof(ExplicitExpansionAttribute), true)) return true;
            PropertyInfo entityMember = entity.GetProperty(dtoMember.Name);
            return entityMember != null && Attribute.IsDefined(entityMember, typeof(ExplicitExpansionAttribute), true);
        }
    }
}
