// One test a job of the game, each driving it through the player's own scene loading and commands
// and reading what the player prints, as a user does.
using System;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit builds a new instance for each test, so each test gets its own prefs file, empty at first,
/// which Dispose deletes. Tests run one at a time because the player keeps its scene, GUI, input
/// and coroutines in static fields, and Run swaps Console.Out.
/// </summary>
public class GameTests : IDisposable
{
	/// <summary>
	/// One tile as show prints it: point is "x,y" in screen pixels from the top left, face is up or
	/// down, and texture is the picture's name or - for none.
	/// </summary>
	record Tile(string point, string face, string texture);

	string prefsFile = Path.GetTempFileName();
	Player player;

	/// <summary>
	/// Each Player clears the static scene and coroutines, so a second Start in one test acts as a
	/// fresh launch on the same prefs file.
	/// </summary>
	void Start(bool android = false, int width = 800, int height = 1280)
	{
		player = new Player(android, width, height, prefsFile);
	}

	/// <summary>
	/// Runs the commands in order and returns what they printed as lines, with empty ones dropped.
	/// </summary>
	string[] Run(params string[] commands)
	{
		var output = new StringWriter();
		var console = Console.Out;
		Console.SetOut(output);
		foreach (var command in commands)
			player.Command(command);
		Console.SetOut(console);
		return output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
	}

	/// <summary>
	/// The tiles on the screen, from the Tile lines of show.
	/// </summary>
	Tile[] Tiles()
	{
		// Fields are split on spaces, so picture names must hold none. A line with ",-" has a
		// negative y, meaning a tile placed above the top of the screen, and is left out.
		return Run("show").Where(l => l.StartsWith("Tile ") && !l.Contains(",-")).Select(l => l.Split(' ')).Select(p => new Tile(p[1], p[2], p[3])).ToArray();
	}

	static string Click(Tile tile)
	{
		// Show and click both measure from the top left, so "120,340" becomes "click 120 340",
		// aimed at the point show printed.
		return "click " + tile.point.Replace(',', ' ');
	}

	static string Text(string line)
	{
		// Gives the text between the first and last double quote, so Label 30,40,740,40 "Score"
		// menuText gives Score, with newlines still in their escaped form.
		return line.Substring(line.IndexOf('"') + 1, line.LastIndexOf('"') - line.IndexOf('"') - 1);
	}

	static string Control(string[] lines, string start)
	{
		// Single fails the test when no line, or more than one line, starts with start, so a
		// prefix of kind and rectangle pins down one control.
		return lines.Single(l => l.StartsWith(start));
	}

	/// <summary>
	/// Plays eight more games, each left with the back key. The picture's tiles, where dealt, must
	/// turn and match, and another tile must turn after them.
	/// </summary>
	void MatchInLaterGames(string texture)
	{
		for (var game = 0; game < 8; game++)
		{
			// The point 400 375 falls inside the Small button at 100,300,600,150.
			Run("click 400 375", "wait 6");
			var tiles = Tiles().Where(t => t.texture == texture).ToArray();
			// Where the picture is not dealt in this game, tiles is empty and nothing is clicked;
			// otherwise its two tiles are clicked as a pair and the log must show a match.
			for (var i = 0; i < tiles.Length; i += 2)
				Assert.Contains(Run(Click(tiles[i]), Click(tiles[i + 1]), "wait 1"), l => l.StartsWith("A+ from"));
			// Matched tiles drop out of Tiles, so the first tile listed is still face down and
			// must start a new attempt.
			Assert.Contains(Run(Click(Tiles()[0])), l => l.StartsWith("First Card In"));
			Run("back", "wait 0.1");
		}
	}

	public void Dispose()
	{
		File.Delete(prefsFile);
	}

	[Fact]
	public void IntroMenuOffersTheSmallBoardOnly()
	{
		Start();
		var intro = Run("show");
		Assert.NotEmpty(Text(Control(intro, "Label 30,40,740,40")));
		Assert.Contains("Label 30,180,740,40 \"Choose your tiles\" menuText", intro);
		Assert.Contains("Button 100,300,600,150 \"3x4    -    Small\" menuButton-aligned", intro);
		Assert.Contains("Button 100,475,600,150 \"5x6    -    Medium\" menuButton-aligned disabled", intro);
		Assert.Contains("Button 100,650,600,150 \"7x8    -    Large\" menuButton-aligned disabled", intro);
		Assert.Contains("Button 150,825,500,120 \"Temple List\" menuButton-centered", intro);
		Assert.Contains("Button 150,1025,500,120 \"Help\" menuButton-centered", intro);

		// These clicks land on the disabled Medium and Large buttons, and a disabled control takes
		// no click, so no board is dealt.
		var after = Run("click 400 550", "click 400 720", "wait 6", "show");
		Assert.Contains(after, l => l.Contains("Choose your tiles"));
		Assert.DoesNotContain(after, l => l.StartsWith("Tile "));
	}

