using Pathfinding;
using Pathfinding.Util;
using UnityEngine;
using Xunit;

public class SmallCallsTests : GameTest
{
    [Theory]
    [InlineData(0, 0, 3, 4, 5.038f)]
    [InlineData(3, 4, 0, 0, 5.038f)]
    [InlineData(1, 1, 6, 3, 5.601f)]
    [InlineData(0, 0, -7, -2, 7.523f)]
    public void FastMagnitudeWeighsTheLongerSideMore(float x1, float y1, float x2, float y2, float distance)
    {
        Assert.Equal(distance, new Vector2(x1, y1).FastMagnitude(new Vector2(x2, y2)), 3);
    }

    [Fact]
    public void LockFreeStackPopsAllLastPushedFirstAndEmpties()
    {
        var stack = new LockFreeStack();
        Path a = new Path(), b = new Path(), c = new Path();
        stack.Push(a);
        stack.Push(b);
        stack.Push(c);
        Path all = stack.PopAll();
        Assert.Same(c, all);
        Assert.Same(b, all.next);
        Assert.Same(a, all.next.next);
        Assert.Null(a.next);
        Assert.Null(stack.PopAll());
    }

    [Fact]
    public void UnityReferenceHelperKeepsAUniqueGuidAndReplacesADuplicate()
    {
        // An inactive template, as a prefab: a copy loads holding its GUID.
        var prefab = new GameObject("Graph").AddComponent<UnityReferenceHelper>();
        prefab.gameObject.SetActive(false);
        string guid = prefab.GetGUID();
        var first = (UnityReferenceHelper)Object.Instantiate(prefab);
        first.gameObject.SetActive(true);
        var second = (UnityReferenceHelper)Object.Instantiate(first);
        Assert.False(string.IsNullOrEmpty(guid));
        Assert.Equal(guid, first.GetGUID());
        Assert.NotEqual(guid, second.GetGUID());
    }
}
