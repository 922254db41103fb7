/*
 * Runs the main menu. Start wires three buttons: one loads the scene at build index indexGame
 * asynchronously, and the other two both call ToggleCreditPanel. That method flips isCredit, swaps
 * the main and credit panels and starts SetSprite. Opening the credits reveals each team member
 * image in turn, fading it in over its timer; closing them makes every image transparent.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Inspector entry for one credits image: sprite is assigned to image on reveal, and timer is both
/// the fade length and the wait before the next entry.
/// </summary>
[System.Serializable]
public class TeamMember
{
    public float timer;
    public Image image;
    public Sprite sprite;
}

public static class GetAlpha
{
    /// <summary>
    /// White with alpha 0, so a later DOFade to 1 ends on an untinted, opaque image.
    /// </summary>
    public static Color Zero()
    {
        Color aux = Color.white;
        aux.a = 0.0f;
        return aux;
    }
}

/// <summary>
/// Main Controller
/// </summary>
public class MainController : MonoBehaviour
{
    [SerializeField] private Button gameButton;
    [SerializeField] private Button creditButton;
    [SerializeField] private Button BackCreditButton;
    [SerializeField] private int indexGame;

    [Header("Panels")]
    [SerializeField] private GameObject mainPanel;
    [SerializeField] private GameObject creditPanel;
    [SerializeField] private List<TeamMember> team;

    [SerializeField] private bool isCredit;
    // Start is called before the first frame update
    private void Start()
    {
        gameButton.onClick.AddListener(() => 
        { 
            LoadScene(); 
        });
        creditButton.onClick.AddListener(() => 
        {
            ToggleCreditPanel();
        });
        BackCreditButton.onClick.AddListener(() => 
        {
            ToggleCreditPanel();
        });
    }
    /// <summary>
    /// Change Panel
    /// </summary>
    private void ToggleCreditPanel()
    {
        isCredit = !isCredit;
        mainPanel.SetActive(!isCredit);
        creditPanel.SetActive(isCredit);
        // An earlier reveal that is still running stops before the new one starts.
        StopAllCoroutines();
        StartCoroutine(SetSprite(isCredit));
    }

    IEnumerator SetSprite(bool show)
    {
        if (show)
        {
            // Reveals are serial: with timers 1 and 2, the second image starts at 1 s and is fully
            // shown at 3 s.
            for (var i = 0; i < team.Count; i++)
            {
                team[i].image.sprite = team[i].sprite;
                team[i].image.color = GetAlpha.Zero();
                team[i].image.DOFade(1, team[i].timer);
                yield return new WaitForSeconds(team[i].timer);
            }
        }
        else
        {
            // Closing sets each image transparent at once; this branch never yields, so the
            // coroutine ends in the same frame.
            for (var i = 0; i < team.Count; i++)
            {
                team[i].image.color = GetAlpha.Zero();
            }
        }
    }
    /// <summary>
    /// LoadScene
    /// </summary>
    private void LoadScene()
    {
        // indexGame is a build index, not a scene name.
        SceneManager.LoadSceneAsync(indexGame);
    }
}
