using UnityEngine;

public class Achievements : MonoBehaviour
{
    // A high score above each threshold earns its common achievement.
    public int scoresForCommonAchievement_1;
    public int scoresForCommonAchievement_2;
    public int scoresForCommonAchievement_3;
    public int scoresForCommonAchievement_4;
    public int scoresForCommonAchievement_5;
    public int scoresForCommonAchievement_6;

    void Start()
    {
        Collector.AchievementsComponent = this;
    }
}
