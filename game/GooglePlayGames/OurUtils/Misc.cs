/*
 * CheckNotNull returns its argument unchanged, or throws ArgumentNullException, with no parameter
 * name, when the argument is null.
 */
using System;

namespace GooglePlayGames.OurUtils
{
    public static class Misc
    {
        public static T CheckNotNull<T>(T value)
        {
            if (value == null)
            {
                throw new ArgumentNullException();
            }

            return value;
        }
    }
}
