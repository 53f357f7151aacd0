/*
 * Turns taps on a screen-covering UI rect into game touches, ignoring the area of a joystick rect.
 * Pointer-down records the finger of a touch that lands inside the rect but outside the joystick.
 * Pointer-up looks among the current touches for one at the event's position in the same area,
 * forwards it to the game and clears the recorded finger. While the game runs, taps are dropped
 * when the current player is out of turn or AI-controlled.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchOnScreen : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerUpHandler, IPointerDownHandler {
    
    private bool move;
    /// <summary>
    /// -1 means no finger is recorded.
    /// </summary>
    private int fingerId = -1;

    [SerializeField] private RectTransform joystickRect;

    void Start() {
    }

    void Update() {
    }

    public void OnPointerUp(PointerEventData eventData) {
        if (GameController.instance.game.IsGameRunning && GameController.instance.allPlayers.Count > 0) {
            // Once the game runs, no touch input while the current player's soldier is out or
            // controlled by AI. Before it, every colour can still be chosen.
            if (GameController.instance.allPlayers[GameController.instance.currentPlayerID] != null &&
                GameController.instance.allPlayers[GameController.instance.currentPlayerID].myState == MyState.notMyTurn ||
                GameController.instance.allPlayers[GameController.instance.currentPlayerID] != null &&
                GameController.instance.allPlayers[GameController.instance.currentPlayerID].IsAI){
                return;
            }
        }

        // Only Input touches are scanned, so a mouse click forwards nothing. The lifted touch is
        // still listed with its ended phase, and the first touch whose position equals the event's
        // position is forwarded.
        for (int i = 0; i < Input.touchCount; i++) {
            if (RectTransformUtility.RectangleContainsScreenPoint(GetComponent<RectTransform>(), Input.GetTouch(i).position, eventData.pressEventCamera)) {
                if (!RectTransformUtility.RectangleContainsScreenPoint(joystickRect, Input.GetTouch(i).position, eventData.pressEventCamera)) {
                    if (Input.GetTouch(i).position == eventData.position) {
                         GameController.instance.game.TouchScreen(Input.GetTouch(i).position);
                        move = false;
                        fingerId = -1;
                        
                        Debug.LogError("ovo je moj touch inputTOuch: " + Input.GetTouch(i).position + " myTouch " + eventData.position);

                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each qualifying touch overwrites the recorded finger, so the last one in the list wins.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData) {
        for (int i = 0; i < Input.touchCount; i++) {

            Debug.LogError("broj touch count: " + Input.touchCount);
            
            bool isTouchInRect = RectTransformUtility.RectangleContainsScreenPoint(GetComponent<RectTransform>(), Input.GetTouch(i).position, eventData.pressEventCamera);
            bool isTouchOverJoystick = RectTransformUtility.RectangleContainsScreenPoint(joystickRect, Input.GetTouch(i).position, eventData.pressEventCamera);

            if (isTouchInRect && !isTouchOverJoystick) {
                Debug.LogError("evt pointerID" + eventData.pointerId + " tchPos " + +Input.GetTouch(i).fingerId);
                OnMouseDownX(Input.GetTouch(i).fingerId);
            }
        }
    }

    public void OnMouseDownX(int fingerID) {
        move = true;
        fingerId = fingerID;
        Debug.Log("Setting fingerID to " + fingerId);
    }

    private bool dragging;
    private Vector2 dragPos;
    private Vector2 offsetVector;

    /// <summary>
    /// Remembers where the drag began; the flag is cleared when the drag ends.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData) {
        dragging = true;
        dragPos = eventData.position;
    }

    public void OnDrag(PointerEventData eventData) {}

    public void OnEndDrag(PointerEventData eventData) {
        dragging = false;
    }
}
