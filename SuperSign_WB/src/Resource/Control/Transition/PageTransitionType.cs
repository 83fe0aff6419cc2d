/*
 * Defines twelve enumeration members, numbered 0 to 11 in declaration order.
 */
namespace SuperSign_WB.Resource.Control.Transition
{
    public enum PageTransitionType
    {
        /// <summary>
        /// Fade is 0, so an unassigned PageTransitionType value equals Fade rather than None.
        /// </summary>
        Fade,
        Slide,
        RightSlideAndFade,
        LeftSlideAndFade,
        DownSlideAndFade,
        Grow,
        GrowAndFade,
        Flip,
        FlipAndFade,
        Spin,
        SpinAndFade,
        None
    }
}
