/*
 * Locked tree-level cell: setup picks the top or the other background sprite, and a click stores
 * levelIndex as current before asking the view manager to show the locked-level dialog.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace LevelSelection{
public class LockedLevelPrefab : MonoBehaviour {
    public Image image;
    public List<Sprite> backgroundSprites;
    public int levelIndex;
    public LevelManager levelManager;

    public void setup(bool isTop) {
        levelManager = (LevelManager) FindObjectOfType(typeof(LevelManager));
        image.sprite = isTop ? backgroundSprites[0]: backgroundSprites[1];
    }

    public void onClicked() {
        levelManager.setCurrentLevelIndex(levelIndex);
        SendMessageUpwards(LevelSelectionViewManager.showLockedLevelDialogMessage);
    }
}
}
