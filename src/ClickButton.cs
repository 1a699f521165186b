using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ClickButton : MonoBehaviour
{
    /// <summary>
    /// canvas
    /// </summary>
    public Canvas canvas;
    /// <summary>
    /// 转动中心
    /// </summary>
    public GameObject Center;

    /// <summary>
    /// 小球
    /// </summary>
    public GameObject roundBall;

    /// <summary>
    ///  剩余针数
    /// </summary>
    public int counts = 0;

    public int shootSpeed = 10;

    public bool shoot = true;
    /// <summary>
    /// 针预制
    /// </summary>
    public GameObject needle;

    /// <summary>
    /// 显示
    /// </summary>
    public GameObject[] balls = new GameObject[3];

    /// <summary>
    /// 小球开始位置
    /// </summary>
    public GameObject firstBall;

    /// <summary>
    ///    发射的针
    /// </summary>    
    GameObject bullet;

    /// <summary>
    ///游戏管理
    /// </summary>
    GameManager _Instance;

    /// <summary>
    /// 声音板块
    /// </summary>
    SoundManager soundManager;

    /// <summary>
    /// 小球的Y坐标
    /// </summary>
    float y;

    void Start()
    {
       
        //获取实例
        _Instance = GameManager.Instance;
        soundManager = SoundManager.Instance;

        y = roundBall.transform.position.y;
        // The shot budget is copied from GameManager, which must have run Init in its Awake before
        // this Start.
        counts = _Instance.shoot;

        BallText();

    }


    /// <summary>
    /// 按钮点击函数
    /// </summary>
    public void BtnClick() 
    {
        // Shots are ignored once the budget is spent or the level has ended.
        if (counts > 0 && _Instance.state == GameManager.State.Playing)
        {
            counts--;

            soundManager.SoundOn();

            BallText();

            bullet = Instantiate(needle, firstBall.transform.position, Quaternion.identity);
            bullet.transform.SetParent(canvas.transform);
            bullet.transform.localScale = new Vector3(1, 1, 1);

            StartCoroutine(BulletMove());
       }
    }


    /// <summary>
    /// 针移动
    /// </summary>
    /// <returns></returns>    
   IEnumerator BulletMove() 
    {
        // Captures the needle locally because bullet is overwritten by the next click while this
        // one is still flying.
        GameObject current = bullet;
        while (shoot)
        {
            current.transform.Translate(Vector2.up * Time.deltaTime * shootSpeed);                  

            // Once the needle reaches world height 1 it is fixed to the disc, so it then rotates
            // with it.
            if (current.transform.position.y >= 1f)
            {
                current.transform.SetParent(Center.transform);

                // Snaps to the stored ball height so every shot lands at the same radius.
                current.transform.position = new Vector3(current.transform.position.x, y, -5.5f);

                // Only the last needle fired, landing with no shots left, schedules the win check.
                if (counts == 0 && current == bullet)
                {
                    StartCoroutine(DoWin());
                }

                yield break;
            }
           yield return null;
        }
    }

    /// <summary>
    /// 小球显示
    /// </summary>
    public void BallText()
    {
        for (int i = 0; i < balls.Length; i++)
        {
            // Slot i shows the count i places ahead, e.g. counts 5 shows 5, 4, 3; slots past the
            // remaining count are hidden.
            int j = counts - i;
            if (j > 0)
            {
                balls[i].GetComponentInChildren<Text>().text = j.ToString();
            }
            else
            {
                // Hidden slots are never shown again within this scene.
                balls[i].SetActive(false);
            }
        }
    }

    IEnumerator DoWin() 
    {
        // The delay lets a collision from the last needle set Lost first, so a touching final shot
        // does not win.
        yield return new WaitForSeconds(1f);
         if(counts == 0 && _Instance.state == GameManager.State.Playing)
        {
            _Instance.state = GameManager.State.Win;
        }
    }

    void Update()
    {
    }
}
