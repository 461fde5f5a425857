/*
 * Each frame, this sends the NavMesh agent toward the target and records the distance to it.
 * Beyond 5 units the rigidbody is fully frozen and "run" plays. Within 5 units the constraints are
 * cleared and "idle" plays.
 */
using UnityEngine;

[System.Serializable]
public class NavMeshJava : MonoBehaviour
{
    public Transform target;
    public bool dead;

    private NavMeshAgent agent;

    public GUISkin skin;
    public GUIStyle style;

    public float distance;

    public virtual void Start()
    {
        this.dead = false;
        this.agent = this.GetComponent<NavMeshAgent>();
    }

    public virtual void Update()
    {
        agent.SetDestination(this.target.position);

        this.distance = Vector3.Distance(this.target.position, this.transform.position);

        if (this.distance > 5)
        {
            this.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
            this.animation.Play("run");
        }
        else
        {
            this.rigidbody.constraints = RigidbodyConstraints.None;
            this.animation.Play("idle");
        }
    }
}
