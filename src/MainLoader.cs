/*
 * After a zero-delay Invoke, sets a 60 fps frame-rate target and loads the MainContext scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainLoader : MonoBehaviour
{
  void Start()
  {
    Invoke("Load", 0);
  }

  void Load()
  {
    Application.targetFrameRate = 60;
    SceneManager.LoadScene("MainContext");
  }
}
