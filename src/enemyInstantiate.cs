/*
 * Runs an enemy rickshaw sequence: after 200 frames it enables the rickshaw's patrol and physics
 * and swaps the animated camera for the smooth one. Trigger contacts drive later steps: a stop
 * point halts the rickshaw, shows the enemy and sets a static flag other scripts can read; an end
 * point destroys this object; a named switch point hands over to the ping-pong camera.
 */
using UnityEngine;

public class enemyInstantiate : MonoBehaviour
{
    public GameObject EnemyRickshaw;
    public GameObject enemy;
    public GameObject SmoothCamera;
    public GameObject Animatedcamera;
    public GameObject PingPongCam;
    public int i;
    public static bool isEnemyins;
    // Start is called before the first frame update
    void Start()
    {
        isEnemyins = false;
        enemy.SetActive(false);
        SmoothCamera.SetActive(false);
        PingPongCam.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        i++;
        // The delay counts frames, not seconds, so it varies with frame rate; equality fires it
        // only once.
        if(i==200)
        {
            EnemyRickshaw.GetComponent<enemyPatrol>().enabled = true;
            EnemyRickshaw.GetComponent<Rigidbody>().isKinematic = false;
            Animatedcamera.SetActive(false);
            SmoothCamera.SetActive(true);
        }
    }
    void OnTriggerEnter(Collider other)
    {
        print("jjj");
        if (other.gameObject.tag == "ristoppoint")
        {
            print("stop");
            EnemyRickshaw.GetComponent<enemyPatrol>().enabled = false;
            EnemyRickshaw.GetComponent<Rigidbody>().isKinematic = true;
            enemy.SetActive(true);
            isEnemyins = true;
        }
        if (other.gameObject.tag == "EndPoint")
        {
            Destroy(this.gameObject);
        }
        if (other.gameObject.name == "CamSwitchpoint")
        {
            SmoothCamera.SetActive(false);
            PingPongCam.SetActive(true);
        }

    }
}
