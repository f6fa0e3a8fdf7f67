// The console player: it does the engine's part for the game's scripts, on the stand-in in
// stubs/UnityEngine. It loads what the scene would hold, calls MainScript's messages, runs frames
// at 30 a second of game time and takes commands typed on standard input, one a line:
// click X Y, back, wait S, show.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public class Player
{
	const float frameTime = 1 / 30f;
	const int tileLayer = 8;

	bool android;
	MainScript main;

	/// <summary>
	/// Loads the scene, starting from an empty one, calls MainScript's Start and runs one frame.
	/// </summary>
	public Player(bool android, int width, int height, string prefsFile)
	{
		this.android = android;
		Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
		Screen.width = width;
		Screen.height = height;
		Time.time = 0;
		GameObject.scene.Clear();
		Coroutine.running.Clear();
		Resources.folder = Path.Combine(AppContext.BaseDirectory, "Resources");
		PlayerPrefs.file = prefsFile;

		var camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		var background = new GameObject("BGImage");
		background.AddComponent<GUITexture>();
		var script = new GameObject("MainScript");
		main = script.AddComponent<MainScript>();
		main.CardTypes = new[] { Tile("Scroll"), Tile("Plate"), Tile("Tablet") };
		main.MainSkin = new GUISkin();
		main.tileMask = new LayerMask { value = 1 << tileLayer };
		main.borderColor = new Texture { name = "borderColor" };
		main.topGradient = new Texture { name = "topGradient" };
		main.bottomGradient = new Texture { name = "bottomGradient" };
		main.backgroundImage = new Texture { name = "backgroundImage" };
		main.backgroundColor = new Texture { name = "backgroundColor" };
		main.cardTextFile = new TextAsset(File.ReadAllText(Path.Combine(Resources.folder, "cards.txt")));
		camera.SetInScene(true);
		background.SetInScene(true);
		script.SetInScene(true);

		main.SendMessage("Start");
		Frame();
	}

	/// <summary>
	/// A tile prefab: a root with a child "ImagePlane" that shows the picture and takes the clicks.
	/// </summary>
	static GameObject Tile(string name)
	{
		var tile = new GameObject(name);
		var plane = new GameObject("ImagePlane");
		plane.transform.parent = tile.transform;
		plane.layer = tileLayer;
		plane.AddComponent<Renderer>();
		plane.AddComponent<BoxCollider>().size = new Vector3(.4f, .55f, .05f);
		return tile;
	}

	void Frame()
	{
		Time.deltaTime = frameTime;
		Time.time += frameTime;
		GUI.drawn.Clear();
		main.SendMessage("Update");
		Coroutine.RunDue();
		main.SendMessage("OnGUI");
		Input.buttonsDown.Clear();
		Input.touches = new Touch[0];
		GUI.click = null;
	}

	public void Command(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault())
		{
			case "click":
				var point = new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
				GUI.click = point;
				var fromBottom = new Vector2(point.x, Screen.height - point.y);
				Input.mousePosition = fromBottom;
				if (android)
					Input.touches = new[] { new Touch { position = fromBottom } };
				else
					Input.buttonsDown.Add("Fire1");
				Frame();
				break;
			case "back":
				Input.buttonsDown.Add("BackButtonAndroid");
				Frame();
				break;
			case "wait":
				for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / frameTime); i > 0; i--)
					Frame();
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("commands: click X Y, back, wait S, show");
				break;
		}
	}

	/// <summary>
	/// Prints the last frame: the background, each GUI control, then each tile in the scene with its
	/// screen point from the top left, its face and its picture.
	/// </summary>
	void Show()
	{
		Console.WriteLine("Background " + Name(GameObject.Find("BGImage").guiTexture.texture));
		foreach (var control in GUI.drawn)
			Console.WriteLine(control);
		foreach (var tile in GameObject.scene.Where(g => g.transform.Find("ImagePlane") != null))
		{
			var point = Camera.main.WorldToScreenPoint(tile.transform.position);
			var face = Math.Round(tile.transform.eulerAngles.y) % 360 == 180 ? "down" : "up";
			Console.WriteLine($"Tile {Math.Round(point.x)},{Math.Round(Screen.height - point.y)} {face} {Name(tile.transform.Find("ImagePlane").renderer.material.GetTexture("_MainTex"))}");
		}
	}

	static string Name(Texture texture)
	{
		return texture == null ? "-" : texture.name;
	}

	public static void Main(string[] args)
	{
		var size = args.FirstOrDefault(a => a.Contains('x'))?.Split('x') ?? new[] { "800", "1280" };
		var player = new Player(args.Contains("--android"), int.Parse(size[0]), int.Parse(size[1]), "playerprefs.txt");
		string line;
		while ((line = Console.ReadLine()) != null)
			player.Command(line);
	}
}
