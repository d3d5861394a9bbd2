/*
 * Runs the menu through StartRun.Run and checks its printed text: a fresh settings file gives gold
 * 1000000 and bounty 0, later runs print what golddd and wantedd hold, and a failed sign-in is
 * logged.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void FirstRunSeedsGoldAndBountyThenShowsWhatWasSaved ()
	{
		string prefs = StartRun.NewPrefs ();
		string first = StartRun.Run ("menu", "--prefs=" + prefs);
		Assert.Contains ("gold: 1000000 K", first);
		Assert.Contains ("bounty: 0", first);

		// Writing into the same file between runs stands for a saved game.
		PlayerPrefs.FilePath = prefs;
		PlayerPrefs.SetInt ("golddd", 250);
		PlayerPrefs.SetInt ("wantedd", 30);
		string later = StartRun.Run ("menu", "--prefs=" + prefs);
		Assert.Contains ("gold: 250 K", later);
		Assert.Contains ("bounty: 30", later);
	}

	[Fact]
	public void SignInAtStartLogsThatNobodySignedIn ()
	{
		Assert.Contains ("Login failed for some reason", StartRun.Run ("menu", "--prefs=" + StartRun.NewPrefs ()));
	}
}
