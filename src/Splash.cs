/*
 * Shows a persistent loading screen while a scene loads, with an optional progress slider, text
 * and tip. A single instance survives scene changes: later copies destroy themselves, and the
 * instance stays hidden until StartSplash is called with a scene index. Loading runs either in a
 * coroutine that polls LoadSceneAsync for progress, or through a worker thread that queues the
 * load onto the main thread, where Update runs queued actions. OnSceneLoaded, subscribed by
 * StartSplash, ends the thread's wait, unsubscribes itself, unloads unused assets, hides the
 * screen and starts single or multiplayer play for any scene past index 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Splash : MonoBehaviour {
    private Coroutine coroutine;
    private AsyncOperation async;
    private Slider slProgress;

    private List<string> allTips;
    private Text tip;
    public Text lblProgress;
    public bool hasText = false, hasTip = true, hasSlider = true;

    public bool separateThread;

    private Thread _loading;
    private volatile bool _threadRunning;
    private volatile bool workDone;

    private int levelLoading;

    /// <summary>
    /// Shared between the loading thread and the main thread, so every access takes a lock on it.
    /// </summary>
    public static readonly Queue<Action> ExecuteOnMainThread = new Queue<Action>();

    /// <summary>
    /// The instance that survives scene loads; Awake destroys any later copy.
    /// </summary>
    public static Splash _splashInstance = null;

    void Awake() {
        if (_splashInstance != null && _splashInstance != this) {
            Destroy(gameObject);
            return;
        }

        _splashInstance = this;
        DontDestroyOnLoad(gameObject);

        // Only scene 0 keeps this listener on. StartSplash turns it back on when called there, and
        // both loading paths turn it off again.
        if (Application.loadedLevel > 0) {
            gameObject.GetComponent<AudioListener>().enabled = false;
        }

        slProgress = transform.Find("Slider").GetComponent<Slider>();

        if (hasSlider) {
            // The slider counts in percent, matching the rounded progress that StartAsync writes.
            slProgress.minValue = 1;
            slProgress.maxValue = 100;
            slProgress.value = 0;
        } else {
            slProgress.gameObject.SetActive(false);
        }
        
        if (tip == null) {
            if (transform.Find("Tip") != null)
                tip = transform.Find("Tip").GetComponent<Text>();

            var tipRect =tip.GetComponent<RectTransform>();
            // Sets the tip's anchored position and size delta to zero, so it fills the area its
            // anchors define.
            tipRect.anchoredPosition = Vector2.zero;
            tipRect.sizeDelta = Vector3.zero;
            
            ConstructLoadingTips();
        }

        if (lblProgress == null) {
            lblProgress = transform.Find("lblProgress").GetComponent<Text>();
        }

        if (lblProgress != null) {
            if (hasText) {
                lblProgress.gameObject.SetActive(true);
            } else {
                lblProgress.gameObject.SetActive(false);
            }
        }
        
        // Stays hidden until StartSplash activates it.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Index -1 means there is nothing to load. The sceneLoaded handler removes itself after one
    /// call, so each start adds exactly one subscription.
    /// </summary>
    public void StartSplash(int level) {
        if (level == -1)
            return;

        levelLoading = level;

        gameObject.SetActive(true);
        SceneManager.sceneLoaded += OnSceneLoaded;

        if (Application.loadedLevel == 0) {
            gameObject.GetComponent<AudioListener>().enabled = true;
        }

        if (separateThread) {
            if (hasTip)
                DisplayTip();

            // The thread path lowers the background loading priority, while the coroutine path
            // raises it.
            Application.backgroundLoadingPriority = UnityEngine.ThreadPriority.BelowNormal;
            _loading = new Thread(LoadingThread);
            _loading.Start();
            return;
        }

        // A new start replaces a running load coroutine rather than running two.
        if (coroutine != null)
            StopCoroutine(coroutine);
        
        coroutine = StartCoroutine(StartAsync());
    }

    void StartAsyncFunc() {
        _threadRunning = true;
        workDone = false;

        while (_threadRunning && !workDone) {
        }

        _threadRunning = false;
    }

    public IEnumerator StartAsync() {
        if (hasTip) {
            DisplayTip();
        } else {
            tip.gameObject.SetActive(false);
        }

        if (hasSlider)
            slProgress.value = 0;

        if (hasText)
            lblProgress.text = "Loading...";

        Application.backgroundLoadingPriority = UnityEngine.ThreadPriority.High;

        async = new AsyncOperation();

        // Waits a second before loading starts, so the screen and tip show first.
        yield return  new WaitForSeconds(1);
        if (hasSlider)
            slProgress.value = 0;

        async = SceneManager.LoadSceneAsync(levelLoading);

        if (!hasText && lblProgress != null) {
            lblProgress.gameObject.SetActive(false);
        }

        // LoadSceneAsync reports progress up to 0.9 while loading and reaches 1 only on
        // activation, so the slider jumps to 100 from 0.9; a progress of 0.45 shows 45.
        while (!async.isDone) {
            if (hasSlider) {
                if (async != null) {
                    if (hasText) {
                        lblProgress.text = "Loading..." + Mathf.Round(async.progress * 100) + " %";
                    }
                    slProgress.value = Mathf.Round(async.progress * 100);
                    if (async.progress >= 0.9f) {
                        slProgress.value = 100;
                    }
                }
            } else {
                if (hasText)
                    lblProgress.text = "Loading..." + Mathf.Round(async.progress * 100) + " %";
            }

            yield return null;
        }

        while (!async.isDone) {
            yield return null;
        }

        // Only the new scene's listener should stay on after loading.
        GetComponent<AudioListener>().enabled = false;

        workDone = true;

        StopCoroutine(StartAsync());

        Invoke("StartLevel", 0.5f);

    }

    void Update() {
        // Work handed over by the loading thread runs here, on the main thread.
        lock (ExecuteOnMainThread) {
            // Actions run while the lock is held, so the thread cannot enqueue during them.
            while (ExecuteOnMainThread.Count > 0)
                ExecuteOnMainThread.Dequeue()();
        }
    }

    void LoadingThread() {
        _threadRunning = true;
        workDone = false;

        // Engine objects and the scene loader belong to the main thread: the loading steps go
        // there once, and this thread waits until OnSceneLoaded ends the wait.
        lock (ExecuteOnMainThread) ExecuteOnMainThread.Enqueue(() => {
            if (hasSlider)
                slProgress.value = 0;

            if (hasText)
                lblProgress.text = "Loading...";

            if (hasSlider)
                slProgress.value = 0;

            Application.LoadLevel(levelLoading);

            if (!hasText) {
                if (lblProgress != null)
                    lblProgress.gameObject.SetActive(false);
            } else {
                lblProgress.text = "Loading...";
            }

            GetComponent<AudioListener>().enabled = false;
        });

        // The thread only waits, polling every 10 ms until OnSceneLoaded clears _threadRunning and
        // sets workDone; the Join there then returns shortly after.
        while (_threadRunning && !workDone) {
            Thread.Sleep(10);
        }
    }

    /// <summary>
    /// Fills the fixed tip list that GetRandomTip reads.
    /// </summary>
    private void ConstructLoadingTips() {
        allTips = new List<string>();
        allTips.Add("Remove Ads");
        allTips.Add("Watch ads and earn extra lives");
        allTips.Add("Find Brother Charlie");
        allTips.Add("Use crafting machine to create items");
        allTips.Add("Hit the Clown with wrench.");
        allTips.Add("All windows are secured. Clown will always come if you break windows.");
        allTips.Add("Stay away from the bear. He alarms clown");
        allTips.Add("Raven will help if you feed him");
        allTips.Add("Guides will tell you which items to craft");
        allTips.Add("Find Doll Head");
        allTips.Add("Look for the guide in a hidden basement");
        allTips.Add("Hungry Raven will alarm Clown");
        allTips.Add("Shoot the bear");
        allTips.Add("Craft Gun");
        allTips.Add("Craft Key");
        allTips.Add("Explore every room in the house.");
        allTips.Add("Save Charlie.");
    }

    private void DisplayTip() {
        tip.text = GetRandomTip();
    }

    /// <summary>
    /// With a stored lastTip, shows the next tip in order and saves its index, wrapping past the
    /// end: with 17 tips, a stored 16 becomes 17 and wraps to 0. Without the key the choice is
    /// random and nothing is stored, so it stays random on every call until the key exists.
    /// </summary>
    private string GetRandomTip() {
        if (allTips == null || allTips.Count == 0)
            return string.Empty;

        int random = -1;

        if (PlayerPrefs.HasKey("lastTip")) {
            random = PlayerPrefs.GetInt("lastTip") + 1;
            if (random < 0 || random >= allTips.Count) {
                random = 0;
            }
            PlayerPrefs.SetInt("lastTip", random);
        }

        if (random == -1)
            random = UnityEngine.Random.Range(0, allTips.Count);

        return allTips[random];
    }


    /// <summary>
    /// Both flags end the worker thread's wait before the Join below blocks the main thread on it;
    /// the Join applies only when the thread path started a thread.
    /// </summary>
    void OnSceneLoaded(Scene scene, LoadSceneMode mode) {
        _threadRunning = false;
        workDone = true;

        Constants.LOADED_LEVEL = Application.loadedLevel;

        SceneManager.sceneLoaded -= OnSceneLoaded;

        Resources.UnloadUnusedAssets();

        if (separateThread) {
            _loading.Join();
        }

        async = null;

        transform.gameObject.SetActive(false);

        // Scene 0 does not start play; any later scene starts single or multiplayer play depending
        // on Constants.SINGLE.
        if (Constants.LOADED_LEVEL > 0) {
            if (Constants.SINGLE) {
                GameController.instance.StartSinglePlay();
            } else {
                GameController.instance.StartMultiPlay();
            }
        }
    }
}
