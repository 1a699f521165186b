using UnityEngine;
using System.Collections;

public class Center : MonoBehaviour
{
    private GameManager _instance;

    /// <summary>
    /// 关卡数据
    /// </summary>
    public LevelInfo info;

    /// <summary>
    /// 转动方向
    /// </summary>
    bool dir;

    /// <summary>
    /// 方向Vector3
    /// </summary>
    Vector3 dirs;

    /// <summary>
    /// 是否在转动
    /// </summary>
    public bool IsRotation=true;

    /// <summary>
    /// 转动速度
    /// </summary>
    public int speed = 10;


    void Start()
    {
        //获得方向
        dir = info.levels[PlayerPrefs.GetInt("Level")-1].dir;
        //计算方向
        dirs = dir ? Vector3.forward : Vector3.back;

        StartCoroutine(CenterRotation());


        _instance = GameManager.Instance;
        _instance.state = GameManager.State.Playing;

    }

    /// <summary>
    /// 转动
    /// </summary>
    /// <returns></returns>    
  IEnumerator   CenterRotation() 
    {
      // Rotation stops only when IsRotation turns false; the loop is not restarted after that.
      while (IsRotation)
      {
          // Speed is in degrees per second, e.g. speed 10 gives 10 degrees per second about the z
          // axis.
          gameObject.transform.Rotate(dirs * Time.deltaTime * speed);
          yield return null;
      }
        
    }

}
