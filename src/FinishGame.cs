/*
 * Ends the game when the object named Player enters this trigger. It disables the Radiance
 * controller and the player's controller, zeroes the player's velocity, spawns a fade panel under
 * the Canvas and runs a timed chain of fades that ends by loading the Main scene. Start must have
 * found the Radiance, Canvas and Scene3 objects by name before any trigger fires.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FinishGame : MonoBehaviour
{
    private Transform m_ReferenceParent;

    public GameObject m_FadePanelPrefab;
    private GameObject m_FadePanel;

    private GameObject m_Radiance;

    public AudioSource soundGG;
    public AudioSource SoundScene;
    // Start is called before the first frame update
    void Start()
    {
        m_Radiance = GameObject.Find("Radiance");
        m_ReferenceParent = GameObject.Find("Canvas").transform;
        // The Scene3 AudioSource overwrites whatever SoundScene held from the Inspector, so that
        // source is the one stopped at the end.
        SoundScene = GameObject.Find("Scene3").GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.transform.name == "Player")
        {
            m_Radiance.GetComponent<RadianceController>().enabled = false;
            other.GetComponent<Rigidbody>().velocity = Vector3.zero;
            other.GetComponent<PlayerController>().enabled = false;
            // The panel exists only from this point, and StartFinalAnimation relies on it.
            m_FadePanel = Instantiate(m_FadePanelPrefab);
            m_FadePanel.transform.parent = m_ReferenceParent;
            m_FadePanel.transform.localPosition = Vector3.zero;
            m_FadePanel.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            m_FadePanel.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
            StartFinalAnimation();
            // Hides the first child's sprite so the finish marker disappears once reached.
            transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        }
    }

    public void StartFinalAnimation()
    {
        soundGG.Play();
        SoundScene.Stop();
        // Each fade waits for the previous one: panel 3 s, text child 2 s, image child 10 s, then
        // a 5 s Invoke, so Main loads 20 s after the trigger.
        m_FadePanel.GetComponent<Image>().DOFade(1.0f, 3.0f).OnComplete(() => {
            m_FadePanel.transform.GetChild(1).GetComponent<Text>().DOFade(1.0f, 2.0f).OnComplete(() => {
                m_FadePanel.transform.GetChild(0).GetComponent<Image>().DOFade( 1.0f, 10.0f).OnComplete(()=> {
                    Invoke("ReturnToMenu", 5.0f);
                });
            });
        });
    }

    public void ReturnToMenu()
    {
        SceneManager.LoadScene("Main");
    }
}
