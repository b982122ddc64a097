// Stand-in for MvvmCross.Core.ViewModels and MvvmCross.Core.Views (MvvmCross 4.x): property
// change notification, commands, view models that navigate through the registered
// IMvxViewPresenter, the view model loader (construction with injection, Init by parameters,
// then Start) and the application with its app start.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Core.Views;
using MvvmCross.Platform;

namespace MvvmCross.Core.ViewModels
{
    /// <summary>
    /// View models navigate by building an MvxViewModelRequest and handing it to the presenter
    /// resolved from Mvx, and they close through a presentation hint on the same presenter. The
    /// loader builds the view model through Mvx.IocConstruct, takes the first public method named
    /// Init, fills each of its parameters from the request's object and then calls Start. The
    /// commands run their action only while CanExecute is true, and the async command counts runs
    /// with Interlocked to block overlapping ones.
    /// </summary>
    public class MvxNotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            var body = property.Body is UnaryExpression unary ? unary.Operand : property.Body;
            RaisePropertyChanged(((MemberExpression)body).Member.Name);
        }

        protected void RaisePropertyChanged([CallerMemberName] string whichProperty = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(whichProperty));
        }

        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
                return false;

            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }
    }

    public abstract class MvxPresentationHint
    {
        protected MvxPresentationHint()
        {
        }
    }

    public class MvxClosePresentationHint : MvxPresentationHint
    {
        public MvxClosePresentationHint(IMvxViewModel viewModelToClose)
        {
            ViewModelToClose = viewModelToClose;
        }

        public IMvxViewModel ViewModelToClose { get; private set; }
    }

    public class MvxViewModelRequest
    {
        public MvxViewModelRequest(Type viewModelType, object parameterBundle, object presentationBundle, object requestedBy)
        {
            // In this stub, presentationBundle and requestedBy are dropped, unlike MvvmCross,
            // which keeps them as PresentationValues and RequestedBy.
            ViewModelType = viewModelType;
            ParameterValues = parameterBundle;
        }

        public Type ViewModelType { get; set; }

        /// <summary>The object handed to ShowViewModel, given to the view model's Init.</summary>
        public object ParameterValues { get; set; }
    }

    public interface IMvxViewModel
    {
        void Start();
    }

    public class MvxNavigatingObject : MvxNotifyPropertyChanged
    {
        protected bool ShowViewModel<TViewModel>(object parameterValuesObject = null) where TViewModel : IMvxViewModel
        {
            // In this stub, the presenter is called directly on the caller's thread, unlike
            // MvvmCross, which goes through IMvxViewDispatcher.
            Mvx.Resolve<IMvxViewPresenter>().Show(new MvxViewModelRequest(typeof(TViewModel), parameterValuesObject, null, null));
            return true;
        }

        protected bool ChangePresentation(MvxPresentationHint hint)
        {
            Mvx.Resolve<IMvxViewPresenter>().ChangePresentation(hint);
            return true;
        }
    }

    public class MvxViewModel : MvxNavigatingObject, IMvxViewModel
    {
        public virtual void Start()
        {
        }

        /// <summary>Called by the view when it goes away for good.</summary>
        public virtual void Destroy()
        {
        }

        protected bool Close(IMvxViewModel viewModel) => ChangePresentation(new MvxClosePresentationHint(viewModel));
    }

    public interface IMvxViewModelLoader
    {
        IMvxViewModel LoadViewModel(MvxViewModelRequest request, object savedState);
    }

    /// <summary>
    /// Constructs the view model by injection, calls its Init with the request's parameters
    /// (the object itself where Init takes its type, else a new one filled from its same-named
    /// properties; simple Init parameters are read from those properties by name), then Start.
    /// </summary>
    public class MvxViewModelLoader : IMvxViewModelLoader
    {
        /// <summary>
        /// In this stub, savedState is ignored and no saved state is reloaded before Start, unlike
        /// MvvmCross, which restores it between Init and Start.
        /// </summary>
        public IMvxViewModel LoadViewModel(MvxViewModelRequest request, object savedState)
        {
            var viewModel = (IMvxViewModel)Mvx.IocConstruct(request.ViewModelType);
            var init = request.ViewModelType.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == "Init");
            init?.Invoke(viewModel, init.GetParameters().Select(p => Argument(p, request.ParameterValues)).ToArray());
            viewModel.Start();
            return viewModel;
        }

        private static object Argument(ParameterInfo parameter, object values)
        {
            var type = parameter.ParameterType;
            if (values == null)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(values))
                return values;

            var source = values.GetType().GetProperties();
            if (type.IsValueType || type == typeof(string))
            {
                var match = source.FirstOrDefault(p => p.Name.Equals(parameter.Name, StringComparison.OrdinalIgnoreCase));
                return match != null ? match.GetValue(values) : type.IsValueType ? Activator.CreateInstance(type) : null;
            }

            var argument = Activator.CreateInstance(type);
            foreach (var property in type.GetProperties().Where(p => p.CanWrite))
            {
                var match = source.FirstOrDefault(p => p.Name == property.Name && property.PropertyType.IsAssignableFrom(p.PropertyType));
                if (match != null)
                    property.SetValue(argument, match.GetValue(values));
            }
            return argument;
        }
    }

    public class MvxCommand : ICommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        public MvxCommand(Action execute, Func<bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => _canExecute == null || _canExecute();

        public void Execute(object parameter)
        {
            if (CanExecute(parameter))
                _execute();
        }

        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }

    public class MvxCommand<T> : ICommand
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public MvxCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => _canExecute == null || _canExecute(parameter == null ? default(T) : (T)parameter);

        public void Execute(object parameter)
        {
            if (CanExecute(parameter))
                _execute(parameter == null ? default(T) : (T)parameter);
        }

        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Execute starts the task and returns; ExecuteAsync returns it. Without concurrent
    /// executions, a call while one runs does nothing.
    /// </summary>
    public class MvxAsyncCommand : ICommand
    {
        private readonly Func<CancellationToken, Task> _execute;
        private readonly Func<bool> _canExecute;
        private readonly bool _allowConcurrentExecutions;
        private int _running;

        public MvxAsyncCommand(Func<Task> execute, Func<bool> canExecute = null, bool allowConcurrentExecutions = false)
            : this(c => execute(), canExecute, allowConcurrentExecutions)
        {
        }

        public MvxAsyncCommand(Func<CancellationToken, Task> execute, Func<bool> canExecute = null, bool allowConcurrentExecutions = false)
        {
            _execute = execute;
            _canExecute = canExecute;
            _allowConcurrentExecutions = allowConcurrentExecutions;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
            => (_allowConcurrentExecutions || _running == 0) && (_canExecute == null || _canExecute());

        public void Execute(object parameter) => ExecuteAsync(parameter);

        public async Task ExecuteAsync(object parameter = null)
        {
            if (!CanExecute(parameter))
                return;

            Interlocked.Increment(ref _running);
            try
            {
                await _execute(CancellationToken.None);
            }
            finally
            {
                Interlocked.Decrement(ref _running);
            }
        }

        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }

    public interface IMvxAppStart
    {
        void Start(object hint = null);
    }

    public class MvxAppStart<TViewModel> : MvxNavigatingObject, IMvxAppStart where TViewModel : IMvxViewModel
    {
        public void Start(object hint = null) => ShowViewModel<TViewModel>(hint);
    }

    public interface IMvxApplication
    {
        void Initialize();
    }

    public abstract class MvxApplication : IMvxApplication
    {
        public virtual void Initialize()
        {
        }

        protected void RegisterAppStart<TViewModel>() where TViewModel : IMvxViewModel
            => RegisterAppStart(new MvxAppStart<TViewModel>());

        protected void RegisterAppStart(IMvxAppStart appStart) => Mvx.RegisterSingleton(appStart);
    }
}

namespace MvvmCross.Core.Views
{
    using MvvmCross.Core.ViewModels;

    public interface IMvxViewPresenter
    {
        void Show(MvxViewModelRequest request);

        void ChangePresentation(MvxPresentationHint hint);
    }

    public interface IMvxViewsContainer
    {
        Type GetViewType(Type viewModelType);
    }
}
