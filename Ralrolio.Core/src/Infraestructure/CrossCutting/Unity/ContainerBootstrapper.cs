using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Core.Infraestructure.Data.Repositories;
using Unity;
using Unity.Lifetime;
using Unity.Resolution;

namespace Ralrolio.Core.Infraestructure.CrossCutting.Unity
{
    /// <summary>
    /// The application's Unity container. On first use it loads every Ralrolio assembly beside
    /// the application and registers by convention each class marked
    /// <see cref="ITransientDependency"/>, <see cref="ILifetimeDependency"/> or
    /// <see cref="IDbContextScoped"/>: unnamed against each of its interfaces, and under its class
    /// name against its interfaces and base classes (so <c>Resolve&lt;Base&gt;("ClassName")</c>
    /// works). A Remote* class serves an interface only when no local class does, unless
    /// <see cref="InitHelper.ShouldUseRemoteServices"/>: then the local class only serves where no
    /// Remote* one does. <see cref="InitializeDatabase"/> readies the database.
    /// </summary>
    public static class ContainerBootstrapper
    {
        private static readonly object Sync = new object();
        private static IUnityContainer container;

        public static IUnityContainer Container
        {
            get
            {
                if (container == null)
                {
                    lock (Sync)
                    {
                        if (container == null) container = CreateContainer();
                    }
                }
                return container;
            }
        }

        public static T Resolve<T>(params ResolverOverride[] overrides)
        {
            return Container.Resolve<T>(overrides);
        }

        public static bool IsRegistered<T>()
        {
            return Container.IsRegistered<T>();
        }

        /// <summary>
        /// Registers each loaded concrete class deriving from <paramref name="baseType"/> under its
        /// class name, a new instance for each resolve (screens, reports); against the program's own
        /// interfaces it implements too, unnamed and under its class name (a screen resolved by its
        /// view-model interface).
        /// </summary>
        public static void RegisterAllByName(Type baseType)
        {
            foreach (Type type in Modules.Modules.AllClasses.Where(t => baseType.IsAssignableFrom(t) && t != baseType))
            {
                Container.RegisterType(baseType, type, type.Name, new TransientLifetimeManager());
                foreach (Type service in ServiceInterfaces(type).Where(i => i.Namespace.StartsWith("Ralrolio", StringComparison.Ordinal)))
                {
                    Container.RegisterType(service, type, null, new TransientLifetimeManager());
                    Container.RegisterType(service, type, type.Name, new TransientLifetimeManager());
                }
            }
        }

        /// <summary>
        /// Gives the application's unit of work the one concrete class that initializes its
        /// database, and initializes it: the start and the tests call this once, before the first
        /// service reaches the database.
        /// </summary>
        public static void InitializeDatabase()
        {
            List<Type> types = Modules.Modules.AllClasses.ToList();
            Type unitOfWork = UnitOfWorkType(types);
            Type initializerOfUnitOfWork = typeof(IDatabaseInitializer<>).MakeGenericType(unitOfWork);
            Type initializer = types.Single(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters && initializerOfUnitOfWork.IsAssignableFrom(t));
            typeof(Database).GetMethod(nameof(Database.SetInitializer)).MakeGenericMethod(unitOfWork)
                .Invoke(null, new[] { Activator.CreateInstance(initializer) });
            using (EFUnitWork context = Resolve<EFUnitWork>())
                context.Database.Initialize(false);
        }

        private static Type UnitOfWorkType(IEnumerable<Type> types)
        {
            return types.FirstOrDefault(t => typeof(EFUnitWork).IsAssignableFrom(t) && t != typeof(EFUnitWork));
        }

        private static IUnityContainer CreateContainer()
        {
            var unity = new UnityContainer();
            List<Type> types = Modules.Modules.AllClasses.ToList();

            // The data context of a resolve is shared by every repository and service it builds.
            Type unitOfWork = UnitOfWorkType(types);
            if (unitOfWork != null) unity.RegisterType(typeof(EFUnitWork), unitOfWork, new PerResolveLifetimeManager());
            unity.RegisterType(typeof(IRepositoryFactory), typeof(RepositoryFactory), new TransientLifetimeManager());
            unity.RegisterType(typeof(IRepositoryFactoryWithTypeId<>), typeof(RepositoryFactoryWithTypeId<>), new TransientLifetimeManager());

            List<Type> marked = types.Where(IsMarked).ToList();
            bool remote = InitHelper.ShouldUseRemoteServices;
            var served = new HashSet<Type>(marked.Where(t => IsRemote(t) == remote).SelectMany(ServiceInterfaces));
            foreach (Type type in marked)
            {
                bool single = typeof(ILifetimeDependency).IsAssignableFrom(type) && !typeof(ITransientDependency).IsAssignableFrom(type);
                if (single) unity.RegisterSingleton(type);
                foreach (Type service in ServiceInterfaces(type).Where(i => IsRemote(type) == remote || !served.Contains(i)))
                    Register(unity, service, type, null, single);
                foreach (Type service in ServiceInterfaces(type).Concat(BaseClasses(type)))
                    Register(unity, service, type, type.Name, single);
            }
            return unity;
        }

        private static void Register(IUnityContainer unity, Type service, Type type, string name, bool single)
        {
            if (single) unity.RegisterFactory(service, name, (c, t, n) => c.Resolve(type), new TransientLifetimeManager());
            else unity.RegisterType(service, type, name, new TransientLifetimeManager());
        }

        private static bool IsMarked(Type type)
        {
            return type.IsClass && !type.IsAbstract && !type.ContainsGenericParameters &&
                   (typeof(ITransientDependency).IsAssignableFrom(type) ||
                    typeof(ILifetimeDependency).IsAssignableFrom(type) ||
                    typeof(IDbContextScoped).IsAssignableFrom(type));
        }

        private static bool IsRemote(Type type)
        {
            return type.Name.StartsWith("Remote", StringComparison.Ordinal);
        }

        private static IEnumerable<Type> ServiceInterfaces(Type type)
        {
            return type.GetInterfaces().Where(i => i != typeof(ITransientDependency) && i != typeof(ILifetimeDependency) &&
                                                   i != typeof(IDbContextScoped) && !i.ContainsGenericParameters &&
                                                   i.Namespace != null && !i.Namespace.StartsWith("System", StringComparison.Ordinal));
        }

        private static IEnumerable<Type> BaseClasses(Type type)
        {
            for (Type b = type.BaseType; b != null && b != typeof(object); b = b.BaseType)
                if (!b.ContainsGenericParameters) yield return b;
        }
    }
}
