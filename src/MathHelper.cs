/*
 * Clamp overloads for int, float and double that pin a value into the range min to max.
 */
using UnityEngine;

public static class MathHelper
{
    public static int Clamp(int value, int min, int max)
    {
        // The max test runs first, so when min exceeds max the result is max: Clamp(5, 10, 3)
        // returns 3.
        return (value > max) ? max :
               (value < min) ? min : value;
    }

    public static float Clamp(float value, float min, float max)
    {
        return (value > max) ? max :
               (value < min) ? min : value;
    }

    public static double Clamp(double value, double min, double max)
    {
        return (value > max) ? max :
               (value < min) ? min : value;
    }
}
