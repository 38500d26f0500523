using UnityEngine;

public class Test_Action_Manager : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares the value. It is only written and logged.
    /// </summary>
    static int progressAction ;
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void progressChange(int value)
    {
        progressAction = value;
        Debug.Log("Action progress is..."+progressAction);
    }
}
