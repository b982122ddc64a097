// Stand-in for MvvmCross.Platform (MvvmCross 4.x): the IoC container behind the static Mvx,
// with constructor injection, the trace interface and the value converter base. Written from
// the app's calls; only the members that the app calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using MvvmCross.Platform.IoC;

namespace MvvmCross.Platform
{
    /// <summary>
    /// Mvx forwards each call to one process-wide container, which it creates on first use when
    /// Initialize has not been called. The container maps each type to a resolver delegate; changes
    /// and lookups take a lock, but the resolver runs outside it, so resolving can construct and
    /// resolve dependencies without deadlocking. IocConstruct tries public constructors from the
    /// most parameters down and uses the first whose parameters all resolve or have defaults. Lazy
    /// registrations build their instance once, on first resolve.
    /// </summary>
    public static class Mvx
    {
        private static MvxSimpleIoCContainer Container => MvxSimpleIoCContainer.Instance ?? MvxSimpleIoCContainer.Initialize();

        public static T Resolve<T>() where T : class => (T)Container.Resolve(typeof(T));

        public static bool CanResolve<T>() where T : class => Container.CanResolve(typeof(T));

        public static void RegisterSingleton<TInterface>(TInterface instance) where TInterface : class
            => Container.RegisterSingleton(typeof(TInterface), instance);

        public static void RegisterSingleton<TInterface>(Func<TInterface> constructor) where TInterface : class
            => Container.RegisterLazy(typeof(TInterface), () => constructor());

        public static void ConstructAndRegisterSingleton<TInterface, TType>()
            where TInterface : class where TType : class, TInterface
            => Container.RegisterSingleton(typeof(TInterface), Container.IocConstruct(typeof(TType)));

        public static void LazyConstructAndRegisterSingleton<TInterface, TType>()
            where TInterface : class where TType : class, TInterface
            => Container.RegisterLazy(typeof(TInterface), () => Container.IocConstruct(typeof(TType)));

        public static void RegisterType<TInterface, TType>()
            where TInterface : class where TType : class, TInterface
            => Container.RegisterType(typeof(TInterface), typeof(TType));

        public static T IocConstruct<T>() where T : class => (T)Container.IocConstruct(typeof(T));

        public static object IocConstruct(Type type) => Container.IocConstruct(type);
    }
}

namespace MvvmCross.Platform.IoC
{
    /// <summary>
    /// The container: singletons, lazy singletons and types constructed on each resolve. The last
    /// registration of a type wins. Initialize starts an empty one.
    /// </summary>
    public class MvxSimpleIoCContainer
    {
        private readonly Dictionary<Type, Func<object>> _resolvers = new Dictionary<Type, Func<object>>();
        private readonly object _lock = new object();

        public static MvxSimpleIoCContainer Instance { get; private set; }

        public static MvxSimpleIoCContainer Initialize()
        {
            Instance = new MvxSimpleIoCContainer();
            return Instance;
        }

        public bool CanResolve(Type type)
        {
            lock (_lock)
                return _resolvers.ContainsKey(type);
        }

        public object Resolve(Type type)
        {
            Func<object> resolver;
            lock (_lock)
            {
                if (!_resolvers.TryGetValue(type, out resolver))
                    throw new InvalidOperationException($"Failed to resolve type {type.FullName}");
            }
            return resolver();
        }

        public void RegisterSingleton(Type type, object instance)
        {
            lock (_lock)
                _resolvers[type] = () => instance;
        }

        public void RegisterLazy(Type type, Func<object> constructor)
        {
            var lazy = new Lazy<object>(constructor);
            lock (_lock)
                _resolvers[type] = () => lazy.Value;
        }

        public void RegisterType(Type type, Type implementation)
        {
            lock (_lock)
                _resolvers[type] = () => IocConstruct(implementation);
        }

        /// <summary>
        /// Uses the public constructor with the most parameters whose types all resolve.
        /// </summary>
        public object IocConstruct(Type type)
        {
            var constructors = type.GetConstructors(BindingFlags.Public | BindingFlags.Instance)
                .OrderByDescending(c => c.GetParameters().Length);
            foreach (var constructor in constructors)
            {
                var parameters = constructor.GetParameters();
                if (parameters.All(p => CanResolve(p.ParameterType) || p.HasDefaultValue))
                {
                    var arguments = parameters
                        .Select(p => CanResolve(p.ParameterType) ? Resolve(p.ParameterType) : p.DefaultValue)
                        .ToArray();
                    return constructor.Invoke(arguments);
                }
            }
            throw new InvalidOperationException($"Failed to construct {type.FullName}: a constructor parameter is not registered");
        }
    }

    /// <summary>Linker bait in the app; it does nothing here.</summary>
    public class MvxPropertyInjector
    {
    }
}

namespace MvvmCross.Platform.Converters
{
    public interface IMvxValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public abstract class MvxValueConverter<TFrom, TTo> : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => Convert(value == null ? default(TFrom) : (TFrom)value, targetType, parameter, culture);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => ConvertBack(value == null ? default(TTo) : (TTo)value, targetType, parameter, culture);

        protected virtual TTo Convert(TFrom value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotImplementedException();

        protected virtual TFrom ConvertBack(TTo value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotImplementedException();
    }
}

namespace MvvmCross.Platform.Platform
{
    public enum MvxTraceLevel
    {
        Diagnostic,
        Warning,
        Error
    }

    public interface IMvxTrace
    {
        void Trace(MvxTraceLevel level, string tag, Func<string> message);

        void Trace(MvxTraceLevel level, string tag, string message);

        void Trace(MvxTraceLevel level, string tag, string message, params object[] args);
    }
}

namespace MvvmCross.Platform.Plugins
{
    public interface IMvxPluginManager
    {
    }
}
