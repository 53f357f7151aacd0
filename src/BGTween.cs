/*
 * Drives one tween at a time on its own GameObject. The tween can move a transform channel, change
 * the color of a UI Text, Image or RawImage, type out text, count a number, or swap a sprite.
 * Inspector fields choose the mode (tweens), the value kind (type) and the channel
 * (transformEdit). GetActiveCoroutine turns the mode into a fresh runtime iterator plus a matching
 * editor iterator, and Play stops and restarts the runtime one. Each run that starts sets
 * isRunning, waits timeDelay and animates frame by frame. The transform and color modes then apply
 * the end value, the object may deactivate, and CallEventFinished raises onTweenFinished and
 * clears isRunning so the event fires once per run. OnEnable prepares the iterators and the color
 * component and may call Play; OnDisable calls Stop and then ReturnToInitial.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Allow All GameObject with Transform to tween position, rotation, scale using unscaled time 
/// and contain additional script that manipulate Image UI or Text.
/// This script GOOD PRACTICE : to disable/enable the GameObject for Finished/Not Usage
/// 
/// To Use , just add or remove checkbox in Inspector !
/// -Custom Event OnFinished
/// </summary>
public class BGTween : MonoBehaviour
{
	#region PARENT
	public int QueType = 0;
	#endregion

	#region Delegate
	/// <summary>
	/// Parameterless callback type for onTweenFinished, so handlers learn nothing about which mode
	/// or value ended.
	/// </summary>
	public delegate void BGTweenFinished();
	/// <summary>
	/// Invoked only by CallEventFinished and only while isRunning is true. When
	/// hasCustomFinishValue is set, Awake adds a handler that applies the custom finish value. As a
	/// public field, any script can assign or clear it.
	/// </summary>
	public BGTweenFinished onTweenFinished;
	#endregion

	#region Enumeration
	/// <summary>
	/// Selects the value pair the tweens read. Only Classic, PingPong, SetToStartValue,
	/// SetToEndValue, SetToCustomFinishedValue and OnEnable branch on it; SlideInAndOut always uses
	/// the vector3 pair, and the text and sprite modes ignore it.
	/// </summary>
	public enum Type
	{
		Vector3 = 0,
		Vector2 = 1,
		Color = 2,
	}
	
	/// <summary>
	/// Mode switch that GetActiveCoroutine maps to a runtime and editor coroutine pair. Count is a
	/// real mode, a number counter, and not a tally of the members.
	/// </summary>
	public enum Tweens
	{
		Classic = 0,
		PingPong = 1,
		SlideInAndOut = 2,
		SpriteSwap = 3,
		Character = 4,
		Count = 5,
	}
	
	/// <summary>
	/// Picks the transform channel that gets written. Rotation and LocalRotation go through Euler
	/// angles, and Scale always means localScale. AnchoredPosition is handled only by the Vector3
	/// branch of AnimateClassic and by SetToEndValue; every other switch on this enum has no case
	/// for it and leaves the target untouched.
	/// </summary>
	public enum TransformEdit
	{
		Position = 0,
		LocalPosition = 1,
		Rotation = 2,
		LocalRotation=3,
		Scale=4,
		AnchoredPosition = 5,
	}

	/// <summary>
	/// Says which UI component receives colors; GetColorType fills it and every color write in the
	/// class reads it.
	/// </summary>
	private enum ColorType
	{
		Text = 0,
		Image = 1,
		RawImage = 2,
	}
	
	/// <summary>
	/// Read by ReturnToInitial on disable: StartValue applies SetToStartValue and FinishedFalue
	/// applies SetToEndValue.
	/// </summary>
	public enum OnDisableSetToValue
	{
		StartValue = 0,
		FinishedFalue= 1,
	}
	#endregion
	
	#region PUBLIC VARIABLES
	
	#region AVAILABLE CHECK
	/// <summary>
	/// Each coroutine sets this to true when its run starts, and CallEventFinished sets it back to
	/// false; this pairing lets the finish event fire only once per run. Character, Count and
	/// SpriteSwap exit before setting it when their needed component is missing, so those runs
	/// raise no event.
	/// </summary>
	public bool isRunning=false;
	#endregion
	
	#region VALUE
	/// <summary>
	/// Endpoints for Type.Color. AnimateClassic lerps between them, and AnimatePingPong bounces
	/// each channel between them.
	/// </summary>
	public Color colorValueStart = Color.white;
	public Color colorValueEnd = Color.black;
	public float floatValueStart =0f;
	public float floatValueEnd = 1f;
	/// <summary>
	/// Endpoints for Type.Vector3, and for SlideInAndOut, which always writes them to
	/// localPosition. When useObjectReference is set, IsUsingObjectReference overwrites both from
	/// the reference objects.
	/// </summary>
	public Vector3 vector3ValueStart = Vector3.zero;
	public Vector3 vector3ValueEnd = Vector3.zero;
	/// <summary>
	/// Endpoints for Type.Vector2. Writing a Vector2 to a transform property widens it to a Vector3
	/// with z = 0, so a Vector2 tween on position or scale also zeroes that axis.
	/// </summary>
	public Vector2 vector2ValueStart = Vector2.zero;
	public Vector2 vector2ValueEnd = Vector2.zero;
	/// <summary>
	/// mySprite is the resting sprite: SpriteSwap shows it before the delay and after each swap,
	/// and ResetSwapSprite restores it. swapSprite is shown for timeDuration seconds.
	/// </summary>
	public Sprite mySprite = null;
	public Sprite swapSprite = null;
	#endregion
	
	#region CUSTOM SETTING
	/// <summary>
	/// Round trips PingPong makes within timeDuration; it scales the per-axis speed in
	/// AnimatePingPong. Since it is a float, 1.5 ends the bounce at the far end, while 0 gives zero
	/// speed and holds the start value.
	/// </summary>
	public float numberOfPingPongs = 0;
	#endregion
	
	#region USING REFERENCE
	/// <summary>
	/// Reference objects whose transform values replace the vector endpoints each time
	/// IsUsingObjectReference runs with useObjectReference set. Both must be assigned; otherwise it
	/// logs an error and the stored endpoints stay.
	/// </summary>
	public GameObject gameObjectStart = null;
	public GameObject gameObjectEnd = null;
	public bool useObjectReference;
	#endregion
	
	#region SLIDE
	/// <summary>
	/// Seconds per SlideInAndOut phase. Phase one lasts about tick1Duration, because its lerp span
	/// is 2.5 times that and is cut at 40%. Phase two lasts about tick2Duration, because its span
	/// is 5 times that and is cut at 20%. Phase three runs the full tick3Duration.
	/// </summary>
	public float tick1Duration=0f;
	public float tick2Duration=0f;
	public float tick3Duration=0f;
	#endregion
	
	#region CHARACTER
	/// <summary>
	/// Characters that Character mode appends one at a time, waiting timeDuration after each.
	/// </summary>
	public string textToLerp="";
	#endregion
	
	#region COUNT
	/// <summary>
	/// Count mode steps by exactly 1 from countFrom toward countTo and waits timeDuration per shown
	/// value; with these defaults it shows 100 down to 0, which is 101 values. wholeCountNumbers
	/// only rounds the displayed text with Mathf.RoundToInt; the counter keeps any fraction.
	/// </summary>
	public float countTo = 0;
	public float countFrom = 100;
	public bool wholeCountNumbers = true;
	#endregion
	
	#region GENERAL
	/// <summary>
	/// timeDuration is the tween length for Classic and PingPong, but it is the per-step wait for
	/// Character and Count and the swap length for SpriteSwap. timeDelay is waited once before each
	/// run, and again between swaps when SpriteSwap loops.
	/// </summary>
	public float timeDuration = 0.5f;
	public float timeDelay = 0f;
	#endregion

	#region ADDITIONAL
	/// <summary>
	/// playOnEnable calls Play from OnEnable. turnOffOnFinished deactivates the object when a run
	/// ends or Stop is called, which runs OnDisable. With loop set, the coroutines cycle without
	/// end, so their finish steps are reached only through Stop.
	/// </summary>
	public bool playOnEnable = false;
	public bool turnOffOnFinished = false;
	public bool loop = false;
	/// <summary>
	/// Checked only in Awake: when set, a finish handler applies customX through customA via
	/// SetToCustomFinishedValue. Changing the flag later neither adds nor removes that handler.
	/// </summary>
	public bool hasCustomFinishValue=false;
	/// <summary>
	/// ReturnToInitial applies this from OnDisable after Stop has raised the finish event, so on a
	/// disable it replaces any value a finish handler set.
	/// </summary>
	public OnDisableSetToValue disabledValue = OnDisableSetToValue.StartValue;
	public float customX = 0f;
	public float customY = 0f;
	public float customZ = 0f;
	public float customA = 0f;
	#endregion
	
	#region IMAGE COMPONENT
	/// <summary>
	/// Cached by GetColorType; only the one matching colorType is written.
	/// </summary>
	private Image imageComponent;
	private RawImage rawImageComponent;
	private Text textComponent;
	#endregion

	#region TYPES
	public Type type = Type.Vector3;
	public Tweens tweens = Tweens.Classic;
	public TransformEdit transformEdit = TransformEdit.Position;
	private ColorType colorType;
	#endregion
	#endregion

	#region PRIVATE VARIABLES
	/// <summary>
	/// The runtime iterator that Play starts and Stop stops. An IEnumerator that has run cannot be
	/// rewound, so GetActiveCoroutine builds a new one before each start.
	/// </summary>
	private IEnumerator activeCoroutine;
	/// <summary>
	/// GetActiveCoroutine builds this alongside activeCoroutine from the matching _Editor method.
	/// Those variants time themselves with Time.realtimeSinceStartup and yield null, so
	/// Time.timeScale does not affect them.
	/// </summary>
	public IEnumerator editorCoroutine;
	#endregion

	#region TEST_METHODS
	/// <summary>
	/// Looks up the three color-capable components and picks the first present in the order Text,
	/// Image, RawImage, so an object with both Text and Image is treated as Text. If none is found
	/// it logs an error and leaves colorType as it was.
	/// </summary>
	public void GetColorType()
	{
		textComponent = gameObject.GetComponent<Text>();
		imageComponent = gameObject.GetComponent<Image>();
		rawImageComponent=gameObject.GetComponent<RawImage>();
		
		if(textComponent!=null)
			colorType=ColorType.Text;
		else if(imageComponent!=null)
			colorType=ColorType.Image;
		else if(rawImageComponent!=null)
			colorType=ColorType.RawImage;
		else
			Debug.LogError("This GameObject does not contain any kind of component that can set Color!");
	}
	#endregion

	#region EDIT_METHODS
	/// <summary>
	/// Copies the current value of the channel named by transformEdit into vector3ValueStart.
	/// AnchoredPosition has no case here, so nothing is captured for it.
	/// </summary>
	public void SetVector3ValueStart()
	{
		switch (transformEdit)
		{
		case TransformEdit.Position:
			vector3ValueStart=transform.position;
			break;
		case TransformEdit.LocalPosition:
			vector3ValueStart=transform.localPosition;
			break;
		case TransformEdit.Rotation:
			vector3ValueStart=transform.eulerAngles;
			break;
		case TransformEdit.LocalRotation:
			vector3ValueStart=transform.localEulerAngles;
			break;
		case TransformEdit.Scale:
			vector3ValueStart=transform.localScale;
			break;
		}
	}
	
	/// <summary>
	/// Writes vector3ValueStart to the chosen channel. Unlike SetToStartValue, it does not refresh
	/// the value from reference objects first.
	/// </summary>
	public void MoveToVector3ValueStart()
	{
		switch (transformEdit)
		{
		case TransformEdit.Position:
			transform.position=vector3ValueStart;
			break;
		case TransformEdit.LocalPosition:
			transform.localPosition=vector3ValueStart;
			break;
		case TransformEdit.Rotation:
			transform.eulerAngles=vector3ValueStart;
			break;
		case TransformEdit.LocalRotation:
			transform.localEulerAngles=vector3ValueStart;
			break;
		case TransformEdit.Scale:
			transform.localScale=vector3ValueStart;
			break;
		}
	}
	
	/// <summary>
	/// Same capture as SetVector3ValueStart, stored as the end value.
	/// </summary>
	public void SetVector3ValueEnd()
	{
		switch (transformEdit)
		{
		case TransformEdit.Position:
			vector3ValueEnd=transform.position;
			break;
		case TransformEdit.LocalPosition:
			vector3ValueEnd=transform.localPosition;
			break;
		case TransformEdit.Rotation:
			vector3ValueEnd=transform.eulerAngles;
			break;
		case TransformEdit.LocalRotation:
			vector3ValueEnd=transform.localEulerAngles;
			break;
		case TransformEdit.Scale:
			vector3ValueEnd=transform.localScale;
			break;
		}
	}
	
	public void MoveToVector3ValueEnd()
	{
		switch (transformEdit)
		{
		case TransformEdit.Position:
			transform.position=vector3ValueEnd;
			break;
		case TransformEdit.LocalPosition:
			transform.localPosition=vector3ValueEnd;
			break;
		case TransformEdit.Rotation:
			transform.eulerAngles=vector3ValueEnd;
			break;
		case TransformEdit.LocalRotation:
			transform.localEulerAngles=vector3ValueEnd;
			break;
		case TransformEdit.Scale:
			transform.localScale=vector3ValueEnd;
			break;
		}
	}

	/// <summary>
	/// Assigning a Vector3 transform value to a Vector2 drops z, so only x and y are captured.
	/// </summary>
	public void SetVector2ValueStart()
	{
		switch (transformEdit)
		{
		case TransformEdit.Position:
			vector2ValueStart=transform.position;
			break;
		case TransformEdit.LocalPosition:
			vector2ValueStart=transform.localPosition;
			break;
		case TransformEdit.Rotation:
			vector2ValueStart=transform.eulerAngles;
			break;
		case TransformEdit.LocalRotation:
			vector2ValueStart=transform.localEulerAngles;
			break;
		case TransformEdit.Scale:
			vector2ValueStart=transform.localScale;
			break;
		}
	}
	
	/// <summary>
	/// The Vector2 is widened with z = 0 before being written, so this also sets the channel's z to
	/// 0.
	/// </summary>
	public void MoveToVector2ValueStart()
	{
		switch (transformEdit)
		{
		case TransformEdit.Position:
			transform.position=vector2ValueStart;
			break;
		case TransformEdit.LocalPosition:
			transform.localPosition=vector2ValueStart;
			break;
		case TransformEdit.Rotation:
			transform.eulerAngles=vector2ValueStart;
			break;
		case TransformEdit.LocalRotation:
			transform.localEulerAngles=vector2ValueStart;
			break;
		case TransformEdit.Scale:
			transform.localScale=vector2ValueStart;
			break;
		}
	}
	
	public void SetVector2ValueEnd()
	{
		switch (transformEdit)
		{
		case TransformEdit.Position:
			vector2ValueEnd=transform.position;
			break;
		case TransformEdit.LocalPosition:
			vector2ValueEnd=transform.localPosition;
			break;
		case TransformEdit.Rotation:
			vector2ValueEnd=transform.eulerAngles;
			break;
		case TransformEdit.LocalRotation:
			vector2ValueEnd=transform.localEulerAngles;
			break;
		case TransformEdit.Scale:
			vector2ValueEnd=transform.localScale;
			break;
		}
	}
	
	public void MoveToVector2ValueEnd()
	{
		switch (transformEdit)
		{
		case TransformEdit.Position:
			transform.position=vector2ValueEnd;
			break;
		case TransformEdit.LocalPosition:
			transform.localPosition=vector2ValueEnd;
			break;
		case TransformEdit.Rotation:
			transform.eulerAngles=vector2ValueEnd;
			break;
		case TransformEdit.LocalRotation:
			transform.localEulerAngles=vector2ValueEnd;
			break;
		case TransformEdit.Scale:
			transform.localScale=vector2ValueEnd;
			break;
		}
	}
	
	/// <summary>
	/// Calls GetColorType first, so it does not depend on OnEnable having cached the component.
	/// </summary>
	public void SetToStartColor()
	{
		GetColorType();
		switch (colorType)
		{
		case ColorType.Text:
			textComponent.color = colorValueStart;
			break;
		case ColorType.Image:
			imageComponent.color = colorValueStart;
			break;
		case ColorType.RawImage:
			rawImageComponent.color = colorValueStart;
			break;
		}
	}
	
	/// <summary>
	/// Same component lookup as SetToStartColor, then applies the end color.
	/// </summary>
	public void SetToEndColor()
	{
		GetColorType();
		switch (colorType)
		{
		case ColorType.Text:
			textComponent.color = colorValueEnd;
			break;
		case ColorType.Image:
			imageComponent.color = colorValueEnd;
			break;
		case ColorType.RawImage:
			rawImageComponent.color = colorValueEnd;
			break;
		}
	}
	
	#endregion

	#region ALGORITHM_METHODS

	#region MONO_METHODS
	/// <summary>
	/// Adds the custom-finish handler once, before OnEnable can start a run, so it is in place for
	/// the first finish event.
	/// </summary>
	void Awake()
	{
		AddCustomEventOnFinished();
	}

	/// <summary>
	/// Rebuilds both iterators so a re-enabled component starts fresh, and caches the color
	/// component before a Color tween writes to it. Play then stops the just-built iterator, which
	/// never ran, and builds and starts another.
	/// </summary>
	void OnEnable()
	{
		GetActiveCoroutine();
		if (type == Type.Color)
		{
			GetColorType();
		}
		
		if (playOnEnable)
			Play();
	}
	
	/// <summary>
	/// Stop comes first, so the finish event and any turn-off happen before ReturnToInitial.
	/// ReturnToInitial then sets the start or end value, overriding what the tween or a finish
	/// handler left.
	/// </summary>
	void OnDisable()
	{
		Stop();
		ReturnToInitial();
	}
	#endregion

	#region TWEE_COROUTINE METHODS

	#region CoroutinesLogic
	private void ReturnToInitial()
	{
		switch (disabledValue)
		{
		case OnDisableSetToValue.StartValue:
			SetToStartValue();
			break;
		case OnDisableSetToValue.FinishedFalue:
			SetToEndValue();
			break;
		}
	}

	/// <summary>
	/// Writes one frame of a linear tween at fraction timer/time; time and timer are passed by ref
	/// but not changed. Callers enter their loops only while timer &lt; time, so time is above zero
	/// here and the fraction stays below 1; the Classic callers apply the exact end value after the
	/// loop. Example: timer 0.25, time 0.5, start (0,0,0), end (10,0,0) gives x = 5.
	/// </summary>
	void AnimateClassic(ref float timer,ref float time)
	{
		switch (type)
		{
		case Type.Vector3:
			// Re-reading the reference objects on every frame makes the tween follow them if they
			// move during the run.
			IsUsingObjectReference(true);
			switch (transformEdit)
			{
			case TransformEdit.Position:
				transform.position = Vector3.Lerp(vector3ValueStart, vector3ValueEnd, timer/time);
				break;
			case TransformEdit.LocalPosition:
				transform.localPosition = Vector3.Lerp(vector3ValueStart, vector3ValueEnd, timer/time);
				break;
			case TransformEdit.Rotation:
				transform.eulerAngles = Vector3.Lerp(vector3ValueStart, vector3ValueEnd, timer/time);
				break;
			case TransformEdit.LocalRotation:
				transform.localEulerAngles = Vector3.Lerp(vector3ValueStart, vector3ValueEnd, timer/time);
				break;
			case TransformEdit.Scale:
				transform.localScale = Vector3.Lerp(vector3ValueStart, vector3ValueEnd, timer/time);
				break;
            // Fetches the RectTransform every frame. The Vector3 lerp result is narrowed to
            // Vector2, so the endpoints' z is ignored. IsUsingObjectReference has no
            // AnchoredPosition case, so the stored endpoints are used here.
            case TransformEdit.AnchoredPosition:
                RectTransform rTransform = this.GetComponent<RectTransform>();
                rTransform.anchoredPosition = Vector3.Lerp(vector3ValueStart, vector3ValueEnd, timer / time);
                break;
            default:
                break;
			}
			break;
		// Each Vector2 result is widened with z = 0 before reaching the transform. This branch has
		// no AnchoredPosition case.
		case Type.Vector2:
			IsUsingObjectReference(false);
			switch (transformEdit)
			{
			case TransformEdit.Position:
				transform.position = Vector2.Lerp(vector2ValueStart, vector2ValueEnd, timer/time);
				break;
			case TransformEdit.LocalPosition:
				transform.localPosition = Vector2.Lerp(vector2ValueStart, vector2ValueEnd, timer/time);
				break;
			case TransformEdit.Rotation:
				transform.eulerAngles = Vector2.Lerp(vector2ValueStart, vector2ValueEnd, timer/time);
				break;
			case TransformEdit.LocalRotation:
				transform.localEulerAngles = Vector2.Lerp(vector2ValueStart, vector2ValueEnd, timer/time);
				break;
			case TransformEdit.Scale:
				transform.localScale = Vector2.Lerp(vector2ValueStart, vector2ValueEnd, timer/time);
				break;
			}
			break;
		// Color mode does no reference-object refresh. It relies on colorType and the component
		// cached by GetColorType, which OnEnable runs for Type.Color.
		case Type.Color:
			switch (colorType)
			{
			case ColorType.Text:
				textComponent.color = Color.Lerp(colorValueStart, colorValueEnd, timer/time);
				break;
			case ColorType.Image:
				imageComponent.color = Color.Lerp(colorValueStart, colorValueEnd, timer/time);
				break;
			case ColorType.RawImage:
				rawImageComponent.color = Color.Lerp(colorValueStart, colorValueEnd, timer/time);
				break;
			}
			break;
		}
	}
	
	/// <summary>
	/// Bounces each component on its own between start and end. Per axis, speed = |end - start| *
	/// numberOfPingPongs / timeDuration * 2, so one leg takes timeDuration / (2 *
	/// numberOfPingPongs). Example: start 0, end 10, 2 ping-pongs in 1 s gives speed 40; at timer
	/// 0.25 Mathf.PingPong(10, 10) is 10, and at 0.5 Mathf.PingPong(20, 10) is back to 0. Speed
	/// uses the timeDuration field, not the time argument.
	/// </summary>
	void AnimatePingPong(ref float timer,ref float time)
	{
		switch (type)
		{
		case Type.Vector3:
			IsUsingObjectReference(true);
			Vector3 speed=Vector3.zero;
			speed.x=(Mathf.Max(vector3ValueEnd.x,vector3ValueStart.x)-Mathf.Min(vector3ValueEnd.x,vector3ValueStart.x))*numberOfPingPongs/timeDuration*2;
			speed.y=(Mathf.Max(vector3ValueEnd.y,vector3ValueStart.y)-Mathf.Min(vector3ValueEnd.y,vector3ValueStart.y))*numberOfPingPongs/timeDuration*2;
			speed.z=(Mathf.Max(vector3ValueEnd.z,vector3ValueStart.z)-Mathf.Min(vector3ValueEnd.z,vector3ValueStart.z))*numberOfPingPongs/timeDuration*2;

			Vector3 tempValues=new Vector3();
			// Mathf.PingPong returns an offset between 0 and the range length. It is subtracted
			// when end is below start and added otherwise, which keeps the value between the two
			// endpoints.
			if(vector3ValueEnd.x<vector3ValueStart.x)
				tempValues.x=vector3ValueStart.x-Mathf.PingPong(timer*speed.x, Mathf.Max(vector3ValueEnd.x,vector3ValueStart.x)-Mathf.Min(vector3ValueEnd.x,vector3ValueStart.x));
			else
				tempValues.x=vector3ValueStart.x+Mathf.PingPong(timer*speed.x, Mathf.Max(vector3ValueEnd.x,vector3ValueStart.x)-Mathf.Min(vector3ValueEnd.x,vector3ValueStart.x));
			if(vector3ValueEnd.y<vector3ValueStart.y)
				tempValues.y=vector3ValueStart.y-Mathf.PingPong(timer*speed.y, Mathf.Max(vector3ValueEnd.y,vector3ValueStart.y)-Mathf.Min(vector3ValueEnd.y,vector3ValueStart.y));
			else
				tempValues.y=vector3ValueStart.y+Mathf.PingPong(timer*speed.y, Mathf.Max(vector3ValueEnd.y,vector3ValueStart.y)-Mathf.Min(vector3ValueEnd.y,vector3ValueStart.y));
			if(vector3ValueEnd.z<vector3ValueStart.z)
				tempValues.z=vector3ValueStart.z-Mathf.PingPong(timer*speed.z, Mathf.Max(vector3ValueEnd.z,vector3ValueStart.z)-Mathf.Min(vector3ValueEnd.z,vector3ValueStart.z));
			else
				tempValues.z=vector3ValueStart.z+Mathf.PingPong(timer*speed.z, Mathf.Max(vector3ValueEnd.z,vector3ValueStart.z)-Mathf.Min(vector3ValueEnd.z,vector3ValueStart.z));

			// Axes with equal endpoints are pinned to the start value, so a zero-length range
			// never feeds the result.
			if(vector3ValueEnd.x==vector3ValueStart.x)
				tempValues.x=vector3ValueStart.x;
			if(vector3ValueEnd.y==vector3ValueStart.y)
				tempValues.y=vector3ValueStart.y;
			if(vector3ValueEnd.z==vector3ValueStart.z)
				tempValues.z=vector3ValueStart.z;
			
			// This switch has no AnchoredPosition case, so that channel is not written in PingPong
			// mode.
			switch (transformEdit)
			{
			case TransformEdit.Position:
				transform.position = tempValues;
				break;
			case TransformEdit.LocalPosition:
				transform.localPosition = tempValues;
				break;
			case TransformEdit.Rotation:
				transform.eulerAngles = tempValues;
				break;
			case TransformEdit.LocalRotation:
				transform.localEulerAngles = tempValues;
				break;
			case TransformEdit.Scale:
				transform.localScale = tempValues;
				break;
			}
			break;
		case Type.Vector2:
			IsUsingObjectReference(false);
			Vector2 speed2=Vector2.zero;
			speed2.x=(Mathf.Max(vector2ValueEnd.x,vector2ValueStart.x)-Mathf.Min(vector2ValueEnd.x,vector2ValueStart.x))*numberOfPingPongs/timeDuration*2;
			speed2.y=(Mathf.Max(vector2ValueEnd.y,vector2ValueStart.y)-Mathf.Min(vector2ValueEnd.y,vector2ValueStart.y))*numberOfPingPongs/timeDuration*2;
			Vector2 tempValues2=new Vector2();
			if(vector2ValueEnd.x<vector2ValueStart.x)
				tempValues2.x=vector2ValueStart.x-Mathf.PingPong(timer*speed2.x, Mathf.Max(vector2ValueEnd.x,vector2ValueStart.x)-Mathf.Min(vector2ValueEnd.x,vector2ValueStart.x));
			else
				tempValues2.x=vector2ValueStart.x+Mathf.PingPong(timer*speed2.x, Mathf.Max(vector2ValueEnd.x,vector2ValueStart.x)-Mathf.Min(vector2ValueEnd.x,vector2ValueStart.x));
			if(vector2ValueEnd.y<vector2ValueStart.y)
				tempValues2.y=vector2ValueStart.y-Mathf.PingPong(timer*speed2.y, Mathf.Max(vector2ValueEnd.y,vector2ValueStart.y)-Mathf.Min(vector2ValueEnd.y,vector2ValueStart.y));
			else
				tempValues2.y=vector2ValueStart.y+Mathf.PingPong(timer*speed2.y, Mathf.Max(vector2ValueEnd.y,vector2ValueStart.y)-Mathf.Min(vector2ValueEnd.y,vector2ValueStart.y));

			if(vector2ValueEnd.x==vector2ValueStart.x)
				tempValues2.x=vector2ValueStart.x;
			if(vector2ValueEnd.y==vector2ValueStart.y)
				tempValues2.y=vector2ValueStart.y;

			switch (transformEdit)
			{
			case TransformEdit.Position:
				transform.position = tempValues2;
				break;
			case TransformEdit.LocalPosition:
				transform.localPosition = tempValues2;
				break;
			case TransformEdit.Rotation:
				transform.eulerAngles = tempValues2;
				break;
			case TransformEdit.LocalRotation:
				transform.localEulerAngles = tempValues2;
				break;
			case TransformEdit.Scale:
				transform.localScale = tempValues2;
				break;
			}
			break;
		case Type.Color:
			// The color channels sit in a Vector4 as r, g, b, a, and Unity's implicit
			// Vector4-to-Color conversion turns them back into a Color on assignment.
			Vector4 speed3=Vector4.zero;
			speed3.x=(Mathf.Max(colorValueEnd.r,colorValueStart.r)-Mathf.Min(colorValueEnd.r,colorValueStart.r))*numberOfPingPongs/timeDuration*2;
			speed3.y=(Mathf.Max(colorValueEnd.g,colorValueStart.g)-Mathf.Min(colorValueEnd.g,colorValueStart.g))*numberOfPingPongs/timeDuration*2;
			speed3.z=(Mathf.Max(colorValueEnd.b,colorValueStart.b)-Mathf.Min(colorValueEnd.b,colorValueStart.b))*numberOfPingPongs/timeDuration*2;
			speed3.w=(Mathf.Max(colorValueEnd.a,colorValueStart.a)-Mathf.Min(colorValueEnd.a,colorValueStart.a))*numberOfPingPongs/timeDuration*2;
			
			Vector4 tempValues3=new Vector4();
			if(colorValueEnd.r<colorValueStart.r)
				tempValues3.x=colorValueStart.r-Mathf.PingPong(timer*speed3.x, Mathf.Max(colorValueEnd.r,colorValueStart.r)-Mathf.Min(colorValueEnd.r,colorValueStart.r));
			else
				tempValues3.x=colorValueStart.r+Mathf.PingPong(timer*speed3.x, Mathf.Max(colorValueEnd.r,colorValueStart.r)-Mathf.Min(colorValueEnd.r,colorValueStart.r));
			if(colorValueEnd.g<colorValueStart.g)
				tempValues3.y=colorValueStart.g-Mathf.PingPong(timer*speed3.y, Mathf.Max(colorValueEnd.g,colorValueStart.g)-Mathf.Min(colorValueEnd.g,colorValueStart.g));
			else
				tempValues3.y=colorValueStart.g+Mathf.PingPong(timer*speed3.y, Mathf.Max(colorValueEnd.g,colorValueStart.g)-Mathf.Min(colorValueEnd.g,colorValueStart.g));
			if(colorValueEnd.b<colorValueStart.b)
				tempValues3.z=colorValueStart.b-Mathf.PingPong(timer*speed3.z, Mathf.Max(colorValueEnd.b,colorValueStart.b)-Mathf.Min(colorValueEnd.b,colorValueStart.b));
			else
				tempValues3.z=colorValueStart.b+Mathf.PingPong(timer*speed3.z, Mathf.Max(colorValueEnd.b,colorValueStart.b)-Mathf.Min(colorValueEnd.b,colorValueStart.b));
			if(colorValueEnd.a<colorValueStart.a)
				tempValues3.w=colorValueStart.a-Mathf.PingPong(timer*speed3.w, Mathf.Max(colorValueEnd.a,colorValueStart.a)-Mathf.Min(colorValueEnd.a,colorValueStart.a));
			else
				tempValues3.w=colorValueStart.a+Mathf.PingPong(timer*speed3.w, Mathf.Max(colorValueEnd.a,colorValueStart.a)-Mathf.Min(colorValueEnd.a,colorValueStart.a));
			
			if(colorValueEnd.r==colorValueStart.r)
				tempValues3.x=colorValueStart.r;
			if(colorValueEnd.g==colorValueStart.g)
				tempValues3.y=colorValueStart.g;
			if(colorValueEnd.b==colorValueStart.b)
				tempValues3.z=colorValueStart.b;
			if(colorValueEnd.a==colorValueStart.a)
				tempValues3.w=colorValueStart.a;
			
			switch (colorType)
			{
			case ColorType.Text:
				textComponent.color = tempValues3;
				break;
			case ColorType.Image:
				imageComponent.color = tempValues3;
				break;
			case ColorType.RawImage:
				rawImageComponent.color = tempValues3;
				break;
			}
			break;
		}
	}
		#endregion

		#region Editor
		/// <summary>
		/// Delay and tween are both timed from Time.realtimeSinceStartup differences, so
		/// Time.timeScale has no effect. timer is updated after AnimateClassic, so the first frame
		/// of each pass draws the start value.
		/// </summary>
		public IEnumerator Classic_Editor()
	{
		isRunning=true;
		
		float refTime = Time.realtimeSinceStartup;
		float time = timeDelay;
		float timer = 0f;
		while (timer < time)
		{
			timer = Time.realtimeSinceStartup - refTime;
			yield return null;
		}
		
		refTime = Time.realtimeSinceStartup;
		time = timeDuration;
		timer = 0f;
		// Without loop, the pass ends once timer reaches time. The steps below then apply the end
		// value, deactivate the object if asked, and raise the finish event.
		if(!loop)
		{
			while (timer < time)
			{
				AnimateClassic(ref timer, ref time);
				
				timer = Time.realtimeSinceStartup - refTime;
				yield return null;
			}
		}
		else
		{
			// Each cycle restarts from the start value and re-reads timeDuration. The outer loop
			// never exits, so nothing after it runs for a looping tween.
			while(true)
			{
				refTime = Time.realtimeSinceStartup;
				time = timeDuration;
				timer = 0f;
				while (timer < time)
				{
					AnimateClassic(ref timer, ref time);
					
					timer = Time.realtimeSinceStartup - refTime;
					yield return null;
				}
				yield return null;
			}
		}
		SetToEndValue();
		
		if (turnOffOnFinished)
		{
			gameObject.SetActive(false);
		}
		
		CallEventFinished();
	}
	
	/// <summary>
	/// Same timing skeleton as Classic_Editor, but each frame is drawn through AnimatePingPong.
	/// </summary>
	public IEnumerator PingPong_Editor()
	{
		isRunning=true;
		
		float refTime = Time.realtimeSinceStartup;
		float time = timeDelay;
		float timer = 0f;
		while (timer < time)
		{
			timer = Time.realtimeSinceStartup - refTime;
			yield return null;
		}
		
		refTime = Time.realtimeSinceStartup;
		time = timeDuration;
		timer = 0f;
		if(!loop)
		{
			while (timer < time)
			{
				AnimatePingPong(ref timer, ref time);
				
				timer = Time.realtimeSinceStartup - refTime;
				yield return null;
			}
		}
		else
		{
			while(true)
			{
				refTime = Time.realtimeSinceStartup;
				time = timeDuration;
				timer = 0f;
				while (timer < time)
				{
					AnimatePingPong(ref timer, ref time);
					
					timer = Time.realtimeSinceStartup - refTime;
					yield return null;
				}
				yield return null;
			}
		}
		SetToEndValue();
		
		if (turnOffOnFinished)
		{
			gameObject.SetActive(false);
		}
		
		CallEventFinished();
	}
	
	/// <summary>
	/// Moves localPosition in three phases using vector3ValueStart and vector3ValueEnd, whatever
	/// type and transformEdit say. Example with start 0, end 100: phase one lerps 0 to 100 and is
	/// cut past 40%, near 40. Phase two lerps from there toward 100 and is cut past 20%, near 52.
	/// Phase three covers the rest over tick3Duration, and then SetToEndValue, which follows type
	/// and transformEdit, is applied.
	/// </summary>
	IEnumerator SlideInAndOut_Editor()
	{
		isRunning=true;
		float refTime = Time.realtimeSinceStartup;
		float time = timeDelay;
		float timer = 0f;
		float tick1=0.4f, tick2=0.2f, tick3=1f;
		Vector3 tempPosition=Vector3.zero;
		while (timer < time)
		{
			timer = Time.realtimeSinceStartup - refTime;
			yield return null;
		}
		// Reference objects are read once here, not per frame, and for the channel transformEdit
		// names.
		IsUsingObjectReference(true);
		
		if(!loop)
		{
			refTime = Time.realtimeSinceStartup;
			time = tick1Duration*2.5f;
			timer = 0f;
			while (timer < time)
			{
				// tick1 is 0.4 of a span 2.5 times tick1Duration, so the break comes after roughly
				// tick1Duration seconds. For example, tick1Duration 0.2 gives a 0.5 s span that is
				// cut near 0.2 s.
				if(timer/time>tick1)
				{
					tempPosition=transform.localPosition;
					break;
				}
				transform.localPosition = Vector3.Lerp(vector3ValueStart, vector3ValueEnd, timer/time);
				
				timer = Time.realtimeSinceStartup - refTime;
				yield return null;
			}
			
			refTime = Time.realtimeSinceStartup;
			// Captured once per phase, so this phase lerps from a fixed point rather than from the
			// moving position.
			tempPosition=transform.localPosition;
			time = tick2Duration*5f;
			timer = 0f;
			while (timer < time)
			{
				if(timer/time>tick2)
				{
					tempPosition=transform.localPosition;
					break;
				}
				transform.localPosition = Vector3.Lerp(tempPosition, vector3ValueEnd, timer/time);
				
				timer = Time.realtimeSinceStartup - refTime;
				yield return null;
			}
			
			refTime = Time.realtimeSinceStartup;
			tempPosition=transform.localPosition;
			time = tick3Duration;
			timer = 0f;
			while (timer < time)
			{
				// tick3 is 1, and timer/time stays below 1 while this loop runs, so this break
				// never fires and the phase lasts the full tick3Duration.
				if(timer/time>tick3)
				{
					tempPosition=transform.localPosition;
					break;
				}
				transform.localPosition = Vector3.Lerp(tempPosition, vector3ValueEnd, timer/time);
				
				timer = Time.realtimeSinceStartup - refTime;
				yield return null;
			}
		}
		else
		{
			// Each cycle restarts from vector3ValueStart and repeats the three phases; nothing
			// after the outer loop runs.
			while(true)
			{
				refTime = Time.realtimeSinceStartup;
				time = tick1Duration*2.5f;
				timer = 0f;
				while (timer < time)
				{
					if(timer/time>tick1)
					{
						tempPosition=transform.localPosition;
						break;
					}
					transform.localPosition = Vector3.Lerp(vector3ValueStart, vector3ValueEnd, timer/time);
					
					timer = Time.realtimeSinceStartup - refTime;
					yield return null;
				}
				
				refTime = Time.realtimeSinceStartup;
				tempPosition=transform.localPosition;
				time = tick2Duration*5f;
				timer = 0f;
				while (timer < time)
				{
					if(timer/time>tick2)
					{
						tempPosition=transform.localPosition;
						break;
					}
					transform.localPosition = Vector3.Lerp(tempPosition, vector3ValueEnd, timer/time);
					
					timer = Time.realtimeSinceStartup - refTime;
					yield return null;
				}
				
				refTime = Time.realtimeSinceStartup;
				tempPosition=transform.localPosition;
				time = tick3Duration;
				timer = 0f;
				while (timer < time)
				{
					if(timer/time>tick3)
					{
						tempPosition=transform.localPosition;
						break;
					}
					transform.localPosition = Vector3.Lerp(tempPosition, vector3ValueEnd, timer/time);
					
					timer = Time.realtimeSinceStartup - refTime;
					yield return null;
				}
			}
		}

		SetToEndValue();
		
		if (turnOffOnFinished)
		{
			gameObject.SetActive(false);
		}
		
		CallEventFinished();
	}
	
	/// <summary>
	/// Needs a Text on the same object; without one it ends before isRunning is set, so no finish
	/// event is raised. Example: textToLerp abc with timeDuration 0.1 shows a, ab, abc, each held
	/// about 0.1 s, so the run lasts about 0.3 s plus the delay.
	/// </summary>
	IEnumerator Character_Editor()
	{
		if(gameObject.GetComponent<Text>()==null)
			yield break;
		
		Text txt=gameObject.GetComponent<Text>();
		
		isRunning=true;
		float refTime = Time.realtimeSinceStartup;
		float time = timeDelay;
		float timer = 0f;
		while (timer < time)
		{
			timer = Time.realtimeSinceStartup - refTime;
			yield return null;
		}
		
		if(!loop)
		{
			// Clearing first means the text already in the component is replaced, not appended to.
			txt.text=string.Empty;
			for(int i=0;i<textToLerp.Length;i++)
			{
				txt.text+=textToLerp[i];
				
				// The per-character wait uses real time, like the delay above.
				float refDelayTime = Time.realtimeSinceStartup;
				float timeDelayx = timeDuration;
				float timerx = 0f;
				while (timerx < timeDelayx)
				{
					timerx = Time.realtimeSinceStartup - refDelayTime;
					yield return null;
				}
			}
		}
		else
		{
			while(true)
			{
				txt.text=string.Empty;
				for(int i=0;i<textToLerp.Length;i++)
				{
					txt.text+=textToLerp[i];
					
					float refDelayTime = Time.realtimeSinceStartup;
					float timeDelayx = timeDuration;
					float timerx = 0f;
					while (timerx < timeDelayx)
					{
						timerx = Time.realtimeSinceStartup - refDelayTime;
						yield return null;
					}
				}
				yield return null;
			}
		}
		
		// Character mode does not call SetToEndValue; the full string is already shown when the
		// for loop ends.
		if (turnOffOnFinished)
		{
			gameObject.SetActive(false);
		}
		
		CallEventFinished();
	}
	
	/// <summary>
	/// Shows counter, waits timeDuration, then tests the shown value against countTo before
	/// stepping by 1, so countTo itself is shown when a step lands on it. Example with
	/// wholeCountNumbers off: countFrom 3, countTo 5 shows 3, 4, 5, while countFrom 0.5, countTo 2
	/// shows 0.5, 1.5, 2.5, because the count stops only after showing a value at or past countTo.
	/// Equal values take the counting-up branch and show one number.
	/// </summary>
	IEnumerator Count_Editor()
	{
		if(gameObject.GetComponent<Text>()==null)
			yield break;
		
		Text txt=gameObject.GetComponent<Text>();
		isRunning=true;
		
		float refTime = Time.realtimeSinceStartup;
		float time = timeDelay;
		float timer = 0f;
		bool shouldCount=true;
		while (timer < time)
		{
			timer = Time.realtimeSinceStartup - refTime;
			yield return null;
		}
		
		float counter=countFrom;
		if(!loop)
		{
			txt.text=string.Empty;
			
			while(shouldCount)
			{
				if(wholeCountNumbers)
					txt.text=Mathf.RoundToInt(counter).ToString();
				else
					txt.text=(counter).ToString();
				
				float refDelayTime = Time.realtimeSinceStartup;
				float timeDelayx = timeDuration;
				float timerx = 0f;
				while (timerx < timeDelayx)
				{
					timerx = Time.realtimeSinceStartup - refDelayTime;
					yield return null;
				}
				// counter still steps after the stop test, so it ends one step past the last value
				// shown.
				if(countFrom>countTo)
				{
					if(counter<=countTo)
						shouldCount=false;
					counter--;
				}
				else
				{
					if(counter>=countTo)
						shouldCount=false;
					counter++;
				}
			}
		}
		else
		{
			// Each cycle resets counter and shouldCount, then counts again from countFrom.
			while(true)
			{
				txt.text=string.Empty;
				shouldCount = true;
				counter = countFrom;
				while(shouldCount)
				{
					if(wholeCountNumbers)
						txt.text=Mathf.RoundToInt(counter).ToString();
					else
						txt.text=(counter).ToString();
					
					float refDelayTime = Time.realtimeSinceStartup;
					float timeDelayx = timeDuration;
					float timerx = 0f;
					while (timerx < timeDelayx)
					{
						timerx = Time.realtimeSinceStartup - refDelayTime;
						yield return null;
					}
					if(countFrom>countTo)
					{
						if(counter<=countTo)
							shouldCount=false;
						counter--;
					}
					else
					{
						if(counter>=countTo)
							shouldCount=false;
						counter++;
					}
				}
				yield return null;
			}
		}
		if (turnOffOnFinished)
		{
			gameObject.SetActive(false);
		}
		
		CallEventFinished();
	}
	
	/// <summary>
	/// Requires an Image. It shows mySprite through the delay, then swapSprite for timeDuration,
	/// then mySprite again.
	/// </summary>
	IEnumerator SpriteSwap_Editor()
	{
		if(gameObject.GetComponent<Image>()==null)
			yield break;
		Image img=gameObject.GetComponent<Image>();
		
		isRunning=true;
		
		float refTime = Time.realtimeSinceStartup;
		float time = timeDelay;
		float timer = 0f;
		img.sprite=mySprite;
		while (timer < time)
		{
			timer = Time.realtimeSinceStartup - refTime;
			yield return null;
		}
		
		if(!loop)
		{
			img.sprite=swapSprite;
			float refDelayTime = Time.realtimeSinceStartup;
			float timeDelayx = timeDuration;
			float timerx = 0f;
			while (timerx < timeDelayx)
			{
				timerx = Time.realtimeSinceStartup - refDelayTime;
				yield return null;
			}
			img.sprite=mySprite;
			yield return null;
		}
		else
		{
			// timeDelayx is read once before looping, so a changed timeDuration waits for the next
			// run, while timeDelay is re-read every cycle.
			float refDelayTime = Time.realtimeSinceStartup;
			float timeDelayx = timeDuration;
			float timerx = 0f;
			while(true)
			{
				img.sprite=swapSprite;
				refDelayTime = Time.realtimeSinceStartup;
				timerx = 0f;
				while (timerx < timeDelayx)
				{
					timerx = Time.realtimeSinceStartup - refDelayTime;
					yield return null;
				}
				img.sprite=mySprite;
				yield return null;
				
				time = timeDelay;
				timer = 0f;
				refTime = Time.realtimeSinceStartup;
				while (timer < time)
				{
					timer = Time.realtimeSinceStartup - refTime;
					yield return null;
				}
				yield return null;
			}
		}
		
		// No end value is applied; the Image is left on mySprite.
		if (turnOffOnFinished)
		{
			gameObject.SetActive(false);
		}
		
		CallEventFinished();
	}

		#endregion

		#region Runtime
		/// <summary>
		/// Runtime twin of Classic_Editor. It waits with WaitForSeconds and advances timer by
		/// Time.deltaTime, and both follow Time.timeScale. time is read before the delay, so a
		/// timeDuration changed during the delay is not used in the first pass.
		/// </summary>
		private IEnumerator Classic_Runtime()
	{
		isRunning=true;
		float time = timeDuration;
		float timer = 0f;
		yield return new WaitForSeconds(timeDelay);
		
		if(!loop)
		{
			while (timer < time)
			{
				AnimateClassic(ref timer, ref time);
				
				// timer grows after drawing, so the last drawn fraction is below 1, and
				// SetToEndValue completes the move.
				timer += Time.deltaTime;
				yield return new WaitForEndOfFrame();
			}
		}
		else
		{
			while(true)
			{
				time = timeDuration;
				timer = 0f;
				while (timer < time)
				{
					AnimateClassic(ref timer, ref time);
					
					timer += Time.deltaTime;
					yield return new WaitForEndOfFrame();
				}
				yield return new WaitForEndOfFrame();
			}
		}
		SetToEndValue();
		
		if (turnOffOnFinished)
		{
			gameObject.SetActive(false);
		}
		
		CallEventFinished();
	}
	
	/// <summary>
	/// Same skeleton as Classic_Runtime, but each frame goes through AnimatePingPong; the bounce
	/// speed comes from the timeDuration field while the run length is the copy held in time.
	/// </summary>
	private IEnumerator PingPong_Runtime()
	{
		isRunning=true;
		float time = timeDuration;
		float timer = 0f;
		yield return new WaitForSeconds(timeDelay);
		
		if(!loop)
		{
			while (timer < time)
			{
				AnimatePingPong(ref timer, ref time);
				
				timer += Time.deltaTime;
				yield return new WaitForEndOfFrame();
			}
		}
		else
		{
			while(true)
			{
				time = timeDuration;
				timer = 0f;
				while (timer < time)
				{
					AnimatePingPong(ref timer, ref time);
					
					timer += Time.deltaTime;
					yield return new WaitForEndOfFrame();
				}
				yield return new WaitForEndOfFrame();
			}
		}
		SetToEndValue();
		
		if (turnOffOnFinished)
		{
			gameObject.SetActive(false);
		}
		
		CallEventFinished();
	}
	
	/// <summary>
	/// Runtime form of SlideInAndOut_Editor, with the same three localPosition phases and cut
	/// points, timed by Time.deltaTime after a WaitForSeconds delay. The first value given to time
	/// is overwritten before it is used.
	/// </summary>
	IEnumerator SlideInAndOut_Runtime()
	{
		isRunning=true;
		float time = timeDelay;
		float timer = 0f;
		float tick1=0.4f, tick2=0.2f, tick3=1f;
		Vector3 tempPosition=Vector3.zero;

		yield return new WaitForSeconds(timeDelay);
		IsUsingObjectReference(true);

		if(!loop)
		{
			time = tick1Duration*2.5f;
			timer = 0f;
			while (timer < time)
			{
				if(timer/time>tick1)
				{
					tempPosition=transform.localPosition;
					break;
				}
				transform.localPosition = Vector3.Lerp(vector3ValueStart, vector3ValueEnd, timer/time);
				
				timer += Time.deltaTime;
				yield return new WaitForEndOfFrame();
			}
			
			tempPosition=transform.localPosition;
			time = tick2Duration*5f;
			timer = 0f;
			while (timer < time)
			{
				if(timer/time>tick2)
				{
					tempPosition=transform.localPosition;
					break;
				}
				transform.localPosition = Vector3.Lerp(tempPosition, vector3ValueEnd, timer/time);
				
				timer += Time.deltaTime;
				yield return new WaitForEndOfFrame();
			}
			
			tempPosition=transform.localPosition;
			time = tick3Duration;
			timer = 0f;
			while (timer < time)
			{
				if(timer/time>tick3)
				{
					tempPosition=transform.localPosition;
					break;
				}
				transform.localPosition = Vector3.Lerp(tempPosition, vector3ValueEnd, timer/time);
				
				timer += Time.deltaTime;
				yield return new WaitForEndOfFrame();
			}
		}
		else
		{
			while(true)
			{
				time = tick1Duration*2.5f;
				timer = 0f;
				while (timer < time)
				{
					if(timer/time>tick1)
					{
						tempPosition=transform.localPosition;
						break;
					}
					transform.localPosition = Vector3.Lerp(vector3ValueStart, vector3ValueEnd, timer/time);
					
					timer += Time.deltaTime;
					yield return new WaitForEndOfFrame();
				}
				
				tempPosition=transform.localPosition;
				time = tick2Duration*5f;
				timer = 0f;
				while (timer < time)
				{
					if(timer/time>tick2)
					{
						tempPosition=transform.localPosition;
						break;
					}
					transform.localPosition = Vector3.Lerp(tempPosition, vector3ValueEnd, timer/time);
					
					timer += Time.deltaTime;
					yield return new WaitForEndOfFrame();
				}
				
				tempPosition=transform.localPosition;
				time = tick3Duration;
				timer = 0f;
				while (timer < time)
				{
					if(timer/time>tick3)
					{
						tempPosition=transform.localPosition;
						break;
					}
					transform.localPosition = Vector3.Lerp(tempPosition, vector3ValueEnd, timer/time);
					
					timer += Time.deltaTime;
					yield return new WaitForEndOfFrame();
				}
			}
		}
		
		SetToEndValue();
		if (turnOffOnFinished)
		{
			gameObject.SetActive(false);
		}
		
		CallEventFinished();
	}
	
	/// <summary>
	/// Runtime form of Character_Editor. Each character is held with WaitForSeconds(timeDuration),
	/// so a Time.timeScale of 0 pauses the typing.
	/// </summary>
	IEnumerator Character_Runtime()
	{
		if(gameObject.GetComponent<Text>()==null)
			yield break;
		
		Text txt=gameObject.GetComponent<Text>();

		isRunning=true;

		yield return new WaitForSeconds(timeDelay);

		if(!loop)
		{
			txt.text=string.Empty;
			for(int i=0;i<textToLerp.Length;i++)
			{
				txt.text+=textToLerp[i];
				yield return new WaitForSeconds(timeDuration);
			}
		}
		else
		{
			while(true)
			{
				txt.text=string.Empty;
				for(int i=0;i<textToLerp.Length;i++)
				{
					txt.text+=textToLerp[i];
					yield return new WaitForSeconds(timeDuration);
				}
				yield return new WaitForEndOfFrame();
			}
		}
		
		if (turnOffOnFinished)
		{
			gameObject.SetActive(false);
		}
		
		CallEventFinished();
	}

	/// <summary>
	/// Same counting rule as Count_Editor, with WaitForSeconds between shown values.
	/// </summary>
	IEnumerator Count_Runtime()
	{
		if(gameObject.GetComponent<Text>()==null)
			yield break;
		Text txt=gameObject.GetComponent<Text>();
		
		isRunning=true;
		bool shouldCount=true;

		yield return new WaitForSeconds(timeDelay);
		float counter=countFrom;

		if(!loop)
		{
			txt.text=string.Empty;

			while(shouldCount)
			{
				if(wholeCountNumbers)
					txt.text=Mathf.RoundToInt(counter).ToString();
				else
					txt.text=(counter).ToString();
				yield return new WaitForSeconds(timeDuration);
				
				if(countFrom>countTo)
				{
					if(counter<=countTo)
						shouldCount=false;
					counter--;
				}
				else
				{
					if(counter>=countTo)
						shouldCount=false;
					counter++;
				}
			}
		}
		else
		{
			while(true)
			{
				txt.text=string.Empty;
				shouldCount = true;
				counter = countFrom;
				while(shouldCount)
				{
					if(wholeCountNumbers)
						txt.text=Mathf.RoundToInt(counter).ToString();
					else
						txt.text=(counter).ToString();
					yield return new WaitForSeconds(timeDuration);
					
					if(countFrom>countTo)
					{
						if(counter<=countTo)
							shouldCount=false;
						counter--;
					}
					else
					{
						if(counter>=countTo)
							shouldCount=false;
						counter++;
					}
				}
				yield return new WaitForEndOfFrame();
			}
		}

		if (turnOffOnFinished)
		{
			gameObject.SetActive(false);
		}
		
		CallEventFinished();
	}
	
	/// <summary>
	/// Runtime form of SpriteSwap_Editor; in loop mode both timeDuration and timeDelay are re-read
	/// every cycle.
	/// </summary>
	IEnumerator SpriteSwap_Runtime()
	{
		if(gameObject.GetComponent<Image>()==null)
			yield break;
		Image img=gameObject.GetComponent<Image>();
		
		isRunning=true;

		img.sprite=mySprite;
			
		yield return new WaitForSeconds(timeDelay);
		if(!loop)
		{
			img.sprite=swapSprite;
			yield return new WaitForSeconds(timeDuration);
			img.sprite=mySprite;
			yield return null;
		}
		else
		{
			while(true)
			{
				img.sprite=swapSprite;
				yield return new WaitForSeconds(timeDuration);
				img.sprite=mySprite;
				yield return new WaitForEndOfFrame();
				yield return new WaitForSeconds(timeDelay);
			}
		}
		
		if (turnOffOnFinished)
		{
			gameObject.SetActive(false);
		}
		
		CallEventFinished();
	}
			
		#endregion

		#endregion

	#region GENERAL
	/// <summary>
	/// Stops the current runtime iterator, then builds and starts a new one, so calling Play during
	/// a run restarts it from the delay. The stopped run raises no finish event, and isRunning
	/// simply stays true into the new run. The null check covers the case where no iterator has
	/// been built yet.
	/// </summary>
	public void Play()
	{
		if (activeCoroutine == null)
			GetActiveCoroutine();
		StopCoroutine(activeCoroutine);

		GetActiveCoroutine();
		StartCoroutine(activeCoroutine);
	}

	/// <summary>
	/// Stop raises the finish event when a tween was running, so a disable during a run raises
	/// onTweenFinished too, through OnDisable.
	/// </summary>
	public void Stop()
	{
		if (activeCoroutine != null)
		{
			StopCoroutine(activeCoroutine);
		}
		
		// When called from OnDisable, the object is already becoming inactive and is left to it.
		if (turnOffOnFinished && gameObject.activeInHierarchy)
		{
			gameObject.SetActive(false);
		}
		
		// CallEventFinished ignores this call when no run is active, so a Stop after a run has
		// already finished raises nothing.
		CallEventFinished();
	}
	
	/// <summary>
	/// Calling an iterator method only creates the iterator; its body does not run until
	/// StartCoroutine or MoveNext. So building both variants here has no side effects, and each
	/// call replaces the previous pair.
	/// </summary>
	public void GetActiveCoroutine()
	{
		switch (tweens)
		{
		case Tweens.Classic:
			activeCoroutine = Classic_Runtime();
			editorCoroutine = Classic_Editor();
			break;
		case Tweens.PingPong:
			activeCoroutine = PingPong_Runtime();
			editorCoroutine = PingPong_Editor();
			break;
		case Tweens.SlideInAndOut:
			activeCoroutine = SlideInAndOut_Runtime();
			editorCoroutine = SlideInAndOut_Editor();
			break;
		case Tweens.SpriteSwap:
			activeCoroutine = SpriteSwap_Runtime();
			editorCoroutine = SpriteSwap_Editor();
			break;
		case Tweens.Character:
			activeCoroutine = Character_Runtime();
			editorCoroutine = Character_Editor();
			break;
		case Tweens.Count:
			activeCoroutine = Count_Runtime();
			editorCoroutine = Count_Editor();
			break;
		}
	}

	/// <summary>
	/// Copies the reference objects' values for the channel named by transformEdit into the vector3
	/// endpoints when the flag is true and the vector2 endpoints otherwise. It does nothing when
	/// useObjectReference is off. AnchoredPosition has no case here, and the Vector2 copies drop z.
	/// </summary>
	private void IsUsingObjectReference(bool vector3)
	{
		if(useObjectReference)
		{
			if(gameObjectStart==null || gameObjectEnd==null)
			{
				Debug.LogError("GameObject for reference are not set, but you're trying to use position from GameObject");
				return;
			}

			if(vector3)
			{
				switch (transformEdit)
				{
				case TransformEdit.Position:
					vector3ValueStart = gameObjectStart.transform.position;
					vector3ValueEnd = gameObjectEnd.transform.position;
					break;
				case TransformEdit.LocalPosition:
					vector3ValueStart = gameObjectStart.transform.localPosition;
					vector3ValueEnd = gameObjectEnd.transform.localPosition;
					break;
				case TransformEdit.Rotation:
					vector3ValueStart = gameObjectStart.transform.eulerAngles;
					vector3ValueEnd = gameObjectEnd.transform.eulerAngles;
					break;
				case TransformEdit.LocalRotation:
					vector3ValueStart = gameObjectStart.transform.localEulerAngles;
					vector3ValueEnd = gameObjectEnd.transform.localEulerAngles;
					break;
				case TransformEdit.Scale:
					vector3ValueStart = gameObjectStart.transform.localScale;
					vector3ValueEnd = gameObjectEnd.transform.localScale;
					break;
				}
			}
			else
			{
				switch (transformEdit)
				{
				case TransformEdit.Position:
					vector2ValueStart = gameObjectStart.transform.position;
					vector2ValueEnd = gameObjectEnd.transform.position;
					break;
				case TransformEdit.LocalPosition:
					vector2ValueStart = gameObjectStart.transform.localPosition;
					vector2ValueEnd = gameObjectEnd.transform.localPosition;
					break;
				case TransformEdit.Rotation:
					vector2ValueStart = gameObjectStart.transform.eulerAngles;
					vector2ValueEnd = gameObjectEnd.transform.eulerAngles;
					break;
				case TransformEdit.LocalRotation:
					vector2ValueStart = gameObjectStart.transform.localEulerAngles;
					vector2ValueEnd = gameObjectEnd.transform.localEulerAngles;
					break;
				case TransformEdit.Scale:
					vector2ValueStart = gameObjectStart.transform.localScale;
					vector2ValueEnd = gameObjectEnd.transform.localScale;
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Puts mySprite back on the Image; when the object has no Image, this does nothing.
	/// </summary>
	public void ResetSwapSprite()
	{
		if(this.GetComponent<Image>()==null)
			return;
		Image resetImg=this.GetComponent<Image>();
		resetImg.sprite=mySprite;
	}

	/// <summary>
	/// Removes each delegate in the invocation list one by one, including the custom-finish handler
	/// Awake added. It logs even when nothing was subscribed.
	/// </summary>
	public void ClearAllEventSubscribers()
	{
		if(onTweenFinished!=null)
		{
			System.Delegate[] subscribers=onTweenFinished.GetInvocationList();
			if(subscribers!=null)
			{
				foreach(System.Delegate subs in subscribers)
				{
					onTweenFinished-=subs as BGTweenFinished;
				}
			}
		}
		Debug.Log("All Events Cleared from Tween("+this.gameObject.name+")");
	}
		
	private void CallEventFinished()
	{
		// Raised once a run: turning off on finish raises it through OnDisable first.
		if(!isRunning)
			return;
		isRunning=false;
		// The log line is written only when at least one handler is subscribed.
		if(onTweenFinished!=null)
		{
			onTweenFinished();
			Debug.Log("Tween Finished ("+this.gameObject.name+")");
		}
	}
	
	
	/// <summary>
	/// Refreshes the endpoints from the reference objects before applying them, whereas
	/// SetToEndValue uses the stored end values. There is no AnchoredPosition case here.
	/// </summary>
	public void SetToStartValue()
	{
		switch (type)
		{
		case Type.Vector3:
			IsUsingObjectReference(true);
			switch (transformEdit)
			{
			case TransformEdit.Position:
				transform.position = vector3ValueStart;
				break;
			case TransformEdit.LocalPosition:
				transform.localPosition = vector3ValueStart;
				break;
			case TransformEdit.Rotation:
				transform.eulerAngles = vector3ValueStart;
				break;
			case TransformEdit.LocalRotation:
				transform.localEulerAngles = vector3ValueStart;
				break;
			case TransformEdit.Scale:
				transform.localScale = vector3ValueStart;
				break;
			}
			break;
		case Type.Vector2:
			IsUsingObjectReference(false);
			switch (transformEdit)
			{
			case TransformEdit.Position:
				transform.position = vector2ValueStart;
				break;
			case TransformEdit.LocalPosition:
				transform.localPosition = vector2ValueStart;
				break;
			case TransformEdit.Rotation:
				transform.eulerAngles = vector2ValueStart;
				break;
			case TransformEdit.LocalRotation:
				transform.localEulerAngles = vector2ValueStart;
				break;
			case TransformEdit.Scale:
				transform.localScale = vector2ValueStart;
				break;
			}
			break;
		case Type.Color:
			// Passing false refreshes only the vector2 endpoints; reference objects have no effect
			// on the colors.
			IsUsingObjectReference(false);
			switch (colorType)
			{
			case ColorType.Text:
				textComponent.color = colorValueStart;
				break;
			case ColorType.Image:
				imageComponent.color = colorValueStart;
				break;
			case ColorType.RawImage:
				rawImageComponent.color = colorValueStart;
				break;
			}
			break;
		}
	}
	
	/// <summary>
	/// Applied after Classic, PingPong and SlideInAndOut runs so the target lands exactly on the
	/// end, since their last drawn frame stops short of fraction 1. Among the value setters, only
	/// this one handles AnchoredPosition, narrowing vector3ValueEnd to Vector2.
	/// </summary>
	public void SetToEndValue()
	{
		switch (type)
		{
		case Type.Vector3:
			switch (transformEdit)
			{
			case TransformEdit.Position:
				transform.position = vector3ValueEnd;
				break;
			case TransformEdit.LocalPosition:
				transform.localPosition = vector3ValueEnd;
				break;
			case TransformEdit.Rotation:
				transform.eulerAngles = vector3ValueEnd;
				break;
			case TransformEdit.LocalRotation:
				transform.localEulerAngles = vector3ValueEnd;
				break;
			case TransformEdit.Scale:
				transform.localScale = vector3ValueEnd;
				break;
			case TransformEdit.AnchoredPosition:
				GetComponent<RectTransform>().anchoredPosition = vector3ValueEnd;
				break;
			}
			break;
		case Type.Vector2:
			switch (transformEdit)
			{
			case TransformEdit.Position:
				transform.position = vector2ValueEnd;
				break;
			case TransformEdit.LocalPosition:
				transform.localPosition = vector2ValueEnd;
				break;
			case TransformEdit.Rotation:
				transform.eulerAngles = vector2ValueEnd;
				break;
			case TransformEdit.LocalRotation:
				transform.localEulerAngles = vector2ValueEnd;
				break;
			case TransformEdit.Scale:
				transform.localScale = vector2ValueEnd;
				break;
			}
			break;
		case Type.Color:
			switch (colorType)
			{
			case ColorType.Text:
				textComponent.color = colorValueEnd;
				break;
			case ColorType.Image:
				imageComponent.color = colorValueEnd;
				break;
			case ColorType.RawImage:
				rawImageComponent.color = colorValueEnd;
				break;
			}
			break;
		}
	}

	/// <summary>
	/// Builds the value from the arguments according to type: x, y, z for Vector3; x and y for
	/// Vector2, with z set to 0 when written; r, g, b, a for Color. There is no AnchoredPosition
	/// case. Example: a Color tween given (1, 0, 0, 1) gets opaque red.
	/// </summary>
	public void SetToCustomFinishedValue(float x=0,float y=0,float z=0,float a=0)
	{
		switch (type)
		{
		case Type.Vector3:
			Vector3 tVector3=new Vector3(x,y,z);
			switch (transformEdit)
			{
			case TransformEdit.Position:
				transform.position = tVector3;
				break;
			case TransformEdit.LocalPosition:
				transform.localPosition = tVector3;
				break;
			case TransformEdit.Rotation:
				transform.eulerAngles = tVector3;
				break;
			case TransformEdit.LocalRotation:
				transform.localEulerAngles = tVector3;
				break;
			case TransformEdit.Scale:
				transform.localScale = tVector3;
				break;
			}
			break;
		case Type.Vector2:
			Vector2 tVector2=new Vector2(x,y);
			switch (transformEdit)
			{
			case TransformEdit.Position:
				transform.position = tVector2;
				break;
			case TransformEdit.LocalPosition:
				transform.localPosition = tVector2;
				break;
			case TransformEdit.Rotation:
				transform.eulerAngles = tVector2;
				break;
			case TransformEdit.LocalRotation:
				transform.localEulerAngles = tVector2;
				break;
			case TransformEdit.Scale:
				transform.localScale = tVector2;
				break;
			}
			break;
		case Type.Color:
			Color tColor=new Color(x,y,z,a);
			switch (colorType)
			{
			case ColorType.Text:
				textComponent.color = tColor;
				break;
			case ColorType.Image:
				imageComponent.color = tColor;
				break;
			case ColorType.RawImage:
				rawImageComponent.color = tColor;
				break;
			}
			break;
		}
	}

	/// <summary>
	/// The lambda reads customX through customA when it runs, not when it is added, so values
	/// edited after Awake are the ones used at finish time.
	/// </summary>
	private void AddCustomEventOnFinished()
	{
		if(hasCustomFinishValue)
			onTweenFinished+=()=>{SetToCustomFinishedValue(customX,customY,customZ,customA);};
	}
		#endregion
	#endregion
}
