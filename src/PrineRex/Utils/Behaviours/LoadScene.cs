/*
 * Starts an asynchronous load of the named scene once the first frame after Start has finished;
 * the default single mode replaces the scenes already loaded.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace PrineRex.Utils.Behaviours
{
    public class LoadScene : MonoBehaviour
    {
        [SerializeField] string sceneName;
        void Start()
        {
            this.StartCoroutine(LoadSceneCor());
        }

        IEnumerator LoadSceneCor()
        {
            yield return new WaitForEndOfFrame();
            SceneManager.LoadSceneAsync(sceneName);
        }
    }
}
