/*
 * Unity component whose Start and Update are empty, so it does nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;



public class TitleSceneController : MonoBehaviour
{
    protected void Start()
    {
    }

    protected void Update()
    {
    }
}
