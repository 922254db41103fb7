using UnityEngine;

public class FinishPoint : MonoBehaviour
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
        // The match is on name, so only an object named "Player" counts.
        if (other.transform.name == "Player")
        {
            m_LevelGenerator.FinishLevel();
            // The point destroys itself so a second trigger cannot start another level change
            // during the fade.
            Destroy(gameObject);
        }
    }
}
