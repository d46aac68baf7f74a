using System.IO;
using UnityEngine;
using Xunit;

public class RoundTests : Play {

	[Fact]
	public void ThreeHitsScoreAndAreSavedForTheNextStart () {
		string prefs = Path.GetTempFileName ();
		File.Delete (prefs);
		Start (prefs);
		Round (3);
		Assert.Equal (3, S.Ball.Score);
		Assert.Equal (3, CloudVariables.Highscore);
		Assert.Equal (3, S.GC.DecorationPoints);
		Assert.True (S.Play.activeSelf);
		Assert.Equal ("3", Digits ("ScoreDigits"));
		Assert.Equal ("3", Digits ("BestDigits"));
		Assert.Equal (Color.cyan, S.RewardButton.GetComponent<UnityEngine.UI.Image> ().color);

		Engine.Clear ();
		Start (prefs);
		Assert.Equal (3, CloudVariables.Highscore);
		Assert.Equal (3, S.GC.DecorationPoints);
		File.Delete (prefs);
	}
}
