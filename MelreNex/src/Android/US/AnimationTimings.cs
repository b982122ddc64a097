/*
 * Supplies fixed animation delay values through read-only properties. Each property returns a
 * private field that is set in its initializer and never changed, so every caller gets the same
 * numbers.
 */
using MelreNex.US.Animations;

namespace MelreNex.Android.US
{
    public class AnimationTimings : IAnimationTimings
    {
        private int _defaultDelayBetweenAnimations = 500;
        private int _defaultDelayPostLoading = 500;
        private int _progressWheelDelayPostLoading = 1000;
        private int _limitCountersDelayWaitingForAnimationsToComplete = 800;

        public int DefaultDelayBetweenAnimations => _defaultDelayBetweenAnimations;

        public int DefaultDelayPostLoading => _defaultDelayPostLoading;

        public int LimitCountersDelayWaitingForAnimationsToComplete => _limitCountersDelayWaitingForAnimationsToComplete;

        public int ProgressWheelDelayPostLoading => _progressWheelDelayPostLoading;
    }
}
