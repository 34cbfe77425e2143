/*
 * Clicks automatically for the player by setting moveSc.isClicked in a loop until the game is
 * over. The wait between clicks comes from the NPC level stored at index 0, and fever mode
 * shortens it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class csAngel : MonoBehaviour {
    private Animation anim;

    void Awake() {
        anim = GetComponent<Animation>();
    }

    IEnumerator Clicker() {
        int lvl = csData.Inst.GetInt (csWords.NPC_LEVEL + 0);
        float gap = csInfo.Inst.GetAngelGapValue(lvl);
        while (true) {

            if (csGameController.Inst.gState == csGameController.GAME_STATE.OVER) break;

            // Outside fever it plays the animation and waits the level-based gap; in fever it
            // skips the animation and clicks every 0.03 s, about 33 times a second.
            if(csGameController.Inst.playerSc.uState != csUnit.UNIT_STATE.FEVER) {
                anim.Play();
                csGameController.Inst.moveSc.isClicked = true;
                yield return new WaitForSeconds(gap);
            }
            else {
                csGameController.Inst.moveSc.isClicked = true;
                yield return new WaitForSeconds(0.03f);
            }
        }
    }
}
