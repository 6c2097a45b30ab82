/*
 * Steps an enum value to the next or previous member in the order Enum.GetValues returns, which is
 * sorted by underlying value, and wraps around at both ends.
 */
using System;

namespace GarraLia.Util
{
    public static class EnumUtil
    {
        public static T EnumForward<T>(T val) where T : struct, IConvertible
        {
            Array arr = Enum.GetValues(typeof(T));

            T nextVal = val;

            int count = arr.GetLength(0);
            
            for (int i = 0; i < count; i++)
            {
                // Only a value found in the array is stepped, so a value matching no member comes
                // back unchanged. Example: for {A, B, C}, Forward(C) wraps to A.
                if (((T)arr.GetValue(i)).Equals(val))
                {
                    if (i + 1 < count)
                    {
                        nextVal = (T)arr.GetValue(i + 1);
                    }
                    else
                    {
                        nextVal = (T)arr.GetValue(0);
                    }
                    break;
                }
            }

            return nextVal;
        }

        public static T EnumReverse<T>(T val) where T : struct, IConvertible
        {
            Array arr = Enum.GetValues(typeof(T));

            T prevVal = val;

            int count = arr.GetLength(0);

            // Scanning from the end finds the last matching entry, so Reverse(A) on {A, B, C}
            // wraps to C. With two members sharing one value, Reverse starts from the later entry
            // and Forward from the earlier one.
            for (int i = count-1; i >= 0; i--)
            {
                if (((T)arr.GetValue(i)).Equals(val))
                {
                    if (i -1 >= 0)
                    {
                        prevVal = (T)arr.GetValue(i - 1);
                    }
                    else
                    {
                        prevVal = (T)arr.GetValue(count - 1);
                    }
                    break;
                }
            }

            return prevVal;
        }
    }
}
