/*
 * Drives one IQ package button in the level selection list. setup looks up the shared LevelManager
 * and SoundService, reads whether the package at the given index is locked, and then sets the lock
 * icon, label, passed-level count and background from that state. The pointer handlers swap the
 * image colour or sprite while the button is held. A click records the package as current, then
 * asks an ancestor by message to show either the locked-package dialog or the package itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace LevelSelection{
public class LevelSelectionButton : MonoBehaviour {
    public Image lockImage;
    public Image buttonBackgroundImage;
    public Text passedLevelsText;
    public Text levelText;
    public Text unlockedLevelText;
    public List<Sprite> lockSprites;
    public Sprite lockedPressedSprite;
    public List<Sprite> buttonBackgroundSprites;
    public Sprite unlockedIqLevelSprite;
    /// <summary>
    /// setup overwrites this from LevelManager, and every setRequired method and pointer handler
    /// branches on it.
    /// </summary>
    public bool isLocked = true;
    private int iqLevelIndex;
    private LevelManager levelManager;
    private SoundService soundService;

    /// <summary>
    /// Must run before any click, because LevelSelected uses the services found here; each call
    /// adds one more click listener.
    /// </summary>
    public void setup(int iqLevelIndex){

        levelManager = (LevelManager) FindObjectOfType(typeof(LevelManager));
        soundService = (SoundService) FindObjectOfType(typeof(SoundService));

        isLocked = levelManager.isIqLevelLocked(iqLevelIndex);
        this.iqLevelIndex = iqLevelIndex;

        setRequiredLockSprite();
        setRequiredLevelText();
        setRequiredPassedLevelText();
        setRequiredButtonBackgroundSprite();

        GetComponent<Button>().onClick.AddListener(LevelSelected);

    }

    public void setRequiredLockSprite() {
        // Index 0 of lockSprites is the locked icon and index 1 the unlocked one, so the list
        // needs at least two entries. The half alpha is applied only when locked, so an unlocked
        // button keeps whatever colour its image already has.
        lockImage.sprite = isLocked? lockSprites[0]: lockSprites[1];
        Color color = Color.white;
        color.a = isLocked? 0.5f: 1f;
        if (isLocked) {
            lockImage.color = color;
        }
    }

    public void setRequiredLevelText() {

        string levelNumberString = string.Empty;
        // Index n maps to the label for IQ (n+1)*10 for 0 through 9, so 3 gives IQ 40; any other
        // index falls back to IQ 10.
        switch (iqLevelIndex) {
          case 0:
            levelNumberString = "IQ 10";
            break;
          case 1:
            levelNumberString = "IQ 20";
            break;
          case 2:
            levelNumberString = "IQ 30";
            break;
          case 3:
            levelNumberString = "IQ 40";
            break;
          case 4:
            levelNumberString = "IQ 50";
            break;
          case 5:
            levelNumberString = "IQ 60";
            break;
          case 6:
            levelNumberString = "IQ 70";
            break;
          case 7:
            levelNumberString = "IQ 80";
            break;
          case 8:
            levelNumberString = "IQ 90";
            break;
          case 9:
            levelNumberString = "IQ 100";
            break;
          default:
            levelNumberString = "IQ 10";
            break;
        }

        // Both texts receive the same string, and only their visibility depends on the lock state.
        if (isLocked) {
            levelText.enabled = true;
            unlockedLevelText.enabled = false;
        }
        else {
            levelText.enabled = false;
            unlockedLevelText.enabled = true;
        }

        levelText.text = levelNumberString;
        unlockedLevelText.text = levelNumberString;

    }

    public void setRequiredPassedLevelText() {
        if (isLocked) {
            passedLevelsText.text = string.Empty;
        }
        else {
            string fractionString = " / 10";
            int passedLevelsForIq = levelManager.GetPassedLevelsForIq(iqLevelIndex);
            // Shows the count out of ten, so 4 passed levels displays as "4 / 10".
            passedLevelsText.text = passedLevelsForIq + fractionString;
        }
    }

    public void setRequiredButtonBackgroundSprite() {
        if (isLocked) {
            // Locked buttons use a per-package sprite, so buttonBackgroundSprites needs an entry
            // for every locked index passed to setup.
            buttonBackgroundImage.sprite = buttonBackgroundSprites[iqLevelIndex];
        }
        else {
            buttonBackgroundImage.sprite = unlockedIqLevelSprite;
        }
    }


    public void onPointerDown() {
        if (isLocked) {
            GetComponent<Button>().image.color = new Color(255,255,255,0.5f);
        }
        else {
            GetComponent<Button>().image.sprite = lockedPressedSprite;
        }
    }

    public void onPointerUp() {
        if (isLocked) {
            GetComponent<Button>().image.color = new Color(255,255,255,1);
        }
        else {
            // Releasing an unlocked button restores the sprites that setup chose, replacing the
            // one set on pointer down.
            setRequiredLockSprite();
            setRequiredButtonBackgroundSprite();
        }
    }

    public void onScroll() {

    }

    public void LevelSelected() {
        soundService.PlayButtonClick();
        // The index is stored before the message is sent, so the receiver reads this package as
        // current through LevelManager.
        levelManager.setCurrentIqLevel(iqLevelIndex);
        if (isLocked) {
            SendMessageUpwards(LevelSelectionViewManager.showLockedPackageDialogMessage);
        } else {
            // The true argument becomes the receiver's shouldAnimate flag.
            SendMessageUpwards(LevelSelectionViewManager.parentLevelSelectedMessage, true);
        }
    }
}
}
