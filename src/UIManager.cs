/*
 * Switches screens: showUI turns off the current screen, if any, then turns on the given one and
 * records it as currentUI. Start opens the home screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
  public UIScreen currentUI;
  public UIScreen homeUI;
  public UIScreen cardUI;
  public UIScreen timerUI;
  public UIScreen resultUI;

  void Start()
  {
    showUI(homeUI);
  }

  public void showUI(UIScreen uiScreen)
  {
    if (currentUI != null)
    {
      currentUI.IsOn = false;
    }

    currentUI = uiScreen;
    currentUI.IsOn = true;
  }

}
