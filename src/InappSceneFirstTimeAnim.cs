/*
 * Flings the assigned scroll panel leftward once when the scene starts.
 */
using UnityEngine;

public class InappSceneFirstTimeAnim : MonoBehaviour {


    public UnityEngine.UI.ScrollRect PanelRect;

	// Use this for initialization
	void Start () {
        PanelRect.velocity = new Vector2(-3000, 0);
	}
}
