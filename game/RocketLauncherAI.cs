/*
 * Enemy turret logic: while the player model is within attackdistance of the enemy model, the
 * enemy faces the object named "Player" and attacks. An attack is skipped while any of the death
 * animations is playing. Otherwise it plays the attack clip at reduced speed and sometimes
 * launches a timed projectile with a sound.
 */
using UnityEngine;

[System.Serializable]
public class RocketLauncherAI : MonoBehaviour
{
    public AnimationClip attackAnim;
    public AnimationClip idleAnim;
    public Transform Player_Model;
    public Transform Enemy_Model;
    public Transform checkHitByEnemy;
    public float attackdistance;
    public Transform flamePos;
    public GameObject sphere;
    [System.NonSerialized]
    static public bool isBloodTexture;
    public AudioClip EnemyGunSound;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (Vector3.Distance(this.Enemy_Model.position, this.Player_Model.position) < this.attackdistance)
        {
            this.transform.LookAt(GameObject.Find("Player").transform.position);
            this.Attack();
        }
    }

    public virtual void Attack()
    {
        if (this.Enemy_Model.animation.IsPlaying("soldierDieBack") ||
            this.Enemy_Model.animation.IsPlaying("soldierDieFront") ||
            this.Enemy_Model.animation.IsPlaying("Daying_on_back"))
        {
            return;
        }

        this.Enemy_Model.animation.Play(this.attackAnim.name);
        this.Enemy_Model.animation[this.attackAnim.name].speed = 0.3F;

        // Fires only on frames whose count divides evenly by 150. At 60 frames per second, this is
        // about once every 2.5 seconds while in range.
        if (Time.frameCount % 150 == 0)
        {
            GameObject projectile = (GameObject)Instantiate(this.sphere, this.flamePos.transform.position, Quaternion.identity);
            Vector3 shootDir = GameObject.Find("Player").transform.position - projectile.transform.position;
            projectile.transform.LookAt(GameObject.Find("Player").transform.position);

            // shootDir is not normalized, so the push grows with distance. A player 10 units away
            // gets a force of magnitude 2500.
            projectile.rigidbody.AddForce(shootDir * 250);

            Destroy(projectile, 3.0F);

            this.audio.PlayOneShot(EnemyGunSound);
        }
    }

    public virtual void EnemyGunSoundFunction()
    {
        this.audio.PlayOneShot(EnemyGunSound, 1);
    }
}
