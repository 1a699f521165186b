/*
 * Animates the final tip panel on enable by growing its images' vertical scale up to 1, and offers
 * buttons to restart from level 1 or quit.
 */
using UnityEngine;
using System.Collections;

public class TipPanel : MonoBehaviour
{
    /// <summary>
    /// image数组
    /// </summary>
    public GameObject[] image = new GameObject[4];

    bool scale = true;


    float y;
    public TipPanel() 
    { }


    void OnEnable()
    {
        StartCoroutine(Init());
    }

    /// <summary>
    /// 协程缩放函数
    /// </summary>
    /// <returns></returns>    
   IEnumerator Init()
    {
        while (scale) 
        {
            //6块扩展到一定值 停止缩这里为了当前状态下，恢复原型
            if (y < 1)
            {
                foreach (GameObject obj in image)
                {
                    // y is shared and grows once per image, so with 4 images it rises about 2 per
                    // second and reaches 1 in about half a second.
                    y += Time.deltaTime/2;
                    Debug.Log(y);
                    obj.transform.localScale = new Vector3(1, y, 1);
                }
            }
            else 
            {
                foreach (GameObject obj in image)
                {
                    y = 1;                   
                    obj.transform.localScale = new Vector3(1, y, 1);
                    // Snaps every image to scale 1 and ends the loop; scale stays false, so a
                    // later enable does not animate again.
                    scale=false;
                }
            }

            yield return null;
        }
    }



    /// <summary>
    /// 连接到panel
    /// </summary>
    public void RestartOnClick()
    {
        PlayerPrefs.SetInt("Level", 1);
        Application.LoadLevel(Application.loadedLevel);
    }

    public void ExitOnClick() 
    {
        Application.Quit();
    }
}
