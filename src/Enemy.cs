/*
 * When an object tagged "Player" enters this enemy's trigger, it plays a scream chosen by the
 * enemy's own tag and a blood splash at the main camera's position, shows "+100", reports the kill
 * to Controller and starts the blood particles. A tenth of a second later DestroyMe removes the
 * enemy, adds 100 to the stored "LevelScore" and increments GameManager's static TargetsFinished.
 * Start must run before any trigger, since it looks up the particle system and score text by
 * object name.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {

    public ParticleSystem EnemyBlood1;
    public ParticleSystem EnemyBlood2;
    GUIText ScorePop;

    void Start() {
        // Overwrites any inspector value with the particle system on the scene object named
        // "BloodParticle", so every enemy plays the same one.
        EnemyBlood1 = GameObject.Find("BloodParticle").GetComponent<ParticleSystem>();
        ScorePop = GameObject.Find("ScorePop").GetComponent<GUIText>();
    }

    void Update() {
        // The z angle runs from 0 to 360 degrees, so any tilt about z outside 0 to 20 sets the
        // enemy upright again.
        if (transform.eulerAngles.z >= 20f)
            transform.localRotation = Quaternion.Euler(0, 0, 0);
    }

    void OnTriggerEnter(Collider ColObj) {
        if (ColObj.gameObject.tag == "Player") {
            // Tags other than these two get no scream but still go through the rest of the kill
            // path.
            switch (gameObject.tag) {
                case "EnemyMale":
                    AudioSource.PlayClipAtPoint(Resources.Load("GuyScream") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
                    break;
                case "EnemyFeMale":
                    AudioSource.PlayClipAtPoint(Resources.Load("GirlScream") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
                    break;
            }

            AudioSource.PlayClipAtPoint(Resources.Load("BLOOD SPLASH") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);

            ScorePop.text = "+100";
            Controller.Instance.EnemyKill();
            // The score and target count change only when DestroyMe runs, 0.1 seconds after the
            // hit.
            Invoke("DestroyMe", 0.1f);

            EnemyBlood1.Play();
        }
    }

    void DestroyMe() {
        Destroy(gameObject);

        PlayerPrefs.SetInt("LevelScore", PlayerPrefs.GetInt("LevelScore") + 100);

        GameManager.TargetsFinished++;
    }


}
