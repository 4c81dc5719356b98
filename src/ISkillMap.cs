namespace Lanvania.Common
{
    /// <summary>
    /// Maps a skill name to its id.
    /// </summary>
    public interface ISkillMap
    {
        int GetId(string name);
    }
}
