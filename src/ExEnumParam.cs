/*
 * Declares a counting direction and which exclusion date set applies.
 */
namespace MelriTix
{
    public enum CountDirection
    {
        CountUp = 0,
        CountDown
    }

    public enum CountExclusionDateSet
    {
        None = 0,
        Set_A,
        Set_B,
        Set_C,
    }
}
