/*
 * Ends the round as lost when a collider tagged Needle enters this object's 2D trigger;
 * GameManager's poller then handles the Lost state.
 */
using UnityEngine;

public class RoundBall : MonoBehaviour
{
    private GameManager _instance;

    public RoundBall() 
    {}

    public void Start() 
    {
        _instance = GameManager.Instance;
    }

    /// <summary>
    /// 碰撞 检测输赢
    /// </summary>
    /// <param name="other"></param>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Needle")
        {
            _instance.state = GameManager.State.Lost;           
            
        }
    }
}
