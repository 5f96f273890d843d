// One short test a job, run as the program joins it: play's scene, the stand-in's frame step
// and held keys, a fixed seed. AlertText and Setup keep static state, so the tests run one at a time.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests : IDisposable
{
	public GameTests()
	{
		Play.BuildScene(1);
		Scene.Step();
	}

	public void Dispose() => AlertText.clear();

	static GameObject Ball => GameObject.FindGameObjectWithTag("Player");

	static Transform[] Course => GameObject.FindGameObjectWithTag("Prefabs").transform.Cast<Transform>().ToArray();

	[Fact]
	public void CourseHasWallsOutsideTheGapsAndOrbsInTheEndField()
	{
		Transform[] course = Course;
		Transform[] walls = course.Where(t => t.GetComponent<Wall>() != null).ToArray();
		Assert.NotEmpty(walls);
		foreach (Transform wall in walls)
		{
			float x = wall.position.x;
			Assert.False(x > 522 && x < 582 || x > 1074 && x < 1134 || x > 1455 && x < 1485 || x > 1635 && x < 1665 || x >= 1815, "wall at " + x);
			Assert.Equal(x > 552, wall.GetComponent<Renderer>().material.color.Equals(Color.white));
		}
		Transform[] field = course.Skip(course.Length - 500).ToArray();
		Assert.All(field, t => Assert.True(t.GetComponent<Pickup>() != null
			&& t.position.x >= 1830 && t.position.x <= 3486 && t.position.y >= -90 && t.position.y <= 1008));
	}
}
