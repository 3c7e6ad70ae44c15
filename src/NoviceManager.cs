/*
 * Shows at most one guide object at a time. show takes a 1-based index, so show(1) activates
 * novice[0].
 */
using System.Collections.Generic;
using UnityEngine;

public class NoviceManager : MonoBehaviour
{
    public List<GameObject> novice;
    // Start is called before the first frame update
    void Start()
    {
        allHide();
    }

    public void show( int i )
    {
        allHide();
        novice[i-1].SetActive(true);
    }

    private void allHide()
    {
        for( int i = 0,len = novice.Count; i < len; i++ )
        {
            novice[i].SetActive(false);
        }
    }
}
