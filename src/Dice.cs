/*
 * Drives a physical die that spins in place until thrown, falls under gravity once thrown, and
 * reports a face when asked. Awake adds the Rigidbody, parks the die at defaultTransform and
 * starts a coroutine that keeps re-randomising the spin. Interact or InteractAI turns gravity on
 * and moves the game to diceSpining. StartChecking then arms Update, which moves the game to
 * chooseCharacter once the die has almost stopped. CheckResult reads the top face unless
 * diceReturnState forces a value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Dice : MonoBehaviour
{
    /// <summary>
    /// Chooses what CheckResult reports: the rolled face (none), always 6 (allSix) or
    /// predinedNumber (valuePredefined).
    /// </summary>
    public DiceReturnState diceReturnState;
    public int predinedNumber;
    public bool allSix;
    private Rigidbody rigidbody;
    /// <summary>
    /// While true, Update turns the die every frame.
    /// </summary>
    private bool rotate;
    /// <summary>
    /// Set shortly after a throw; while true, Update watches for the die coming to rest.
    /// </summary>
    private bool checking;
    public float speed = 1f;


    /// <summary>
    /// Components of the rotation axis, re-randomised into 0.2–1 by ChangeRotation.
    /// </summary>
    private float xRot = 1f;
    private float yRot = 1f;
    private float zRot = 1f;

    private float distance;

    public Transform defaultTransform;

    private DiceState diceState;

    private Coroutine _coroutine;
    public enum DiceReturnState
    {
        none,
        allSix,
        valuePredefined,
    }

    void Awake()
    {
        distance = Vector3.Distance(transform.Find("1").position, transform.Find("6").position);
        rigidbody = gameObject.AddComponent<Rigidbody>();

        rigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;
        RestartDice();

        if (_coroutine == null)
        {
            _coroutine = StartCoroutine(ChangeRotation());
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (checking)
        {
            // A speed under 0.01 counts as landed; checking is cleared first, so the state change
            // fires once per throw.
            if (rigidbody.velocity.magnitude < 0.01f)
            {
                checking = false;
                GameController.instance.ChangeState(MyState.chooseCharacter);
            }
        }
        // Turns speed degrees per frame, so the spin rate follows the frame rate.
        if(rotate)
        transform.Rotate(new Vector3(xRot, yRot, zRot), speed);
    }

    public void Interact()
    {
        rotate = true;

        if (rigidbody == null)
        {
            rigidbody = GetComponent<Rigidbody>();

            if (rigidbody == null)
            {
                rigidbody = gameObject.AddComponent<Rigidbody>();
            }

            rigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;

            rigidbody.useGravity = false;
        }

        rigidbody.useGravity = true;

        StartCoroutine(StartChecking());

        GameController.instance.ChangeState(MyState.diceSpining);
    }

    public void InteractAI()
    {
        rotate = true;

        if (rigidbody == null)
        {
            rigidbody = GetComponent<Rigidbody>();

            if (rigidbody == null)
            {
                rigidbody = gameObject.AddComponent<Rigidbody>();
            }

            rigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;

            rigidbody.useGravity = false;
        }

        // Same as Interact, except that gravity and the state change wait one second, so an AI
        // throw keeps spinning in place first.
        StartCoroutine(InteractDelay());
        
    }

    IEnumerator InteractDelay()
    {
        yield return new WaitForSeconds(1);

        rigidbody.useGravity = true;

        StartCoroutine(StartChecking());

        GameController.instance.ChangeState(MyState.diceSpining);
    }

    IEnumerator StartChecking()
    {
        // The die starts at rest, so arming checking at once would see velocity 0 and end the roll
        // immediately; after 0.03 s of free fall under default gravity it moves at about 0.29,
        // above the 0.01 threshold.
        yield return new WaitForSeconds(0.03f);

        checking = true;
        // Stops the scripted spin so physics alone tumbles the die.
        rotate = false;
    }

    public int CheckResult()
    {
        rotate = false;
        checking = false;
        rigidbody.velocity = Vector3.zero;
        rigidbody.useGravity = false;

        string result = "0";
        float ypos = -100;

        // Picks the child highest above the die's centre; children are named by face number, so
        // the face pointing up gives the result. If no child is above the centre, result stays
        // "0", and a non-numeric child name makes int.Parse throw.
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).transform.position.y > transform.position.y)
            {
                if (transform.GetChild(i).transform.position.y > ypos)
                {
                    ypos = transform.GetChild(i).transform.position.y;
                    result = transform.GetChild(i).name;
                }
            }
        }

        // The overrides apply after the scan, so the physical face is ignored for allSix and
        // valuePredefined.
        switch (diceReturnState)
        {
            case DiceReturnState.none:
                return int.Parse(result);

            case DiceReturnState.allSix:
                return 6;

            case DiceReturnState.valuePredefined:
                return predinedNumber;

            default:
                return int.Parse(result);
        }
    }



    public void RestartDice()
    {
        transform.position = defaultTransform.position;

        speed = UnityEngine.Random.Range(15f, 25f);

        rotate = true;

        rigidbody.useGravity = false;
    }

    /// <summary>
    /// Loops for the object's lifetime: every 2–3.5 s it picks a new speed of 15–25 and a new axis.
    /// </summary>
    IEnumerator ChangeRotation()
    {
        while (true)
        {
            speed = UnityEngine.Random.Range(15f, 25f);
            
            xRot = UnityEngine.Random.Range(0.2f, 1f);
            yRot = UnityEngine.Random.Range(0.2f, 1f);
            zRot = UnityEngine.Random.Range(0.2f, 1f);
            yield return new WaitForSeconds(UnityEngine.Random.Range(2f, 3.5f));
        }
    }
}
