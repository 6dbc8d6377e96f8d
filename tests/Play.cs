using System;
using System.IO;
using System.Linq;
using UnityEngine;
using iGUI;
using Xunit;

// The scripts share static state, as in Unity, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the example's levels as the program joins them.</summary>
static class Play
{
	public static void Level(string name)
	{
		Host.Reset();
		ComponentController.mode = 0;
		ComponentController.sheepExists = FlameThrower.onFire = InsultHandler.impactSoundPlaying = DragRigidbody.isBeingHeld = false;
		Levels.Register();
		Load(name);
	}

	public static void Load(string name)
	{
		Application.LoadLevel(name);
		Host.Frame();
		Host.Frame();
	}

	public static void Press(string name)
	{
		GameObject.Find(name).GetComponent<iGUIElement>().click();
		Host.Frame();
	}

	public static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
	public static GameObject Zombie => ComponentController.playerCharacterClone.gameObject;
	public static RewardHandler Rewards => Zombie.GetComponent<RewardHandler>();
	public static Vector3 ScreenPoint(GameObject g) => Camera.main.WorldToScreenPoint(g.transform.position);
	public static void Click(GameObject g)
	{
		Vector3 p = ScreenPoint(g);
		Host.Click(p.x, p.y);
	}

	/// <summary>What the action prints, sound lines and script errors among it.</summary>
	public static string Output(Action action)
	{
		TextWriter console = Console.Out, errors = Console.Error;
		var text = new StringWriter();
		Console.SetOut(text);
		Console.SetError(text);
		try { action(); }
		finally { Console.SetOut(console); Console.SetError(errors); }
		return text.ToString();
	}

	public static int Count(string text, string part) => text.Split('\n').Count(l => l.Contains(part));

	/// <summary>A 3D-text button the way a level holds one: collider, renderer, text and TextControl.</summary>
	public static TextControl TextButton(string name, Vector3 position, string text)
	{
		var g = new GameObject(name);
		g.transform.position = position;
		g.transform.localScale = new Vector3(1, 0.4f, 0.2f);
		g.AddComponent<Collider>();
		g.AddComponent<Renderer>().sharedMaterial = new Material();
		g.AddComponent<TextMesh>().text = text;
		var control = g.AddComponent<TextControl>();
		control.purchaseObj = GameObject.Find("Store") ?? new GameObject("Store");
		if (!control.purchaseObj.GetComponent<PurchaseHandler>())
			control.purchaseObj.AddComponent<PurchaseHandler>();
		return control;
	}
}
