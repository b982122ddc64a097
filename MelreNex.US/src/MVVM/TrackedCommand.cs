/*
 * Wraps MvvmCross commands so each execution is first reported to the insights service under a
 * name, then runs the supplied action. There are plain, parameterised and async variants; each
 * constructor builds a closure that calls Track with the name and optional data before invoking
 * the action. canExecute is passed through untouched, so checking it is not tracked.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MelreNex.US.Insights;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace MelreNex.US.MVVM
{
    public class TrackedCommand : MvxCommand
    {
        /// <summary>
        /// Deferring Mvx.Resolve to first execution lets commands be created before the insights
        /// service is registered.
        /// </summary>
        private static readonly Lazy<IInsightsUtils> _insightUtils =
            new Lazy<IInsightsUtils>(() => Mvx.Resolve<IInsightsUtils>());

        /// <summary>
        /// When name is omitted, CallerMemberName fills in the calling member, e.g.
        /// AgreeOnTermsCommand when built inside that property's getter.
        /// </summary>
        public TrackedCommand(Action execute, Func<bool> canExecute,
            [CallerMemberName] string name = null, Dictionary<string, string> commandData = null)
                : base(() =>
                {
                    // Tracking comes before the action, so a run is recorded even if the action is
                    // null or throws.
                    _insightUtils.Value.Track(name, commandData);
                    execute?.Invoke();
                }, canExecute)
        {
        }

        public TrackedCommand(Action execute, [CallerMemberName]string name = null,
            Dictionary<string, string> commandData = null)
                : base(() =>
                {
                    _insightUtils.Value.Track(name, commandData);
                    execute?.Invoke();
                })
        {
        }
    }

    /*
     * https://github.com/MvvmCross/MvvmCross/blob/master/TestProjects/Test.iOS/iOS/CommandExample.cs
     */
    public class TrackedCommand<T> : MvxCommand<T>
    {
        /// <summary>
        /// Static fields of a generic class exist per closed type, so each T gets its own lazy,
        /// though all resolve the same service.
        /// </summary>
        private static readonly Lazy<IInsightsUtils> _insightUtils = 
            new Lazy<IInsightsUtils>(() => Mvx.Resolve<IInsightsUtils>());

        public TrackedCommand(Action<T> execute, Func<T, bool> canExecute,
            [CallerMemberName] string name = null, Dictionary<string, string> commandData = null)
                : base(t =>
                    {
                        _insightUtils.Value.Track(name, commandData);
                        execute?.Invoke(t);
                    }, canExecute)
        {
        }

        public TrackedCommand(Action<T> execute, [CallerMemberName]string name = null,
            Dictionary<string, string> commandData = null)
                : base(t =>
                    {
                        _insightUtils.Value.Track(name, commandData);
                        execute?.Invoke(t);
                    })
        {
        }
    }

    public class TrackedAsyncCommand : MvxAsyncCommand
    {
        private static readonly Lazy<IInsightsUtils> _insightUtils =
            new Lazy<IInsightsUtils>(() => Mvx.Resolve<IInsightsUtils>());

        public TrackedAsyncCommand(Func<System.Threading.CancellationToken, System.Threading.Tasks.Task> execute,
            Func<bool> canExecute = null,
            bool allowConcurrentExecutions = false, [CallerMemberName]string name = null,
            Dictionary<string, string> commandData = null)
                : base(async c =>
                {
                    _insightUtils.Value.Track(name, commandData);
                    await execute?.Invoke(c);
                }, canExecute, allowConcurrentExecutions)
        {
        }

        public TrackedAsyncCommand(Func<System.Threading.Tasks.Task> execute, Func<bool> canExecute = null,
            bool allowConcurrentExecutions = false, [CallerMemberName] string name = null,
            Dictionary<string, string> commandData = null)
                : base(async () =>
                {
                    _insightUtils.Value.Track(name, commandData);
                    await execute?.Invoke();
                }, canExecute, allowConcurrentExecutions)
        {
        }
    }
}
