using System.Linq;
using UnityEngine;
using Xunit;

public class GradeTests
{
    [Fact]
    public void RanksChangeAtEachEdge()
    {
        GiveValue grade = new GameObject("Results").AddComponent<GiveValue>();

        Assert.Equal(new[] { 5, 4, 4, 3, 3, 2, 2, 1, 1, 0 },
            new[] { 65, 64, 55, 54, 50, 49, 30, 29, 10, 9 }.Select(grade.collectableRank));
        Assert.Equal(new[] { 5, 4, 4, 3, 3, 2, 2, 1, 1, 0 },
            new[] { 50, 50.5, 60, 60.5, 70, 70.5, 80, 80.5, 99.9, 100 }.Select(grade.timeRank));
        Assert.Equal(new[] { 5, 4, 3, 2, 0 }, new[] { 4, 3, 2, 1, 0 }.Select(grade.healthRank));
    }
}
