/*
 * Runs a paged question-card game with a countdown. next and prev step through the card array, and
 * stepping past the last card opens the four-minute timer screen. The timer running out opens the
 * results screen. Every screen change goes through UIManager.showUI, and Escape and the paging
 * methods read uiManager.currentUI to decide what to do. The card index current is shared by the
 * paging and start methods. timerOn and startTime tie startTimer, stopWatch, resetTimer and
 * endTimer together, so stopWatch shows nothing until startTimer has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
  public Text cardText;
  public Text countText;
  public Text timerText;
  public AudioClip timerDing;
  public UIManager uiManager;

  /// <summary>
  /// Index of the card on screen; prev, next and startGame keep it within 0 to card.Length - 1.
  /// </summary>
  int current;
  /// <summary>
  /// Time.time recorded by startTimer; stopWatch measures elapsed time from it.
  /// </summary>
  float startTime;
  bool timerOn;

  /// <summary>
  /// Card texts are shown in array order; with 36 entries, countText runs from "1" to "36".
  /// </summary>
  string[] card =
  {
    "Given the choice of anyone in the world, whom would you want as a dinner guest?",
    "Would you like to be famous? In what way?",
    "Before making a telephone call, do you ever rehearse what you are going to say? Why?",
    "What would constitute a \"perfect\" day for you?",
    "When did you last sing to yourself? To someone else?",
    "If you were able to live to the age of 90 and retain either the mind or body of a 30-year-old for the last 60 years of your life, which would you want?",
    "Do you have a secret hunch about how you will die?",
    "Name three things you and your partner appear to have in common.",
    "For what in your life do you feel most grateful?",
    "If you could change anything about the way you were raised, what would it be?",
    "Take four minutes and tell your partner your life story in as much detail as possible.",
    "If you could wake up tomorrow having gained any one quality or ability, what would it be?",
    "If a crystal ball could tell you the truth about yourself, your life, the future or anything else, what would you want to know?",
    "Is there something that you've dreamed of doing for a long time? Why haven't you done it?",
    "What is the greatest accomplishment of your life?",
    "What do you value most in a friendship?",
    "What is your most treasured memory?",
    "What is your most terrible memory?",
    "If you knew that in one year you would die suddenly, would you change anything about the way you are now living? Why?",
    "What does friendship mean to you?",
    "What roles do love and affection play in your life?",
    "Alternate sharing something you consider a positive characteristic of your partner. Share a total of five items.",
    "How close and warm is your family? Do you feel your childhood was happier than most other people's?",
    "How do you feel about your relationship with your mother?",
    "Make three true \"we\" statements each. For instance, \"We are both in this room feeling...\"",
    "Complete this sentence: \"I wish I had someone with whom I could share... \"",
    "If you were going to become a close friend with your partner, please share what would be important for him or her to know.",
    "Tell your partner what you like about them; be very honest this time, saying things that you might not say to someone you've just met.",
    "Share with your partner an embarrassing moment in your life.",
    "When did you last cry in front of another person? By yourself?",
    "Tell your partner something that you like about them already.",
    "What, if anything, is too serious to be joked about?",
    "If you were to die this evening with no opportunity to communicate with anyone, what would you most regret not having told someone? Why haven't you told them yet?",
    "Your house, containing everything you own, catches fire. After saving your loved ones and pets, you have time to safely make a final dash to save any one item. What would it be? Why?",
    "Of all the people in your family, whose death would you find most disturbing? Why?",
    "Share a personal problem and ask your partner's advice on how he or she might handle it. Also, ask your partner to reflect back to you how you seem to be feeling about the problem you have chosen.",
  };

  void Start()
  {
    current = 0;
    timerOn = false;

    // Fills the card and timer texts before any screen is used.
    changeCard(current);
    resetTimer();
  }

  void Update()
  {
    InputControl();

    stopWatch();
  }

  void InputControl()
  {
    // Escape steps back one screen, chosen by the current screen; on the home screen it quits the
    // application.
    if (Input.GetKeyDown(KeyCode.Escape))
    {
      if (uiManager.currentUI == uiManager.cardUI)
      {
        prev();
      }
      else if (uiManager.currentUI == uiManager.resultUI)
      {
        uiManager.showUI(uiManager.homeUI);
        // Only the index is reset here; the card text is refreshed later by startGame.
        current = 0;
      }
      else if (uiManager.currentUI == uiManager.timerUI)
      {
        resetTimer();
        uiManager.showUI(uiManager.cardUI);
      }
      else if (uiManager.currentUI == uiManager.homeUI)
      {
        Application.Quit();
      }
    }
  }

  void stopWatch()
  {
    if (timerOn)
    {
      // Worked example: at tim = 70.3, minute = 3 - 1 = 2 and sec = round(49.7) = 50, shown as
      // "2:50".
      float tim = Time.time - startTime;
      float minute = 3 - Mathf.Floor(tim / 60);
      float sec = Mathf.Round(60 - tim % 60);

      // A rounded sec of 60 skips the frame and leaves the previous text. This also delays the end
      // check: at tim = 240.3 sec is 60 and nothing happens, while at 240.6 sec is 59 and the
      // timer ends.
      if (sec < 60)
      {
        if (tim > 4 * 60)
        {
          // endTimer clears timerOn, so the sound plays once.
          endTimer();

          // sound
          AudioSource.PlayClipAtPoint(timerDing, transform.position);
        }
        else
        {
          timerText.text = string.Format("{0:0}:{1:00}", minute, sec);
        }
      }
    }
  }

  void changeCard(int index)
  {
    // index must lie in 0 to card.Length - 1, or the array access throws.
    cardText.text = card[index];
    countText.text = (index + 1).ToString();
  }

  public void prev()
  {
    if (uiManager.currentUI == uiManager.cardUI)
    {
      // Going back from the first card returns to the home screen.
      if (current == 0)
      {
        uiManager.showUI(uiManager.homeUI);
      }
      else
      {
        current = Mathf.Max(current - 1, 0);
        changeCard(current);
      }
    }
  }

  public void next()
  {
    if (uiManager.currentUI == uiManager.cardUI)
    {
      // Going forward from the last card opens the timer screen.
      if (current == card.Length - 1)
      {
        showTimerUI();
      }
      else
      {
        current = Mathf.Min(current + 1, card.Length - 1);
        changeCard(current);
      }
    }
  }

  public void startTimer()
  {
    // Repeated calls while the timer runs keep the first start time.
    if (!timerOn)
    {
      startTime = Time.time;
      timerOn = true;
    }
  }

  public void resetTimer()
  {
    // Stops the countdown and shows its full length without changing screens.
    timerText.text = "4:00";
    timerOn = false;
  }

  public void endTimer()
  {
    // Called from stopWatch once four minutes have passed; it moves to the results screen.
    timerText.text = "0:00";
    timerOn = false;
    uiManager.showUI(uiManager.resultUI);
  }

  public void openURL(string url)
  {
    Application.OpenURL(url);
  }

  public void showHomeUI()
  {
    resetTimer();
    uiManager.showUI(uiManager.homeUI);

  }

  public void showTimerUI()
  {
    resetTimer();
    uiManager.showUI(uiManager.timerUI);
  }

  public void startGame()
  {
    // Every game starts at the first card, wherever the last one stopped.
    current = 0;
    changeCard(current);
    uiManager.showUI(uiManager.cardUI);
  }

}
