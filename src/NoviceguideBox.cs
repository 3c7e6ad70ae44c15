/*
 * Novice guide shown before a level. Past level 5, showBox skips it and loads GameScene at once;
 * otherwise OnDestroy loads GameScene, so closing the box starts the level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class NoviceguideBox : BaseBox
{
    void Start()
    {
        
        init();
    }


    public void nextClick()
    {
        hideBox();
    }
    public void OnDestroy()
    {
        SceneManager.LoadScene("GameScene");
    }
    public static void showBox()
    {
        if (comm.GameData.selectTollData.level> 5)
        {
            SceneManager.LoadScene("GameScene");
            return;
        }
        Instantiate(MainScene.Instance.noviceguideBox,  MainScene.Instance.uiData.transform, false);
    }
}
