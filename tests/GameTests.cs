/*
 * Drives a fresh Scene per test through frames, checking screens, labels, the countdown and what
 * the engine was asked to do. Type runs one frame per line at the current time, and At runs an
 * empty frame at a chosen time so Update can move the countdown. Time.time, opened URLs, played
 * clips and the quit flag are static and carry over between tests. So tests measure from
 * Time.time, count chimes from a saved total and reset quitCalled.
 */
using UnityEngine;
using Xunit;

// The engine stand-in's statics are shared.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
  const string FirstCard = "Given the choice of anyone in the world, whom would you want as a dinner guest?";
  Scene scene = new Scene();
  GameController game => scene.gameController;
  UIManager ui => scene.uiManager;

  void Type(params string[] lines)
  {
    foreach (string line in lines)
    {
      // Reusing Time.time keeps the clock still while typing.
      scene.Frame(Time.time, line);
    }
  }

  void At(float time)
  {
    scene.Frame(time, null);
  }

  void StartRoundAtZero()
  {
    // Starting at zero makes each later At value the seconds into the round.
    At(0);
    Type("startGame", "showTimerUI", "startTimer");
  }

  void AssertCard(string count, string text)
  {
    Assert.Equal("card", scene.ScreenName());
    Assert.Equal(count, game.countText.text);
    Assert.Equal(text, game.cardText.text);
  }

  [Fact]
  public void StartShowsHomeOnlyWithFirstCardAndFullTimer()
  {
    Assert.Equal(new[] { true, false, false, false }, new[] { ui.homeUI.IsOn, ui.cardUI.IsOn, ui.timerUI.IsOn, ui.resultUI.IsOn });
    Assert.Equal(FirstCard, game.cardText.text);
    Assert.Equal("1", game.countText.text);
    Assert.Equal("4:00", game.timerText.text);
  }

  [Fact]
  public void ShowHomeUIThenStartGameOpensFirstCardAgain()
  {
    Type("startGame", "next", "next", "showTimerUI", "startTimer", "showHomeUI");
    // 241 seconds takes the countdown past four minutes from whenever it was started.
    At(Time.time + 241);
    Assert.Equal("home", scene.ScreenName());
    Type("startGame");
    AssertCard("1", FirstCard);
  }

  [Fact]
  public void NextAndPrevMoveThroughCardsAndLeaveAtTheEnds()
  {
    StartRoundAtZero();
    At(241);
    Type("Escape", "startGame", "next", "next", "prev");
    // From card 1, next, next, prev goes 1 to 2 to 3 and back to 2.
    AssertCard("2", "Would you like to be famous? In what way?");
    // i runs 2 to 35, 34 presses, so the count goes from 2 to 36.
    for (int i = 2; i < 36; i++)
    {
      Type("next");
    }
    Assert.Equal("36", game.countText.text);
    Type("next");
    Assert.Equal("timer", scene.ScreenName());
    Assert.Equal("4:00", game.timerText.text);
    Type("startGame", "prev");
    Assert.Equal("home", scene.ScreenName());
  }

  [Fact]
  public void EscapeGoesBackOnEveryScreenAndQuitsOnHome()
  {
    Type("startGame", "next", "Escape");
    AssertCard("1", FirstCard);
    Type("showTimerUI", "startTimer", "Escape");
    At(Time.time + 241);
    Assert.Equal("card", scene.ScreenName());
    Type("next", "endTimer", "Escape");
    Assert.Equal("home", scene.ScreenName());
    Type("startGame");
    AssertCard("1", FirstCard);
    Type("Escape");
    // Cleared here so only the next Escape on home can set it.
    Application.quitCalled = false;
    Type("Escape");
    Assert.True(Application.quitCalled);
  }

  [Fact]
  public void TimerCountsDownFromStartTimerAndResets()
  {
    At(5);
    Type("startGame", "showTimerUI");
    Assert.Equal("timer", scene.ScreenName());
    Type("startTimer");
    At(75);
    // Started at 5, so at 75 it is 70 seconds in; 240 minus 70 is 170, shown as 2:50.
    Assert.Equal("2:50", game.timerText.text);
    Type("startTimer");
    At(80);
    // 2:45 is 240 minus 75, counted from 5, so the second startTimer at 75 did not restart the
    // count.
    Assert.Equal("2:45", game.timerText.text);
    Type("showTimerUI");
    At(90);
    Assert.Equal("4:00", game.timerText.text);
  }

  [Fact]
  public void LabelKeepsItsTextPastAMinuteAndPadsSeconds()
  {
    StartRoundAtZero();
    At(59.6f);
    // At 59.6 s, 180.4 s remain and show 3:00; at 60.2 s, 179.8 s remain and still show 3:00.
    Assert.Equal("3:00", game.timerText.text);
    At(60.2f);
    Assert.Equal("3:00", game.timerText.text);
    At(115);
    // 125 s remain, shown as 2:05 with the seconds padded to two digits.
    Assert.Equal("2:05", game.timerText.text);
  }

  [Fact]
  public void RoundEndsJustPastFourMinutesWithOneChime()
  {
    StartRoundAtZero();
    int played = AudioSource.played.Count;
    At(240.2f);
    Assert.Equal("timer", scene.ScreenName());
    At(240.6f);
    At(241);
    Assert.Equal("0:00", game.timerText.text);
    Assert.Equal("result", scene.ScreenName());
    // Skip drops clips from earlier tests, leaving exactly the one chime.
    Assert.Equal(new[] { game.timerDing }, AudioSource.played.Skip(played));
  }

  [Fact]
  public void OpenURLHandsTheURLToTheEngine()
  {
    Type("openURL https://example.org/questions");
    Assert.Equal("https://example.org/questions", Application.openedURLs.Last());
  }

  [Fact]
  public void OnlyTheScreenThatIsOnTakesInput()
  {
    // The null line adds an idle frame, so Update runs once with the card screen current.
    Type("startGame", null);
    foreach (UIScreen screen in new[] { ui.homeUI, ui.cardUI, ui.timerUI, ui.resultUI })
    {
      CanvasGroup group = screen.GetComponent<CanvasGroup>();
      Assert.Equal(screen == ui.cardUI, group.interactable);
      Assert.Equal(screen == ui.cardUI, group.blocksRaycasts);
    }
  }
}
