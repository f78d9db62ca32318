/// <summary>
/// Two steps with implicit values: PicGuide is 0 and UIEndShow is 1.
/// </summary>
public enum Gametep
{
    PicGuide,
    UIEndShow
}
