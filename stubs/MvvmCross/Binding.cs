// Stand-in for MvvmCross.Binding (MvvmCross 4.x), the portable part: binding contexts whose
// data context is the view model, the fluent binding set (Bind(view).For(...).To(vm => vm.X)
// .WithConversion(name).Apply()), target bindings (factories registered by name, else a command
// property, else an event bound to a command, else a property, two-way when the view has a
// "<Property>Changed" or "<Property>Change" event) and value converters found by name
// ("XConverter" or "XValueConverter" is "X"). Source changes reach the view through the
// main-thread dispatcher.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Input;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.Platform;

namespace MvvmCross.Binding
{
    public enum MvxBindingMode
    {
        Default,
        TwoWay,
        OneWay,
        OneTime,
        OneWayToSource
    }

    public static class MvxBindingTrace
    {
        public static void Trace(string message, params object[] args)
        {
            if (Mvx.CanResolve<IMvxTrace>())
                Mvx.Resolve<IMvxTrace>().Trace(MvxTraceLevel.Diagnostic, "MvxBind", message, args);
        }
    }

    /// <summary>The value converters of the loaded assemblies, by name; null for an unknown name.</summary>
    public static class MvxValueConverters
    {
        private static readonly Dictionary<string, IMvxValueConverter> Found = new Dictionary<string, IMvxValueConverter>();

        public static IMvxValueConverter Find(string name)
        {
            lock (Found)
            {
                if (Found.TryGetValue(name, out var converter))
                    return converter;
                var type = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                    .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                    .FirstOrDefault(t => typeof(IMvxValueConverter).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null
                        && (t.Name == name + "ValueConverter" || t.Name == name + "Converter"));
                if (type == null)
                    MvxBindingTrace.Trace("No value converter named {0}", name);
                return Found[name] = type == null ? null : (IMvxValueConverter)Activator.CreateInstance(type);
            }
        }
    }
}

namespace MvvmCross.Binding.Bindings.Target
{
    public class MvxTargetChangedEventArgs : EventArgs
    {
        public MvxTargetChangedEventArgs(object value)
        {
            Value = value;
        }

        public object Value { get; }
    }

    public interface IMvxTargetBinding : IDisposable
    {
        Type TargetType { get; }
        MvxBindingMode DefaultMode { get; }
        void SetValue(object value);
        event EventHandler<MvxTargetChangedEventArgs> ValueChanged;
    }

    public abstract class MvxTargetBinding : IMvxTargetBinding
    {
        protected MvxTargetBinding(object target)
        {
            Target = target;
        }

        protected object Target { get; }
        public abstract Type TargetType { get; }
        public virtual MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public event EventHandler<MvxTargetChangedEventArgs> ValueChanged;

        public abstract void SetValue(object value);

        protected void FireValueChanged(object newValue) => ValueChanged?.Invoke(this, new MvxTargetChangedEventArgs(newValue));

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool isDisposing)
        {
        }

