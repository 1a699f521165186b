/*
 * Toggles game sound from a button by swapping its child Image between the On and Off sprites and
 * calling SoundManager to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicBtn : MonoBehaviour
{
    /// <summary>
    /// 音频开关的图片
    /// </summary>
    public Sprite On,Off;
    /// <summary>
    /// 声音板块
    /// </summary>
    SoundManager soundManager;

    /// <summary>
    /// 按钮
    /// </summary>
    Image musicBtn;

    void Start()
    {
         soundManager = SoundManager.Instance;
         musicBtn = gameObject.transform.Find("Image").GetComponent<Image>();
    }

    /// <summary>
    /// 按钮 接口
    /// </summary>
    public void MusicBtnClick()
    {
        // Compares sprite names, not references; any sprite not named like On counts as off, so
        // the click turns sound on.
        if (musicBtn.sprite.name == On.name)
        {
            soundManager.SoundOff();
            musicBtn.sprite = Off;
        }
        else 
        {
            soundManager.SoundOn();
            musicBtn.sprite = On;  
        }
    }

}
