/*
 * Shows the memory image for a level. The panel fades to 0.7 alpha over 3 s, the child at the
 * level's index fades in over 2 s, and the panel then reaches full alpha in 2 s. After that,
 * LevelGenerator.DeactiveCurrentRemember returns control to the player. Children must be ordered
 * by level index.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIRemember : MonoBehaviour
{
    public List<Image> m_RememeberImage = new List<Image>();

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

    public void LoadRememberImage(int index)
    {
        GetComponent<Image>().DOFade(0.7f, 3.0f).OnComplete(()=> {
            transform.GetChild(index).GetComponent<Image>().DOFade(1.0f, 2.0f).OnComplete(()=> {
                transform.GetChild(index).GetComponent<Image>().DOFade(1.0f, 2.0f);
                GetComponent<Image>().DOFade(1.0f, 2.0f).OnComplete(()=>
                {
                    m_LevelGenerator.DeactiveCurrentRemember();
                });
            });
        });
    }

    public void FadeCurrent(int index)
    {
        // Makes that level's image transparent white at once; the Radiance game over reaches this
        // through LevelGenerator.
        transform.GetChild(index).GetComponent<Image>().color = GetAlpha.Zero();
    }
}
