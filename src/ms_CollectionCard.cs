/*
 * Waits until the battle number changes from its value at Start, then plays a sound, starts the
 * spin, move and scale tweens from the current position, and destroys the card 1.5 s later.
 */
using UnityEngine;
using System.Collections;

public class ms_CollectionCard : MonoBehaviour {
	
	public SpinFor spin;
    public MoveTo move;
    public ScaleTo scale;

    public battle_EnemyUnit Monster;

    IEnumerator Start () {

        int battleStamp = Monster.BATTLEmanager.game_currentBattle;

		while (Monster.BATTLEmanager.game_currentBattle == battleStamp) { yield return null; }
        GameManager.self.PlayAudio(14);

        move.From = transform.localPosition;
        spin.enabled = true;
		move.enabled = true;
        scale.enabled = true;

        Object.Destroy(gameObject, 1.5f);
	}
}