	[Fact]
	public void HelpOpensOverTheIntroAndClosesBackToIt()
	{
		Start();
		var title = Text(Control(Run("show"), "Label 30,40,740,40"));

		// The point 400 1100 is inside the Help button (y 1025 to 1145), and clicking the same
		// point again closes help.
		var help = Run("click 400 1100", "wait 0.1", "show");
		Assert.StartsWith(title + " is a game of memory", Text(Control(help, "TextArea ")));
		Assert.DoesNotContain(help, l => l.Contains("Choose your tiles"));

		var intro = Run("click 400 1100", "wait 0.1", "show");
		Assert.Contains(intro, l => l.Contains("Choose your tiles"));
		Assert.DoesNotContain(intro, l => l.StartsWith("TextArea "));
	}

	[Fact]
	public void SmallBoardIsPlayedToTheScoreCard()
	{
		Start();
		var board = Run("click 400 375", "wait 6.5", "show");
		Assert.Contains("Background backgroundImage", board);
		Assert.Contains("Box 15,15,250,50 \"Time: 0:06\" Timer", board);
		var tiles = Tiles();
		Assert.Equal(12, tiles.Length);
		Assert.All(tiles, t => Assert.Equal("down", t.face));
		Assert.Equal(3, tiles.Select(t => t.point.Split(',')[0]).Distinct().Count());
		Assert.Equal(4, tiles.Select(t => t.point.Split(',')[1]).Distinct().Count());
		var pairs = tiles.GroupBy(t => t.texture).ToArray();
		Assert.Equal(6, pairs.Length);
		Assert.All(pairs, p => Assert.Equal(2, p.Count()));
		// With empty prefs, the Temple List offers only card/1 and card/2, and at least one of
		// them must be dealt.
		Assert.Contains(pairs, p => p.Key == "card/1" || p.Key == "card/2");

		// A tile already up, and a tile clicked during the comparison, change nothing.
		Run(Click(pairs[0].First()), Click(pairs[0].First()), Click(pairs[1].First()), Click(pairs[2].First()), "wait 0.5");
		// The second click on the same tile and the click made during the comparison add no move,
		// so one attempt is counted.
		Assert.Contains("Box 650,15,135,50 \"1 Moves\" attemptHUD", Run("show"));
		Assert.Equal(new[] { "up", "up", "down" }, new[] { pairs[0], pairs[1], pairs[2] }.Select(p => Tiles().Single(t => t.point == p.First().point).face));
		Run("wait 1");
		Assert.All(Tiles(), t => Assert.Equal("down", t.face));

		Run(Click(pairs[0].First()), Click(pairs[0].Last()), "wait 1");
		Assert.DoesNotContain(Tiles(), t => t.texture == pairs[0].Key);
		foreach (var pair in pairs.Skip(1))
			Run(Click(pair.First()), Click(pair.Last()), "wait 1");
		// One miss and six matches give 6 pairs in 7 moves.
		var score = Run("wait 2", "show");
		Assert.Contains("Label 550,180,150,100 \"6\" ScoreValue", score);
		Assert.Contains("Label 550,280,150,100 \"7\" ScoreValue", score);
		var shownTime = Text(Control(score, "Label 550,380,150,100")).Split(':').Select(int.Parse).ToArray();
		var seconds = shownTime[0] * 60 + shownTime[1];
		var points = int.Parse(Text(Control(score, "Label 550,480,150,100")));
		// Shown seconds are whole, so the real time t lies in [seconds, seconds+1), and points of
		// 6/(7t)×10000 fall within these bounds; at 10 shown seconds, that is 779 to 857.
		Assert.InRange(points, (int)(6 / (7 * (seconds + 1f)) * 10000), (int)(6 / (7f * seconds) * 10000));

		Assert.Contains(Run("click 400 760", "wait 0.1", "show"), l => l.Contains("Choose your tiles"));
	}

	[Fact]
	public void BackKeyEndsTheGame()
	{
		Start();
		// During the deal, it leaves no tile behind.
		Run("click 400 375", "wait 1");
		var dealing = Run("back", "wait 6", "show");
		Assert.Contains(dealing, l => l.Contains("Choose your tiles"));
		// Exceptions from messages and coroutines are printed, so none may come from the deal that
		// was cut short.
		Assert.DoesNotContain(dealing, l => l.StartsWith("Tile ") || l.Contains("Exception"));

		Run("click 400 375", "wait 6");
		Assert.Equal(12, Tiles().Length);
		// Of a picture's two tiles, show lists the card itself first and its copy second.
		var locked = Tiles().First(t => t.texture != "card/1" && t.texture != "card/2");
		Run(Click(locked), "wait 1");
		var intro = Run("back", "wait 0.1", "show");
		Assert.Contains(intro, l => l.Contains("Choose your tiles"));
		Assert.DoesNotContain(intro, l => l.StartsWith("Tile "));

		// The tile left up in the ended game is no half of a pair in the next.
		Run("click 400 375", "wait 6");
		var pair = Tiles().GroupBy(t => t.texture).First().ToArray();
		Assert.Contains(Run(Click(pair[0])), l => l.StartsWith("First Card In"));
		// Back in the pause after a match, and a new game at once, still give tiles that turn.
		Run(Click(pair[1]), "back", "click 400 375", "wait 6");
		Assert.Contains(Run(Click(Tiles()[0])), l => l.StartsWith("First Card In"));
		Run("back", "wait 0.1");

		// The locked card left up is dealt face down again, and turns.
		MatchInLaterGames(locked.texture);
	}