        /// <summary>The value in the target's type: strings by ToString, enums and numbers converted.</summary>
        public static object ConvertTo(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
                return value ?? (type.IsValueType ? Activator.CreateInstance(type) : null);
            if (type == typeof(string))
                return value.ToString();
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsEnum)
                return value is string text ? Enum.Parse(target, text) : Enum.ToObject(target, value);
            return System.Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }
    }

    public class MvxPropertyInfoTargetBinding : MvxTargetBinding
    {
        public MvxPropertyInfoTargetBinding(object target, PropertyInfo targetPropertyInfo)
            : base(target)
        {
            TargetPropertyInfo = targetPropertyInfo;
        }

        protected PropertyInfo TargetPropertyInfo { get; }
        public override Type TargetType => TargetPropertyInfo.PropertyType;

        public override void SetValue(object value) => TargetPropertyInfo.SetValue(Target, ConvertTo(value, TargetType));
    }

    public class MvxPropertyInfoTargetBinding<TView> : MvxPropertyInfoTargetBinding where TView : class
    {
        public MvxPropertyInfoTargetBinding(object target, PropertyInfo targetPropertyInfo)
            : base(target, targetPropertyInfo)
        {
        }

        protected TView View => Target as TView;
    }

    /// <summary>A property of the view; two-way when the view raises "XChanged" or "XChange".</summary>
    internal sealed class MvxConventionTargetBinding : MvxPropertyInfoTargetBinding
    {
        private readonly EventInfo _changed;
        private readonly Delegate _handler;

        public MvxConventionTargetBinding(object target, PropertyInfo property)
            : base(target, property)
        {
            _changed = target.GetType().GetEvent(property.Name + "Changed") ?? target.GetType().GetEvent(property.Name + "Change");
            if (_changed == null)
                return;
            _handler = MvxEventTargetBinding.Handler(_changed, () => FireValueChanged(TargetPropertyInfo.GetValue(Target)));
            _changed.AddEventHandler(target, _handler);
        }

        public override MvxBindingMode DefaultMode => _changed != null ? MvxBindingMode.TwoWay : MvxBindingMode.OneWay;

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing && _changed != null)
                _changed.RemoveEventHandler(Target, _handler);
        }
    }

    /// <summary>An event of the view bound to a command: the event executes it.</summary>
    internal sealed class MvxEventTargetBinding : MvxTargetBinding
    {
        private readonly EventInfo _event;
        private readonly Delegate _handler;
        private ICommand _command;

        public MvxEventTargetBinding(object target, EventInfo targetEvent)
            : base(target)
        {
            _event = targetEvent;
            _handler = Handler(targetEvent, () =>
            {
                if (_command != null && _command.CanExecute(null))
                    _command.Execute(null);
            });
            _event.AddEventHandler(target, _handler);
        }

        public override Type TargetType => typeof(ICommand);

        public override void SetValue(object value) => _command = value as ICommand;

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing)
                _event.RemoveEventHandler(Target, _handler);
        }

        /// <summary>A delegate of the event's type that runs the action.</summary>
        public static Delegate Handler(EventInfo info, Action action)
        {
            var parameters = info.EventHandlerType.GetMethod("Invoke").GetParameters().Select(p => Expression.Parameter(p.ParameterType)).ToArray();
            return Expression.Lambda(info.EventHandlerType, Expression.Invoke(Expression.Constant(action)), parameters).Compile();
        }
    }
}

namespace MvvmCross.Binding.Bindings.Target.Construction
{
    public interface IMvxTargetBindingFactory
    {
        bool Supports(Type targetType, string targetName);
        IMvxTargetBinding CreateBinding(object target, string targetName);
    }

    public interface IMvxTargetBindingFactoryRegistry
    {
        void RegisterFactory(IMvxTargetBindingFactory factory);
        bool TryCreateBinding(object target, string targetName, out IMvxTargetBinding binding);
    }

    /// <summary>The last factory registered for a view type and name wins; else the conventions.</summary>
    public class MvxTargetBindingFactoryRegistry : IMvxTargetBindingFactoryRegistry
    {
        private readonly List<IMvxTargetBindingFactory> _factories = new List<IMvxTargetBindingFactory>();

        public void RegisterFactory(IMvxTargetBindingFactory factory) => _factories.Add(factory);

        public bool TryCreateBinding(object target, string targetName, out IMvxTargetBinding binding)
        {
            var factory = _factories.LastOrDefault(f => f.Supports(target.GetType(), targetName));
            var type = target.GetType();
            if (factory != null)
                binding = factory.CreateBinding(target, targetName);
            else if (type.GetProperty(targetName) is PropertyInfo command && command.CanWrite && command.PropertyType == typeof(ICommand))
                binding = new MvxConventionTargetBinding(target, command);
            else if (type.GetEvent(targetName) is EventInfo targetEvent)
                binding = new MvxEventTargetBinding(target, targetEvent);
            else if (type.GetProperty(targetName) is PropertyInfo property && property.CanWrite)
                binding = new MvxConventionTargetBinding(target, property);
            else
                binding = null;
            return binding != null;
        }
    }

    public class MvxCustomBindingFactory<TTarget> : IMvxTargetBindingFactory where TTarget : class
    {
        private readonly string _targetFakePropertyName;
        private readonly Func<TTarget, IMvxTargetBinding> _targetBindingCreator;

        public MvxCustomBindingFactory(string targetFakePropertyName, Func<TTarget, IMvxTargetBinding> targetBindingCreator)
        {
            _targetFakePropertyName = targetFakePropertyName;
            _targetBindingCreator = targetBindingCreator;
        }

        public bool Supports(Type targetType, string targetName) => typeof(TTarget).IsAssignableFrom(targetType) && targetName == _targetFakePropertyName;

        public IMvxTargetBinding CreateBinding(object target, string targetName) => _targetBindingCreator((TTarget)target);
    }

    /// <summary>Creates bindingType(target, PropertyInfo) for that property of targetType.</summary>
    public class MvxSimplePropertyInfoTargetBindingFactory : IMvxTargetBindingFactory
    {
        private readonly Type _bindingType;
        private readonly Type _targetType;
        private readonly string _targetName;

