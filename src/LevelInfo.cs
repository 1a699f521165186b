/*
 * Supplies the hard-coded table of 24 levels, built in the constructor, which GameManager and
 * Center index by the stored level number minus one. Each entry sets how many needles start on the
 * center, how many the player may shoot, and the rotation direction. A right click logs entries
 * one at a time for inspection.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 算法不严谨，人工输入函数，没有计算输入设计
/// </summary>
public class LevelInfo:MonoBehaviour
{
    /// <summary>
    /// Index of the entry that the next right click prints.
    /// </summary>
    int le = 0;

    public List<Level> levels;
    public LevelInfo()
    {
        List<Level> list = new List<Level>();
        // initNeedle needles are placed around the center in advance, shootNeedle is the player's
        // supply, and dir true rotates the center along Vector3.forward, false along Vector3.back.
        list.Add(new Level() { level = 1, initNeedle = 14, shootNeedle = 5,dir=true });
        list.Add(new Level() { level = 2, initNeedle = 15, shootNeedle = 5, dir = true });
        list.Add(new Level() { level = 3, initNeedle = 16, shootNeedle = 5, dir = true });        
        list.Add(new Level() { level = 4, initNeedle = 17, shootNeedle = 4, dir = false });      
        list.Add(new Level() { level = 5, initNeedle = 18, shootNeedle = 4, dir = false });   

        list.Add(new Level() { level = 6, initNeedle = 10, shootNeedle = 10, dir = true });
        list.Add(new Level() { level = 7, initNeedle = 12, shootNeedle = 10, dir = true });
        list.Add(new Level() { level = 8, initNeedle = 10, shootNeedle = 14, dir = false });

        list.Add(new Level() { level = 9, initNeedle = 18, shootNeedle = 5, dir = true });
        list.Add(new Level() { level = 10, initNeedle = 18, shootNeedle = 6, dir = true });
        list.Add(new Level() { level = 11, initNeedle = 19, shootNeedle = 5, dir = false });
        list.Add(new Level() { level = 12, initNeedle = 19, shootNeedle = 6, dir = false });

        list.Add(new Level() { level = 13, initNeedle = 14, shootNeedle = 12, dir = false });
        list.Add(new Level() { level = 14, initNeedle = 12, shootNeedle = 14, dir = true });

        list.Add(new Level() { level = 15, initNeedle = 20, shootNeedle = 4, dir = false });
        list.Add(new Level() { level = 16, initNeedle = 20, shootNeedle = 5, dir = true });
        list.Add(new Level() { level = 17, initNeedle = 21, shootNeedle = 4, dir = true });
        list.Add(new Level() { level = 18, initNeedle = 21, shootNeedle = 5, dir = false });

        list.Add(new Level() { level = 19, initNeedle = 22, shootNeedle = 3, dir = false });
        list.Add(new Level() { level = 20, initNeedle = 22, shootNeedle = 5, dir = true });

        list.Add(new Level() { level = 21, initNeedle = 23, shootNeedle = 3, dir = false });
        list.Add(new Level() { level = 22, initNeedle = 23, shootNeedle = 5, dir = true });

        list.Add(new Level() { level = 23, initNeedle = 24, shootNeedle = 3, dir = false });
        // The last entry; GameManager.Win treats level 24 as the end and shows the tip panel
        // instead of advancing.
        list.Add(new Level() { level = 24, initNeedle = 24, shootNeedle = 4, dir = true });

        levels = list;
    }

    /// <summary>
    /// Polled every frame; GetMouseButtonDown(1) is true only on the frame the right button goes
    /// down.
    /// </summary>
    public void Update() 
    {
        // Right-click logs the next level's data, starting over after the last.
        if(Input.GetMouseButtonDown(1))
        {
            Debug.Log(levels[le].level + ":" + levels[le].initNeedle + ":" + levels[le].shootNeedle);
            // With 24 entries, index 23 becomes (23 + 1) % 24 = 0.
            le = (le + 1) % levels.Count;
        }
    }
}

 /// <summary>
 /// Plain data record for one level; it holds no logic.
 /// </summary>
 public  class  Level
    {
        /// <summary>
        /// 关卡编号
        /// </summary>
        public int level;
        /// <summary>
        /// 初始针数
        /// </summary>
        public int initNeedle;
        /// <summary>
        /// 玩家一次发针数
        /// </summary>
        public int shootNeedle;
        /// <summary>
        /// 方向
        /// </summary>
        public bool dir;
    }
