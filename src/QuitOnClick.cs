using UnityEngine;

public class QuitOnClick : MonoBehaviour {
    
    // Beende das Spiel, wenn der Button geklickt wird
    public void Quit() {
        Debug.Log("Button geklickt - Spiel beenden");
        // Quitting has no effect in the editor, so the log confirms the click.
        Application.Quit();
    }
}
