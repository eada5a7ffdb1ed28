using System;

/// <summary>
/// A hero's skill levels: x, y and z for the three skills, w kept with them.
/// </summary>
[Serializable]
public class LevelSkillHeroes
{
    public float x;
    public float y;
    public float z;
    public float w;

    public LevelSkillHeroes(float x, float y, float z, float w)
    {
        this.x = x;
        this.y = y;
        this.z = z;
        this.w = w;
    }
}
