// The engine's part and no more: builds what the scene would hold, runs Awake, Start and Update,
// turns typed lines into keys and clicks, and prints what shows.
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class Scene
{
  public UIManager uiManager;
  public GameController gameController;
  /// <summary>
  /// Every script made through Add, in creation order: UIManager, the four screens, then
  /// GameController; Run calls Awake, Start and Update in this order.
  /// </summary>
  List<MonoBehaviour> scripts = new List<MonoBehaviour>();

  public Scene()
  {
    // All references below are set before Run("Awake"), so each script's Awake and Start find its
    // fields filled; Start runs only after every script's Awake.
    uiManager = Add<UIManager>(new GameObject());
    uiManager.homeUI = Screen();
    uiManager.cardUI = Screen();
    uiManager.timerUI = Screen();
    uiManager.resultUI = Screen();

    GameObject game = new GameObject();
    // Gives the object a Transform so the controller's transform property returns a component
    // instead of null.
    game.AddComponent<Transform>();
    gameController = Add<GameController>(game);
    gameController.cardText = new GameObject().AddComponent<Text>();
    gameController.countText = new GameObject().AddComponent<Text>();
    gameController.timerText = new GameObject().AddComponent<Text>();
    // Missing art: a blank clip.
    gameController.timerDing = new AudioClip();
    gameController.uiManager = uiManager;

    Run("Awake");
    Run("Start");
  }

  UIScreen Screen()
  {
    // Each screen gets a RectTransform, Animator and CanvasGroup before its UIScreen, so
    // GetComponent calls from the script find them.
    GameObject screen = new GameObject();
    screen.AddComponent<RectTransform>();
    screen.AddComponent<Animator>();
    screen.AddComponent<CanvasGroup>();
    return Add<UIScreen>(screen);
  }

  T Add<T>(GameObject gameObject) where T : MonoBehaviour, new()
  {
    T script = gameObject.AddComponent<T>();
    scripts.Add(script);
    return script;
  }

  void Run(string method)
  {
    foreach (MonoBehaviour script in scripts)
    {
      // Only non-public instance methods are found; a script without the method yields null and is
      // skipped.
      script.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(script, null);
    }
  }

  /// <summary>
  /// One frame at the given time with at most one typed line: a KeyCode name presses that key,
  /// any other line clicks a button calling GameController's method of that name, with the rest of
  /// the line as its argument.
  /// </summary>
  public void Frame(float time, string line)
  {
    Time.time = time;
    // A null line, or one naming no KeyCode, leaves no key pressed; "Escape" presses Escape for
    // this frame only.
    Input.keyDown = Enum.GetNames<KeyCode>().Contains(line) ? Enum.Parse<KeyCode>(line) : null;
    Run("Update");
    // Key presses and empty frames end after Update; a click is handled after this frame's Update.
    if (line == null || Input.keyDown != null)
    {
      return;
    }

    string[] words = line.Split(' ', 2);
    // DeclaredOnly keeps inherited public members such as GetComponent from being clicked.
    MethodInfo method = typeof(GameController).GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
    if (method == null)
    {
      Console.WriteLine("no button calls " + words[0]);
    }
    else if (uiManager.currentUI.GetComponent<CanvasGroup>().interactable)
    {
      // A method with a parameter gets the rest of the line, or "" when nothing follows the name.
      method.Invoke(gameController, method.GetParameters().Length == 0 ? null : new object[] { words.Length > 1 ? words[1] : "" });
    }
  }

  public string ScreenName()
  {
    UIScreen on = uiManager.currentUI;
    // Any screen other than home, card and timer is reported as "result".
    return on == uiManager.homeUI ? "home" : on == uiManager.cardUI ? "card" : on == uiManager.timerUI ? "timer" : "result";
  }
}

public static class Program
{
  public static void Main()
  {
    // A background task reads stdin so a frame never waits on input; the loop takes at most one
    // line per frame.
    ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
    Task reader = Task.Run(() =>
    {
      string line;
      while ((line = Console.ReadLine()) != null)
      {
        lines.Enqueue(line);
      }
    });

    Stopwatch clock = Stopwatch.StartNew();
    Scene scene = new Scene();
    GameController game = scene.gameController;
    // Last printed text per label, so Show prints only labels that changed.
    string[] shown = new string[4];
    int urls = 0, chimes = 0;
    void Show()
    {
      string[] now = { "screen: " + scene.ScreenName(), "card: " + game.cardText.text, "count: " + game.countText.text, "timer: " + game.timerText.text };
      for (int i = 0; i < now.Length; i++)
      {
        if (now[i] != shown[i])
        {
          Console.WriteLine(shown[i] = now[i]);
        }
      }
      // urls and chimes hold how many entries were already printed, so each new URL or played clip
      // prints once.
      for (; urls < Application.openedURLs.Count; urls++)
      {
        Console.WriteLine("open URL: " + Application.openedURLs[urls]);
      }
      for (; chimes < AudioSource.played.Count; chimes++)
      {
        Console.WriteLine("chime");
      }
    }

    Show();
    // Stops on Quit, or once input has closed and every queued line has been used.
    while (!Application.quitCalled && !(reader.IsCompleted && lines.IsEmpty))
    {
      // With the queue empty, line stays null and the frame is an idle one.
      lines.TryDequeue(out string line);
      scene.Frame((float)clock.Elapsed.TotalSeconds, line);
      Show();
      // Gives roughly fifty frames a second, less the time each frame takes.
      Thread.Sleep(20);
    }
    if (Application.quitCalled)
    {
      Console.WriteLine("quit");
    }
  }
}
