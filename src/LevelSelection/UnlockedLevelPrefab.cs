/*
 * Shows one unlocked level button with its one-based number and up to three star images. A click
 * records the level as current, plays a click sound and sends a message up the hierarchy. The
 * populator calls setup right after instantiation, before Start caches LevelManager and
 * SoundService, so OnClick works only once Start has run.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LevelSelection
{
    public class UnlockedLevelPrefab : MonoBehaviour
    {
        public Text levelNumberText;
        public Image starOneImage;
        public Image starTwoImage;
        public Image starThreeImage;
        public int levelIndex;

        private SoundService soundService;
        private LevelManager levelManager;

        void Start()
        {
            levelManager = (LevelManager)FindObjectOfType(typeof(LevelManager));
            soundService = (SoundService)FindObjectOfType(typeof(SoundService));
        }

        public void setup(int levelIndex, int numberOfStars)
        {
            this.levelIndex = levelIndex;
            // Display is one-based: index 0 shows "1".
            int level = levelIndex + 1;
            this.levelNumberText.text = string.Empty + level;

            // Stars fill in order one, two, three. Any count outside 0 to 3 leaves the images as
            // the prefab has them.
            switch (numberOfStars)
            {
                case 3:
                    this.starThreeImage.enabled = true;
                    this.starTwoImage.enabled = true;
                    this.starOneImage.enabled = true;
                    break;
                case 2:
                    this.starThreeImage.enabled = false;
                    this.starTwoImage.enabled = true;
                    this.starOneImage.enabled = true;
                    break;
                case 1:
                    this.starThreeImage.enabled = false;
                    this.starTwoImage.enabled = false;
                    this.starOneImage.enabled = true;
                    break;
                case 0:
                    this.starThreeImage.enabled = false;
                    this.starTwoImage.enabled = false;
                    this.starOneImage.enabled = false;
                    break;
                default:
                    break;
            }
        }

    public void OnClick()
    {
        levelManager.setCurrentLevelIndex(levelIndex);
        soundService.PlayButtonClick();
        // SendMessageUpwards calls the named method on this object and its ancestors, so a handler
        // higher in the hierarchy learns of the selection.
        SendMessageUpwards(LevelSelectionViewManager.childLevelSelectedMessage);
    }
  }
}
