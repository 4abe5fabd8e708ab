/*
 * Switches the level selection screen between the IQ package list (parent) and the tree of levels
 * inside one package (child). Buttons and dialogs reach it through SendMessageUpwards with the
 * static message strings, and each string names a private method here. The shared state is the
 * current IQ index held by LevelManager: a value above -1 means the child view is showing, and
 * Start, Update and both transitions read or set it. Each transition slides the scroll view
 * sideways and scales the tree content, using two coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using jalrara.architecture;
using UnityEngine;
using UnityEngine.UI;

namespace LevelSelection{
public class LevelSelectionViewManager : MonoBehaviour {

    /// <summary>
    /// Each value must match a method name below exactly, because SendMessageUpwards dispatches by
    /// name.
    /// </summary>
    public static string parentLevelSelectedMessage = "parentLevelSelected";
    public static string childLevelSelectedMessage = "childLevelSelected";
    public static string showLockedPackageDialogMessage = "showLockedPackageDialog";
    public static string showLockedLevelDialogMessage = "showLockedLevelDialog";
    public static string rePopulateTreeLevelsDialogMessage = "rePopulateTreeLevels";

    public GameObject levelSelectionScrollView;
    public GameObject treeLevelSelectionGameObject;
    public GameObject lockedLevelClickedDialogGameObject;
    public GameObject alphaBackground;

    /// <summary>
    /// Recorded each time the child view opens, and used as the return point when going back.
    /// </summary>
    private Vector3 levelSelectionScrollViewInitialPosition;
    private Vector3 treeLevelSelectionGameObjectInitialPosition;
    private LevelManager levelManager;
    private SoundService soundService;
    private WindowFactory windowFactory;

    // Use this for initialization
    void Start () {
        levelManager = (LevelManager) FindObjectOfType(typeof(LevelManager));
        soundService = (SoundService) FindObjectOfType(typeof(SoundService));
        windowFactory = (WindowFactory) FindObjectOfType(typeof(WindowFactory));
        // A package is already current when the scene starts, so the child view is shown at once
        // without animation.
        if (levelManager.getCurrentIqLevelIndex() > -1) {
            parentLevelSelected(false);
        }
    }

    // Update is called once per frame
    void Update () {
        // The back key returns from the child view to the package list, or asks to quit when the
        // package list is showing.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
          if (levelManager.getCurrentIqLevelIndex() > -1) {
              animateChildToParent();
            } else {
                windowFactory.CreateApplicationQuitWindow().Show(-1);
            }
        }
    }

    void rePopulateTreeLevels() {
        treeLevelSelectionGameObject.GetComponent<PopulateTreeLevelsButtons>().startPopulating();
    }

    void showLockedPackageDialog() {
        lockedLevelClickedDialogGameObject.GetComponent<LockedLevelClickedDialogScript>().lockedPackageClicked();
    }

    void showLockedLevelDialog() {
        lockedLevelClickedDialogGameObject.GetComponent<LockedLevelClickedDialogScript>().lockedLevelClicked();
    }

    void parentLevelSelected(bool shouldAnimate) {
        // The label comes from the current index, so index 2 gives IQ 30.
        treeLevelSelectionGameObject.GetComponent<PopulateTreeLevelsButtons>().levelText.text = "IQ " + ((levelManager.getCurrentIqLevelIndex() + 1) * 10);
        treeLevelSelectionGameObject.GetComponent<PopulateTreeLevelsButtons>().startPopulating();
        animateParentToChild(shouldAnimate);
    }

    void childLevelSelected() {
        // Gameplay is requested first in Single mode, then GameplayUI in Additive mode on top of
        // it.
        BI.Scenes.SceneController.LoadScene("Gameplay", UnityEngine.SceneManagement.LoadSceneMode.Single);
        BI.Scenes.SceneController.LoadScene("GameplayUI", UnityEngine.SceneManagement.LoadSceneMode.Additive);
    }

    void animateParentToChild(bool shouldAnimate) {
        // Starting at half scale lets the content grow to full size during the transition.
        treeLevelSelectionGameObject.transform.Find("Content").localScale = new Vector2(0.5f,0.5f);
        levelSelectionScrollViewInitialPosition = levelSelectionScrollView.transform.position;

        if (shouldAnimate) {
            // Slides the scroll view left by four widths of its rect over 0.5 s while the content
            // scales to 1; the non-animated branch jumps straight to the same end state.
            StartCoroutine(MoveObject(levelSelectionScrollView.transform, levelSelectionScrollView.transform.position, new Vector3(levelSelectionScrollView.transform.position.x - levelSelectionScrollView.transform.GetComponent<RectTransform>().rect.width * 4, levelSelectionScrollView.transform.position.y), 0.5f));
            StartCoroutine(ScaleOverTime(treeLevelSelectionGameObject.transform.Find("Content"), 1, 1, 0.5f));
        } else {
          levelSelectionScrollView.transform.position = new Vector3(levelSelectionScrollView.transform.position.x - levelSelectionScrollView.transform.GetComponent<RectTransform>().rect.width * 4, levelSelectionScrollView.transform.position.y);
          treeLevelSelectionGameObject.transform.Find("Content").localScale = new Vector3(1,1);
        }
    }

    void animateChildToParent() {
        soundService.PlayButtonClick();
        StartCoroutine(ScaleOverTime(treeLevelSelectionGameObject.transform.Find("Content"), 0.5f, 0.5f, 0.5f));
        StartCoroutine(MoveObject(levelSelectionScrollView.transform, levelSelectionScrollView.transform.position, levelSelectionScrollViewInitialPosition, 0.25f));
        // Cleared immediately while the coroutines still run, so an Escape press afterwards takes
        // the quit branch.
        levelManager.setCurrentIqLevel(-1);
    }

    IEnumerator MoveObject(Transform thisTransform, Vector3 startPos, Vector3 endPos, float time) {
        float i = 0.0f;

        // The do-while always runs at least one frame. The factor i/time only approaches 1, so the
        // assignment after the loop snaps exactly to endPos; with time 0.5 at 60 fps this takes
        // about 30 frames.
        do {
            thisTransform.position = Vector3.Lerp(startPos, endPos, i / time);
            i += Time.deltaTime;
            yield return 0;
        } while (i < time);
        thisTransform.position = endPos;
    }

    IEnumerator ScaleOverTime(Transform targetTransform, float scaleFactorX, float scaleFactorY, float time) {
        // The start scale is read when the coroutine begins, so scaling a transform that is partly
        // scaled starts from its current size; Z is always set to 1, and unlike MoveObject the
        // loop still runs when elapsed time equals time.
        Vector3 originalScale = targetTransform.localScale;
        Vector3 destinationScale = new Vector3(scaleFactorX, scaleFactorY, 1);

        float currentTime = 0.0f;

        do {
            targetTransform.localScale = Vector3.Lerp(originalScale, destinationScale, currentTime / time);
            currentTime += Time.deltaTime;
            yield return null;
        } while (currentTime <= time);
        targetTransform.localScale = destinationScale;
    }
}
}
