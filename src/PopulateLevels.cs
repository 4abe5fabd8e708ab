/*
 * Builds the IQ package list. populate clears the existing buttons and instantiates one for each
 * index from 0 to 9, choosing the locked or unlocked prefab from LevelManager and calling setup on
 * each. Start runs it once, and it is public so it can run again after an unlock.
 */
using UnityEngine;

public class PopulateLevels : MonoBehaviour {

    public GameObject LockecLevelSelectionButtonPrefab;
    public GameObject UnLockecLevelSelectionButtonPrefab;
    public GameObject parentGameObject;

    private LevelManager levelManager;

	void Start () {
        levelManager = (LevelManager) FindObjectOfType(typeof(LevelManager));
        populate();
	}

    public void populate() {

        // Clears the old buttons first so a repeat call does not leave duplicates.
        foreach (Transform child in transform) {
    			GameObject.Destroy(child.gameObject);
    		}

        addLevelbutton(0);
        addLevelbutton(1);
        addLevelbutton(2);
        addLevelbutton(3);
        addLevelbutton(4);
        addLevelbutton(5);
        addLevelbutton(6);
        addLevelbutton(7);
        addLevelbutton(8);
        addLevelbutton(9);

        transform.position = new Vector2(transform.position.x, -300);
    }

    void addLevelbutton(int iqIndex) {

        GameObject levelButton = null;

        if (levelManager.isIqLevelLocked(iqIndex)) {
          levelButton = Instantiate (LockecLevelSelectionButtonPrefab,new Vector3(0,0,0),Quaternion.identity);
        }
        else {
          levelButton = Instantiate (UnLockecLevelSelectionButtonPrefab,new Vector3(0,0,0),Quaternion.identity);
        }

        RectTransform rect = levelButton.GetComponent<RectTransform>();

        // Each button fills this object's width and one twelfth of the parent's height.
        rect.sizeDelta = new Vector2(GetComponent<RectTransform>().rect.width, parentGameObject.GetComponent<RectTransform>().rect.height/12);

        LevelSelection.LevelSelectionButton script = levelButton.GetComponent<LevelSelection.LevelSelectionButton>();

        // setup runs before parenting and finds LevelManager on its own.
        script.setup(iqIndex);

        levelButton.transform.SetParent (transform);
    }
}
