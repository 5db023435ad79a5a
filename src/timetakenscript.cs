using UnityEngine;
using UnityEngine.UI;

public class timetakenscript : MonoBehaviour
{
    private Text timetaken;
    // Start is called before the first frame update
    void Start()
    {
        timetaken = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        int totaltime = (int)(GameObject.FindGameObjectWithTag("MainCamera").GetComponent<camerascript>().endtime - GameObject.FindGameObjectWithTag("MainCamera").GetComponent<camerascript>().starttime);
        timetaken.text = "Time taken = " + totaltime / 60 + " mins " + totaltime % 60 + " seconds";
    }
}
