/*
 * Moves a soldier along a list of fields with a NavMeshAgent, one waypoint at a time, and claims
 * the last field on arrival. MoveUnit starts a move, and Update advances the waypoint index each
 * time PathComplete reports the agent close and stopped. A coroutine started by name nudges the
 * agent if it stays in place. If the target field belongs to another player's soldier, the two
 * meet through a trigger overlap or an initial distance check; the other soldier then plays its
 * death and is handed to GameController for restart. Path markers come from a GameController pool
 * and are deactivated when hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

[System.Serializable]
public class Soldier : MonoBehaviour {
    /// <summary>
    /// Waypoints in walking order; the last entry is the destination field.
    /// </summary>
    public List<Field> fieldsOnPath = new List<Field>();
    /// <summary>
    /// Markers borrowed for the path display, paired by index with fieldsOnPath.
    /// </summary>
    private List<Spot> poolSpots = new List<Spot>();

    public PlayerDataClass playerData;

    /// <summary>
    /// The other player's soldier on the target field, or null; set by MoveUnit.
    /// </summary>
    private Soldier enemy;

    [HideInInspector]
    public GameObject spotUnder;

    /// <summary>
    /// Index into fieldsOnPath of the waypoint currently being walked to.
    /// </summary>
    private int currentPoint;

    public int playerOwnerIdInList;

    public int posInList;

    /// <summary>
    /// Extra arrival tolerance added to the agent's stopping distance; AttackEnemy sets it to zero,
    /// and arrival restores it from deltaTmpStoping.
    /// </summary>
    public float deltaStoping = 0.6f;

    public Field unitField;

    public PosOnField posOnField;

    public bool cannotMove;
    private CharacterData data;

    private NavMeshAgent agent;
    private Animator anim;
    /// <summary>
    /// inmove covers the whole move, including the final turn; reached marks that the last waypoint
    /// was reached and the turn is under way.
    /// </summary>
    private bool inmove, reached;

    public string audioAttack;
    public string audioDeath;
    public string audioWalk;

    private float deltaTmpStoping;

    void Start() {
        agent = transform.GetComponent<NavMeshAgent>();
        anim = transform.GetComponent<Animator>();

        // Keeps the configured tolerance so it can be restored after an attack sets it to zero.
        deltaTmpStoping = deltaStoping;
    }

    /// <summary>
    /// Replacing the path hides any markers shown for the old one.
    /// </summary>
    public void SetAllFieldsInPath(List<Field> fldsInPath) {
        fieldsOnPath = fldsInPath;

        ShowMyPath(false);
    }

    public void ShowMyPath(bool show) {
        if (show) {
            // Each marker is placed on the field with the same index, so the pool must not return
            // more spots than the path has fields.
            poolSpots = GameController.instance.GetSpotsForList(fieldsOnPath);

            for (int i = 0; i < poolSpots.Count; i++) {
                poolSpots[i].transform.position = fieldsOnPath[i].transform.position;
                poolSpots[i].gameObject.SetActive(true);
                poolSpots[i].Owner = this;
            }
        } else {
            for (int i = 0; i < poolSpots.Count; i++) {
                poolSpots[i].gameObject.SetActive(false);
            }

            // Drops the references so the next show starts from a fresh list.
            poolSpots = new List<Spot>();
        }
    }

    private Vector3 lastPosition;

    void Update() {
        if (inmove) {
            if (!reached) {
                if (PathComplete()) {
                    currentPoint++;

                    // Moves on to the next waypoint, or finishes once the last one is done.
                    if (currentPoint < fieldsOnPath.Count) {
                        agent.SetDestination(fieldsOnPath[currentPoint].transform.position);
                    } else {
                        AudioManager.instance.StopEffect(audioWalk);

                        currentPoint = 0;
                        reached = true;
                        SetAnimation("State", AnimationState.idle);
                        // Takes over the field: its placement becomes this soldier's, and the
                        // field records this soldier as its owner.
                        posOnField = unitField.fieldPlace;
                        unitField.Owner = this;
                        unitField.populated = true;

                        ShowMyPath(false);

                        spotUnder.SetActive(true);

                        // Arrival ends the running stuck check (started by name, so stopped by name).
                        StopCoroutine("ChechIfStuck");

                        // Undoes any zero tolerance left by an attack, so the next move arrives
                        // normally.
                        deltaStoping = deltaTmpStoping;

                        GameController.instance.SoldierReachedDestination();
                    }
                }
            }

            // Turns toward the field's facing at 200 degrees per second, so a 90-degree turn takes
            // 0.45 seconds; the move ends once the rotations match.
            if (reached) {
                    transform.rotation = Quaternion.RotateTowards(transform.rotation, unitField.transform.rotation, 200 * Time.deltaTime);
                
                if (transform.rotation == unitField.transform.rotation) {
                    reached = false;
                    inmove = false;
                }
            }
        }
    }

    /// <summary>
    /// In multiplayer, only the device of the owning player relays the command over the network;
    /// the local move runs in either case.
    /// </summary>
    public void MoveUnit(Field field) {
        if (!Constants.SINGLE && GameController.instance.mePlayer.UserID == playerOwnerIdInList) {
            PhotonNetworkManager.Instance.SoldierCommandMoveUnit(this, field);
        }

        spotUnder.SetActive(false);
        // Frees the old field's owner; the new field's owner is written only on arrival.
        unitField.Owner = null;
        unitField = field;

        // A field held by the same player gives no enemy.
        if (field.Owner != null && field.Owner.playerOwnerIdInList != playerOwnerIdInList) {
            enemy = field.Owner;
        } else {
            enemy = null;
        }

        // With direct moves, the agent heads straight for the final field and skips the waypoints
        // before it; either way, the path must hold at least one field.
        if (Constants.DIRECT_SOLDIER_MOVE)
            currentPoint = fieldsOnPath.Count - 1;
        else
            currentPoint = 0;

        lastPosition = this.transform.position;
        inmove = true;
        // A move that starts while the last arrival's turn to face the field still runs walks on.
        reached = false;

        agent.SetDestination(fieldsOnPath[currentPoint].transform.position);
        SetAnimation("State", AnimationState.walk);

        AudioManager.instance.PlayEffect(audioWalk, true);

        // Started by name so the arrival code can stop it by name.
        StartCoroutine("ChechIfStuck");

        if (enemy != null) {
            var soldierTrigger = transform.Find("SoldierTrigger").GetComponent<SphereCollider>();
            // An enemy already inside the trigger radius is attacked at once, because
            // OnTriggerEnter will not fire for it. This comes after the walk is set up, so the
            // attack's stop, animation and sound are not overridden by it.
            if (Vector3.Distance(soldierTrigger.transform.position, enemy.transform.position) < soldierTrigger.radius) {
                AudioManager.instance.StopEffect(audioWalk);

                AttackEnemy();
            }
        }
    }

    /// <summary>
    /// Walks from the current waypoint without resetting it, relaying the move or starting the
    /// stuck check, and resumes an agent that an earlier Stop halted.
    /// </summary>
    public void MoveUnitFromEditor() {
        lastPosition = this.transform.position;
        inmove = true;

        agent.SetDestination(fieldsOnPath[currentPoint].transform.position);
        SetAnimation("State", AnimationState.walk);
        agent.Resume();
    }

    /// <summary>
    /// Every 2 seconds, compares the position with the one from the previous check. An exact match
    /// counts as stuck, and the agent is resumed and given its waypoint again. The loop ends when
    /// inmove clears.
    /// </summary>
    IEnumerator ChechIfStuck() {
        while (inmove) {
            yield return new WaitForSeconds(2f);

            if (inmove) {
                if (lastPosition == this.transform.position) {
                    Debug.LogError("ChechIfStuck");
                    agent.Resume();
                    agent.SetDestination(fieldsOnPath[currentPoint].transform.position);
                }

                lastPosition = this.transform.position;
            }
        }
    }

    /// <summary>
    /// Reacts only while moving, and only to the trigger of the soldier stored as the enemy for
    /// this move.
    /// </summary>
    void OnTriggerEnter(Collider other) {
        if (inmove && other.transform.tag == "SoldierTrigger") {
            Soldier sold = other.transform.parent.GetComponent<Soldier>();
            if (sold == enemy) {

                AudioManager.instance.StopEffect(audioWalk);

                AttackEnemy();
            }
        }
    }

    /// <summary>
    /// Stops in place for the attack, kills the enemy at once, and after 1.6 seconds walks on to
    /// the target field. A zero tolerance makes PathComplete require the agent to be closer to the
    /// waypoint before the move counts as done.
    /// </summary>
    void AttackEnemy() {
        deltaStoping = 0;

        agent.SetDestination(transform.position);

        Debug.LogError("Pusti animaciju napadanja !!!!");

        SetAnimation("State", AnimationState.attack);

        Invoke("DelayAttack", 1.6f);

        enemy.EnemyDeath();

        AudioManager.instance.PlayEffect(audioAttack, false);
    }

    /// <summary>
    /// Resumes the walk after the attack animation, heading straight to the target field.
    /// </summary>
    void DelayAttack() {
        SetAnimation("State", AnimationState.walk);
        agent.SetDestination(unitField.transform.position);
    }

    void SetAnimation(string arg, AnimationState val) {
        anim.SetInteger(arg, (int) val);
    }

    /// <summary>
    /// Counts a waypoint as reached when the horizontal distance is within stoppingDistance plus
    /// deltaStoping and the agent has no path or has stopped; for example, 0.5 plus 0.6 allows 1.1
    /// units. Distance alone is not enough while the agent is still moving.
    /// </summary>
    protected bool PathComplete() {
        if (GetFlatDistance(fieldsOnPath[currentPoint].transform.position, agent.transform.position) <= agent.stoppingDistance + deltaStoping) {
            if (!agent.hasPath || agent.velocity.sqrMagnitude == 0f) {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Uses the agent's height for the field point, so only horizontal separation counts and
    /// differences in y are ignored.
    /// </summary>
    float GetFlatDistance(Vector3 fieldPos, Vector3 agentPos) {
        Vector3 temp = new Vector3(fieldPos.x, agentPos.y, fieldPos.z);

        return Vector3.Distance(temp, agentPos);
    }

    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so it picks index 0 or 1 of the
    /// two death animations.
    /// </summary>
    public void EnemyDeath() {
        AnimationState[] death = {AnimationState.die, AnimationState.die2};

        agent.Stop();

        SetAnimation("State", death[Random.Range(0, death.Length)]);

        AudioManager.instance.PlayEffect(audioDeath, false);

        // Hands the soldier to GameController once the death animation has had 1.6 seconds.
        Invoke("RestartPlayer", 1.6f);
    }

    public void RestartPlayer() {
        GameController.instance.RestartSoldier(this);
    }

    /// <summary>
    /// Places the soldier on its start field and sets the destination to that spot, so the agent
    /// does not head back to its old target.
    /// </summary>
    public void RestartMeToStart(Field restartField) {
        agent.Stop();
        posOnField = PosOnField.inHome;
        transform.position = restartField.transform.position;
        transform.rotation = restartField.transform.rotation;
        agent.SetDestination(transform.position);
        SetAnimation("State", AnimationState.restart);
    }
}
