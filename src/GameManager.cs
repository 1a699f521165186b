/*
 * Runs each level as a singleton. Awake registers the instance, starts a per-frame poller on
 * state, works out the stored level number and places that level's preset needles around the
 * center. Other components only write state. The poller reacts once to Win or Lost, and Restart
 * then waits a second, updates the stored level and reloads the scene, so every level starts again
 * from Awake.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


/// <summary>
///  单例 游戏大管家，更新状态，加载level，
/// </summary>
public class GameManager : Singleton<GameManager>
{
    /// <summary>
    /// Playing is the enum's default and is also set by Center at start; ClickButton writes Win and
    /// RoundBall writes Lost.
    /// </summary>
    public enum State 
    {
        Playing,
        Win,
        Lost,
    }

    /// <summary>
    /// 当前状态
    /// </summary>
    public State state;

    /// <summary>
    /// center 脚本
    /// </summary>
    public Center center;

    /// <summary>
    /// 当前level
    /// </summary>
    public Text levelInfo;

    /// <summary>
    /// 预设
    /// </summary>
    public GameObject needle;

    /// <summary>
    /// 数据
    /// </summary>
    public LevelInfo info;

    /// <summary>
    /// 射击最大数
    /// </summary>
    public int shoot;

    /// <summary>
    /// 显示面板
    /// </summary>
    public GameObject tip;

    private int level;
    private bool check = true;

    protected override void Awake() 
    {
        base.Awake();
        StartCoroutine(Manager());

        level = PlayerPrefs.GetInt("Level");
        // GetInt gives 0 for a missing key, so a first run stores 1; otherwise the stored value is
        // written back unchanged.
        PlayerPrefs.SetInt("Level", PlayerPrefs.HasKey("Level") ? level : 1);

        level = PlayerPrefs.GetInt("Level");
        levelInfo.text = PlayerPrefs.GetInt("Level").ToString();

        // Stored levels start at 1, so level 1 reads levels[0].
        Init(level - 1);
    }

    /// <summary>
    /// 更新状态
    /// </summary>
    /// <returns></returns>    
   public IEnumerator Manager() 
    {
        while (check) 
        {           
            switch (state) 
            {
                case State.Win:
                    // Clearing check ends the loop after this frame, so Win or Lost is handled
                    // only once per scene load.
                    check = false;
                    Debug.Log(state);
                    Win();
                    break;
                case State.Lost:
                    check = false;
                    Debug.Log(state);
                    Lost();
                    break;
            }
        
            yield return null;
        }
    }
    public void Win() 
    {
        Debug.Log(level);

         // Levels 1 to 23 move on to the next one; level 24 shows the tip panel and destroys the
         // Center component, which stops its rotation.
         if (level < 24)
        {
         
            StartCoroutine(Restart(1));
        }
        
        else if (level == 24)
        {
            tip.SetActive(true);
            Destroy(center);
        }
    }

    public void Lost()
    {
        center.IsRotation = false;
        StartCoroutine(Restart(2));
    }
    IEnumerator Restart(int x) 
    {
        yield return new WaitForSeconds(1f);
        int level = PlayerPrefs.GetInt("Level");

        // An x of 1 stores the next level, e.g. 5 becomes 6; any other x keeps 5, so the same
        // level replays.
        PlayerPrefs.SetInt("Level", x == 1 ? level + 1 : level);

        Application.LoadLevel(Application.loadedLevel);
    }



    /// <summary>
    /// 加载
    /// </summary>
    /// <param name="level">int 代表Level</param>
    void Init(int level) 
    {

        int n = info.levels[level].initNeedle;
        shoot = info.levels[level].shootNeedle;

        Vector3 world = center.transform.position;
        for (int i = 0; i < n; i++)
        {
            GameObject g = Instantiate(needle);
            g.transform.parent = center.transform;

            g.GetComponent<RectTransform>().localPosition = new Vector3(0, -305, 0);
            g.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

            // With 14 needles the step is 360/14, about 25.7 degrees, and needle i is swung i
            // steps around the center.
            float j = 360f / n;
            g.GetComponent<RectTransform>().RotateAround(world, Vector3.forward, j * i);
        }

    }

}
