using UnityEngine;

public class OnCollisionHide : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Inactive objects get no further trigger callbacks.
            this.gameObject.SetActive(false);
        }
    }
}
