/*
 * Exposes the name of the currently active scene, read fresh on each access.
 */
namespace BrideRia {
  using UnityEngine;
  using UnityEngine.SceneManagement;

  public class Scene : MonoBehaviour {
    public string sceneName {
      get {
        return SceneManager.GetActiveScene().name;
      }
    }
  }
}
