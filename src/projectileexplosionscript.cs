using UnityEngine;

public class projectileexplosionscript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void finished()
    {
        Destroy(gameObject, 0);
    }
}
