/*
 * Approximates the distance between two points without a square root: 0.961 times the larger axis
 * gap plus 0.398 times the smaller.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public static class Vector2Extension
{    
    public static float FastMagnitude(this Vector2 vec1, Vector2 other)
    {
        float x = vec1.x - other.x;
        if (x < 0) x = -x;
        float y = vec1.y - other.y;
        if (y < 0) y = -y;
        if (x < y) return 0.961f * y + 0.398f * x;
        else return 0.961f * x + 0.398f * y;
    }
}
