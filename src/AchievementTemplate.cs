/*
 * Plain data holder pairing a string id with float progress.
 */
using UnityEngine;

public class AchievementTemplate
{
    public string id;
    public float progress;
}