	[Fact]
	public void TempleListOpensEachCardsPage()
	{
		Start();
		// The point 400 885 hits Temple List (y 825 to 945), and the grid shows the two pictures
		// open with empty prefs.
		var grid = Run("click 400 885", "wait 0.1", "show");
		Assert.Contains("SelectionGrid 0,0,730,270 \"card/1, card/2\" ArtList", grid);

		var first = Run("click 100 400", "show");
		Assert.Contains("Button 19,119,330,500 \"card/1\"", first);
		Assert.Contains("Box 375,130,405,125 \"Card 1\" ListingImageName", first);
		Assert.Contains("Box 375,400,405,50 \"More Information:\" ListingLabel", first);
		Assert.Contains("Button 375,435,405,50 \"www.example.org/placeh...\" ListingWebsite", first);
		Assert.Contains("Box 375,505,405,50 \"Photo Credit:\" ListingLabel", first);
		Assert.Contains("Box 375,540,405,50 \"Photographer 1\" ListingCommissions", first);
		Assert.Contains("Box 0,0,745,60 \"Placeholder description 1.\\n\\nA second paragraph.\" ListingDescription", first);
		// Each click prints one OpenURL line and nothing else: the artist's address, then the
		// website's.
		Assert.Equal(new[] { "OpenURL http://example.org/artist1", "OpenURL http://www.example.org/placeholder-card-1" }, Run("click 500 350", "click 500 460"));
		Assert.Contains("Button 0,0,800,1150 \"full/1\" FullImage", Run("click 200 300", "wait 0.1", "show"));
		Assert.Contains("Button 19,119,330,500 \"card/1\"", Run("click 200 300", "wait 0.1", "show"));

		// The click at 185 1200 steps back from the first card to the last, and 615 1200 steps on
		// from the last card to the first.
		var last = Run("click 185 1200", "wait 0.1", "show");
		Assert.Contains("Box 375,130,405,125 \"Card 2\" ListingImageName", last);
		Assert.Contains("Button 375,435,405,50 \"example.org/2\" ListingWebsite", last);
		Assert.DoesNotContain(last, l => l.Contains("ListingArtistName") || l.Contains("Photo Credit"));
		Assert.Contains("Box 375,130,405,125 \"Card 1\" ListingImageName", Run("click 615 1200", "wait 0.1", "show"));

		Assert.Contains(Run("click 400 1200", "wait 0.1", "show"), l => l.StartsWith("SelectionGrid "));
		Assert.Contains(Run("click 400 1200", "wait 0.1", "show"), l => l.Contains("Choose your tiles"));
	}

	[Fact]
	public void MatchedLockedCardStaysUnlocked()
	{
		Start();
		Run("click 400 375", "wait 6");
		var locked = Tiles().GroupBy(t => t.texture).First(p => p.Key != "card/1" && p.Key != "card/2");
		// The copy is clicked before the card itself, and back then ends the game after the match.
		Run(Click(locked.Last()), Click(locked.First()), "wait 1", "back");
		// Matched first through its copy, the card is still unlocked only once in later games.
		MatchInLaterGames(locked.Key);
		// The prefs file's last line must end with the card's number, so card/7 gives ",7".
		Assert.EndsWith("," + locked.Key.Substring("card/".Length), File.ReadAllText(prefsFile).Trim());
		Assert.Contains(locked.Key, Text(Control(Run("click 400 885", "wait 0.1", "show"), "SelectionGrid ")));

		Start();
		Assert.Contains(locked.Key, Text(Control(Run("click 400 885", "wait 0.1", "show"), "SelectionGrid ")));
	}

	[Fact]
	public void LargerScreenScalesTheMenu()
	{
		Start(width: 1600, height: 2560);
		// At twice the screen size the menu scales by two, so 800 750 lands on the Small button.
		Run("click 800 750", "wait 6");
		Assert.Equal(12, Tiles().Length);
	}

	[Fact]
	public void AndroidTouchFlipsATile()
	{
		Start(android: true);
		Run("click 400 375", "wait 6");
		var tile = Tiles()[0];
		Run(Click(tile), "wait 1");
		Assert.Equal("up", Tiles().Single(t => t.point == tile.point).face);
	}
}
