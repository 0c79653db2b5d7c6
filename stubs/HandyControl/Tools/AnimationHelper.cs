// Stand-in for HandyControl's AnimationHelper (not served): a plain DoubleAnimation to a value over a time.
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace HandyControl.Tools
{
    public static class AnimationHelper
    {
        public static DoubleAnimation CreateAnimation(double toValue, double milliseconds = 200)
        {
            return new DoubleAnimation(toValue, new Duration(TimeSpan.FromMilliseconds(milliseconds)));
        }
    }
}
