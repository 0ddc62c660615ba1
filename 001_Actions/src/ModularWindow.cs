/*
 * Pauses the game while a modal window is open and restores it on close. Start tells other FSMs to
 * close their modals and waits two frames. It then turns off InteractiveCloth components in the
 * listed scenes and sets timeScale to 0. Die undoes this unless asked not to, and OpenWin swaps in
 * another window while keeping the pause.
 */
using System.Collections;
using UnityEngine;

// Модальное окно.
// ... Basic modal window management.
public class ModularWindow: MonoBehaviour {
    private InteractiveCloth[] blinds;
    string[] levels = {
        "HenrysCabinet",
        "HenrysTable",
        "ConstructionSite",
        "Forge",
        "Cave1",
        "Cave2",
        "Tellur",
        "CaveUp",
        "Mountain",
        "Balloon"
    };

    private IEnumerator Start() {
        var fsm = GetComponent<PlayMakerFSM>();
        fsm.Fsm.BroadcastEvent("Global_ModularClose", true);
        // Two end-of-frame waits give other windows time to react to the broadcast before cloth is
        // touched and time stops.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        if(CheckLevels(levels)) {
            blinds = FindObjectsOfType(typeof(InteractiveCloth)) as InteractiveCloth[];
            foreach(InteractiveCloth cloth in blinds) {
                cloth.enabled = false;
            }
        }
        Time.timeScale = 0;
        // fixedDeltaTime follows timeScale at the 0.02 base, so here it becomes 0 and after Die it
        // returns to 0.02.
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
    }

    // Закрываем окошко.
    // ... Close the window.
    private void Die(bool timeScaleToNormal = true) {
        if(timeScaleToNormal) {
            if(CheckLevels(levels)) {
                blinds = FindObjectsOfType(typeof(InteractiveCloth)) as InteractiveCloth[];
                foreach(InteractiveCloth cloth in blinds) {
                    cloth.enabled = true;
                }
            }
            Time.timeScale = 1;
            Time.fixedDeltaTime = 0.02f * Time.timeScale;
        }

        Destroy(this.gameObject);
    }
    
    private void ToMainMenu() {
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
        // Destruction is delayed 0.1 s while the HUD switches to the menu.
        Destroy(this.gameObject, 0.1f);
        Services.HUD.GoToMenu();
    }
    
    // Открываем другое окошко.
    // ... Open another window.
    private void OpenWin(GameObject win) {
        GameObject go = Instantiate(win) as GameObject;
        go.name = win.name;
        go.transform.parent = null;
        go.transform.position = Vector3.zero;
        // Passing false keeps time paused and cloth off for the newly opened window.
        Die(false);
    }

    private bool CheckLevels(string[] lvls) {
        bool result = false;
        foreach(string l in lvls) {
            // True if the loaded scene name matches any entry; once true, the || skips further
            // comparisons.
            result = result || Application.loadedLevelName.Equals(l);
        }
        
        return result;
    }
}
