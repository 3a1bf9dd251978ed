/*
 * Reloads the active scene by name; this is a plain class, not a component.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RestartLevel {

    public void restart() {
        SceneManager.LoadScene (SceneManager.GetActiveScene().name);
    }
}