        public MvxSimplePropertyInfoTargetBindingFactory(Type bindingType, Type targetType, string targetName)
        {
            _bindingType = bindingType;
            _targetType = targetType;
            _targetName = targetName;
        }

        public bool Supports(Type targetType, string targetName) => _targetType.IsAssignableFrom(targetType) && targetName == _targetName;

        public IMvxTargetBinding CreateBinding(object target, string targetName)
            => (IMvxTargetBinding)Activator.CreateInstance(_bindingType, target, target.GetType().GetProperty(targetName));
    }
}

namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxBindingContext
    {
        object DataContext { get; set; }
        void RegisterBinding(object target, MvxBindingDescription description);
        void ClearAllBindings();
    }

    public interface IMvxBindingContextOwner
    {
        IMvxBindingContext BindingContext { get; set; }
    }

    public class MvxBindingDescription
    {
        public string TargetName { get; set; }
        public string SourcePath { get; set; }
        public string ConverterName { get; set; }
        public object ConverterParameter { get; set; }
        public MvxBindingMode Mode { get; set; }
    }

    /// <summary>Holds the bindings of a view; a new data context rebinds each of them.</summary>
    public class MvxBindingContext : IMvxBindingContext
    {
        private readonly List<MvxFullBinding> _bindings = new List<MvxFullBinding>();
        private object _dataContext;

        public MvxBindingContext(object dataContext = null)
        {
            _dataContext = dataContext;
        }

        public object DataContext
        {
            get => _dataContext;
            set
            {
                _dataContext = value;
                foreach (var binding in _bindings.ToList())
                    binding.SetSource(value);
            }
        }

        public void RegisterBinding(object target, MvxBindingDescription description)
        {
            var binding = new MvxFullBinding(target, description);
            _bindings.Add(binding);
            binding.SetSource(_dataContext);
        }

        public void ClearAllBindings()
        {
            _bindings.ForEach(b => b.Dispose());
            _bindings.Clear();
        }
    }

    /// <summary>One view property bound to one source path; inert when the view has no such target.</summary>
    internal sealed class MvxFullBinding : IDisposable
    {
        private readonly MvxBindingDescription _description;
        private readonly IMvxTargetBinding _target;
        private readonly IMvxValueConverter _converter;
        private readonly MvxBindingMode _mode;
        private readonly string[] _path;
        private INotifyPropertyChanged _observed;
        private object _source;
        private bool _updatingTarget;

        public MvxFullBinding(object target, MvxBindingDescription description)
        {
            _description = description;
            var registry = Mvx.CanResolve<IMvxTargetBindingFactoryRegistry>() ? Mvx.Resolve<IMvxTargetBindingFactoryRegistry>() : new MvxTargetBindingFactoryRegistry();
            if (!registry.TryCreateBinding(target, description.TargetName, out _target))
            {
                MvxBindingTrace.Trace("{0} has nothing named {1} to bind", target.GetType().Name, description.TargetName);
                return;
            }
            _converter = description.ConverterName == null ? null : MvxValueConverters.Find(description.ConverterName);
            _mode = description.Mode == MvxBindingMode.Default ? _target.DefaultMode : description.Mode;
            _path = string.IsNullOrEmpty(description.SourcePath) ? new string[0] : description.SourcePath.Split('.');
            if (_mode == MvxBindingMode.TwoWay || _mode == MvxBindingMode.OneWayToSource)
                _target.ValueChanged += OnTargetChanged;
        }

        public void SetSource(object source)
        {
            if (_target == null)
                return;
            if (_observed != null)
                _observed.PropertyChanged -= OnSourceChanged;
            _source = source;
            _observed = _mode == MvxBindingMode.OneWay || _mode == MvxBindingMode.TwoWay ? source as INotifyPropertyChanged : null;
            if (_observed != null)
                _observed.PropertyChanged += OnSourceChanged;
            if (source != null && _mode != MvxBindingMode.OneWayToSource)
                UpdateTarget();
        }

        /// <summary>
        /// Only the change of the first path segment on the root source is observed. With
        /// SourcePath "A.B", a change of B raised by the object in A does not refresh the view,
        /// unlike MvvmCross, which observes each object along the path.
        /// </summary>
        private void OnSourceChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.PropertyName) || _path.Length == 0 || e.PropertyName == _path[0])
                UpdateTarget();
        }

        private void UpdateTarget()
        {
            var value = _path.Aggregate(_source, (o, name) => o?.GetType().GetProperty(name)?.GetValue(o));
            if (_converter != null)
                value = _converter.Convert(value, _target.TargetType, _description.ConverterParameter, CultureInfo.CurrentUICulture);
            Action update = () =>
            {
                _updatingTarget = true;
                try
                {
                    _target.SetValue(value);
                }
                finally
                {
                    _updatingTarget = false;
                }
            };
            if (Mvx.CanResolve<IMvxMainThreadDispatcher>())
                Mvx.Resolve<IMvxMainThreadDispatcher>().RequestMainThreadAction(update, false);
            else
                update();
        }

        private void OnTargetChanged(object sender, MvxTargetChangedEventArgs e)
        {
            if (_updatingTarget || _path.Length == 0)
                return;
            var owner = _path.Take(_path.Length - 1).Aggregate(_source, (o, name) => o?.GetType().GetProperty(name)?.GetValue(o));
            var property = owner?.GetType().GetProperty(_path.Last());
            if (property?.GetSetMethod() == null)
                return;
            try
            {
                var value = _converter == null ? e.Value : _converter.ConvertBack(e.Value, property.PropertyType, _description.ConverterParameter, CultureInfo.CurrentUICulture);
                property.SetValue(owner, MvxTargetBinding.ConvertTo(value, property.PropertyType));
            }
            catch (FormatException)
            {
                MvxBindingTrace.Trace("{0} cannot take the view's value {1}", _description.SourcePath, e.Value);
            }
        }

        public void Dispose()
        {
            if (_observed != null)
                _observed.PropertyChanged -= OnSourceChanged;
            if (_target == null)
                return;
            _target.ValueChanged -= OnTargetChanged;
            _target.Dispose();
        }
    }

    public static class MvxBindingContextOwnerExtensions
    {
        public static MvxFluentBindingDescriptionSet<TTarget, TSource> CreateBindingSet<TTarget, TSource>(this TTarget target)
            where TTarget : class, IMvxBindingContextOwner
            => new MvxFluentBindingDescriptionSet<TTarget, TSource>(target);

        public static void AddBinding(this IMvxBindingContextOwner owner, object target, MvxBindingDescription description)
            => owner.BindingContext.RegisterBinding(target, description);
    }

    public class MvxFluentBindingDescriptionSet<TOwningTarget, TSource> where TOwningTarget : class, IMvxBindingContextOwner
    {
        private readonly TOwningTarget _owner;
        private readonly List<(object Target, MvxBindingDescription Description)> _bindings = new List<(object, MvxBindingDescription)>();

        public MvxFluentBindingDescriptionSet(TOwningTarget owner)
        {
            _owner = owner;
        }

        public MvxFluentBindingDescription<TTarget, TSource> Bind<TTarget>(TTarget target) where TTarget : class
        {
            // If For is never called, TargetName stays null and the registry finds nothing to
            // bind. MvvmCross instead falls back to the view type's default binding name, such as
            // Text.
            var description = new MvxBindingDescription();
            _bindings.Add((target, description));
            return new MvxFluentBindingDescription<TTarget, TSource>(description);
        }

        public void Apply()
        {
            foreach (var (target, description) in _bindings)
                _owner.AddBinding(target, description);
            _bindings.Clear();
        }
    }

    public class MvxFluentBindingDescription<TTarget, TSource> where TTarget : class
    {
        private readonly MvxBindingDescription _description;

        internal MvxFluentBindingDescription(MvxBindingDescription description)
        {
            _description = description;
        }

        public MvxFluentBindingDescription<TTarget, TSource> For(string targetPropertyName)
        {
            _description.TargetName = targetPropertyName;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> For(Expression<Func<TTarget, object>> targetPropertyPath) => For(Path(targetPropertyPath.Body));

        public MvxFluentBindingDescription<TTarget, TSource> To(string sourcePropertyPath)
        {
            _description.SourcePath = sourcePropertyPath;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> To(Expression<Func<TSource, object>> sourcePropertyPath) => To(Path(sourcePropertyPath.Body));

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion(string converterName, object converterParameter = null)
        {
            _description.ConverterName = converterName;
            _description.ConverterParameter = converterParameter;
            return this;
        }

        /// <summary>"A.B" for vm => vm.A.B.</summary>
        private static string Path(Expression body)
        {
            var names = new List<string>();
            for (var e = body is UnaryExpression unary ? unary.Operand : body; e is MemberExpression member; e = member.Expression)
                names.Insert(0, member.Member.Name);
            return string.Join(".", names);
        }
    }
}
