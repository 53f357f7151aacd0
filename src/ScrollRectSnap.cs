/*
 * Snaps a horizontal ScrollRect so that one child item sits at this object's centre. Every frame,
 * Update measures each item's horizontal distance to this rect, keeps the nearest index in
 * minObjectsDistance and raises OnIndexChanged when that index changes. The drag callbacks stop
 * any running snap, and EndDrag schedules SnapMe. SnapMe rebuilds the list from the holder's
 * active children and lerps the holder so the chosen item lines up; the next, previous and
 * by-index snaps follow the same steps. Only one snap coroutine is kept in inst at a time, and an
 * optional scaling coroutine enlarges the chosen item while it shrinks the rest.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScrollRectSnap : MonoBehaviour {

    public delegate void ValueChangedDelegate(int index);

    /// <summary>
    /// Raised from Update with the new nearest index, only when it differs from the last index
    /// reported.
    /// </summary>
    public event ValueChangedDelegate OnIndexChanged;

    public RectTransform holder;
    public List<GameObject> objectsInScroller;
    public RectTransform centerOfTheScreen;
    private RectTransform localRect;
    private StretchGridLayoutGroup gridRef;
    /// <summary>
    /// Absolute horizontal distance from this rect to each item, refilled every frame; it is sized
    /// to the item list so Update can index both with the same i.
    /// </summary>
    public float[] distance;
    /// <summary>
    /// Signed form of the same distances (this rect's x minus the item's x), kept alongside the
    /// absolute values.
    /// </summary>
    public float[] distanceRepostion;
    private bool dragging = false;

    private int objectsDistance;
    /// <summary>
    /// Index of the item nearest the centre; Update rewrites it every frame, and the snap methods
    /// overwrite it with their target before lerping.
    /// </summary>
    private int minObjectsDistance;

    private int objectsLenght;
    /// <summary>
    /// Gates Update's tracking and DelayedSnap; ResetObject clears it.
    /// </summary>
    public bool objectsLoaded;
    /// <summary>
    /// Set when the user starts a drag and cleared by ResetObject.
    /// </summary>
    public bool movedScroller;

    private ScrollRect scroller;
    /// <summary>
    /// The snap coroutine currently running; every new snap stops it before replacing it.
    /// </summary>
    private IEnumerator inst;

    public int currentSelectedIndex;
    /// <summary>
    /// Last index reported through OnIndexChanged; it starts at 0, so no event fires while the
    /// first item stays nearest.
    /// </summary>
    private int lastIndex;

    public bool useObjectScaling;
    private int focusIndex;
    private bool scaleRoutineRunning;

    private Transform scrollParent;

    /// <summary>
    /// Collects the children of this object's first child, inactive ones included, sizes the
    /// distance arrays to match, then resets to the first item. Setting enabled to true on a
    /// disabled component runs OnEnable, which snaps to the first item again.
    /// </summary>
    public void InitializeMe() {
        localRect = GetComponent<RectTransform>();
        objectsInScroller = new List<GameObject>();
        scrollParent = transform.GetChild(0);
        for (int i = 0; i < scrollParent.childCount; i++) {
            objectsInScroller.Add(scrollParent.GetChild(i).gameObject);
        }

        objectsLoaded = true;
        objectsLenght = objectsInScroller.Count;
        distance = new float[objectsLenght];
        distanceRepostion = new float[objectsLenght];

        scroller = GetComponent<ScrollRect>();
        gridRef = holder.GetComponent<StretchGridLayoutGroup>();

        // With no items there is nothing to snap to, so the first-item reset below is skipped.
        if (objectsInScroller.Count <= 0) {
            return;
        }

        inst = LerpToObject(-objectsInScroller[minObjectsDistance].GetComponent<RectTransform>()
            .anchoredPosition.
                x);

        SnapToInitial();

        if (!enabled) {
            enabled = true;
        }
    }

    void Start() {
        InitializeMe();
    }

    /// <summary>
    /// Every enable scrolls back to the first item. When this runs before InitializeMe, gridRef is
    /// still unset, so only the holder's x is zeroed and SnapMe returns early.
    /// </summary>
    void OnEnable() {
        scaleRoutineRunning = false;

        SnapToInitial();
    }

    void Update() {
        if (objectsLoaded) {
            for (int i = 0; i < objectsInScroller.Count; i++) {
                if (objectsInScroller[i] != null) {
                    RectTransform currObj = objectsInScroller[i].GetComponent<RectTransform>();
                    // World-space x only: a positive value means the item lies to the left of this
                    // rect's centre.
                    distanceRepostion[i] = localRect.position.x - currObj.position.x;
                    distance[i] = Mathf.Abs(distanceRepostion[i]);
                }
            }

            float minDistanece = Mathf.Min(distance);

            // On a tie the loop keeps overwriting, so the highest matching index wins; for
            // example, distances 30, 10, 10 select index 2.
            for (int i = 0; i < objectsInScroller.Count; i++) {
                if (minDistanece == distance[i]) {
                    minObjectsDistance = i;
                }
            }

            currentSelectedIndex = minObjectsDistance;
            if (lastIndex != currentSelectedIndex) {
                CallOnIndexChanged(currentSelectedIndex);
                lastIndex = currentSelectedIndex;
            }
        }
    }

    private bool PivotInCentar(RectTransform trt) {
        Vector2 v = new Vector2(0.5f, 0.5f);

        return trt.pivot == v;
    }

    /// <summary>
    /// Moves the holder's x toward -position over 0.4 seconds. Each frame lerps from the current x,
    /// not the starting x, so the motion eases out as t = timer/time rises; the last line sets the
    /// exact target in case the loop ended short of it.
    /// </summary>
    IEnumerator LerpToObject(float position) {
        // Zero deceleration cancels the ScrollRect's leftover inertia so it does not fight the
        // lerp; StartDrag restores it.
        scroller.decelerationRate = 0.0f;
        float timer = 0;
        float time = 0.4f;

        while (timer < time) {
            holder.anchoredPosition = new Vector2(
                Mathf.Lerp(holder.anchoredPosition.x, -position, timer / time),
                holder.anchoredPosition.y);
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        holder.anchoredPosition = new Vector2(-position, holder.anchoredPosition.y);
    }

    /// <summary>
    /// Runs when a drag begins. It stops any running or pending snap so the content is not pulled
    /// back under the finger, and it restores the inertia that LerpToObject turned off.
    /// </summary>
    public void StartDrag() {
        dragging = true;

        movedScroller = true;

        if (inst != null) {
            StopCoroutine(inst);
        }

        CancelInvoke("SnapMe");

        scroller.decelerationRate = 0.12f;
    }

    /// <summary>
    /// The half-second delay lets inertia carry the content first. SnapMe then chooses whichever
    /// item Update finds nearest at that moment.
    /// </summary>
    public void EndDrag() {
        dragging = false;

        Invoke("SnapMe", 0.5f);
    }

    /// <summary>
    /// Stops Update's tracking and makes DelayedSnap return early until the items are loaded again.
    /// </summary>
    public void ResetObject() {
        movedScroller = false;
        objectsLoaded = false;
    }

    /// <summary>
    /// Lerps to the item Update currently finds nearest. The offset assumes items of equal width:
    /// with a target width of 200, spacing.x of 20 and index 3, the holder moves to x = -660.
    /// </summary>
    void SnapMe() {
        RefreshActiveObjectsInScroller();
        if (objectsInScroller == null || objectsInScroller.Count <= 0 || gridRef == null) {
            return;
        }

        if (inst != null) {
            StopCoroutine(inst);
        }

        // The nearest index was found in the list before the rebuild, which may now be shorter.
        minObjectsDistance = Math.Min(minObjectsDistance, objectsInScroller.Count - 1);

        var minRect = objectsInScroller[minObjectsDistance].GetComponent<RectTransform>();

        inst = LerpToObject(minObjectsDistance * (minRect.rect.width + gridRef.spacing.x));

        ScaleOthers();

        // A coroutine cannot start on an inactive object, so the lerp is skipped; OnEnable snaps
        // to the first item once the object is active again.
        if (gameObject.activeInHierarchy) {
            StartCoroutine(inst);
        }
    }

    /// <summary>
    /// Advances one item and wraps around: with 4 items, index 3 goes to 0.
    /// </summary>
    public void SnapToNextItem() {
        RefreshActiveObjectsInScroller();
        if (objectsInScroller == null || objectsInScroller.Count <= 0 || gridRef == null) {
            return;
        }
        if (inst != null) {
            StopCoroutine(inst);
        }

        if (minObjectsDistance + 1 > objectsInScroller.Count - 1)
            minObjectsDistance = 0;
        else
            minObjectsDistance++;

        var minRect = objectsInScroller[minObjectsDistance].GetComponent<RectTransform>();

        inst = LerpToObject(minObjectsDistance * (minRect.rect.width + gridRef.spacing.x));

        ScaleOthers();

        if (gameObject.activeInHierarchy) {
            StartCoroutine(inst);
        }
    }

    /// <summary>
    /// Steps back one item and wraps around: index 0 goes to the last item, for example 3 of 4.
    /// </summary>
    public void SnapToPreviousItem() {
        RefreshActiveObjectsInScroller();
        if (objectsInScroller == null || objectsInScroller.Count <= 0 || gridRef == null) {
            return;
        }

        if (inst != null) {
            StopCoroutine(inst);
        }

        if (minObjectsDistance - 1 < 0)
            minObjectsDistance = objectsInScroller.Count - 1;
        else
            minObjectsDistance--;

        var minRect = objectsInScroller[minObjectsDistance].GetComponent<RectTransform>();

        inst = LerpToObject(minObjectsDistance * (minRect.rect.width + gridRef.spacing.x));

        ScaleOthers();

        if (gameObject.activeInHierarchy) {
            StartCoroutine(inst);
        }
    }

    /// <summary>
    /// Rebuilds the list from the holder's active children only, so hidden items are neither
    /// counted nor snapped to. It also resizes both distance arrays so Update's indexes stay in
    /// range. Unlike InitializeMe, it reads the holder rather than this object's first child.
    /// </summary>
    void RefreshActiveObjectsInScroller() {
        objectsInScroller = new List<GameObject>();
        for (int i = 0; i < holder.transform.childCount; i++) {
            if (holder.transform.GetChild(i).gameObject.activeSelf) {
                objectsInScroller.Add(holder.transform.GetChild(i).gameObject);
            }
        }

        distance = new float[objectsInScroller.Count];
        distanceRepostion = new float[objectsInScroller.Count];
    }

    /// <summary>
    /// A coroutine started by name can only be stopped by name, so the scaling restarts from the
    /// current scales rather than running as two copies.
    /// </summary>
    void ScaleOthers() {
        if (useObjectScaling) {
            StopCoroutine("LerpScale");
            StartCoroutine("LerpScale");
        }
    }

    /// <summary>
    /// Snaps to a position in the active-item list, which can differ from child order when some
    /// children are hidden.
    /// </summary>
    public void SnapToIndex(int index) {
        RefreshActiveObjectsInScroller();

        if (objectsInScroller == null || objectsInScroller.Count <= 0 || gridRef == null) {
            return;
        }

        if (inst != null) {
            StopCoroutine(inst);
        }

        // The running snap has already been stopped at this point, so an out-of-range index leaves
        // the holder where it was.
        if (index > objectsInScroller.Count - 1 || index < 0) {
            Debug.LogError("CANNOT SNAP, INDEX IS OUT OF RANGE");
            return;
        }

        minObjectsDistance = index;

        var minRect = objectsInScroller[minObjectsDistance].GetComponent<RectTransform>();

        inst = LerpToObject(minObjectsDistance * (minRect.rect.width + gridRef.spacing.x));
        
        ScaleOthers();

        if (gameObject.activeInHierarchy) {
            StartCoroutine(inst);
        }

    }

    /// <summary>
    /// Jumps the holder to x = 0 and then snaps to index 0, whose offset is also 0, so the first
    /// item ends up centred.
    /// </summary>
    private void SnapToInitial() {
        holder.anchoredPosition = new Vector2(0,
                                              holder.anchoredPosition.
                                                  y);

        minObjectsDistance = 0;

        SnapMe();
    }

    /// <summary>
    /// Starts the jump only while the object is active, because a coroutine cannot start otherwise.
    /// </summary>
    public void SnapFromRandomWeapon(int index) {
        if(gameObject.activeInHierarchy)
            StartCoroutine(DelayedSnap(index));
    }

    /// <summary>
    /// Jumps straight to an item without lerping. Inertia stays off across two frame ends so the
    /// ScrollRect's velocity cannot drift the content away, and any pending drag snap is cancelled
    /// so it cannot move the content afterwards.
    /// </summary>
    IEnumerator DelayedSnap(int index) {

        scroller.inertia = false;

        yield return new WaitForEndOfFrame();

        CancelInvoke("SnapMe");

        // When the items are not loaded, inertia is restored before leaving so scrolling keeps
        // working.
        if (!objectsLoaded) {
            scroller.inertia = true;
            yield break;
        }

        if (inst != null) {
            StopCoroutine(inst);
        }

        // Centres the item by offsetting the holder by the negated anchored x of that item; for
        // example, an item at x 440 puts the holder at -440.
        holder.anchoredPosition = new Vector2(-objectsInScroller[index].GetComponent<RectTransform>().anchoredPosition.x, holder.anchoredPosition.y);

        yield return new WaitForEndOfFrame();

        scroller.inertia = true;
    }

    /// <summary>
    /// Over 0.3 seconds, scales the chosen item toward 1 and every other item toward 0.8, then sets
    /// the exact values. It reads minObjectsDistance on each frame, so a target that changes
    /// partway through is followed.
    /// </summary>
    IEnumerator LerpScale() {
        if (!useObjectScaling)
            yield break;

        float timer = 0;
        float time = 0.3f;

        while (timer < time) {
            for (int i = 0; i < objectsInScroller.Count; i++) {
                if (i == minObjectsDistance)
                    objectsInScroller[i].transform.localScale = Vector3.Lerp(objectsInScroller[i].transform.localScale, Vector3.one, timer / time);
                else
                    objectsInScroller[i].transform.localScale = Vector3.Lerp(objectsInScroller[i].transform.localScale, new Vector3(0.8f, 0.8f, 0.8f), timer / time);
            }

            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        for (int i = 0; i < objectsInScroller.Count; i++) {
            if (i == minObjectsDistance)
                objectsInScroller[i].transform.localScale = Vector3.one;
            else
                objectsInScroller[i].transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }
    }

    /// <summary>
    /// Raises the event only when something has subscribed, because invoking a null delegate
    /// throws.
    /// </summary>
    private void CallOnIndexChanged(int index) {
        if (OnIndexChanged != null)
            OnIndexChanged(index);
    }
}
