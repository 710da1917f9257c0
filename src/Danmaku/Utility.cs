/*
 * Abstract bases for code that yields a float result or an int choice.
 */
using UnityEngine;

namespace Danmaku
{
    public abstract class Utility
    {
        public abstract float ResultCalc();
    }
    public abstract class Selecter
    {
        public abstract int ExecuteSelecter();
    }
}
