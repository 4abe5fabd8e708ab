/*
 * Lays out the current IQ level's ten level buttons as a tree inside a UI area: a bottom row of
 * four, then a row of three, a pair and a single top button. Start caches the LevelManager and the
 * area's rect, derives button size and spacing from the area's width, and scales the back button.
 * startPopulating then clears the area and instantiates a locked or unlocked prefab for each
 * index. Each button is scaled and placed from those cached values, so startPopulating must run
 * after Start.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LevelSelection
{
    public class PopulateTreeLevelsButtons : MonoBehaviour
    {
        public GameObject lockedLevelPrefab;
        public GameObject unlockedLevelPrefab;
        public GameObject backButton;
        public Image background;
        public Text levelText;
        public GameObject treeLevelButtonsArea;

        /// <summary>
        /// Size, in the area's local units, that each button is scaled to.
        /// </summary>
        private float buttonDiameter;

        private float prefabWidth;

        private float prefabHeight;

        private float spaceBetweenButtons;

        private RectTransform parentRect;

        private float requiredScaleX;

        private float requiredScaleY;

        /// <summary>
        /// Offset of the bottom row from the area's bottom edge: half the height left after four
        /// button diameters.
        /// </summary>
        private float treeLevelButtonsAreaBottomMargin;

        private LevelManager levelManager;

        private void Start()
        {
            levelManager = (LevelManager)FindObjectOfType(typeof(LevelManager));
            parentRect = treeLevelButtonsArea.GetComponent<RectTransform>();
            CalculateDimensions();
            setupBackButtonScale();
        }

        public void startPopulating()
        {
            background.sprite = levelManager.getLevelBackground();
            foreach (Transform child in treeLevelButtonsArea.transform)
            {
                Destroy(child.gameObject);
            }
            // Indices 0 to 8 fill the lower rows; only index 9, the top of the tree, passes true.
            AddLevelButtonAtIndex(0, false);
            AddLevelButtonAtIndex(1, false);
            AddLevelButtonAtIndex(2, false);
            AddLevelButtonAtIndex(3, false);
            AddLevelButtonAtIndex(4, false);
            AddLevelButtonAtIndex(5, false);
            AddLevelButtonAtIndex(6, false);
            AddLevelButtonAtIndex(7, false);
            AddLevelButtonAtIndex(8, false);
            AddLevelButtonAtIndex(9, true);
        }

        /// <summary>
        /// Example: area 320 wide and 400 high gives spacing 320/16 = 20 and diameter (320 -
        /// 5*20)/4 = 55, so four buttons plus five gaps fill the width exactly. The margin is (400
        /// - 4*55)/2 = 90, and a prefab 110 wide gets scale 0.5.
        /// </summary>
        private void CalculateDimensions()
        {
            int numberHorizontalButtonsInTierOne = 4;
            int numberVerticalButtons = 4;
            int treeMaxNumberHorizontalButtons = 5;
            int numberOfSpaces = 5;
            prefabWidth = this.lockedLevelPrefab.GetComponent<RectTransform>().rect.width;
            prefabHeight = this.lockedLevelPrefab.GetComponent<RectTransform>().rect.height;
            spaceBetweenButtons = parentRect.rect.width / 16f;
            buttonDiameter = (parentRect.rect.width - (spaceBetweenButtons * numberOfSpaces)) / numberHorizontalButtonsInTierOne;
            treeLevelButtonsAreaBottomMargin = (this.treeLevelButtonsArea.GetComponent<RectTransform>().rect.height - (buttonDiameter * numberVerticalButtons)) / 2;
            // Scale comes from the locked prefab's rect but is also applied to unlocked buttons
            // and the back button.
            requiredScaleX = buttonDiameter / prefabWidth;
            requiredScaleY = buttonDiameter / prefabHeight;
        }

        private void setupBackButtonScale()
        {
            backButton.transform.localScale = new Vector2(requiredScaleX, requiredScaleY);
            // Placed at x 0, half the area's height below the parent's origin.
            backButton.transform.localPosition = new Vector2(0, -parentRect.rect.height / 2);
        }

        private void AddLevelButtonAtIndex(int levelIndex, bool isTop)
        {
            GameObject button = null;

            int levelStatus = levelManager.getTreeLevelStatus(levelManager.getCurrentIqLevelIndex(), levelIndex);
            bool isLocked;
            // A status of -1 means locked; any other value gives the unlocked prefab with its star
            // count.
            if (levelStatus == -1)
                isLocked = true;
            else
                isLocked = false;
            if (isLocked)
            {
                button = Instantiate(lockedLevelPrefab, Vector3.zero, Quaternion.identity);
                button.GetComponent<LockedLevelPrefab>().setup(isTop);
                button.GetComponent<LockedLevelPrefab>().levelIndex = levelIndex;
            }
            else
            {
                button = Instantiate(unlockedLevelPrefab, Vector3.zero, Quaternion.identity);
                button.GetComponent<UnlockedLevelPrefab>().setup(levelIndex, levelManager.getTreeLevelStars(levelManager.getCurrentIqLevelIndex(), levelIndex));
            }

            // One-based position: 1 to 4 bottom row, 5 to 7 second row, 8 and 9 third row, 10 top.
            int posticion = levelIndex + 1;
            // Scale and position are assigned after parenting, so they apply in the area's local
            // space.
            button.transform.SetParent(treeLevelButtonsArea.transform);
            button.transform.localScale = new Vector2(requiredScaleX, requiredScaleY);
            if (posticion > 0 && posticion <= 4)
            {
                // Each button centre sits one gap plus one diameter further right. With width 320,
                // spacing 20 and diameter 55, position 1 gives x = -160 + 20 + 55 - 27.5 = -112.5,
                // and position 4 gives 112.5.
                button.transform.localPosition = new Vector2(
                    (-parentRect.rect.width / 2) + (posticion * spaceBetweenButtons) + (buttonDiameter * posticion) - (buttonDiameter / 2),
                    (-parentRect.rect.height / 2) + (treeLevelButtonsAreaBottomMargin)
                );
            }
            else if (posticion > 4 && posticion <= 7)
            {
                // Steps in quarter widths from the left edge: with width 320, positions 5, 6 and 7
                // land at -80, 0 and 80.
                button.transform.localPosition = new Vector2(
                    (-parentRect.rect.width / 2) + ((parentRect.rect.width / 4) * (posticion - 4)),
                    (-parentRect.rect.height / 2) + (spaceBetweenButtons * 1) + buttonDiameter + (treeLevelButtonsAreaBottomMargin)
                );
            }
            else if (posticion > 7 && posticion <= 9)
            {
                if (posticion == 8)
                {
                    // The pair straddles x 0 with one spacing between their edges: with spacing 20
                    // and diameter 55, x = -37.5 here and 37.5 for position 9.
                    button.transform.localPosition = new Vector2(
                        (-spaceBetweenButtons / 2) - buttonDiameter / 2,
                        (-parentRect.rect.height / 2) + (spaceBetweenButtons * 2) + (buttonDiameter * 2) + (treeLevelButtonsAreaBottomMargin)
                    );
                }
                if (posticion == 9)
                {
                    button.transform.localPosition = new Vector2(
                       (spaceBetweenButtons / 2) + buttonDiameter / 2,
                       (-parentRect.rect.height / 2) + (spaceBetweenButtons * 2) + (buttonDiameter * 2) + (treeLevelButtonsAreaBottomMargin)
                   );
                }
            }
            else
            {
                // Position 10, index 9, is centred horizontally in the fourth row.
                button.transform.localPosition = new Vector2(
                    0,
                    (-parentRect.rect.height / 2) + (spaceBetweenButtons * 3) + (buttonDiameter * 3) + (treeLevelButtonsAreaBottomMargin)
                );
            }            
        }
    }
}
