using UnityEngine;

public class monsterheadshadowscript : MonoBehaviour
{
    public Transform monsterhead;
    private GameObject player;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3(monsterhead.position.x, transform.position.y, monsterhead.position.z);

        Vector3 targetPosition = new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z);
        transform.LookAt(targetPosition);
    }
}
