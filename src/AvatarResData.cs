namespace Avatar
{
    /// <summary>
    /// An avatar resource entry. UIHaiDiLaoYue names it through an alias and reads none of its
    /// members.
    /// </summary>
    public class ResData
    {
    }
}
