/*
 * Drives the start menu: Start loads the Main scene and Exit quits, while Settings slides the
 * three buttons and fades the music button in or out. SetClick advances a four-step state machine
 * and disables the buttons. UIMove then moves them for half a second, after which State reaches a
 * resting state, which re-enables the buttons and ends the loop.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StartUI : MonoBehaviour {
    /// <summary>
    /// 按钮
    /// <returns>0为开始 2为设置 1为退出</returns>    
    /// </summary>
    public GameObject[] button = new GameObject[3];


    /// <summary>
    /// 音频 
    /// </summary>
    public GameObject musicBtn;

    /// <summary>
    /// 音量 
    /// </summary>
    public GameObject soundBtn;

    /// <summary>
    /// 按钮状态
    /// </summary>
    enum MoveState { Comman, Moving, Moved,ReMoving };
    /// <summary>
    /// Starts at Comman, the enum's default.
    /// </summary>
    MoveState moveState;

    /// <summary>
    /// 音频按钮状态判断-透明度
    /// </summary>
    float alpha;
   bool active;

    /// <summary>
    /// 点击开始
    /// </summary>
    public void StartClick()
    {
        Application.LoadLevel("Main");
    }

    /// <summary>
    /// 点击设置
    /// </summary>
    public void SetClick()
    {        
        // From a resting state this gives Moving or ReMoving, which ClickEnabled treats as busy
        // and so disables every button.
        State();
        ClickEnabled();

        StartCoroutine(UIMove());
    }

    /// <summary>
    /// 按钮点击函数
    /// </summary>
    public void ExitClick()
    {
        Application.Quit();
    }

    /// <summary>
    /// 构造函数
    /// </summary>
    public StartUI() { }


      /// <summary>
      /// 主菜单UI 动画
      /// </summary>
      /// <returns></returns>    
  IEnumerator UIMove()
    {
        //计时变量 总时
        float _time = 0;
             // Flips the music button's visibility at the start of every slide, so successive
             // slides alternate it.
             active = musicBtn.activeSelf;
             musicBtn.SetActive(!active);
             
            while ((moveState==MoveState.Moving||moveState==MoveState.ReMoving))
            {
                _time += Time.deltaTime;

                Moving();
                AlphaOn();

                // After 0.5 s State turns Moving into Moved or ReMoving into Comman, which ends
                // the loop; at 200 units per second the buttons travel about 100 units.
                if (_time >= 0.5)
                {
                   State();
                   ClickEnabled();
                }
                yield return null;
            }

    }



    //方向 
  private void Moving()
    {
        Vector2 toMove=moveState==MoveState.Moving ? Vector2.left:Vector2.right;
        foreach (GameObject obj in button)
        {
            obj.transform.Translate(toMove * Time.deltaTime * 200);
        }
    }

    //按钮使能
  private  void ClickEnabled() 
    {
        if (moveState == MoveState.Moved||moveState==MoveState.Comman)
        {
            foreach (GameObject item in button)
            {
                item.GetComponent<Button>().enabled = true;
            }
        }
        else
        {
            foreach (GameObject item in button)
            {
                item.GetComponent<Button>().enabled = false;
            }
        }
    }

    //状态
  private   void State()
    {
        // Cycle: Comman, Moving, Moved, ReMoving, back to Comman; each call advances one step.
        switch (moveState)
        {
            case MoveState.Comman:
                moveState = MoveState.Moving;
                break;
            case MoveState.Moved:
                moveState = MoveState.ReMoving;
                break;
            case MoveState.Moving:
                moveState = MoveState.Moved;
                break;
            case MoveState.ReMoving:
                moveState = MoveState.Comman;
                break;
            default:
                break;
        }
    }

    //不透明度
    private void AlphaOn()
    {
        if (moveState==MoveState.Moving)
        {
            // alpha changes by 2 per second, so over a 0.5 s slide it climbs from 0 to about 1,
            // and the return slide brings it back near 0.
            alpha += 2*Time.deltaTime;
        }
        else
        {
            alpha -= 2 * Time.deltaTime;
        }

        musicBtn.GetComponent<Image>().color = new Color(0, 0, 0, alpha);
    }
}
