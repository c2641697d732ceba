/*
 * Shows and hides one screen panel through its Animator's "On" bool. The panel takes input only
 * while the Animator's layer-0 state is tagged "Active". Awake caches the Animator and CanvasGroup
 * that IsOn and Update rely on, and zeroes the panel's offsets so it fills its anchors.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIScreen : MonoBehaviour
{
  Animator animator;
  CanvasGroup canvasGroup;

  public bool IsOn
  {
    get
    {
      return animator.GetBool("On");
    }
    set
    {
      animator.SetBool("On", value);
    }
  }

  void Awake()
  {
    animator = GetComponent<Animator>();
    canvasGroup = GetComponent<CanvasGroup>();

    RectTransform rectTransform = GetComponent<RectTransform>();
    rectTransform.offsetMax = rectTransform.offsetMin = Vector2.zero;

  }

  void Update()
  {
    AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
    if (!stateInfo.IsTag("Active"))
    {
      canvasGroup.blocksRaycasts = canvasGroup.interactable = false;
    }
    else
    {
      canvasGroup.blocksRaycasts = canvasGroup.interactable = true;
    }
  }
}
