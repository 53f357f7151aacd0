/*
 * Routes this GameObject's Button clicks to GameController.instance.game.CallMethod, passing the
 * methodName set here.
 */
using UnityEngine;
using UnityEngine.UI;



public class OnClickEventBinder : MonoBehaviour {

    public string methodName;
    private Button me;

    private void Awake() {
        me = this.GetComponent<Button>();
        me.onClick.AddListener(() => { GameController.instance.game.CallMethod(this.methodName); });
    }
}
