using Fungus;
using UnityEngine;


public class Inputer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Needs a Fungus Writer on the same object, since GetComponent returns null otherwise.
        GetComponent<Writer>().Write("Тапните где угодно", true, false, false, null, null);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
