using UnityEngine;

public class RememberItem : MonoBehaviour
{
    private LevelGenerator m_LevelGenerator;

    // Start is called before the first frame update
    void Start()
    {
        m_LevelGenerator = FindObjectOfType<LevelGenerator>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        // This checks the tag, unlike FinishPoint and FinishGame, which check the name.
        if (other.transform.tag == "Player")
        {
            // The player is stopped so it does not keep sliding while the picture shows.
            other.GetComponent<Rigidbody>().velocity = Vector3.zero;
            m_LevelGenerator.ActiveCurrentRemember();
            m_LevelGenerator.OpenDoor();
            // The item destroys itself so the picture and door trigger only once.
            Destroy(gameObject);
        }
    }
}
