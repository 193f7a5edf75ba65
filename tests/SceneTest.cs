using System;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static, as the engine's is: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh scene, builds in code the objects that its scene would hold and
/// drives them with the mouse, keys and frames, as the engine would.
/// </summary>
public abstract class SceneTest
{
	static float mouseX, mouseY;

	protected SceneTest()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
	}

	/// <summary>An active object at (x, y) with the given components.</summary>
	protected static GameObject Make(string name, float x = 0f, float y = 0f, params Type[] components)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0f);
		foreach (Type type in components)
			go.AddComponent(type);
		return go;
	}

	protected static GameObject Hidden(string name, float x = 0f, float y = 0f, params Type[] components)
	{
		GameObject go = Make(name, x, y, components);
		go.SetActive(false);
		return go;
	}

	protected static void Press(float x, float y)
	{
		Engine.MouseDown(mouseX = x, mouseY = y);
		Engine.Frame();
	}

	/// <summary>Moves the held pointer to (x, y) in even steps, a frame each.</summary>
	protected static void MoveTo(float x, float y, int frames = 10)
	{
		float fromX = mouseX, fromY = mouseY;
		for (int i = 1; i <= frames; i++)
		{
			Engine.MouseMove(mouseX = fromX + (x - fromX) * i / frames, mouseY = fromY + (y - fromY) * i / frames);
			Engine.Frame();
		}
	}

	protected static void Drag(float fromX, float fromY, float toX, float toY)
	{
		Press(fromX, fromY);
		MoveTo(toX, toY);
	}

	protected static void Release()
	{
		Engine.MouseUp();
		Engine.Frame();
	}

	protected static void AssertAt(GameObject go, float x, float y)
	{
		Assert.Equal(x, go.transform.position.x, 3);
		Assert.Equal(y, go.transform.position.y, 3);
	}
}
