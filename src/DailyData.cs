using UnityEngine;

public class DailyData : MonoBehaviour
{
    // One mark for each of the day's five puzzles.
    public GameObject[] Marks;

    public void Check()
    {
        for (int i = 0; i < Marks.Length; i++)
        {
            Marks[i].SetActive(i < DailyScene.DailyLv);
        }
    }
}
