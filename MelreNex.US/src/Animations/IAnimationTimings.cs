/*
 * Read-only delays and counter limits that animation code can ask for, each given as an int.
 */
namespace MelreNex.US.Animations
{
    public interface IAnimationTimings
    {
        int DefaultDelayBetweenAnimations { get; }

        int DefaultDelayPostLoading { get; }

        int ProgressWheelDelayPostLoading { get; }

        int LimitCountersDelayWaitingForAnimationsToComplete { get; }
    }
}
