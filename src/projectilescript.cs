/*
 * A projectile that flies level toward the spot where the player stood when it spawned. It is
 * destroyed after timealive seconds or at its first collision, where it leaves an explosion facing
 * that same spot.
 */
using UnityEngine;

public class projectilescript : MonoBehaviour
{
    public float speed;
    public float timealive;
    private GameObject player;

    private Rigidbody rb;

    public GameObject explosion;
    public Transform explosionpos;
    private Vector3 targetPosition;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        rb = GetComponent<Rigidbody>();
        // The target uses the projectile's own height so it flies flat. The point is kept for
        // aiming the explosion.
        targetPosition = new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z);
        transform.LookAt(targetPosition);
        Destroy(gameObject, timealive);
        
        
    }

    // Update is called once per frame
    void Update()
    {
        // Velocity is reset every frame, so collisions or physics forces never change the path for
        // long.
        rb.velocity = transform.forward * speed;
    }

    private void OnCollisionEnter(Collision col)
    {
        // A zero-delay Destroy takes effect at the end of the frame, so the explosion below is
        // still spawned.
        Destroy(gameObject, 0);
        if(explosion != null && explosionpos != null)
        { 
            GameObject spawnedexplosion;
            spawnedexplosion = Instantiate(explosion, explosionpos.position, Quaternion.identity);
            spawnedexplosion.transform.LookAt(targetPosition);
        }
    }
}
